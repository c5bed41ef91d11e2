// Stand-in for PrilaDex.OnlineLicencing (licensing library): the list of licences of one target.
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PrilaDex.OnlineLicencing.Interfaces.Entities
{
    public class Licences
    {
        public string TargetId { get; set; }

        [XmlElement("Licence")]
        public List<Licence> Items { get; set; } = new List<Licence>();
    }
}
