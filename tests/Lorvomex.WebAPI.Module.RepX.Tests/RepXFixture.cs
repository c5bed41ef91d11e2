/*
 * Builds the module's Unity container once per test collection, over a FakeDatabase. The fake
 * answers DAL calls, EF Core queries and, through the replaced SqlClient provider, report data
 * sources. Host services are registered first and EF entities are added, then the module's
 * Configure runs and fills the process-wide report functions, and only after that is AutoMapper
 * built. Controller<T> resolves a controller and gives it the request and configuration that Web
 * API results need.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using Lorvomex.WebApi.Infrastructure;
using Lorvomex.WebApi.Infrastructure.DbContextFactory;
using Lorvomex.WebApi.Infrastructure.Interfaces;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using PrilaDex.WebAPI.Base.Helpers;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Base.Objects;
using PrilaDex.WebAPI.Core.Interfaces;
using PrilaDex.WebAPI.Core.Services;
using PrilaDex.WebAPI.DAL.Interfaces;
using PrilaDex.WebAPI.DAL.MultiConnection.Interfaces;
using PrilaDex.WebAPI.HMFConnection.Interfaces;
using PrilaDex.WebAPI.HMFConnection.Services;
using PrilaDex.WebAPI.XmlConfig;
using PrilaDex.WebAPI.XmlConfig.Helpers;
using PrilaDex.WebAPI.Services;
using Unity;
using Xunit;

namespace Lorvomex.WebAPI.Module.RepX.Tests
{
    /// <summary>The module configured in a container the way the server does it (host services registered, module Configure, mapper built after), over a fake database.</summary>
    [CollectionDefinition(RepXFixture.Collection)]
    public class RepXCollection : Xunit.ICollectionFixture<RepXFixture> { }

    /// <summary>
    /// xUnit creates a single instance and shares it with every class in the "RepX" collection.
    /// </summary>
    public class RepXFixture
    {
        /// <summary>One container for all tests: the module's report functions are process-wide (CustomFunctions), as in the server.</summary>
        public const string Collection = "RepX";
        /// <summary>
        /// The user the fake session reports; KsefTests returns certificate rows only for this id.
        /// </summary>
        public const int UserId = 7;
        /// <summary>
        /// Every test class writes its answers into this one instance.
        /// </summary>
        public FakeDatabase Db { get; } = new FakeDatabase();
        /// <summary>
        /// A single container for the whole collection.
        /// </summary>
        public IUnityContainer Container { get; } = new UnityContainer();

        public RepXFixture()
        {
            var c = Container;
            // DAL calls from the module land in the fake.
            c.RegisterInstance<ISQLHelper>(Db);
            // Process-wide: every SqlClient connection that a report opens comes from Db.
            FakeDatabase.Provider.Register(Db);
            // Gives each module a connection string, though no real server is reached because the
            // provider is replaced.
            c.RegisterInstance<IConnectionStringProvider>(new ConnectionStrings());
            c.RegisterInstance<ILogger>(NullLogger.Instance);
            c.RegisterType<ILogService, LogServiceIloggerAdapter>();
            c.RegisterType<IMessageBus, LogServiceIloggerAdapter>();
            c.RegisterSingleton<IMoneyHelper, MoneyHelper>();
            // Every call sees the same fixed user.
            c.RegisterInstance<ICurrentUserService>(new SessionUser());
            c.RegisterType<IXmlReader, XmlReader>();
            c.RegisterType<ISettingsProvider, XmlSettingsProvider>();
            c.RegisterType<IPasswordEncrypter, PasswordEncrypter>();
            c.RegisterSingleton<IHmfConnectionPool, HmfConnectionPool>();
            // The EF contexts use the single fake connection created here, with a pool size of 8.
            c.RegisterInstance<IDbContextFactory<WebApiDbContext>>(new PooledDbContextFactory(
                new DbContextOptionsBuilder<WebApiDbContext>().UseSqlServer(Db.CreateConnection()).Options, 8));
            // The configuration expression is registered here, before Configure, so the module has
            // it in place when it configures.
            c.RegisterAutoMapperConfigurationExpression();
            // as ModuleLoader registers a module's EF entities
            WebApiDbContext.RegisterEntities(typeof(ApiModuleDescription).Assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract
                && (t.GetCustomAttributes(typeof(TableAttribute), false).Any() || typeof(IWebApiDbContextModelCreating).IsAssignableFrom(t))));
            // Entities are registered above, before the module is resolved and configured.
            c.RegisterType<IApiModule, ApiModuleDescription>();
            // Fills the process-wide CustomFunctions that FunctionsTests and KsefTests call by
            // name.
            c.Resolve<IApiModule>().Configure();
            // Runs after Configure, so the mapper is built from what the module added to the
            // configuration.
            c.RegisterAutoMapper();
        }

        /// <summary>
        /// Controllers come from the container with their dependencies. Request and Configuration
        /// are set because Web API results such as Ok and NotFound use them for content negotiation
        /// and ExecuteAsync.
        /// </summary>
        public T Controller<T>() where T : ApiController
        {
            var controller = Container.Resolve<T>();
            controller.Request = new HttpRequestMessage(HttpMethod.Get, "http://localhost/test");
            controller.Configuration = new HttpConfiguration();
            return controller;
        }

        /// <summary>
        /// Turns (name, value) pairs into a Dictionary, which FakeDatabase.ToDictionary passes
        /// through unchanged. A repeated name throws ArgumentException.
        /// </summary>
        public static object Row(params (string, object)[] values) => values.ToDictionary(v => v.Item1, v => v.Item2);

        /// <summary>The module database's connection string, as the host builds it from WebAPI.config.</summary>
        private class ConnectionStrings : IConnectionStringProvider
        {
            /// <summary>
            /// Example: module code "RepX" gives "Data Source=erp;Initial Catalog=RepX".
            /// </summary>
            public string GetConnectionString(string moduleCode) => "Data Source=erp;Initial Catalog=" + moduleCode;
        }

        /// <summary>The user of the host's session (the host's CurrentUserService reads it from the session and the ERP).</summary>
        private class SessionUser : ICurrentUserService
        {
            /// <summary>
            /// Always the fixture's UserId (7).
            /// </summary>
            public int GetCurrentUserId() => UserId;
            public CurrentUserInformation GetCurrentUser() => new CurrentUserInformation(UserId, "jkowalski", "Jan Kowalski");
        }
    }
}
