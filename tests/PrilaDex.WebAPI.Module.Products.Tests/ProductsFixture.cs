/*
 * Builds one products-module container shared by the test collection. It writes a WebAPI.config
 * into a fresh temporary directory with the ERP login, the install directory and the given sync
 * settings. It then registers the host services over FakeDatabase and lets the module register
 * itself through Configure. Tests reach the ERP through Erp and AddProduct, which go through the
 * singleton connection pool. They get controllers from Controller, which attaches a request and
 * the lazily built routes. ERP records persist across the collection's tests; only the fake
 * database's answers and calls are cleared by each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Routing;
using Asp.Versioning.Routing;
using Lorvomex.WebApi.Infrastructure;
using Lorvomex.WebApi.Infrastructure.DbContextFactory;
using Lorvomex.WebApi.Infrastructure.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using PrilaDex.HMF.Objects;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Base.Objects;
using PrilaDex.WebAPI.Core.Services;
using PrilaDex.WebAPI.DAL.Interfaces;
using PrilaDex.WebAPI.DAL.SQLCreator.Interfaces;
using PrilaDex.WebAPI.DAL.SQLCreator.Services;
using PrilaDex.WebAPI.HMFConnection.Interfaces;
using PrilaDex.WebAPI.HMFConnection.Services;
using PrilaDex.WebAPI.Services;
using PrilaDex.WebAPI.XmlConfig;
using PrilaDex.WebAPI.XmlConfig.Helpers;
using PrilaDex.WebAPI.XmlConfig.Objects;
using Unity;
using Xunit;

namespace PrilaDex.WebAPI.Module.Products.Tests
{
    /// <summary>
    /// The module configured in a container as the server does (host services, then the module's Configure), over a fake
    /// database and the ERP stand-in (the real HmfConnectionPool logging in to PrilaDex.HMF.Objects).
    /// </summary>
    [CollectionDefinition(Name)]
    public class ProductsCollection : ICollectionFixture<ProductsFixture> { public const string Name = "Products"; }

    /// <summary>
    /// Created once per collection, so construction cost and ERP state are shared by all tests in
    /// it.
    /// </summary>
    public class ProductsFixture
    {
        public FakeDatabase Db { get; } = new FakeDatabase();
        public IUnityContainer Container { get; } = new UnityContainer();
        /// <summary>
        /// New for each fixture. It holds WebAPI.config and any card-index resources, and it is
        /// also the install directory named in the settings.
        /// </summary>
        public string SerpDir { get; } = Path.Combine(Path.GetTempPath(), "products-" + Guid.NewGuid().ToString("N"));

        /// <summary>Incremental sync settings (module SNC) as WebAPI.config holds them: products on, price lists off.</summary>
        public static readonly (string, string, string)[] SncSettings =
        {
            ("SNC", "Product", "true"), ("SNC", "Product_BasePrices", "false"), ("SNC", "Product_Dimensions", "true"),
            ("SNC", "PriceList", "false"), ("SNC", "PriceList_Values", "true"), ("SNC", "PriceList_Relations", "false")
        };

        /// <summary>
        /// Built on first use and reused. The apiVersion constraint must be in the map before
        /// attribute routes are mapped, and EnsureInitialized builds those routes before any
        /// UrlHelper reads them.
        /// </summary>
        private readonly Lazy<HttpConfiguration> configuration = new Lazy<HttpConfiguration>(() =>
        {
            var config = new HttpConfiguration();
            var constraints = new DefaultInlineConstraintResolver();
            constraints.ConstraintMap.Add("apiVersion", typeof(ApiVersionRouteConstraint));
            config.MapHttpAttributeRoutes(constraints);
            config.Routes.MapHttpRoute("DefaultApi", "api/{controller}/{id}", new { id = RouteParameter.Optional });
            config.EnsureInitialized();
            return config;
        });

        /// <summary>
        /// The default sync settings; the internal overload lets other fixtures choose different
        /// ones.
        /// </summary>
        public ProductsFixture() : this(SncSettings) { }

        internal ProductsFixture(params (string Module, string Key, string Value)[] settings)
        {
            Directory.CreateDirectory(SerpDir);
            var root = new RootElement();
            // The two HMF entries always come first, then the caller's settings; each tuple
            // becomes one module setting.
            foreach (var s in new[] { ("HMF", "Login", "webapi"), ("HMF", "LorvomexSerpInstallDir", SerpDir) }.Concat(settings))
                root.ModuleSettings.Add(new SettingBase { Module = s.Item1, Key = s.Item2, Value = s.Item3 });
            var file = Path.Combine(SerpDir, "WebAPI.config");
            new XmlWriter().SaveDataToXml(root, file);

            var c = Container;
            // One fake under both interfaces, so helper calls and connection use share one call
            // log.
            c.RegisterInstance<ISQLHelper>(Db);
            c.RegisterInstance<IConnectionContainer>(Db);
            c.RegisterInstance<ILogger>(NullLogger.Instance);
            c.RegisterType<ILogService, LogServiceIloggerAdapter>();
            c.RegisterType<IMessageBus, LogServiceIloggerAdapter>();
            c.RegisterInstance<ISettingsProvider>(new XmlSettingsProvider(new XmlReader()).Initialize(file));
            c.RegisterType<IPasswordEncrypter, PasswordEncrypter>();
            // A singleton, so Erp, AddProduct and the module's services share one pool and see the
            // same ERP records.
            c.RegisterSingleton<IHmfConnectionPool, HmfConnectionPool>();
            c.RegisterType<IIncrementalSyncSettingsProvider, IncrementalSyncSettingsProvider>();
            c.RegisterType<ITriggersManager, TriggersManager>();
            // Pool of 8 contexts, all on the fake connection, so EF queries land in Db.Calls and
            // use Db.Rows.
            var contexts = new PooledDbContextFactory(new DbContextOptionsBuilder<WebApiDbContext>().UseSqlServer(Db.CreateConnection()).Options, 8);
            c.RegisterInstance<IDbContextFactory<WebApiDbContext>>(contexts);
            // The same factory serves requests for either context type.
            c.RegisterInstance<IDbContextFactory<DbContext>>(contexts);
            c.AddMemoryCache();
            c.RegisterRepositories();
            c.RegisterInfrastructureServices();
            c.RegisterSingleton<FilterRepository>();
            // Fixed current user 3, which the card-index query is expected to carry.
            c.RegisterInstance<ICurrentUserService>(new SessionUser());
            // Configured after the host registrations, as the summary above describes for the
            // server, so the module's own registrations sit on top of them.
            new ApiModuleDescription(c, null, Db).Configure();
        }

        /// <summary>Runs an action on the ERP session the pool hands out (the same instance the services get).</summary>
        public void Erp(Action<CHFactory, IUnityContainer> action) => Container.Resolve<IHmfConnectionPool>().PerformAction(action);

        /// <summary>A product card saved in the ERP stand-in.</summary>
        public int AddProduct(string code, Action<CTowar> set = null)
        {
            // Captured from the lambda because PerformAction returns nothing.
            int id = 0;
            Erp((f, c) =>
            {
                var tw = c.Resolve<CTowar>();
                // The card is put in edit mode first and saved last, and the caller's set runs in
                // between, so its changes are saved along with the code and name.
                tw.Edit();
                tw.UstawKod(code);
                tw.nazwa = "Towar " + code;
                set?.Invoke(tw);
                tw.Save();
                id = tw.id;
            });
            return id;
        }

        /// <summary>The controller as the container builds it, with a request and the routes the server maps.</summary>
        public T Controller<T>(string url = "http://localhost/api/test") where T : ApiController
        {
            // Resolved from the container, so constructor dependencies come from the module's
            // registrations.
            var controller = Container.Resolve<T>();
            var config = configuration.Value;
            controller.Configuration = config;
            // A GET request on the given URL. With the configuration and UrlHelper attached,
            // Created results can build Location headers from routes.
            controller.Request = new HttpRequestMessage(HttpMethod.Get, url);
            controller.Request.SetConfiguration(config);
            controller.Url = new UrlHelper(controller.Request);
            return controller;
        }

        private class SessionUser : ICurrentUserService
        {
            /// <summary>
            /// User 3, matching the identity returned below.
            /// </summary>
            public int GetCurrentUserId() => 3;
            public CurrentUserInformation GetCurrentUser() => new CurrentUserInformation(3, "admin", "Administrator");
        }
    }
}
