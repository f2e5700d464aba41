/*
 * Wraps one project number string, so Header can leave the whole element null.
 */
namespace LorlaVex.ASAP2.DataModel

{
    public class ProjectNo

    {

        private string projectNumber;



        public string ProjectNumber

        {

            get

            {

                return projectNumber;

            }

            set

            {

                projectNumber = value;

            }

        }

    }

}
