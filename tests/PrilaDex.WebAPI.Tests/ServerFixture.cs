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
using Unity;
using Xunit;

namespace PrilaDex.WebAPI.Tests
{
    /// <summary>
    /// The server as AppHosting builds it (UnityConfig.ConfigureWebApi + Startup on the OWIN self-host, 127.0.0.1, free port),
    /// from a WebAPI.config written by the configurator's XmlWriter; only the database is absent (no connection opens).
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        public static readonly Guid AppGuid = Guid.Parse("6f1d3a52-3b7e-4c47-9d2e-1a5c0b8e7f21");
        private readonly IDisposable _webApp;

        public ServerFixture()
        {
            var dir = Path.Combine(Path.GetTempPath(), "webapi-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var port = FreePort();
            BaseAddress = $"http://127.0.0.1:{port}/";
            var root = new RootElement();
            root.MainSettings.Add(new Setting { Key = "AddressMapping", Value = BaseAddress });
            root.MainSettings.Add(new Setting { Key = "EnableSwaggerUI", Value = "True" });
            root.MainSettings.Add(new Setting { Key = "SessionIdleTimeoutMinutes", Value = "5" });
            root.ModuleSettings.Add(new Setting { Module = "HMF", Key = "Run", Value = "True" });
            root.ApplicationUsers.Add(new ApplicationUser { Module = "HMF", Login = "ADMIN", ApplicationGUID = AppGuid.ToString(), InstancesNumber = 1 });
            var configPath = Path.Combine(dir, "WebAPI.config");
            new XmlWriter().SaveDataToXml(root, configPath);

            Container = new UnityContainer();
            Container.RegisterInstance<IConfiguration>(new ConfigurationBuilder().Build());
            Container.RegisterSingleton<ILorvomexCommonService, LorvomexCommonService>();
            Container.RegisterType<IXmlReader, XmlReader>();
            Container.RegisterInstance<ISettingsProvider>(Container.Resolve<XmlSettingsProvider>().Initialize(configPath));
            Container.RegisterSingleton<IPasswordEncrypter, PasswordEncrypter>();
            Container.RegisterSingleton<IConnectionStringProvider, ConnectionStringProvider>();
            Container.RegisterSingleton<ICommonSettingsProvider, CommonSettingsProvider>();
            var loggerFactory = LoggerFactory.Create(b => b.SetMinimumLevel(LogLevel.Trace).AddProvider(Logs));
            Container.RegisterInstance(loggerFactory);
            Container.RegisterInstance(loggerFactory.CreateLogger("DefaultLogger"));
            Container.ConfigureLegacyLogging();
            Container.ConfigureWebApi();

            // Test controllers (SessionProbe, Twin) are found next to the server's own, as module controllers are.
            var modules = Container.Resolve<IAssembliesResolver>();
            Container.RegisterInstance<IAssembliesResolver>(new ExtraAssembliesResolver(modules, typeof(ServerFixture).Assembly));

            _webApp = WebApp.Start(new StartOptions(BaseAddress), app => new Startup(Container).Configuration(app));
            Client = new HttpClient { BaseAddress = new Uri(BaseAddress) };
        }

        public IUnityContainer Container { get; }

        public string BaseAddress { get; }

        public HttpClient Client { get; }

        public CapturingLoggerProvider Logs { get; } = new CapturingLoggerProvider();

        public HttpResponseMessage Get(string path, string authorization = null)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, path);
            if (authorization != null)
            {
                request.Headers.TryAddWithoutValidation("Authorization", authorization);
            }

            return Client.SendAsync(request).Result;
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            Client.Dispose();
            _webApp.Dispose();
        }

        private sealed class ExtraAssembliesResolver : IAssembliesResolver
        {
            private readonly IAssembliesResolver _inner;
            private readonly Assembly _extra;

            public ExtraAssembliesResolver(IAssembliesResolver inner, Assembly extra)
            {
                _inner = inner;
                _extra = extra;
            }

            public ICollection<Assembly> GetAssemblies() => _inner.GetAssemblies().Concat(new[] { _extra }).ToList();
        }
    }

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

            public bool IsEnabled(LogLevel logLevel) => true;

            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
                => _provider.Messages.Enqueue($"{logLevel}: {formatter(state, exception)} {exception?.Message} {Headers(state)}");

            // Structured header dictionaries ({@RequestHeaders}) as "name=value" pairs.
            private static string Headers<TState>(TState state)
                => state is IEnumerable<KeyValuePair<string, object>> values
                    ? string.Join(" ", values.Select(v => v.Value).OfType<IDictionary<string, string[]>>()
                        .SelectMany(d => d.Select(h => h.Key + "=" + string.Join("|", h.Value))))
                    : string.Empty;
        }
    }

    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}
