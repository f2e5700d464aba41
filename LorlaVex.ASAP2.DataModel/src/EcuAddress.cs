/*
 * Holds an int address and writes it to XML as "0x" plus eight upper-case hex digits under the
 * element name Address, e.g. 255 gives "0x000000FF".
 */
using System.Xml.Serialization;



namespace LorlaVex.ASAP2.DataModel

{
    public class EcuAddress

    {

        private int address;

        [XmlIgnore()]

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



        [XmlElement("Address")]

        public string FormattedAddress

        {

            get { return string.Format( "0x{0:X8}", this.Address ); }
            
            set { }
        }



        public EcuAddress()

        {

        }



        /// <summary>
        /// Stores the address as given; the parameterless constructor leaves it at 0.
        /// </summary>
        public EcuAddress( int address )

        {

            this.address = address;

        }

    }

}
