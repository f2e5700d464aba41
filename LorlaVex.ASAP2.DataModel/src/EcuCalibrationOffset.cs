/*
 * Holds an int offset written to XML as hex text under the element name Offset; -1 gives
 * "0xFFFFFFFF", since negative ints format as their two's-complement bits.
 */
using System.Xml.Serialization;



namespace LorlaVex.ASAP2.DataModel

{
    public class EcuCalibrationOffset

    {

        private int offset;

        [XmlIgnore()]

        public int Offset

        {

            get

            {

                return offset;

            }

            set

            {

                offset = value;

            }

        }



        [XmlElement("Offset")]

        public string FormattedOffset

        {

            get { return string.Format( "0x{0:X8}", this.Offset ); }

            set { }
        }

        public EcuCalibrationOffset()

        {

        }



        /// <summary>
        /// Stores the offset; ModPar starts with an instance built the parameterless way, whose
        /// offset is 0.
        /// </summary>
        public EcuCalibrationOffset( int src )

        {

            this.offset = src;

        }

    }

}
