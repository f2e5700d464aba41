/*
 * Holds one alignment border value as a short, serialised as AlignmentBorder; ModCommon keeps one
 * instance for each of its five alignment properties.
 */
namespace LorlaVex.ASAP2.DataModel {
    public class AlignmentDefinition {
        private short alignmentBorder;
        public AlignmentDefinition() {
        }
        /// <summary>
        /// Sets the border; the parameterless constructor leaves it at 0 and is the one
        /// XmlSerializer uses to create instances when loading.
        /// </summary>
        public AlignmentDefinition(short alignment) {
            alignmentBorder = alignment;
        }

        public short AlignmentBorder {
            get {
                return alignmentBorder;
            }
            set {
                alignmentBorder = value;
            }
        }
    }
}
