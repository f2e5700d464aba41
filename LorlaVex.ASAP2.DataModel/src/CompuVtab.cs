/*
 * Describes a verbal lookup table: a name, a declared pair count and the array of value-text
 * pairs. Its conversion type is fixed to TAB_VERB, and setting ConversionType has no effect.
 */
using System.Xml.Serialization;



namespace LorlaVex.ASAP2.DataModel

{
    public class CompuVtab

    {

        private string name;



        private string longIdentifier;



        private ConversionType conversionType = ConversionType.TAB_VERB;



        /// <summary>
        /// Stored as given; nothing here keeps it equal to Values.Length, so the two can differ.
        /// </summary>
        private short numberValuePairs;



        /// <summary>
        /// Starts as an empty array, so a fresh instance reports length 0 instead of null.
        /// </summary>
        private CompuVtabPair[] values = new CompuVtabPair[0];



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



        /// <summary>

        /// Assigned values are ignored, CompuVtab must always be a TAB_VERB type

        /// </summary>

        public ConversionType ConversionType

        {

            // Still written to XML; on load the serializer calls the empty setter, so the value
            // read back is TAB_VERB whatever the file says.
            get { return conversionType; }

            // ignore any attempt to alter this field, it's a constant

            set { }

        }



        public short NumberValuePairs

        {

            get { return numberValuePairs; }

            set { numberValuePairs = value; }

        }



        /// <summary>
        /// With no name given, each pair is written as its own Values element, with no wrapping
        /// element.
        /// </summary>
        [XmlElement]

        public CompuVtabPair[] Values

        {
            get { return values; }

            set { values = value; }

        }

    }

}
