/*
 * Describes one named memory segment: program type, memory type, an attribute, address, size and
 * five offsets. Setting PrgType turns the three PRG_ forms into CODE, DATA and RESERVED, the
 * reverse of MemoryLayout's mapping, and address and size are written to XML as hex text. PrgType
 * starts as DATA and MemoryType as FLASH.
 */
using System;



using System.Xml.Serialization;



namespace LorlaVex.ASAP2.DataModel

{
    public class MemorySegment

    {

        private string name;



        private string longIdentifier;



        /// <summary>
        /// The default DATA is already a segment form, so a fresh instance never reads a PRG_
        /// value.
        /// </summary>
        private PrgType prgType = PrgType.DATA;



        private MemoryType memoryType = MemoryType.FLASH;



        private Attribute attribute;



        private int address;



        private int size;



        /// <summary>
        /// Five offsets, each -1 until set; every entry becomes its own Offset element.
        /// </summary>
        private int[] offset = new[] { -1, -1, -1, -1, -1 };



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



        public PrgType PrgType

        {
            get
            {
                return prgType;
            }
            set
            {
                // Example: PRG_DATA becomes DATA. The trip through both classes narrows values:
                // OFFLINE_DATA set on a MemoryLayout becomes PRG_DATA, and assigning that here
                // gives DATA, not OFFLINE_DATA.
                switch ( value )
                {
                    case PrgType.PRG_CODE:
                        prgType = PrgType.CODE;
                        break;

                    case PrgType.PRG_DATA:
                        prgType = PrgType.DATA;
                        break;

                    case PrgType.PRG_RESERVED:
                        prgType = PrgType.RESERVED;
                        break;

                    default:
                        prgType = value;
                        break;
                }
            }
        }

        /// <summary>

        /// Holds the MemoryType field

        /// </summary>

        public MemoryType MemoryType
        {

            get
            {
                return memoryType;
            }

            set
            {
                memoryType = value;
            }
        }



        public Attribute Attribute

        {

            get
            {
                return attribute;
            }
            set
            {
                attribute = value;
            }
        }



        /// <summary>
        /// Excluded from XML; the hex form below carries the value.
        /// </summary>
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



        /// <summary>
        /// Size in the same hex form, e.g. 4096 gives "0x00001000".
        /// </summary>
        [XmlElement("Size")]

        public string FormattedSize

        {

            get { return string.Format( "0x{0:X8}", this.Size ); }

            set { }
        }



        [XmlElement( "Offset" )]

        public int[] Offset
        {

            get { return this.offset; }

            set { this.offset = value; }

        }



        /// <summary>

        /// Ctor

        /// </summary>

        public MemorySegment()
        {

            /* Noting to do */

        }



        /// <summary>

        /// Ctor

        /// </summary>

        public MemorySegment( string name, PrgType prgType, MemoryType memoryType, int address, int size )

        {

            // The fields are set directly, so the PrgType mapping is skipped and a PRG_ value
            // passed here is stored as it is.
            this.name = name;
            this.prgType = prgType;
            this.memoryType = memoryType;
            this.address = address;
            this.size = size;

        }

    }

}
