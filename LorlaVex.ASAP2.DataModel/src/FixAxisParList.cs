/*
 * Wraps an array of axis point values, each written as its own AxisPtsValue element without a
 * wrapper.
 */
namespace LorlaVex.ASAP2.DataModel {
    using System.Xml.Serialization;

    public class FixAxisParList {

        private double[] axisPtsValue;

        [XmlElement("AxisPtsValue")]
        public double[] AxisPtsValue {
            get {
                return axisPtsValue;
            }
            set {
                axisPtsValue = value;
            }
        }

        public FixAxisParList() {
        }

        /// <summary>
        /// Keeps the caller's array itself, so later changes to that array show here.
        /// </summary>
        public FixAxisParList(double[] values) {
            axisPtsValue = values;
        }
    }
}
