/*
 * Starts one in-process OWIN server that the tests in the "server" collection share, and gives
 * them its container, address, HTTP client and captured log lines. The constructor writes a config
 * file to a fresh temp folder and builds a Unity container with settings, logging and the
 * program's web API registrations. It then adds the registrations that the program's setup does
 * not reach when no database is available, and starts the web app on a free loopback port. xUnit
 * disposes the fixture after the collection's tests, which stops the server and deletes the
 * folder.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Web.Http.Dispatcher;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Owin.Hosting;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Core.Extensions;
using PrilaDex.WebAPI.Core.Interfaces;
using PrilaDex.WebAPI.Core.Lorvomex.Common;
using PrilaDex.WebAPI.Core.Services;
using PrilaDex.WebAPI.DAL.MultiConnection;
using PrilaDex.WebAPI.DAL.MultiConnection.Interfaces;
using PrilaDex.WebAPI.XmlConfig;
using PrilaDex.WebAPI.XmlConfig.Helpers;
using PrilaDex.WebAPI.XmlConfig.Objects;
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;
using PrilaDex.WebAPI.Base.Interfaces.Mappers;
using PrilaDex.WebAPI.Core.OnlineLicencing;
using PrilaDex.WebAPI.Interfaces;
using PrilaDex.WebAPI.Interfaces.Mappers;
using PrilaDex.WebAPI.Managers;
using PrilaDex.WebAPI.Middleware;
using PrilaDex.WebAPI.Services;
using PrilaDex.WebAPI.Services.Mappers;
using PrilaDex.WebAPI.UnityExtensions;
using Unity;
using Unity.Lifetime;
using Xunit;

namespace PrilaDex.WebAPI.Tests
{
    /// <summary>
    /// The server as AppHosting builds it (UnityConfig.ConfigureWebApi + Startup on the OWIN self-host, 127.0.0.1, free port),
    /// from a WebAPI.config written by the configurator's XmlWriter; only the database is absent (no connection opens).
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        /// <summary>
        /// Written as the application user's GUID in the config and public so tests can send the
        /// same value.
        /// </summary>
        public static readonly Guid AppGuid = Guid.Parse("6f1d3a52-3b7e-4c47-9d2e-1a5c0b8e7f21");
        private readonly IDisposable _webApp;
        private readonly string _dir;

        public ServerFixture()
        {
            // Each fixture gets its own temp folder, so separate runs never share a config file.
            _dir = Path.Combine(Path.GetTempPath(), "webapi-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_dir);
            var port = FreePort();
            BaseAddress = $"http://127.0.0.1:{port}/";
            var root = new RootElement();
            // The address mapping is the same address the web app is started on.
            root.MainSettings.Add(new Setting { Key = "AddressMapping", Value = BaseAddress });
            root.MainSettings.Add(new Setting { Key = "EnableSwaggerUI", Value = "True" });
            root.MainSettings.Add(new Setting { Key = "SessionIdleTimeoutMinutes", Value = "5" });
            root.ModuleSettings.Add(new Setting { Module = "HMF", Key = "Run", Value = "True" });
            root.ModuleSettings.Add(new Setting { Module = "HMF", Key = "Server", Value = "127.0.0.1" });
            root.ModuleSettings.Add(new Setting { Module = "HMF", Key = "Database", Value = "HANDEL" });
            root.ApplicationUsers.Add(new ApplicationUser { Module = "HMF", Login = "ADMIN", ApplicationGUID = AppGuid.ToString(), InstancesNumber = 1 });
            var configPath = Path.Combine(_dir, "WebAPI.config");
            // The settings provider reads this file, so it must exist before the container is
            // built.
            new XmlWriter().SaveDataToXml(root, configPath);

            Container = new UnityContainer();
            Container.RegisterInstance<IConfiguration>(new ConfigurationBuilder().Build());
            Container.RegisterSingleton<ILorvomexCommonService, LorvomexCommonService>();
            Container.RegisterType<IXmlReader, XmlReader>();
            // XmlSettingsProvider is resolved through the container, so IXmlReader must already be
            // registered. The initialised provider then becomes the ISettingsProvider instance.
            Container.RegisterInstance<ISettingsProvider>(Container.Resolve<XmlSettingsProvider>().Initialize(configPath));
            Container.RegisterSingleton<IPasswordEncrypter, PasswordEncrypter>();
            Container.RegisterSingleton<IConnectionStringProvider, ConnectionStringProvider>();
            Container.RegisterSingleton<ICommonSettingsProvider, CommonSettingsProvider>();
            // Every logger from this factory writes entries at Trace and above into Logs. The
            // property initialiser has already created Logs before the constructor body runs.
            var loggerFactory = LoggerFactory.Create(b => b.SetMinimumLevel(LogLevel.Trace).AddProvider(Logs));
            Container.RegisterInstance(loggerFactory);
            Container.RegisterInstance(loggerFactory.CreateLogger("DefaultLogger"));
            Container.ConfigureLegacyLogging();
            try
            {
                Container.ConfigureWebApi();
            }
            catch (ArgumentException)
            {
                // Without SQL Server the connection check gives an empty connection string and EF's UseSqlServer stops
                // ConfigureWebApi there, as it stops the program. The registrations after that point which the HTTP layer
                // uses, as ConfigureWebApi makes them:
            }

            Container.RegisterDatabaseInfrastructure();
            Container.RegisterType<IPingService, PingService>();
            Container.RegisterType<ICompanyInfoProvider, CompanyInfoProvider>();
            Container.RegisterSingleton<IJobSchedulerExt, JobScheduler>();
            Container.RegisterSingleton<ICompanyInformationMapper, CompanyInformationMapper>();
            Container.RegisterSingleton<ILicenceInformationMapper, LicenceInformationMapper>();
            Container.AddOnlineLicencing();
            // ISessionManager becomes one proxy over two SessionManager singletons, one in a local
            // and one in an external container. The proxy is built with the root's external
            // licence configuration and common settings, and ContainerControlledLifetimeManager
            // keeps it as a single instance.
            Container.Resolve<WebApiLicencingModule>().RegisterProxy<ISessionManager>((root, local, external) =>
            {
                local.RegisterSingleton<ISessionManager, SessionManager>();
                external.RegisterSingleton<ISessionManager, SessionManager>();
                return new ProxySessionManager(local.Resolve<ISessionManager>(), external.Resolve<ISessionManager>(),
                    root.Resolve<IExternalLicenceConfiguration>(), root.Resolve<ICommonSettingsProvider>());
            }, new ContainerControlledLifetimeManager());
            Container.RegisterSingleton<ISessionIdleManager, SessionIdleManager>();
            Container.RegisterType<SessionCheckActivityHandler>();

            // Test controllers (SessionProbe, Twin, ...) are served as a loaded module's controllers (ModulesAssembliesResolver).
            Container.RegisterInstance<IModuleLoader>(new TestModuleLoader());

            // The server is started only after all registrations, so Startup receives the complete
            // container.
            _webApp = WebApp.Start(new StartOptions(BaseAddress), app => new Startup(Container).Configuration(app));
            // The base address lets tests pass relative paths, as Get does.
            Client = new HttpClient { BaseAddress = new Uri(BaseAddress) };
        }

        public IUnityContainer Container { get; }

        public string BaseAddress { get; }

        public HttpClient Client { get; }

        public CapturingLoggerProvider Logs { get; } = new CapturingLoggerProvider();

        /// <summary>
        /// Blocks on the shared client until the response arrives. The Authorization value is added
        /// without header validation, so tests can send any scheme or a malformed value.
        /// </summary>
        public HttpResponseMessage Get(string path, string authorization = null)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, path);
            if (authorization != null)
            {
                request.Headers.TryAddWithoutValidation("Authorization", authorization);
            }

            return Client.SendAsync(request).Result;
        }

        /// <summary>
        /// Binding to port 0 makes the OS pick a free loopback port, which is read back and
        /// released for the web app.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// The client and the web app are stopped before the temp folder holding the config file is
        /// deleted.
        /// </summary>
        public void Dispose()
        {
            Client.Dispose();
            _webApp.Dispose();
            Directory.Delete(_dir, true);
        }
    }

    /// <summary>
    /// Every logger it creates appends to one shared queue, one line per entry, and the category
    /// name is ignored.
    /// </summary>
    public sealed class CapturingLoggerProvider : ILoggerProvider
    {
        public ConcurrentQueue<string> Messages { get; } = new ConcurrentQueue<string>();

        public ILogger CreateLogger(string categoryName) => new CapturingLogger(this);

        public void Dispose()
        {
        }

        private sealed class CapturingLogger : ILogger
        {
            private readonly CapturingLoggerProvider _provider;

            public CapturingLogger(CapturingLoggerProvider provider) => _provider = provider;

            public IDisposable BeginScope<TState>(TState state) => null;

            /// <summary>
            /// Every level reports enabled, so the factory's minimum level is the only filter.
            /// </summary>
            public bool IsEnabled(LogLevel logLevel) => true;

            /// <summary>
            /// The exception message follows the formatted text. With no exception the line ends in
            /// a space, for example "Information: started ".
            /// </summary>
            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
                => _provider.Messages.Enqueue($"{logLevel}: {formatter(state, exception)} {exception?.Message}");
        }
    }

    /// <summary>
    /// Binds the collection name used by the test classes to ServerFixture. xUnit creates one
    /// fixture for the collection and does not run its classes in parallel with each other.
    /// </summary>
    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}
