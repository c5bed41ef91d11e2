using System.Xml.Serialization;

namespace PrilaDex.WebAPI.XmlConfig.Objects
{
    /// <summary>
    /// Użytkownik aplikacji (token ApplicationGUID) modułu ERP; hasło jest zaszyfrowane.
    /// </summary>
    public class ApplicationUser
    {
        [XmlAttribute]
        public string Module { get; set; }

        [XmlAttribute]
        public string Login { get; set; }

        [XmlAttribute]
        public string Password { get; set; }

        [XmlAttribute]
        public string ApplicationGUID { get; set; }

        [XmlAttribute]
        public int InstancesNumber { get; set; }
    }
}
