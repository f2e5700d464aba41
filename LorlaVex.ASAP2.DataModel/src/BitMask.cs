/*
 * Mask defaults to 0x7FFFFFFF and is serialized only as an eight-digit hex string, so 255 becomes
 * "0x000000FF". The setter ignores its input, so reading XML leaves Mask unchanged.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace LorlaVex.ASAP2.DataModel
{
    public class BitMask
    {
        [XmlIgnore]
        public int Mask { get; set; } = 0x7FFFFFFF;
        [XmlElement("Mask")]
        public string FormattedMask
        {
            get { return String.Format("0x{0:X8}", Mask); }
            set { ;}
        }
        public BitMask() { }
        public BitMask(int mask)
        {
            Mask = mask;
        }

    }
}
