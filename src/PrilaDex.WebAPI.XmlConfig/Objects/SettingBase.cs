using System.Xml.Serialization;

namespace PrilaDex.WebAPI.XmlConfig.Objects
{
    /// <summary>
    /// Pojedyncze ustawienie pliku WebAPI.config (klucz, wartość i - dla ustawień modułów - kod modułu).
    /// </summary>
    [XmlInclude(typeof(Setting))]
    public class SettingBase
    {
        [XmlAttribute]
        public string Module { get; set; }

        [XmlAttribute]
        public string Key { get; set; }

        [XmlAttribute]
        public string Value { get; set; }
    }
}
