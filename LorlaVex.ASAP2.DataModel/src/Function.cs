/*
 * Groups one function's name and description with three arrays of names: defined characteristics,
 * output measurements and sub-functions. Entries are plain strings, not references to model
 * objects.
 */
namespace LorlaVex.ASAP2.DataModel {
    using System.Xml.Serialization;

    public class Function {

        private string name;

        private string longIdentifier;

        /// <summary>
        /// Each of the three arrays is null until assigned and is written as repeated singular
        /// elements, such as one SubFunction element per name, with no wrapper.
        /// </summary>
        private string[] subFunctions;

        private string[] defCharacteristics;

        private string[] outMeasurements;



        public string Name {

            get {

                return name;

            }

            set {

                name = value;

            }

        }



        public string LongIdentifier {

            get {

                return longIdentifier;

            }

            set {

                longIdentifier = value;

            }

        }



        /// <summary>
        /// The attribute sets the element name per item, so an array of two names writes two
        /// DefCharacteristic elements.
        /// </summary>
        [XmlElement("DefCharacteristic")]

        public string[] DefCharacteristics {

            get {

                return defCharacteristics;

            }

            set {

                defCharacteristics = value;

            }

        }



        [XmlElement("OutMeasurement")]

        public string[] OutMeasurements {

            get {

                return outMeasurements;

            }

            set {

                outMeasurements = value;

            }

        }



        [XmlElement("SubFunction")]

        public string[] SubFunctions {

            get {

                return subFunctions;

            }

            set {

                subFunctions = value;

            }

        }

    }

}
