/*
 * Holds a project header: a free comment plus a Version and a ProjectNo, each a wrapper object
 * around one string.
 */
using System;





namespace LorlaVex.ASAP2.DataModel

{
    public class Header

    {

        private string comment;



        /// <summary>
        /// This Version is the model class with a VersionIdentifier string, not System.Version,
        /// because types of the enclosing namespace are found before those brought in by using.
        /// </summary>
        private Version version;



        private ProjectNo projectNumber;



        public string Comment

        {

            get

            {

                return comment;

            }

            set

            {

                comment = value;

            }

        }



        public Version Version

        {

            get

            {

                return version;

            }

            set

            {

                version = value;

            }

        }



        public ProjectNo ProjectNumber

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
