/*
 * Sits below A2l in the model: a project name and description, one Header and the array of
 * modules.
 */
namespace LorlaVex.ASAP2.DataModel

{
    public class Project

    {

        private string name;



        private string longIdentifier;



        private Header header;



        /// <summary>
        /// Null until assigned; Module objects are kept in array order and written inside a Modules
        /// wrapper element, one Module element each.
        /// </summary>
        private Module[] modules;



        public string Name

        {

            get

            {

                return name;

            }

            set

            {

                name = value;

            }

        }



        public string LongIdentifier

        {

            get

            {

                return longIdentifier;

            }

            set

            {

                longIdentifier = value;

            }

        }



        public Header Header

        {

            get

            {

                return header;

            }

            set

            {

                header = value;

            }

        }



        public Module[] Modules

        {

            get

            {

                return modules;

            }

            set

            {

                modules = value;

            }

        }

    }

}
