/*
 * Describes one conversion method: a name, a conversion type, a format string, a unit and either
 * coefficients or the name of a table. No code here ties ConversionType to which of Coeffs and
 * CompuTabRef is filled; the two are independent and both start null.
 */
using System.Xml.Serialization;



namespace LorlaVex.ASAP2.DataModel

{
    public class CompuMethod

    {

        private string name;



        private string longIdentifier;



        /// <summary>
        /// Defaults to TAB_INTP, the first ConversionType member, when never set.
        /// </summary>
        private ConversionType conversionType;



        /// <summary>
        /// Default format text, kept until Format is assigned.
        /// </summary>
        private string format = "%20.6";



        private string unit;



        /// <summary>
        /// Stays null unless assigned; the Coeffs(gain, offset) constructor is one way to build a
        /// value for it.
        /// </summary>
        private Coeffs coeffs;



        /// <summary>
        /// Table referenced by name as a string, not by object.
        /// </summary>
        private string compuTabRef;



        public string Name

        {

            get

            {

                return name;

            }

            set

            {

                name = value ;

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

                longIdentifier = value ;

            }

        }



        public ConversionType ConversionType

        {

            get

            {

                return conversionType;

            }

            set

            {

                conversionType = value;

            }

        }



        public string Format

        {

            get

            {

                return format;

            }

            set

            {

                format = value;

            }

        }



        public string Unit

        {

            get

            {

                return unit;

            }

            set

            {

                unit = value;

            }

        }



        public Coeffs Coeffs

        {

            get

            {

                return coeffs;

            }

            set

            {

                coeffs = value;

            }

        }



        public string CompuTabRef

        {

            get

            {

                return compuTabRef;

            }

            set

            {

                compuTabRef = value;

            }

        }

    }

}
