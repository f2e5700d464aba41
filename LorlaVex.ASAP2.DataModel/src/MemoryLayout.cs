/*
 * Describes one memory block by program type, address, size and five offsets. Setting PrgType
 * folds the segment forms into the three PRG_ forms, while address and size are kept as ints and
 * written to XML as hex text. MemorySegment maps the other way.
 */
using System.Xml.Serialization;



namespace LorlaVex.ASAP2.DataModel

{
    public class MemoryLayout

    {

        private PrgType prgType;



        private int address;



        private int size;



        /// <summary>
        /// Five offsets that start at -1 each; every entry is written as its own Offset element.
        /// </summary>
        private int[] offset = new[] { -1, -1, -1, -1, -1 };



        public PrgType PrgType

        {

            get
            {
                return prgType;
            }

            set
            {
                // Example: assigning SERAM or CALIBRATION_VARIABLES stores PRG_DATA, and
                // EXCLUDED_FROM_FLASH stores PRG_RESERVED. PRG_ values reach the default branch
                // and are stored unchanged, so assigning the result again gives the same value.
                switch ( value )
                {

                    case PrgType.CODE:
                        prgType = PrgType.PRG_CODE;
                        break;

                    case PrgType.DATA:

                    case PrgType.OFFLINE_DATA:

                    case PrgType.VARIABLES:

                    case PrgType.SERAM:

                    case PrgType.CALIBRATION_VARIABLES:
                        prgType = PrgType.PRG_DATA;
                        break;



                    case PrgType.RESERVED:

                    case PrgType.EXCLUDED_FROM_FLASH:
                        prgType = PrgType.PRG_RESERVED;
                        break;



                    default:
                        prgType = value;
                        break;
                }
            }

        }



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



        [XmlIgnore()]

        public int Size

        {
            get { return size; }
            set { size = value; }
        }

        [XmlElement("Size")]

        public string FormattedSize

        {

            get { return string.Format( "0x{0:X8}", this.Size ); }

            set { }
        }


        [XmlElement("Offset")]

        public int[] Offset
        {
            get { return this.offset; }
            set { this.offset = value; }
        }



        public MemoryLayout()

        {

            /* Noting to do */

        }



        /// <summary>
        /// Assigns the field directly, so the PrgType setter's mapping does not apply and a value
        /// such as CODE is kept as given.
        /// </summary>
        public MemoryLayout( PrgType prgType, int address, int size )

        {

            this.prgType = prgType;
            this.address = address;
            this.size = size;

        }

    }

}
