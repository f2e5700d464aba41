/*
 * Holds one standalone axis-point definition: name, address, deposit name, limits, point count and
 * the names of its input quantity and conversion. Address is kept as an int but written to XML as
 * hex text under the element name Address. AxisDescr(AxisPts) copies most of these values into an
 * axis description that names this object.
 */
using System.Xml.Serialization;



namespace LorlaVex.ASAP2.DataModel

{
    public class AxisPts

    {

        private string name;



        private string longIdentifier;



        /// <summary>
        /// Raw address as an int; only its hex form reaches the XML.
        /// </summary>
        private int address;



        private string deposit;



        private double maxDiff;

        private short maxAxisPoints;



        private double lowerLimit;



        private double upperLimit;



        /// <summary>
        /// ReadOnly has no members, so whether this reference is null is the only information it
        /// carries.
        /// </summary>
        private ReadOnly readOnly;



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
        /// Excluded from XML so the address appears once, in the hex form below.
        /// </summary>
        [XmlIgnore]

        public int Address

        {

            get

            {

                return address;

            }

            set

            {

                address = value;

            }

        }

        /// <summary>
        /// Writes the address as "0x" plus eight upper-case hex digits, e.g. 4660 gives
        /// "0x00001234" and -1 gives "0xFFFFFFFF". The empty setter keeps the property read-write,
        /// which XmlSerializer needs before it will write a property.
        /// </summary>
        [XmlElement("Address")]

        public string FormattedAddress

        {

            get { return string.Format( "0x{0:X8}", this.Address );  }

            set { }

        }

        public string InputQuantity

        {

            get { return inputQuantity; }

            set { inputQuantity = value; }

        }



        public string Deposit

        {

            get

            {

                return deposit;

            }

            set

            {

                deposit = value;

            }

        }



        public double MaxDiff

        {

            get

            {

                return maxDiff;

            }

            set

            {

                maxDiff = value;

            }

        }



        public string Conversion

        {

            get { return conversion; }

            set { conversion = value; }

        }



        public short MaxAxisPoints

        {

            get

            {

                return maxAxisPoints;

            }

            set

            {

                maxAxisPoints = value;

            }

        }



        public double LowerLimit

        {

            get { return lowerLimit; }

            set { lowerLimit = value; }

        }



        public double UpperLimit

        {

            get

            {

                return upperLimit;

            }

            set

            {

                upperLimit = value;

            }

        }



        public ReadOnly ReadOnly

        {

            get

            {

                return readOnly;

            }

            set

            {

                readOnly = value;

            }

        }

        /// <summary>
        /// These defaults hold until InputQuantity or Conversion is set, and are what AxisDescr
        /// copies when the source never set them.
        /// </summary>
        private string inputQuantity = "NO_INPUT_QUANTITY";



        private string conversion = "NO_COMPU_METHOD";



    }

}
