// Stand-in for PrilaDex.OnlineLicencing (licensing library): licence of one module.
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PrilaDex.OnlineLicencing.Interfaces.Entities
{
    public class Licence
    {
        public string Module { get; set; }
        public string LicenceNumber { get; set; }
        public string VersionMin { get; set; }
        public string VersionMax { get; set; }
        public bool MultiCompany { get; set; }

        [XmlArrayItem("Functionality")]
        public List<Functionality> Functionalities { get; set; } = new List<Functionality>();
    }
}
