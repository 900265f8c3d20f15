/*
 * Pretty-prints an XML string. FormatXML parses it into an XmlDocument, saves that document
 * through an indenting writer into a memory stream, and reads the text back. Malformed input makes
 * LoadXml throw an XmlException, which reaches the caller.
 */
using System.IO;
using System.Xml;

namespace Assistant.Utils {
    public class XMLFormater {
        public static string FormatXML(string XMLstring) {
            return ConvertXmlDocumentToString(GetXmlDocument(XMLstring));
        }

        private static string ConvertXmlDocumentToString(XmlDocument xmlDocument) {
            MemoryStream memoryStream = new MemoryStream();
            XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, null) {
                Formatting = System.Xml.Formatting.Indented
            };
            xmlDocument.Save(xmlTextWriter);
            StreamReader streamReader = new StreamReader(memoryStream);
            // Saving leaves the stream at its end, so it is rewound before reading; without this,
            // ReadToEnd would return nothing.
            memoryStream.Position = 0;
            var xmlString = streamReader.ReadToEnd();
            streamReader.Close();
            memoryStream.Close();
            return xmlString;
        }

        private static XmlDocument GetXmlDocument(string xmlString) {
            var xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(xmlString);
            return xmlDocument;
        }
    }
}
