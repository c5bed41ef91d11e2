/*
 * Reads and writes settings on a RootElement loaded from XML config: plain key/value main
 * settings, module-scoped settings, application users and experimental feature flags. The typed
 * getters look up the raw string and hand it to ConvertToTypedValue. The endpoint and multi-user
 * getters build view models on top of the string getters. The RootElement is passed by ref but
 * never replaced, only read or changed in place, so callers see every Add on the same object.
 * Stored user passwords are decrypted through the injected IPasswordEncrypter when users are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Base.Objects;
using PrilaDex.WebAPI.Configurator.Interfaces;
using PrilaDex.WebAPI.Configurator.Models;
using PrilaDex.WebAPI.XmlConfig.Objects;
using XmlSetting = PrilaDex.WebAPI.XmlConfig.Objects.Setting;

namespace PrilaDex.WebAPI.Configurator.Services
{
    public class ConfiguratorService : IConfiguratorService
    {
        /// <summary>
        /// Used only to decrypt stored passwords in the multi-user getters; nothing in this class
        /// encrypts.
        /// </summary>
        private readonly IPasswordEncrypter passwordEncrypter;

        public ConfiguratorService(IPasswordEncrypter passwordEncrypter)
        {
            this.passwordEncrypter = passwordEncrypter;
        }

        /// <summary>
        /// Appends without checking for an existing key. The getters use Find, so an earlier entry
        /// with the same key wins over a later one.
        /// </summary>
        public void AddMainSettings(ref RootElement root, string key, string val)
        {
            root.MainSettings.Add(new XmlSetting { Key = key, Value = val });
        }

        /// <summary>
        /// Follows the same append-only rule as AddMainSettings, scoped by module. Lookups match
        /// both module and key, so the same key can exist once per module.
        /// </summary>
        public void AddModuleSettings(ref RootElement root, string module, string key, string val) 
        {
            root.ModuleSettings.Add(new XmlSetting { Module = module, Key = key, Value = val });
        }

        /// <summary>
        /// A null root, a null list or an absent key returns defaultValue without converting. A
        /// value that is present but malformed still goes to ConvertToTypedValue, where the
        /// conversion throws instead of falling back.
        /// </summary>
        public T GetMainSettings<T>(ref RootElement root, string key, T defaultValue = default) where T : struct
        {
            // The key match is case-sensitive ordinal equality and takes the first matching entry.
            var value = root?.MainSettings?.Find(x => x.Key.Equals(key))?.Value;
            if (value == null)
            {
                return defaultValue;
            }

            return ConvertToTypedValue(value, defaultValue);
        }

        /// <summary>
        /// This string overload returns the raw value, so an empty string stored in the XML comes
        /// back as empty, not as defaultValue.
        /// </summary>
        public string GetMainSettings(ref RootElement root, string key, string defaultValue= null) => root?.MainSettings?.Find(x => x.Key.Equals(key))?.Value ?? defaultValue;

        /// <summary>
        /// Both Key and Module must match exactly; for example, module "HMF", key "InstancesNumber"
        /// and value "3" yield 3 for T = int.
        /// </summary>
        public T GetModuleSettings<T>(ref RootElement root, string module, string key, T defaultValue = default) where T : struct
        {
            var value = root?.ModuleSettings?.Find(x => x.Key.Equals(key) && x.Module.Equals(module))?.Value;
            if (value == null)
            {
                return defaultValue;
            }

            return ConvertToTypedValue(value, defaultValue);
        }
        public string GetModuleSettings(ref RootElement root, string module, string key, string defaultValue = null)
            => root?.ModuleSettings?.Find(x => x.Key.Equals(key) && x.Module.Equals(module))?.Value ?? defaultValue;

        /// <summary>
        /// Creates the user list on first use, so a config without ApplicationUsers can still
        /// receive users. The password is stored as passed, and the user getters later call Decrypt
        /// on it.
        /// </summary>
        public void AddMultiUser(ref RootElement root, string module, string login, string password, string token, int instanceNumber)
        {
            if (root.ApplicationUsers == null)
            {
                root.ApplicationUsers = new List<ApplicationUser>();
            }
            root.ApplicationUsers.Add(new()
            {
                Module = module,
                Login = login,
                Password = password,
                ApplicationGUID = token,
                InstancesNumber = instanceNumber
            });
        }

        /// <summary>
        /// Converts each FeatureFlag to its saved form keyed by Id. Entries are appended, so saving
        /// the same flag twice leaves two settings; GetExperimentalFeatures applies them in order,
        /// so the last one wins.
        /// </summary>
        public void AddExperimentalFeatures(RootElement root, List<FeatureFlag> experimentalFeatures)
        {
            if (root.ExperimentalFeatures == null)
            {
                root.ExperimentalFeatures = new List<FeatureFlagSetting>();
            }
            root.ExperimentalFeatures.AddRange(experimentalFeatures.Select(f => new FeatureFlagSetting { Feature = f.Id, IsEnabled = f.IsEnabled, Visible = f.Visible }));
        }

        /// <summary>
        /// Each main setting with key AddressMapping becomes one EndpointModel, in stored order. A
        /// blank value maps to null, so the list can contain null entries. A null root yields an
        /// empty list.
        /// </summary>
        public List<EndpointModel> GetEndpoints(ref RootElement root)
        {
            var list = new List<EndpointModel>();
            var addressMappings = root?.MainSettings?.Where(x => "AddressMapping".Equals(x.Key))?.ToList();
            if (addressMappings != null)
            {
                foreach (var mapping in addressMappings)
                {
                    list.Add(mapEndpoint(mapping.Value));
                }
            }
            return list;
        }

        /// <summary>
        /// Builds the HMF user list in two parts. First comes a single user stored as HMF module
        /// settings, added only when its Login is non-empty; then every ApplicationUser with Module
        /// HMF.
        /// </summary>
        public List<MultiUserModel> GetMultiUserHm(ref RootElement root)
        {
            var list = new List<MultiUserModel>();
            // The settings-based user has no token of its own and takes the main ApplicationGUID.
            var applicationGuid = GetMainSettings(ref root, "ApplicationGUID");
            var userLogin = GetModuleSettings(ref root, "HMF", "Login");
            if (!string.IsNullOrEmpty(userLogin))
            {
                // Defaults to one instance when InstancesNumber is absent.
                var instanceNumber = GetModuleSettings(ref root, "HMF", "InstancesNumber", 1);
                var encryptedPassword = GetModuleSettings(ref root, "HMF", "Password");
                // An empty or missing stored password gives an empty string instead of calling
                // Decrypt.
                var password = !string.IsNullOrEmpty(encryptedPassword)
                    ? passwordEncrypter.Decrypt(encryptedPassword)
                    : string.Empty;
                MultiUserModel hmUser = new()
                {
                    UserLogin = userLogin,
                    UserPassword = password,
                    InstanceNumber = instanceNumber,
                    Token = applicationGuid
                };
                list.Add(hmUser);
            }
            // The module match here uses ==, which is also case-sensitive. These users carry their
            // own GUID and instance count, and their Password goes to Decrypt without an emptiness
            // check.
            var multiUsers = root?.ApplicationUsers?.Where(x => x.Module == "HMF");
            if (multiUsers != null)
            {
                foreach(var user in multiUsers)
                {
                    MultiUserModel model = new MultiUserModel();
                    model.Token = user.ApplicationGUID;
                    model.InstanceNumber = user.InstancesNumber;
                    model.UserLogin = user.Login;
                    model.UserPassword = passwordEncrypter.Decrypt(user.Password);
                    list.Add(model);
                }
            }
            return list;
        }

        /// <summary>
        /// Builds the list the same way as GetMultiUserHm, with module FKF in place of HMF. The
        /// settings-based user comes first when it has a Login.
        /// </summary>
        public List<MultiUserModel> GetMultiUserFk(ref RootElement root)
        {
            var list = new List<MultiUserModel>();
            var applicationGuid = GetMainSettings(ref root, "ApplicationGUID");
            var userLogin = GetModuleSettings(ref root, "FKF", "Login");
            if (!string.IsNullOrEmpty(userLogin))
            {
                var instanceNumber = GetModuleSettings(ref root, "FKF", "InstancesNumber", 1);
                var encryptedPassword = GetModuleSettings(ref root, "FKF", "Password");
                var password = !string.IsNullOrEmpty(encryptedPassword)
                    ? passwordEncrypter.Decrypt(encryptedPassword)
                    : string.Empty;
                MultiUserModel hmUser = new()
                {
                    UserLogin = userLogin,
                    UserPassword = password,
                    InstanceNumber = instanceNumber,
                    Token = applicationGuid
                };
                list.Add(hmUser);
            }
            var multiUsers = root?.ApplicationUsers?.Where(x => x.Module == "FKF");
            if (multiUsers != null)
            {
                foreach (var user in multiUsers)
                {
                    MultiUserModel model = new MultiUserModel();
                    model.Token = user.ApplicationGUID;
                    model.InstanceNumber = user.InstancesNumber;
                    model.UserLogin = user.Login;
                    model.UserPassword = passwordEncrypter.Decrypt(user.Password);
                    list.Add(model);
                }
            }
            return list;
        }

        private EndpointModel mapEndpoint(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            // Removes trailing slashes and spaces so that no '/' follows the port.
            var endpoint = value.TrimEnd('/', ' ');

            EndpointModel model = new EndpointModel();

            //https://127.0.0.1:8080
            if (endpoint.StartsWith("https://"))
            {
                model.Prefix = "https://";
            }
            //http://127.0.0.1:8080
            else if (endpoint.StartsWith("http://"))
            {
                model.Prefix = "http://";
            }
            // Prefix stays null when neither scheme matches, and the string is then parsed as it
            // is.
            endpoint = model.Prefix == null ? endpoint : endpoint.Replace(model.Prefix, String.Empty);

            var indexOfPortDelimiter=endpoint.IndexOf(':');
            // A colon at index 0 fails this test, so ":8080" becomes the whole Address rather than
            // a port.
            if(indexOfPortDelimiter>0)
            {
                model.Address = endpoint.Substring(0, indexOfPortDelimiter);
                // After the address is removed, the remainder starts with ':'. The length check
                // skips a bare ":", so Port stays null for "host:".
                endpoint=endpoint.Replace(model.Address,String.Empty);
                if(endpoint.Length>1)
                {
                    // \w:8060
                    model.Port=endpoint.Substring(1,endpoint.Length-1);
                }
            }
            else
            {
                model.Address = endpoint;
            }

            return model;
        }

        /// <summary>
        /// Supports int, bool, decimal, DateTime and TimeSpan; any other struct returns
        /// defaultValue untouched. Convert and TimeSpan.Parse throw on text they cannot parse; for
        /// example, "abc" for int raises FormatException. Convert.ChangeType boxes the parsed value
        /// so it can be cast back to T.
        /// </summary>
        private T ConvertToTypedValue<T>(string value, T defaultValue) where T : struct
        {
            switch (Type.GetTypeCode(typeof(T)))
            {
                case TypeCode.Int32: return (T)Convert.ChangeType(Convert.ToInt32(value), typeof(T));
                case TypeCode.Boolean: return (T)Convert.ChangeType(Convert.ToBoolean(value), typeof(T));
                case TypeCode.Decimal: return (T)Convert.ChangeType(Convert.ToDecimal(value), typeof(T));
                case TypeCode.DateTime: return (T)Convert.ChangeType(Convert.ToDateTime(value), typeof(T));
                // TimeSpan has no TypeCode of its own and reports Object, so it is matched by
                // type; "00:05:00" parses to five minutes.
                case TypeCode.Object: if (typeof(T) == typeof(TimeSpan)) return (T)Convert.ChangeType(TimeSpan.Parse(value), typeof(T)); break;
            }
            return defaultValue;
        }

        /// <summary>
        /// Starts from the flag definitions and overlays saved settings by Id. IsEnabled always
        /// comes from the saved entry, and Visible only when it was saved with a value. Saved
        /// entries with no matching definition are ignored. The returned list is the definitions
        /// list, with its flags changed in place.
        /// </summary>
        public List<FeatureFlag> GetExperimentalFeatures(RootElement root)
        {
            var features = ApplicationInformation.GetFeatureFlagsDefinitions();
            var dict = new Dictionary<Guid, FeatureFlag>();
            // Indexer assignment lets a later definition with a repeated Id replace the earlier
            // one in the lookup instead of throwing.
            features.ForEach(flag => dict[flag.Id] = flag);
            var experimentalFeaturesSaved = root?.ExperimentalFeatures;
            if (experimentalFeaturesSaved == null)
            {
                // With no saved settings, the definitions are returned with their own defaults.
                return features;
            }
            foreach (var settings in experimentalFeaturesSaved)
            {
                dict.TryGetValue(settings.Feature, out var feature);
                if (feature != null)
                {
                    feature.IsEnabled = settings.IsEnabled;
                    if (settings.Visible.HasValue)
                        feature.Visible = settings.Visible.Value;
                }
            }
            return features;
        }
    }
}
