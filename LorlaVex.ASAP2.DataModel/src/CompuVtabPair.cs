/*
 * One entry of a verbal table: a numeric input and its text.
 */
namespace LorlaVex.ASAP2.DataModel {
    public class CompuVtabPair {
        private double inVal;
        private string outVal;
        public double InVal {
            get {
                return inVal;
            }
            set {
                inVal = value;
            }
        }
        public string OutVal {
            get {
                return outVal;
            }
            set {
                outVal = value;
            }
        }
        public CompuVtabPair() {
        }
        /// <summary>
        /// The first argument becomes OutVal and the short is widened into InVal, so ("ON", 1)
        /// gives InVal 1.0 and OutVal "ON".
        /// </summary>
        public CompuVtabPair(string name, short value) {
            inVal = value;
            outVal = name;
        }
    }
}
