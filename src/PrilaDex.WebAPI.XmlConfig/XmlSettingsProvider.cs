/*
 * Reads the settings file once into a RootElement and answers typed lookups from it: a key alone
 * searches the main settings, a module code plus a key searches the module settings. Initialize
 * must be called first; before that, and when the file is missing, lookups see an empty root.
 * Typed getters fall back to a default for absent or blank values and parse the rest with the
 * invariant culture, throwing when parsing fails. User lists merge a module's own login with the
 * ApplicationUsers section, and feature flags lay saved states over the program's definitions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Base.Objects;
using PrilaDex.WebAPI.XmlConfig.Objects;

namespace PrilaDex.WebAPI.XmlConfig
{
    /// <summary>
    /// Ustawienia z pliku WebAPI.config (RootElement zapisany przez konfigurator).
    /// Przeciążenia z samym kluczem czytają ustawienia główne, z (moduł, klucz) - ustawienia modułów.
    /// </summary>
    public class XmlSettingsProvider : ISettingsProvider
    {
        private readonly IXmlReader _xmlReader;
        /// <summary>
        /// Starts empty so lookups made before Initialize find nothing instead of failing;
        /// Initialize replaces it.
        /// </summary>
        private RootElement _root = new RootElement();

        public XmlSettingsProvider(IXmlReader xmlReader)
        {
            _xmlReader = xmlReader;
        }

        /// <summary>Pełna ścieżka wczytanego pliku.</summary>
        public string FileName { get; private set; }

        /// <summary>
        /// Wczytuje plik ustawień. Nazwa względna odnosi się do katalogu programu
        /// (usługa Windows startuje z katalogiem bieżącym System32).
        /// </summary>
        public XmlSettingsProvider Initialize(string fileName)
        {
            FileName = Path.IsPathRooted(fileName) ? fileName : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
            // A missing file gives an empty root rather than an error, while a file that exists
            // but cannot be parsed lets the reader's exception through. Calling Initialize again
            // discards what was loaded before.
            _root = File.Exists(FileName) ? _xmlReader.LoadDataFromXml<RootElement>(FileName) ?? new RootElement() : new RootElement();
            return this;
        }

        /// <summary>
        /// Unlike Find, which keeps only the last match, this returns every main setting with the
        /// key in file order, so a key written three times gives three values; module settings are
        /// never searched.
        /// </summary>
        public List<string> GetList(string key) =>
            (_root.MainSettings ?? new List<SettingBase>()).Where(s => s.Key == key).Select(s => s.Value).ToList();

        public string GetString(string key) => Find(null, key)?.Value;

        public string GetString(string module, string key) => Find(module, key)?.Value;

        /// <summary>
        /// The value is trimmed first in Get, but "1 000" or "12.5" still throw FormatException.
        /// </summary>
        public int GetInt(string key, int? defaultValue = null) => Get(null, key, defaultValue, v => int.Parse(v, CultureInfo.InvariantCulture));

        public int GetInt(string module, string key, int? defaultValue = null) => Get(module, key, defaultValue, v => int.Parse(v, CultureInfo.InvariantCulture));

        /// <summary>
        /// Comma decimals are accepted; see ParseDecimal.
        /// </summary>
        public decimal GetDecimal(string key, decimal? defaultValue = null) => Get(null, key, defaultValue, ParseDecimal);

        public decimal GetDecimal(string module, string key, decimal? defaultValue = null) => Get(module, key, defaultValue, ParseDecimal);

        public DateTime GetDateTime(string key, DateTime? defaultValue = null) => Get(null, key, defaultValue, v => DateTime.Parse(v, CultureInfo.InvariantCulture));

        public DateTime GetDateTime(string module, string key, DateTime? defaultValue = null) => Get(module, key, defaultValue, v => DateTime.Parse(v, CultureInfo.InvariantCulture));

        /// <summary>
        /// bool.Parse ignores case, so "True" and "false" work, but "1" or "yes" throw.
        /// </summary>
        public bool GetBool(string key, bool? defaultValue = null) => Get(null, key, defaultValue, bool.Parse);

        public bool GetBool(string module, string key, bool? defaultValue = null) => Get(module, key, defaultValue, bool.Parse);

        public bool TryGetString(string key, out string value) => TryGetString(null, key, out value);

        public bool TryGetString(string module, string key, out string value)
        {
            value = Find(module, key)?.Value;
            // Only an absent key or a missing Value attribute gives false; a stored empty string
            // returns true.
            return value != null;
        }

        /// <summary>
        /// Użytkownicy modułu: użytkownik główny (Login/Password/InstancesNumber modułu z ApplicationGUID ustawień głównych)
        /// oraz użytkownicy z sekcji ApplicationUsers. Hasła pozostają zaszyfrowane.
        /// </summary>
        public List<UserInformation> GetUserInformations(string module)
        {
            var users = new List<UserInformation>();
            var login = GetString(module, "Login");
            // A main user for the module exists only when the module has a non-empty Login
            // setting.
            if (!string.IsNullOrEmpty(login))
            {
                // InstancesNumber is 1 when blank or absent. ApplicationGUID is read from the main
                // settings, not the module's, and an unreadable value becomes Guid.Empty.
                users.Add(new UserInformation
                {
                    Login = login,
                    Password = GetString(module, "Password"),
                    InstancesNumber = GetInt(module, "InstancesNumber", 1),
                    ApplicationGuid = ParseGuid(GetString("ApplicationGUID"))
                });
            }

            // ApplicationUsers entries are matched by exact, case-sensitive module code and follow
            // the main user in file order; their InstancesNumber is taken as stored, with no
            // default.
            users.AddRange((_root.ApplicationUsers ?? new List<ApplicationUser>())
                .Where(u => u.Module == module)
                .Select(u => new UserInformation
                {
                    Login = u.Login,
                    Password = u.Password,
                    InstancesNumber = u.InstancesNumber,
                    ApplicationGuid = ParseGuid(u.ApplicationGUID)
                }));

            return users;
        }

        /// <summary>
        /// Counts both kinds, so a module with a Login setting and two matching User entries gives
        /// 3.
        /// </summary>
        public int GetNumberOfRegisteredUsers(string module) => GetUserInformations(module).Count;

        /// <summary>
        /// Definicje funkcji eksperymentalnych programu uzupełnione o stan zapisany w pliku (jak w konfiguratorze).
        /// </summary>
        public List<FeatureFlag> GetFeatureFlagsConfiguration()
        {
            var features = ApplicationInformation.GetFeatureFlagsDefinitions();
            foreach (var saved in _root.ExperimentalFeatures ?? new List<FeatureFlagSetting>())
            {
                // Saved entries whose Guid matches no definition are ignored; when two saved
                // entries share a Guid, the later one wins because it is applied last.
                var feature = features.FirstOrDefault(f => f.Id == saved.Feature);
                if (feature == null)
                    continue;
                // IsEnabled is always overwritten by a saved entry, while Visible changes only
                // when it was stored.
                feature.IsEnabled = saved.IsEnabled;
                if (saved.Visible.HasValue)
                    feature.Visible = saved.Visible.Value;
            }
            return features;
        }

        /// <summary>
        /// Note the order key, then module; a null module reads the main settings. An absent key
        /// gives default(T), such as 0 or null, but an empty stored value goes to Convert and, for
        /// int, throws.
        /// </summary>
        public T GetValue<T>(string key, string module)
        {
            var value = Find(module, key)?.Value;
            return value == null ? default : Convert<T>(value);
        }

        /// <summary>
        /// Every setting of the module, in file order and with duplicates kept; ToList converts all
        /// values at once, so a bad value throws here rather than while the caller enumerates.
        /// </summary>
        public IEnumerable<(string key, T value)> GetModuleValues<T>(string module) =>
            (_root.ModuleSettings ?? new List<SettingBase>())
                .Where(s => s.Module == module)
                .Select(s => (s.Key, Convert<T>(s.Value)))
                .ToList();

        /// <summary>
        /// With a null module, main settings are matched by key alone, whatever their Module
        /// attribute; otherwise module settings must match both key and module. Keys compare
        /// case-sensitively and the last match wins, so Port=80 followed by Port=8080 gives 8080.
        /// </summary>
        private SettingBase Find(string module, string key)
        {
            var settings = module == null ? _root.MainSettings : _root.ModuleSettings;
            return settings?.LastOrDefault(s => s.Key == key && (module == null || s.Module == module));
        }

        /// <summary>
        /// A missing, empty or whitespace value gives defaultValue, or default(T) when none is
        /// given (0, false, DateTime.MinValue). Example: " 42 " is trimmed and parsed to 42.
        /// </summary>
        private T Get<T>(string module, string key, T? defaultValue, Func<string, T> parse) where T : struct
        {
            var value = Find(module, key)?.Value;
            if (string.IsNullOrWhiteSpace(value))
                return defaultValue ?? default;
            return parse(value.Trim());
        }

        /// <summary>
        /// Commas become dots before invariant parsing, so "12,5" gives 12.5; a value with
        /// thousands separators such as "1,234.5" becomes "1.234.5" and throws.
        /// </summary>
        private static decimal ParseDecimal(string value) =>
            decimal.Parse(value.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture);

        /// <summary>
        /// Null or malformed text gives Guid.Empty instead of an exception.
        /// </summary>
        private static Guid ParseGuid(string value) => Guid.TryParse(value, out var guid) ? guid : Guid.Empty;

        /// <summary>
        /// TimeSpan and Guid are handled apart because Convert.ChangeType cannot turn a string into
        /// them; "01:30:00" becomes one and a half hours. All other types go through ChangeType
        /// with the invariant culture.
        /// </summary>
        private static T Convert<T>(string value)
        {
            if (typeof(T) == typeof(TimeSpan))
                return (T)(object)TimeSpan.Parse(value, CultureInfo.InvariantCulture);
            if (typeof(T) == typeof(Guid))
                return (T)(object)Guid.Parse(value);
            return (T)System.Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
