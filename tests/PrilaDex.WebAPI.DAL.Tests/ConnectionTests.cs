/*
 * Tests the connection layer over a settings file written the way the configurator writes it.
 * Container saves module settings and two HMF application users to a temporary file, loads it into
 * an XmlSettingsProvider, deletes the file, and registers the encrypter, connection-string
 * provider and FakeLog. One test builds SQL connection strings per module. The other drives
 * HmfConnectionPool with a FakeSessionFactory whose AppGuid selects the application user the pool
 * logs in as, checking instance limits, reuse, error propagation and CloseAll.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PrilaDex.HMF.Objects;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Base.Objects;
using PrilaDex.WebAPI.Core.Services;
using PrilaDex.WebAPI.DAL.MultiConnection;
using PrilaDex.WebAPI.DAL.MultiConnection.Interfaces;
using PrilaDex.WebAPI.HMFConnection;
using PrilaDex.WebAPI.HMFConnection.Interfaces;
using PrilaDex.WebAPI.HMFConnection.Services;
using PrilaDex.WebAPI.XmlConfig;
using PrilaDex.WebAPI.XmlConfig.Helpers;
using PrilaDex.WebAPI.XmlConfig.Objects;
using Unity;
using Xunit;

namespace PrilaDex.WebAPI.DAL.Tests
{
    public class ConnectionTests
    {
        /// <summary>
        /// app1 belongs to Operator1 with two instances and app2 to a user with an empty login; the
        /// fields are static so the written file and FakeSessionFactory use the same values.
        /// </summary>
        private static readonly Guid app1 = Guid.NewGuid(), app2 = Guid.NewGuid();

        /// <summary>Kontener jak w UnityConfig.AddAppSettings, z plikiem WebAPI.config zapisanym jak przez konfigurator.</summary>
        private static IUnityContainer Container(params (string module, string key, string value)[] settings)
        {
            var encrypter = new PasswordEncrypter();
            var root = new RootElement();
            root.ModuleSettings.AddRange(settings.Select(s => new Setting { Module = s.module, Key = s.key, Value = s.value }));
            root.ApplicationUsers.Add(new ApplicationUser { Module = "HMF", Login = "Operator1", Password = encrypter.Encrypt("haslo1"), ApplicationGUID = app1.ToString(), InstancesNumber = 2 });
            root.ApplicationUsers.Add(new ApplicationUser { Module = "HMF", Login = "", Password = "", ApplicationGUID = app2.ToString(), InstancesNumber = 1 });
            // A unique file name per call keeps tests running in parallel from reading each
            // other's settings.
            var path = Path.Combine(Path.GetTempPath(), $"WebAPI.{Guid.NewGuid():N}.config");
            new XmlWriter().SaveDataToXml(root, path);

            var container = new UnityContainer();
            container.RegisterType<IXmlReader, XmlReader>();
            // The provider is built through its IXmlReader dependency, initialized and registered
            // as that concrete instance. The file is deleted right after, so later reads rely on
            // what Initialize has already loaded.
            container.RegisterInstance(container.Resolve<XmlSettingsProvider>().Initialize(path));
            File.Delete(path);
            // This resolves the instance registered above, so ISettingsProvider and
            // XmlSettingsProvider share one loaded object.
            container.RegisterInstance<ISettingsProvider>(container.Resolve<XmlSettingsProvider>());
            container.RegisterSingleton<IPasswordEncrypter, PasswordEncrypter>();
            container.RegisterSingleton<IConnectionStringProvider, ConnectionStringProvider>();
            container.RegisterInstance<ILogService>(new FakeLog());
            return container;
        }

        [Fact]
        public void Connection_string_is_built_from_module_settings_with_decrypted_password()
        {
            var container = Container(("HMF", "Server", @"localhost\SQL"), ("HMF", "Database", "Firma"),
                ("HMF", "DatabaseLogin", "sa"), ("HMF", "DatabasePassword", new PasswordEncrypter().Encrypt("Tajne!1")),
                ("FKF", "Server", "fk"), ("FKF", "Database", "FK"));
            var provider = container.Resolve<IConnectionStringProvider>();

            // HMF has a login and an encrypted password, so its string uses SQL authentication
            // with the decrypted Tajne!1; FKF has neither and gets integrated security.
            var hmf = new SqlConnectionStringBuilder(provider.GetConnectionString("HMF"));
            Assert.Equal((@"localhost\SQL", "Firma", "sa", "Tajne!1", false), (hmf.DataSource, hmf.InitialCatalog, hmf.UserID, hmf.Password, hmf.IntegratedSecurity));

            var fkf = new SqlConnectionStringBuilder(provider.GetConnectionString("FKF"));
            Assert.True(fkf.IntegratedSecurity);
            Assert.Equal("FK", fkf.InitialCatalog);

            // A module with no settings is refused with InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => provider.GetConnectionString("XYZ"));
        }

        [Fact]
        public void Hmf_pool_logs_in_session_user_limits_and_reuses_instances_and_closes_all()
        {
            var container = Container(("HMF", "Server", "srv"), ("HMF", "Database", "Firma"));
            var session = new FakeSessionFactory { AppGuid = app1 };
            container.RegisterInstance<ISessionFactory>(session);
            // Registered as a singleton, so every IHmfConnectionPool resolve returns the same pool
            // with its logged-in instances.
            container.RegisterSingleton<HmfConnectionPool>();
            container.RegisterFactory<IHmfConnectionPool>(c => c.Resolve<HmfConnectionPool>());
            var pool = container.Resolve<IHmfConnectionPool>();

            var running = 0; var maxRunning = 0; var factories = new List<CHFactory>();
            // Six parallel actions run for a user allowed two instances. running tracks how many
            // overlap, maxRunning is updated under the lock, and the 50 ms sleep keeps actions
            // overlapping so the limit is reached.
            Parallel.For(0, 6, _ => pool.PerformAction((f, c) =>
            {
                var now = Interlocked.Increment(ref running);
                lock (factories) { factories.Add(c.Resolve<CHFactory>()); maxRunning = Math.Max(maxRunning, now); }
                Thread.Sleep(50);
                Interlocked.Decrement(ref running);
            }));

            Assert.Equal(2, maxRunning);
            // Only two distinct CHFactory objects appear across six actions, which shows that
            // instances are reused rather than created per call.
            Assert.Equal(2, factories.Distinct().Count());
            var info = pool.InstancesInfo().ToList();
            Assert.Equal(new[] { "Operator1", "Operator1" }, info.Select(i => i.User));
            Assert.All(info, i => Assert.Equal(("srv", "Firma"), (i.ServerName, i.DatabaseName)));

            // An exception from the action reaches the caller unchanged. Switching the session to
            // app2, whose user has an empty login, makes the next action fail with
            // HmfLoginException.
            Assert.Throws<InvalidCastException>(() => pool.PerformAction((f, c) => throw new InvalidCastException()));
            session.AppGuid = app2;
            Assert.Throws<HmfLoginException>(() => pool.PerformAction((f, c) => { }));

            // CloseAll drops every instance and logs out each factory used, leaving zalogowany
            // false.
            pool.CloseAll();
            Assert.Empty(pool.InstancesInfo());
            Assert.All(factories, f => Assert.False(f.zalogowany));
        }

        /// <summary>
        /// Always reports a current session that carries AppGuid, which the pool test changes
        /// partway through.
        /// </summary>
        private class FakeSessionFactory : ISessionFactory
        {
            public Guid AppGuid { get; set; }
            public bool TryGetCurrentSession(out Session session)
            {
                session = new Session { AppGuid = AppGuid };
                return true;
            }
            public Guid GetCurrentSessionGuid() => Guid.Empty;
        }
    }
}
