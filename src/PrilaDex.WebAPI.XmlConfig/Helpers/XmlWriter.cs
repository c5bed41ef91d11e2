/*
 * Serializes an object of the given type with XmlSerializer into an XML file.
 */
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace PrilaDex.WebAPI.XmlConfig.Helpers
{
    /// <summary>
    /// Zapis obiektu do pliku XML.
    /// </summary>
    public class XmlWriter : IXmlWriter
    {
        public void SaveDataToXml<T>(T data, string path)
        {
            var serializer = new XmlSerializer(typeof(T));
            // false overwrites any existing file instead of appending, and UTF8Encoding(false)
            // writes UTF-8 with no byte order mark.
            using (var writer = new StreamWriter(path, false, new UTF8Encoding(false)))
            {
                serializer.Serialize(writer, data);
            }
        }
    }
}
