using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Xsl;

using LorlaVex.ASAP2.DataModel;

namespace LorlaVex.ASAP2
{
    /// <summary>
    /// Writes the ASAP2 file: the model is serialized as A2l.Save writes it, and the XSLT template
    /// turns that XML into the file's text.
    /// </summary>
    public class A2lWriter
    {
        string outputPath;

        public A2lWriter(string outputPath)
        {
            this.outputPath = outputPath;
        }

        /// <summary>
        /// An empty asap1bCcp leaves the IF_DATA ASAP1B_CCP section out.
        /// </summary>
        public void Write(A2l a2l, string xslTransformPath, string asap1bCcp, IMessageCollector messageWriter)
        {
            if (!string.IsNullOrEmpty(asap1bCcp))
            {
                LogDetail(messageWriter, "Loading ASAP1B_CCP file: " + asap1bCcp);

                using (TextReader reader = new StreamReader(asap1bCcp))
                {
                    XmlSerializer ccpSerializer = new XmlSerializer(typeof(IF_DATA_ASAP1B_CCP));
                    a2l.Project.Modules[0].IfDataAsap1bCcp = (IF_DATA_ASAP1B_CCP)ccpSerializer.Deserialize(reader);
                }
            }

            LogDetail(messageWriter, "Serializing the ASAP2 model");

            // remove schema namespaces, as A2l.Save does
            XmlSerializerNamespaces xmlNames = new XmlSerializerNamespaces();
            xmlNames.Add("", "");

            MemoryStream xml = new MemoryStream();
            new XmlSerializer(typeof(A2l)).Serialize(xml, a2l, xmlNames);
            xml.Position = 0;

            LogDetail(messageWriter, "Loading XSLT transform: " + xslTransformPath);

            XslCompiledTransform transform = new XslCompiledTransform();
            transform.Load(xslTransformPath);

            LogDetail(messageWriter, "Transforming the ASAP2 model into " + outputPath);

            // A StreamWriter writes UTF-8 without the byte order mark that ASAP2 readers do not expect.
            using (XmlReader reader = XmlReader.Create(xml))
            using (TextWriter output = new StreamWriter(outputPath))
            {
                transform.Transform(reader, null, output);
            }
        }

        static void LogDetail(IMessageCollector messageWriter, string text)
        {
            if (messageWriter != null)
            {
                messageWriter.Add(new Message(MessageCategory.Detail, text));
            }
        }
    }
}
