/*
 * Wraps one short count, serialised as NumberOfValues because the property, not the field, is what
 * XmlSerializer writes.
 */
namespace LorlaVex.ASAP2.DataModel

{
    public class Number

    {

        private short number;



        public short NumberOfValues

        {

            get { return number; }

            set { number = value; }

        }



        public Number()
        {

        }



        public Number( short src )

        {

            number = src;

        }

    }

}
