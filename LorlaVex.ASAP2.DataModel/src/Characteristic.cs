/*
 * Describes one adjustable value in memory: its kind, address, deposit name, conversion name,
 * limits and optional parts such as matrix size, value count, bit mask, byte order, display name,
 * refresh rate and axes. Optional parts are separate objects that stay null until assigned, and
 * XmlSerializer leaves null members out of the output. The address is written as hex text under
 * the element name Address while the int itself is excluded from XML.
 */
using System;





namespace LorlaVex.ASAP2.DataModel

{
    public class Characteristic

    {

        private string name;



        private string longIdentifier;



        /// <summary>
        /// Defaults to VALUE, the first CharacteristicType member, when never set.
        /// </summary>
        private CharacteristicType type;



        private int address;



        private string deposit;



        private double maxdiff;



        /// <summary>
        /// Name of a conversion method rather than a CompuMethod object; this text is the value
        /// until Conversion is set.
        /// </summary>
        private string conversion = "NO_COMPU_METHOD";



        private double lowerLimit;



        private double upperLimit;



        /// <summary>
        /// Optional count of values; the Number class wraps a single short.
        /// </summary>
        private Number number;



        private BitMask bitMask;

        private MatrixDim matrixDim;



        /// <summary>
        /// ReadOnly has no members, so only whether this is null carries meaning.
        /// </summary>
        private ReadOnly readOnly;



        /// <summary>
        /// One AxisDescr per axis, in array order; null until assigned. Written inside an
        /// AxisDescrs wrapper element with one AxisDescr element each, since no XmlElement
        /// attribute flattens it.
        /// </summary>
        private AxisDescr[] axisDescrs;



        /// <summary>
        /// A wrapper object rather than the enum itself, so the member can be left null and is then
        /// absent from the XML.
        /// </summary>
        private ByteOrderDefinition byteOrder;



        private DisplayIdentifierDefinition displayIdentifier;



        private MaxRefresh maxRefresh;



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



        public CharacteristicType Type

        {

            get

            {

                return type;

            }

            set

            {

                type = value;

            }

        }



        /// <summary>
        /// Excluded from XML; FormattedAddress carries the value instead.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]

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
        /// Formats the address as "0x" and eight upper-case hex digits, e.g. 65536 gives
        /// "0x00010000". The empty setter keeps the property read-write, which XmlSerializer needs
        /// in order to write it.
        /// </summary>
        [System.Xml.Serialization.XmlElement( "Address" )]

        public string FormattedAddress

        {

            get { return string.Format( "0x{0:X8}", Address ); }

            set { }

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



        public double Maxdiff

        {

            get

            {

                return maxdiff;

            }

            set

            {

                maxdiff = value;

            }

        }



        public string Conversion

        {

            get { return conversion; }

            set { conversion = value; }

        }



        public double LowerLimit

        {

            get

            {

                return lowerLimit;

            }

            set

            {

                lowerLimit = value;

            }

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



        public ByteOrderDefinition ByteOrder

        {

            get

            {

                return byteOrder;

            }

            set

            {

                byteOrder = value;

            }

        }



        public DisplayIdentifierDefinition DisplayIdentifier

        {

            get

            {

                return displayIdentifier;

            }

            set

            {

                displayIdentifier = value;

            }

        }



        public MatrixDim MatrixDim

        {

            get

            {

                return matrixDim;

            }

            set

            {

                matrixDim = value;

            }

        }



        public Number Number

        {

            get

            {

                return number;

            }

            set

            {

                number = value;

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



        public AxisDescr[] AxisDescrs

        {

            get

            {

                return axisDescrs;

            }

            set

            {

                axisDescrs = value;

            }

        }



        public BitMask BitMask

        {

            get { return bitMask; }

            set { bitMask = value; }

        }



        public MaxRefresh MaxRefresh

        {

            get { return maxRefresh; }

            set { maxRefresh = value; }

        }

    }

}
