/*
 * Wraps one display name string so the whole element can be left null.
 */
namespace LorlaVex.ASAP2.DataModel

{
    public class DisplayIdentifierDefinition

    {

        private string displayName;



        public string DisplayName

        {

            get { return displayName; }

            set { displayName = value; }

        }

    }

}
