/*
 * Holds the attributes and child elements XmlSerializer finds no mapping for, so unread XML can be
 * carried along.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace LorlaVex.TDB.DataModel
{
    public class XmlPreserve
    {
        [XmlAnyAttribute]
        public XmlAttribute[] UnknownAttributes { get; set; }

        [XmlAnyElement]
        public XmlElement[] UnknownElements { get; set; }
    }
}
