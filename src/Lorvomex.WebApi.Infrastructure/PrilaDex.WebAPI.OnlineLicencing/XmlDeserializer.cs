/*
 * Turns an XML string into an instance of T with XmlSerializer, replacing any failure with one
 * generic exception.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace PrilaDex.WebAPI.OnlineLicencing
{
    public class XmlDeserializer : IXmlDeserializer
    {
        public T Deserialize<T>(string xmlString)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                using (StringReader reader = new StringReader(xmlString))
                {
                    T data = (T)serializer.Deserialize(reader);
                    return data;
                }
            }
            catch (Exception)
            {
                // Any cause, including a null xmlString or malformed XML, ends up here. The
                // original exception is not attached as InnerException.
                throw new Exception("Błąd deserializacji");
            }
        }
    }
}
