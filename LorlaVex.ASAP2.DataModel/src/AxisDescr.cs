/*
 * Describes one axis of a characteristic: its kind, limits, point count, conversion name and, for
 * a shared axis, the name of the AxisPts it refers to. An instance is either filled property by
 * property or built from an AxisPts by the copying constructor. InputQuantity, Conversion and
 * AxisPtsRef hold names of other model objects as strings, not the objects themselves.
 */
namespace LorlaVex.ASAP2.DataModel {
    public class AxisDescr {
        /// <summary>
        /// Defaults to STD_AXIS, the first AxisAttribute member, until set.
        /// </summary>
        private AxisAttribute attribute;
        private short maxAxisPoints;
        private double lowerLimit;
        private double upperLimit;
        private ReadOnly readOnly;
        private string axisPtsRef;
        /// <summary>
        /// Stays null unless assigned; neither constructor sets it.
        /// </summary>
        private FixAxisParList fixAxisParList;

        public AxisAttribute Attribute {
            get {
                return attribute;
            }
            set {
                attribute = value;
            }
        }

        public string InputQuantity {
            get {
                return inputQuantity;
            }
            set {
                inputQuantity = value;
            }
        }

        public string Conversion {
            get {
                return conversion;
            }
            set {
                conversion = value;
            }
        }

        public FixAxisParList FixAxisParList {
            get {
                return fixAxisParList;
            }
            set {
                fixAxisParList = value;
            }
        }

        public short MaxAxisPoints {
            get {
                return maxAxisPoints;
            }
            set {
                maxAxisPoints = value;
            }
        }

        public double LowerLimit {
            get {
                return lowerLimit;
            }
            set {
                lowerLimit = value;
            }
        }

        public double UpperLimit {
            get {
                return upperLimit;
            }
            set {
                upperLimit = value;
            }
        }

        public ReadOnly ReadOnly {
            get {
                return readOnly;
            }
            set {
                readOnly = value;
            }
        }

        public string AxisPtsRef {
            get {
                return axisPtsRef;
            }
            set {
                axisPtsRef = value;
            }
        }
        /// <summary>
        /// Field initialisers run before either constructor body, so these texts are the values
        /// after parameterless construction; the AxisPts constructor then overwrites both.
        /// </summary>
        private string inputQuantity = "NO_INPUT_QUANTITY";
        private string conversion = "NO_COMPU_METHOD";
        /// <summary>
        /// XmlSerializer creates instances through this public parameterless constructor.
        /// </summary>
        public AxisDescr() {
        }
        /// <summary>
        /// Turns a standalone AxisPts into an axis that points back at it: AxisPtsRef takes the
        /// source's Name, the kind is fixed to COM_AXIS, and limits, point count, quantity and
        /// conversion are copied. ReadOnly ends up as the same object as the source's, not a copy,
        /// and a null src throws NullReferenceException on the first read.
        /// </summary>
        public AxisDescr(AxisPts src) {
            attribute = AxisAttribute.COM_AXIS;
            inputQuantity = src.InputQuantity;
            conversion = src.Conversion;
            maxAxisPoints = src.MaxAxisPoints;
            lowerLimit = src.LowerLimit;
            upperLimit = src.UpperLimit;
            axisPtsRef = src.Name;
            readOnly = src.ReadOnly;
        }
    }
}
