/*
 * Drives the configurator form end to end. Each test writes or deletes the shared XML
 * configuration file, opens the form on the container the program builds, presses buttons by
 * invoking private handlers through reflection, and checks what the server-side settings providers
 * read back. All tests share one file path and one WinForms message loop, which is why the
 * assembly attribute turns off parallel runs. Asynchronous loads and saves advance only while Pump
 * processes window messages. The default exchange rate tests swap the ERP database for an EF Core
 * in-memory one seeded per test.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Lorvomex.WebApi.CurrencyExchange.Shared.DbContext;
using Lorvomex.WebApi.CurrencyExchange.Shared.Interfaces;
using Lorvomex.WebApi.CurrencyExchange.Shared.Models;
using Lorvomex.WebApi.CurrencyExchange.Shared.Models.DbModels;
using Lorvomex.WebApi.CurrencyExchange.Shared.Models.Services;
using Microsoft.EntityFrameworkCore;
using PrilaDex.WebAPI.Configurator;
using PrilaDex.WebAPI.Configurator.Helpers;
using PrilaDex.WebAPI.Configurator.Interfaces;
using PrilaDex.WebAPI.Configurator.Models;
using PrilaDex.WebAPI.Configurator.Services;
using PrilaDex.WebAPI.Configurator.UI;
using PrilaDex.WebAPI.Core.Helpers;
using PrilaDex.WebAPI.Core.Services;
using PrilaDex.WebAPI.DAL.MultiConnection;
using PrilaDex.WebAPI.XmlConfig;
using PrilaDex.WebAPI.XmlConfig.Helpers;
using PrilaDex.WebAPI.XmlConfig.Objects;
using Unity;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PrilaDex.WebAPI.Configurator.Tests
{
    /// <summary>
    /// The configurator's form, opened as Program builds it (needs a display: run under xvfb-run).
    /// </summary>
    public class FormConfiguratorTests
    {
        /// <summary>
        /// Despite its name the set includes public members, so the reflection helpers reach
        /// handlers and fields of either visibility.
        /// </summary>
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        /// <summary>
        /// One path shared by all tests; each test overwrites or deletes the file before opening
        /// the form, so earlier tests leave nothing behind.
        /// </summary>
        private static string ConfigPath => ConfigurationHelper.Instance.ConfigurationFileFullPath;

        [Fact]
        public void WebApiConfig_LoadedEditedAndSaved_IsWhatTheServerReads()
        {
            // The same instance encrypts the seeded passwords and later decrypts what the save
            // wrote.
            var encrypter = new PasswordEncrypter();
            // Seeded as the main ApplicationGUID and expected later as the ApplicationGuid of the
            // first HMF user.
            var legacyToken = Guid.NewGuid();
            var root = new RootElement();
            // Two endpoints in different shapes: one with a scheme and a trailing slash, one with
            // neither. The form splits each into prefix, address and port.
            root.MainSettings.Add(new Setting { Key = "AddressMapping", Value = "https://srv.local:8443/" });
            root.MainSettings.Add(new Setting { Key = "AddressMapping", Value = "localhost:8080" });
            root.MainSettings.Add(new Setting { Key = "ServiceName", Value = "PrilaDexWebAPI" });
            root.MainSettings.Add(new Setting { Key = "ApplicationGUID", Value = legacyToken.ToString() });
            root.ModuleSettings.Add(new Setting { Module = "HMF", Key = "Server", Value = @"sql01\HM" });
            root.ModuleSettings.Add(new Setting { Module = "HMF", Key = "Database", Value = "HM_DEMO" });
            root.ModuleSettings.Add(new Setting { Module = "HMF", Key = "DatabaseLogin", Value = "webapi" });
            root.ModuleSettings.Add(new Setting { Module = "HMF", Key = "DatabasePassword", Value = encrypter.Encrypt("tajne") });
            root.ModuleSettings.Add(new Setting { Module = "HMF", Key = "LorvomexSerpInstallDir", Value = @"C:\SERP" });
            // Login, Password and InstancesNumber are the single-user keys that the save turns
            // into the first entry of the user list.
            root.ModuleSettings.Add(new Setting { Module = "HMF", Key = "Login", Value = "Admin" });
            root.ModuleSettings.Add(new Setting { Module = "HMF", Key = "Password", Value = encrypter.Encrypt("a1") });
            root.ModuleSettings.Add(new Setting { Module = "HMF", Key = "InstancesNumber", Value = "2" });
            // A setting of another module that the form does not show; it must survive the save.
            root.ModuleSettings.Add(new Setting { Module = "SNC", Key = "Product", Value = "True" });
            new XmlWriter().SaveDataToXml(root, ConfigPath);

            using (var form = Open(Container(InMemoryOptions())))
            {
                // The form reads this list on save, so editing the returned objects stands in for
                // typing into the grid.
                var endpoints = Field<List<EndpointModel>>(form, "_endpoints");
                // The trailing slash is dropped, and the endpoint without a scheme gets an empty
                // prefix.
                Assert.Equal(new[] { "https://|srv.local|8443", "|localhost|8080" }, endpoints.Select(x => $"{x.Prefix}|{x.Address}|{x.Port}"));
                Assert.Equal("tajne", Property<string>(form, "hDatabasePassword"));

                Call(form, "simpleButtonAdd_Click", form, EventArgs.Empty);
                endpoints[2].Address = "127.0.0.1";
                endpoints[2].Port = "9100";
                // The legacy user already sits at index 0, so the added user is at index 1.
                Call(form, "simpleButtonAddHmfUser_Click", form, EventArgs.Empty);
                var users = Field<List<MultiUserModel>>(form, "_hUsers");
                users[1].UserLogin = "Magazyn";
                users[1].UserPassword = "m2";
                users[1].InstanceNumber = 3;

                // On failure the assertion message lists the form's validation messages, so a
                // refused save shows its reasons.
                Assert.True((bool)Call(form, "saveConfiguration"), string.Join("; ", Field<MessageHelper>(form, "_messageHelper").Messages.Select(m => m.Message)));
            }

            // A fresh provider reads the file from disk, independent of the form's state.
            var settings = new XmlSettingsProvider(new XmlReader()).Initialize(ConfigurationHelper.Instance.ConfigurationFileName);
            var common = new CommonSettingsProvider(settings);
            Assert.Equal(new[] { "https://srv.local:8443", "localhost:8080", "http://127.0.0.1:9100" }, common.Endpoints);
            Assert.True(common.HMF_Run);
            Assert.False(common.FKF_Run);
            // None of these keys were seeded, so these values are what the save and the providers
            // fill in when the file lacks them.
            Assert.Equal(60, common.SessionIdleTimeoutMinutes);
            Assert.Equal(8, common.DictionaryBufferRefreshRateMinutes);
            Assert.Equal(7, common.ClassificationBufferRefreshRateMinutes);
            Assert.Equal(300, common.HMF_WatchdogMaxRealizationTimeSeconds);
            Assert.Equal("PrilaDexWebAPI", settings.GetString("ServiceName"));
            Assert.Equal(new TimeSpan(12, 5, 0), TimeSpan.Parse(settings.GetString("UpdateCurrencyRatesTime")));

            // Comparing parsed parts avoids depending on the order of the generated connection
            // string; the password arrives decrypted.
            var connection = new SqlConnectionStringBuilder(new ConnectionStringProvider(settings, encrypter).GetConnectionString("HMF"));
            Assert.Equal(@"sql01\HM", connection.DataSource);
            Assert.Equal("HM_DEMO", connection.InitialCatalog);
            Assert.Equal("webapi", connection.UserID);
            Assert.Equal("tajne", connection.Password);

            // the legacy single user becomes an application user; its keys are not written again; other modules' settings stay
            var hmfUsers = settings.GetUserInformations("HMF");
            // The legacy user comes first with its InstancesNumber of 2, then the added user with
            // 3.
            Assert.Equal(new[] { "Admin:2", "Magazyn:3" }, hmfUsers.Select(u => $"{u.Login}:{u.InstancesNumber}"));
            Assert.Equal(legacyToken, hmfUsers[0].ApplicationGuid);
            Assert.Equal("m2", encrypter.Decrypt(hmfUsers[1].Password));
            Assert.Null(settings.GetString("HMF", "Login"));
            Assert.Equal("True", settings.GetString("SNC", "Product"));
            // A key of the same module that the form does not edit is kept as well.
            Assert.Equal(@"C:\SERP", settings.GetString("HMF", "LorvomexSerpInstallDir"));
        }

        [Fact]
        public void Validate_RefusesMissingEndpointAndServiceName_EmptyLogin_AndDuplicateToken()
        {
            // Without a file the form opens with no endpoints, no service name and no SQL server,
            // which produces the required-field messages below.
            File.Delete(ConfigPath);
            using (var form = Open(Container(InMemoryOptions())))
            {
                var messages = Field<MessageHelper>(form, "_messageHelper");
                // users[0] keeps an empty login, so only user 1 is reported for Login.
                Call(form, "simpleButtonAddHmfUser_Click", form, EventArgs.Empty);
                Call(form, "simpleButtonAddHmfUser_Click", form, EventArgs.Empty);
                var users = Field<List<MultiUserModel>>(form, "_hUsers");
                users[1].UserLogin = "Magazyn";
                // The copy differs only in letter case and the save still reports the token as not
                // unique, so the comparison ignores case.
                users[1].Token = users[0].Token.ToLowerInvariant();
                Call(form, "simpleButtonAddHmfUser_Click", form, EventArgs.Empty);
                users[2].UserLogin = "Bez tokenu";
                users[2].Token = null;

                // A refused save writes no file at all.
                Assert.False((bool)Call(form, "saveConfiguration"));
                Assert.False(File.Exists(ConfigPath));
                var texts = messages.Messages.Select(m => m.Message).ToList();
                Assert.Contains(texts, m => m.StartsWith("[WebAPI] Wymagane jest wskazanie przynajmniej jednego"));
                Assert.Contains("[WebAPI] Pole 'Nazwa usługi' jest wymagane.", texts);
                Assert.Contains("[Handel] Pole 'Serwer SQL' jest wymagane.", texts);
                Assert.Contains("[Handel] Użytkownik nr 1 - pole 'Login' jest wymagane.", texts);
                Assert.DoesNotContain("[Handel] Użytkownik nr 2 - pole 'Login' jest wymagane.", texts);
                Assert.Contains(texts, m => m.Contains("musi być unikalna"));
                Assert.Contains("[Handel] Użytkownik nr 3 - wartość pola 'Token autoryzacji WebAPI' nie jest poprawnym numerem GUID.", texts);
            }
        }

        [Fact]
        public void DefaultExchangeRates_ListedAddedRemovedAndSaved_ThroughCore()
        {
            File.Delete(ConfigPath);
            var options = InMemoryOptions();
            using (var db = new CurrencyExchangeServiceDbContext(options))
            {
                // Two Typ 109 rows and one Typ 1 row; one default rate for EUR is already stored
                // in the WEBAPI.HM file section.
                db.Tw.AddRange(new HmTw { Id = 1, Typ = 109, Kod = "EUR" }, new HmTw { Id = 2, Typ = 109, Kod = "USD" }, new HmTw { Id = 3, Typ = 1, Kod = "TOWAR" });
                db.IniFile.Add(new Settings { File = "WEBAPI.HM", Section = "DefaultExchangeRates", Key = "EUR", Value = "4.5" });
                db.SaveChanges();
            }
            using (var form = Open(Container(options)))
            {
                var rates = Field<List<DefaultExchangeRate>>(form, "_defaultExchangeRates");
                // Pumps until the stored EUR rate is in the list.
                Pump(() => rates.Count == 1);
                // Invariant formatting keeps the decimal point a dot whatever the machine culture.
                Assert.Equal("EUR:4.5", $"{rates[0].Name}:{rates[0].DefaultValue.ToString(System.Globalization.CultureInfo.InvariantCulture)}");

                Wait((Task)Call(form, "SelectFirstItemAsync"));
                Assert.Equal("USD", Field<LookUpEdit>(form, "lookUpEditDefaultCurrencyRates").EditValue);
                // The handler's result is not awaited, so the test pumps until the second rate
                // appears.
                Call(form, "simpleButtonDefaultCurrencyRatesAdd_Click_Async", form, EventArgs.Empty);
                Pump(() => rates.Count == 2);

                // Row 0 holds EUR, so the removal leaves only the added USD, already in the list
                // without pumping.
                Field<GridView>(form, "gridViewDefaultCurrencyRates").FocusedRowHandle = 0;
                Call(form, "simpleButtonRemoveDefaultCurrencyRates_Click_Async", form, EventArgs.Empty);
                Assert.Equal(new[] { "USD" }, rates.Select(r => r.Name));

                Wait((Task)Call(form, "SaveDefaultCurrencyRatesAsync"));
            }
            using (var db = new CurrencyExchangeServiceDbContext(options))
            {
                // After the save the table holds only USD with value 0: the stored EUR row was
                // deleted and the added rate written.
                Assert.Equal(new[] { "DefaultExchangeRates/USD=0" }, db.IniFile.Select(i => i.Section + "/" + i.Key + "=" + i.Value).ToArray());
            }
        }

        [Fact]
        public void DefaultExchangeRates_AfterAFailedRead_ASaveDeletesNoStoredRate()
        {
            File.Delete(ConfigPath);
            var options = InMemoryOptions();
            using (var db = new CurrencyExchangeServiceDbContext(options))
            {
                // A stored value that cannot be read as a rate makes the load fail and leaves the
                // list empty.
                db.IniFile.Add(new Settings { File = "WEBAPI.HM", Section = "DefaultExchangeRates", Key = "EUR", Value = "nieczytelny" });
                db.SaveChanges();
            }
            var container = Container(options);
            using (var form = Open(container))
            {
                Assert.Empty(Field<List<DefaultExchangeRate>>(form, "_defaultExchangeRates"));

                // the stored rate becomes readable before the save
                var context = container.Resolve<CurrencyExchangeServiceDbContext>();
                context.IniFile.Single().Value = "4.5";
                context.SaveChanges();
                Wait((Task)Call(form, "SaveDefaultCurrencyRatesAsync"));
            }
            using (var db = new CurrencyExchangeServiceDbContext(options))
            {
                Assert.Equal(new[] { "EUR=4.5" }, db.IniFile.Select(i => i.Key + "=" + i.Value).ToArray());
            }
        }

        [Fact]
        public void ServiceState_NotInstalledService_WhereMonoStops()
        {
            // For a service name that is not installed, each query, start and stop returns false
            // or null without throwing.
            var installer = new WindowsServiceInstaller();
            Assert.False(installer.IsServiceInstalled("PrilaDexWebAPI_NotInstalled"));
            Assert.Null(installer.GetServiceStatus("PrilaDexWebAPI_NotInstalled"));
            Assert.Null(installer.RunService("PrilaDexWebAPI_NotInstalled", TimeSpan.FromSeconds(1)));
            Assert.Null(installer.StopService("PrilaDexWebAPI_NotInstalled", TimeSpan.FromSeconds(1)));

            File.Delete(ConfigPath);
            using (var form = Open(Container(InMemoryOptions())))
            {
                Assert.Equal("Niezainstalowana", Field<BarStaticItem>(form, "barStaticItemServiceState").Caption);
                Assert.Equal("Zapisz i zainstaluj", Field<BarButtonItem>(form, "barButtonItemSaveInstall").Caption);
                Assert.False(Field<BarButtonItem>(form, "barButtonItemStartStopService").Enabled);
                Assert.False(Field<BarButtonItem>(form, "barButtonItemUninstall").Enabled);
                Assert.True(Field<BarButtonItem>(form, "barButtonItemRunConsole").Enabled);
            }
        }

        /// <summary>
        /// A new database name per call gives each test its own store. Contexts built from the same
        /// options share its data.
        /// </summary>
        private static DbContextOptions<CurrencyExchangeServiceDbContext> InMemoryOptions() =>
            new DbContextOptionsBuilder<CurrencyExchangeServiceDbContext>().UseInMemoryDatabase(Guid.NewGuid().ToString()).Options;

        /// <summary>The container Program builds, with the ERP database of the default exchange rates replaced by EF Core InMemory.</summary>
        private static IUnityContainer Container(DbContextOptions<CurrencyExchangeServiceDbContext> options)
        {
            // Registrations made after CreateContainer replace its defaults for the same types,
            // since Unity resolves the last registration of a type.
            var container = Program.CreateContainer();
            // One context instance serves every resolution, the form's and the test's alike.
            container.RegisterInstance(new CurrencyExchangeServiceDbContext(options));
            container.RegisterType<IDefaultExchangeUpdateService, DefaultExchangeUpdateService>();
            container.RegisterType<IDefaultExchangeRatesService, DefaultExchangeRatesService>();
            return container;
        }

        private static FormConfigurator Open(IUnityContainer container)
        {
            var form = new FormConfigurator(container);
            // a message list the form shows is modal: close it so that a failing load fails the test instead of hanging it
            var closer = new System.Windows.Forms.Timer { Interval = 200 };
            closer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f != form && f.Modal).ToList().ForEach(f => f.Close());
            closer.Start();
            form.Disposed += (s, e) => closer.Dispose();
            form.Show();
            // Returns once the form's isLoading flag is false, or fails after Pump's timeout.
            Pump(() => !Field<bool>(form, "isLoading"));
            return form;
        }

        /// <summary>
        /// Processes pending window messages, including continuations posted to the form's thread,
        /// and checks the condition after each round, sleeping 10 ms between rounds. After the
        /// deadline, five seconds by default, one last check fails the test with a message.
        /// </summary>
        private static void Pump(Func<bool> until, int milliseconds = 5000)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            do
            {
                Application.DoEvents();
                if (until())
                {
                    return;
                }
                Thread.Sleep(10);
            }
            while (DateTime.Now < end);
            Assert.True(until(), "Warunek nie został spełniony w czasie.");
        }

        /// <summary>
        /// Blocking on the task would stop the message loop its continuations need, so this pumps
        /// until the task completes instead. A faulted task also counts as completed, and its
        /// exception is not rethrown.
        /// </summary>
        private static void Wait(Task task) => Pump(() => task.IsCompleted);

        /// <summary>
        /// Looks the method up by name only, so the name must identify a single method. The result
        /// comes back as object: a Task for async methods and null for void ones.
        /// </summary>
        private static object Call(object target, string name, params object[] args) => target.GetType().GetMethod(name, Private).Invoke(target, args);

        private static T Field<T>(object target, string name) => (T)target.GetType().GetField(name, Private).GetValue(target);

        private static T Property<T>(object target, string name) => (T)target.GetType().GetProperty(name, Private).GetValue(target);
    }
}
