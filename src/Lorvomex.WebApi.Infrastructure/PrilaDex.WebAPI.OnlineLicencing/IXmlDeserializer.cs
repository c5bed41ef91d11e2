/*
 * Contract for turning an XML string into a caller-chosen type.
 */
namespace PrilaDex.WebAPI.OnlineLicencing
{
    public interface IXmlDeserializer
    {
        T Deserialize<T>(string xmlString);
    }
}
