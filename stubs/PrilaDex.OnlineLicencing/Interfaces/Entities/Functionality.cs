// Stand-in for PrilaDex.OnlineLicencing (licensing library): licensed functionality of a module.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PrilaDex.OnlineLicencing.Interfaces.Entities
{
    public class Functionality
    {
        public string Code { get; set; }
        public DateTime ValidTo { get; set; }
        public int UseLimit { get; set; }

        [XmlArrayItem("Number")]
        public List<FunctionalityNumber> Numbers { get; set; } = new List<FunctionalityNumber>();
    }
}
