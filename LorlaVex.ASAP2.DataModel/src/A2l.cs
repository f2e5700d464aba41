using System;
using System.Globalization;


using System.IO;




namespace LorlaVex.ASAP2.DataModel

{
    public class A2l

    {

        private Project project;

        public Project Project

        {

            get { return project; }

            set { project = value; }

        }



        #region SERIALIZATION

        /// <summary>
        /// Defaults to the time the instance is created; a loaded file overwrites it through
        /// FormattedGenerationTimestamp.
        /// </summary>
        private DateTime generationTimestamp = System.DateTime.Now;



       /// <summary>

       ///  XmlIgnored date time value

       /// </summary>

        [System.Xml.Serialization.XmlIgnore()]

        public DateTime GenerationTimestamp

        {

            get { return generationTimestamp; }

            set { generationTimestamp = value; }

        }



        /// <summary>

        /// Xml serializable generation timestamp

        /// </summary>

        [System.Xml.Serialization.XmlElement("GenerationTimestamp")]

        public string FormattedGenerationTimestamp

        {

            // The "F" pattern (long date, long time) of the invariant culture keeps the seconds,
            // and reads back the same under any culture.
            get { return generationTimestamp.ToString("F", CultureInfo.InvariantCulture); }

            set { generationTimestamp = Convert.ToDateTime(value, CultureInfo.InvariantCulture); }

        }



        /// <summary>Loads a A2L model from an XML document.</summary>

        /// <param name="filename">The file to load.</param>

        /// <returns>The deserialized model.</returns>

        public static A2l Load(string filename)
        {
            // The reader is disposed even when deserialization throws, so a malformed file does
            // not leave the file locked.
            using (System.IO.TextReader reader = new System.IO.StreamReader(filename))
            {
                // Root element and child names come from the public property names and attributes
                // of A2l and its members, so renaming a property changes the XML format.
                var x = new System.Xml.Serialization.XmlSerializer(typeof(A2l));
                // The "as" cast yields null instead of throwing if the result is not an A2l.
                return x.Deserialize(reader) as A2l;

            }
        }



        /// <summary>Saves the model to a specified XML output file.</summary>

        /// <param name="filename">The output file.</param>

        public void Save(string filename)

        {

            var x = new System.Xml.Serialization.XmlSerializer(typeof(A2l));

            // remove schema namespaces

            var xmlNames = new System.Xml.Serialization.XmlSerializerNamespaces();

            // Mapping the empty prefix to the empty namespace stops the serializer from writing
            // the xsi and xsd namespace declarations on the root.
            xmlNames.Add("", "");

            // StreamWriter replaces any existing file with the same name.
            using (var writer = new System.IO.StreamWriter(filename))
            {
                x.Serialize(writer, this, xmlNames);
            }

        }

        #endregion

    }

}
