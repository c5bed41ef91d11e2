/*
 * Deserializes an object of the given type from an XML file with XmlSerializer.
 */
using System.IO;
using System.Xml.Serialization;

namespace PrilaDex.WebAPI.XmlConfig.Helpers
{
    /// <summary>
    /// Odczyt obiektu z pliku XML.
    /// </summary>
    public class XmlReader : IXmlReader
    {
        public T LoadDataFromXml<T>(string path)
        {
            var serializer = new XmlSerializer(typeof(T));
            // FileMode.Open throws when the file is missing; FileShare.ReadWrite lets the file be
            // read while another process has it open for writing.
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                return (T)serializer.Deserialize(stream);
            }
        }
    }
}
