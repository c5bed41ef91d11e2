/*
 * Writes an object of type T to XML at a path.
 */
namespace PrilaDex.WebAPI.XmlConfig
{
    public interface IXmlWriter
    {
        void SaveDataToXml<T>(T data, string path);
    }
}
