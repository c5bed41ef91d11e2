// Stand-in for PrilaDex.OnlineLicencing (licensing library): licence document deserialised from the licence XML.
using System.Xml.Serialization;

namespace PrilaDex.OnlineLicencing.Interfaces.Entities
{
    [XmlRoot("LicenceData")]
    public class LicenceData
    {
        public Licences Licences { get; set; }
    }
}
