/*
 * Round-trips the settings file: WriteAndLoad fills a RootElement, writes it with XmlWriter into
 * the application base directory, and reads it back by file name through XmlSettingsProvider.
 * LicenceTests uses the same helper to build its container. The tests check how
 * CommonSettingsProvider and the provider expose addresses, numbers, times, module flags,
 * application users, passwords and experimental feature flags, and which defaults apply when a key
 * or the whole file is absent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PrilaDex.WebAPI.Base.Enums;
using PrilaDex.WebAPI.Base.Objects;
using PrilaDex.WebAPI.Core.Services;
using PrilaDex.WebAPI.XmlConfig;
using PrilaDex.WebAPI.XmlConfig.Helpers;
using PrilaDex.WebAPI.XmlConfig.Objects;
using Xunit;

namespace PrilaDex.WebAPI.Core.Tests
{
    public class SettingsFileTests
    {
        /// <summary>Zapis pliku tak jak konfigurator (FormConfigurator.saveConfiguration) i odczyt przez XmlSettingsProvider.</summary>
        internal static XmlSettingsProvider WriteAndLoad(string fileName, Action<RootElement> fill)
        {
            // The lists start empty rather than null, so fill can add to them directly.
            var root = new RootElement
            {
                MainSettings = new List<SettingBase>(),
                ModuleSettings = new List<SettingBase>(),
                ApplicationUsers = new List<ApplicationUser>(),
                ExperimentalFeatures = new List<FeatureFlagSetting>()
            };
            fill(root);
            // The file is written under the application base directory but loaded by bare file
            // name; ConfiguratorFile_IsReadByServerSettings moves the current directory away to
            // check that the name is not resolved against it.
            new XmlWriter().SaveDataToXml(root, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName));
            return new XmlSettingsProvider(new XmlReader()).Initialize(fileName);
        }

        [Fact]
        public void ConfiguratorFile_IsReadByServerSettings()
        {
            var encrypter = new PasswordEncrypter();
            var appGuid = Guid.NewGuid();
            var current = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Path.GetTempPath(); // usługa Windows startuje w System32
            XmlSettingsProvider settings;
            try
            {
                settings = WriteAndLoad("WebAPI.settings-test.config", root =>
                {
                    // Two AddressMapping entries with the same key are both kept, in file order,
                    // and returned as Endpoints.
                    root.MainSettings.Add(new Setting { Key = "AddressMapping", Value = "http://127.0.0.1:8080" });
                    root.MainSettings.Add(new Setting { Key = "AddressMapping", Value = "https://localhost:8443" });
                    root.MainSettings.Add(new Setting { Key = "SessionIdleTimeoutMinutes", Value = 15.ToString() });
                    // The TimeSpan is stored as its string form and read back through
                    // GetValue<TimeSpan>.
                    root.MainSettings.Add(new Setting { Key = "UpdateCurrencyRatesTime", Value = new TimeSpan(8, 30, 0).ToString() });
                    root.MainSettings.Add(new Setting { Key = "ApplicationGUID", Value = appGuid.ToString() });
                    root.ModuleSettings.Add(new Setting { Module = "HMF", Key = "Run", Value = false.ToString() });
                    root.ModuleSettings.Add(new Setting { Module = "HMF", Key = "Altero", Value = true.ToString() });
                    root.ModuleSettings.Add(new Setting { Module = "HMF", Key = "Login", Value = "Admin" });
                    root.ModuleSettings.Add(new Setting { Module = "HMF", Key = "Password", Value = encrypter.Encrypt("tajne") });
                    root.ModuleSettings.Add(new Setting { Module = "FKF", Key = "Run", Value = true.ToString() });
                    root.ModuleSettings.Add(new Setting { Module = "FKF", Key = "Server", Value = "SQL01" });
                    root.ApplicationUsers.Add(new ApplicationUser { Module = "HMF", Login = "Kasa", Password = encrypter.Encrypt("p2"), ApplicationGUID = Guid.Empty.ToString(), InstancesNumber = 2 });
                    root.ApplicationUsers.Add(new ApplicationUser { Module = "FKF", Login = "Ksieg", Password = "", ApplicationGUID = Guid.NewGuid().ToString(), InstancesNumber = 1 });
                    root.ExperimentalFeatures.Add(new FeatureFlagSetting { Feature = FeaturesGuids.EntityFrameworkGuid, IsEnabled = ExperimentalFeatureStatus.Enabled, Visible = false });
                });
            }
            finally
            {
                // Restoring the directory in finally means a failed load cannot leave later tests
                // running in the temporary directory.
                Environment.CurrentDirectory = current;
            }

            var common = new CommonSettingsProvider(settings);
            Assert.Equal(new[] { "http://127.0.0.1:8080", "https://localhost:8443" }, common.Endpoints);
            Assert.Equal(15, common.SessionIdleTimeoutMinutes);
            // DictionaryBufferRefreshRateMinutes and CurrentLicenceModuleCode are not in the file,
            // so 5 and WAF come from the program, not the file.
            Assert.Equal(5, common.DictionaryBufferRefreshRateMinutes);
            Assert.False(common.HMF_Run);
            Assert.True(common.HMF_Altero);
            Assert.True(common.FKF_Run);
            Assert.Equal("SQL01", common.FKF_Server);
            Assert.Equal("WAF", common.CurrentLicenceModuleCode);
            Assert.Equal(new TimeSpan(8, 30, 0), settings.GetValue<TimeSpan>("UpdateCurrencyRatesTime", null));

            // Flagi: definicje programu + zapisany stan; Serilog istnieje, choć plik go nie zawiera.
            Assert.Equal(ExperimentalFeatureStatus.Default, common.ExperimentalFeatures[FeaturesGuids.SerilogGuid].IsEnabled);
            var ef = common.ExperimentalFeatures[FeaturesGuids.EntityFrameworkGuid];
            Assert.Equal(ExperimentalFeatureStatus.Enabled, ef.IsEnabled);
            Assert.False(ef.Visible);

            // HMF users list the module's own Login first, with the main ApplicationGUID and the
            // encrypted module Password that decrypts to tajne. The application users follow in
            // order, so Kasa is second with 2 instances.
            var users = settings.GetUserInformations("HMF");
            Assert.Equal(new[] { "Admin", "Kasa" }, users.Select(u => u.Login));
            Assert.Equal(appGuid, users[0].ApplicationGuid);
            Assert.Equal("tajne", encrypter.Decrypt(users[0].Password));
            Assert.Equal(2, users[1].InstancesNumber);
            // FKF has one application user and no Login setting, giving a count of 1.
            Assert.Equal(1, settings.GetNumberOfRegisteredUsers("FKF"));
        }

        [Fact]
        public void MissingFile_GivesProgramDefaults()
        {
            // A missing file does not throw, and each checked value falls back to its default,
            // including the Serilog flag, which comes from the program's feature definitions.
            var settings = new XmlSettingsProvider(new XmlReader()).Initialize("no-such-WebAPI.config");
            var common = new CommonSettingsProvider(settings);

            Assert.True(common.HMF_Run);
            Assert.False(common.HMF_Altero);
            Assert.Equal(60, common.SessionIdleTimeoutMinutes);
            Assert.Empty(common.Endpoints);
            Assert.True(common.ExperimentalFeatures.ContainsKey(FeaturesGuids.SerilogGuid));
        }
    }
}
