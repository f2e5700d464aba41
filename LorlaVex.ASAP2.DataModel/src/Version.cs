/*
 * Wraps one version identifier string; Header refers to this class, not System.Version.
 */
using System;





namespace LorlaVex.ASAP2.DataModel

{
    public class Version

    {

        private string versionIdentifier;



        public string VersionIdentifier

        {

            get

            {

                return versionIdentifier;

            }

            set

            {

                versionIdentifier = value;

            }

        }

    }

}
