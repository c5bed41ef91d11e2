/*
 * Root object that XmlSerializer writes to and reads from the WebAPI configuration file: main and
 * module key/value settings, application users and saved feature states. Each list starts empty so
 * a new root serializes with empty sections.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PrilaDex.WebAPI.XmlConfig.Objects
{
    /// <summary>
    /// Korzeń pliku WebAPI.config zapisywanego przez konfigurator i czytanego przez serwer.
    /// </summary>
    [XmlRoot("WebAPIConfiguration")]
    public class RootElement
    {
        /// <summary>
        /// An item is written as a Setting or a SettingBase element according to its runtime type,
        /// and both element names are read back into this list.
        /// </summary>
        [XmlArrayItem("Setting", typeof(Setting))]
        [XmlArrayItem("SettingBase", typeof(SettingBase))]
        public List<SettingBase> MainSettings { get; set; } = new List<SettingBase>();

        [XmlArrayItem("Setting", typeof(Setting))]
        [XmlArrayItem("SettingBase", typeof(SettingBase))]
        public List<SettingBase> ModuleSettings { get; set; } = new List<SettingBase>();

        /// <summary>
        /// Each application user is stored as a User element.
        /// </summary>
        [XmlArrayItem("User")]
        public List<ApplicationUser> ApplicationUsers { get; set; } = new List<ApplicationUser>();

        /// <summary>
        /// Each saved feature state is stored as a Feature element.
        /// </summary>
        [XmlArrayItem("Feature")]
        public List<FeatureFlagSetting> ExperimentalFeatures { get; set; } = new List<FeatureFlagSetting>();
    }
}
