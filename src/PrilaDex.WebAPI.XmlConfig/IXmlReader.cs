/*
 * Reads an object of a caller-chosen type T from XML at a path.
 */
namespace PrilaDex.WebAPI.XmlConfig
{
    public interface IXmlReader
    {
        T LoadDataFromXml<T>(string path);
    }
}
