/*
 * Builds the sales module's Unity container the way the server does, and replaces only what
 * reaches the database and the ERP. Its Controller method hands out controllers attached to a
 * minimal Web API request. FakeSql answers procedures and SQL text from rows the tests register by
 * name suffix, and it records every call, so tests both seed data and inspect what was sent.
 * ErpPool passes one CHFactory to every action, so documents imported by one call stay visible to
 * the test. Settings are read from a plain dictionary that tests may change between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Hosting;
using AutoMapper;
using AutoMapper.Configuration;
using Lorvomex.WebApi.Infrastructure;
using Lorvomex.WebApi.Infrastructure.DbContextFactory;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using PrilaDex.HMF.Objects;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Base.Objects;
using PrilaDex.WebAPI.Core.Interfaces;
using PrilaDex.WebAPI.Core.Services;
using PrilaDex.WebAPI.DAL.Interfaces;
using PrilaDex.WebAPI.HMFConnection;
using PrilaDex.WebAPI.HMFConnection.Interfaces;
using PrilaDex.WebAPI.Interfaces;
using PrilaDex.WebAPI.Services;
using Unity;

namespace PrilaDex.WebAPI.Module.Sales.Tests
{
    /// <summary>
    /// The module's container as the server builds it (module Configure, AutoMapper built after the modules, the Infrastructure repositories),
    /// with fakes only at the database seam (ISQLHelper rows, EF InMemory) and the ERP stand-in (a fresh CHFactory per action).
    /// </summary>
    internal sealed class SalesFixture
    {
        /// <summary>
        /// Registered as an instance, so every controller resolved from this fixture shares it, and
        /// rows set after a controller was created still apply to its later calls.
        /// </summary>
        public readonly FakeSql Sql = new FakeSql();
        /// <summary>
        /// The one ERP session every pooled action receives; tests inspect its collections after an
        /// action.
        /// </summary>
        public readonly CHFactory Erp = new CHFactory();
        /// <summary>
        /// Keys take the form module/key and match case-insensitively.
        /// </summary>
        public readonly Dictionary<string, string> Settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public readonly IUnityContainer Container = new UnityContainer();

        public SalesFixture()
        {
            Container.RegisterInstance<ISQLHelper>(Sql);
            Container.RegisterInstance<IConnectionContainer>(new UnopenedConnection());
            Container.RegisterInstance<ISettingsProvider>(new DictionarySettings(Settings));
            Container.RegisterSingleton<LogService>();
            // LogService is a singleton, and both ILogService and IMessageBus resolve to that same
            // instance.
            Container.RegisterFactory<ILogService>(c => c.Resolve<LogService>());
            Container.RegisterFactory<IMessageBus>(c => c.Resolve<LogService>());
            Container.RegisterInstance<ILogger>(NullLogger.Instance);
            Container.RegisterSingleton<IIncrementalSyncSettingsProvider, IncrementalSyncSettingsProvider>();
            Container.RegisterInstance<IHmfConnectionPool>(new ErpPool(Erp));
            Container.RegisterType<IDebuggableManager, Debuggable>();
            Container.RegisterSingleton<IMoneyHelper, PrilaDex.WebAPI.Base.Helpers.MoneyHelper>();
            // A new GUID names the in-memory database, so each fixture, and therefore each test
            // that builds one, starts with an empty store.
            var options = new DbContextOptionsBuilder<WebApiDbContext>().UseInMemoryDatabase(Guid.NewGuid().ToString()).Options;
            Container.RegisterInstance<IDbContextFactory<WebApiDbContext>>(new PooledDbContextFactory(options, 8));
            Container.RegisterRepositories();
            // The expression is registered before Configure so the module can reach it. The mapper
            // is built only afterwards, because MapperConfiguration reads the expression when it
            // is constructed and would miss anything added later.
            var expression = new MapperConfigurationExpression();
            Container.RegisterInstance(expression);
            new ApiModuleDescription(Container).Configure();
            Container.RegisterInstance<IMapper>(new MapperConfiguration(expression).CreateMapper());
        }

        /// <summary>
        /// Resolves the controller and gives it a request, configuration, route data and UrlHelper,
        /// so actions that build links or return negotiated content work without a host.
        /// </summary>
        public T Controller<T>() where T : ApiController
        {
            var controller = Container.Resolve<T>();
            var config = new HttpConfiguration();
            // A single conventional route; the request URL below is fixed, and the route data
            // carries no values from it.
            config.Routes.MapHttpRoute("DefaultApi", "api/{controller}/{action}");
            var request = new HttpRequestMessage(HttpMethod.Get, "http://localhost/api/test");
            request.SetConfiguration(config);
            var routeData = new System.Web.Http.Routing.HttpRouteData(config.Routes[0]);
            request.SetRouteData(routeData);
            // The same configuration and route data go on both the request and its context, so the
            // UrlHelper and the controller see one setup.
            var context = new HttpRequestContext { Configuration = config, RouteData = routeData, Url = new System.Web.Http.Routing.UrlHelper(request) };
            request.SetRequestContext(context);
            controller.ControllerContext = new HttpControllerContext(context, request, new HttpControllerDescriptor(config, typeof(T).Name, typeof(T)), controller);
            return controller;
        }
    }

    /// <summary>Database seam: stored procedures answer with the rows set for them (by name suffix); every call is recorded.</summary>
    internal sealed class FakeSql : ISQLHelper
    {
        /// <summary>
        /// Answer functions keyed by procedure-name suffix; each one receives the parameter list of
        /// the call.
        /// </summary>
        private readonly Dictionary<string, Func<List<SqlParameter>, object[]>> results = new Dictionary<string, Func<List<SqlParameter>, object[]>>();
        /// <summary>
        /// Names or SQL texts of every call, in call order.
        /// </summary>
        public readonly List<string> Calls = new List<string>();
        /// <summary>
        /// Parameter lists of the calls that go through find, in call order; ExecuteCommand adds to
        /// Calls only.
        /// </summary>
        public readonly List<List<SqlParameter>> Parameters = new List<List<SqlParameter>>();

        /// <summary>
        /// Sets or replaces the rows for a suffix; the same array is returned on every later call,
        /// whatever the parameters. Returns this so calls can be chained.
        /// </summary>
        public FakeSql Rows(string procedureSuffix, params object[] rows) { results[procedureSuffix] = p => rows; return this; }

        /// <summary>
        /// Single-value answer for scalar reads, such as the id returned by an existence check.
        /// </summary>
        public FakeSql Value(string procedureSuffix, object value) { results[procedureSuffix] = p => new[] { value }; return this; }

        /// <summary>
        /// Records the call, then picks the longest registered suffix that the name ends with. With
        /// keys Retrieve and Sales_Retrieve, dbo.essp_WS_Sales_Retrieve uses Sales_Retrieve. No
        /// match gives an empty array, so data sets come back empty, int reads give 0 and string
        /// reads give null.
        /// </summary>
        private object[] find(string name, List<SqlParameter> parameters)
        {
            Calls.Add(name);
            Parameters.Add(parameters);
            var key = results.Keys.Where(name.EndsWith).OrderByDescending(x => x.Length).FirstOrDefault();
            return key == null ? new object[0] : results[key](parameters);
        }

        /// <summary>
        /// Commands are only recorded; nothing runs and nothing is answered.
        /// </summary>
        public void ExecuteCommand(string sqlText) => Calls.Add(sqlText);
        public void ExecuteSP(string procedureName, List<SqlParameter> parameters) => find(procedureName, parameters);
        public int ExecuteSPInt(string procedureName) => ExecuteSPInt(procedureName, null);
        /// <summary>
        /// The first registered value converted to int, or 0 when nothing is registered.
        /// </summary>
        public int ExecuteSPInt(string procedureName, List<SqlParameter> parameters) => Convert.ToInt32(find(procedureName, parameters).FirstOrDefault() ?? 0);
        /// <summary>
        /// The first value when it is a string, otherwise null.
        /// </summary>
        public string ExecuteSPString(string procedureName, List<SqlParameter> parameters) => find(procedureName, parameters).FirstOrDefault() as string;
        public DataSet GetDataSet(string procedureName, string tableName) => GetDataSet(procedureName, null, tableName);
        public DataSet GetDataSet(string procedureName, List<SqlParameter> parameters, string tableName) => toDataSet(find(procedureName, parameters), tableName);
        public DataSet GetDataSetCommand(string sqlText, string tableName) => toDataSet(find(sqlText, null), tableName);

        /// <summary>
        /// Columns come from the first row's properties, with Nullable&lt;T&gt; unwrapped because a
        /// DataColumn cannot take a nullable value type; null values become DBNull. An empty answer
        /// gives a table with no columns. Later rows must have the same properties as the first.
        /// </summary>
        private static DataSet toDataSet(object[] rows, string tableName)
        {
            var table = new DataTable(tableName);
            foreach (var property in rows.FirstOrDefault()?.GetType().GetProperties() ?? new System.Reflection.PropertyInfo[0])
                table.Columns.Add(property.Name, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType);
            foreach (var row in rows)
                table.Rows.Add(row.GetType().GetProperties().Select(x => x.GetValue(row) ?? DBNull.Value).ToArray());
            var set = new DataSet();
            set.Tables.Add(table);
            return set;
        }
    }

    /// <summary>ERP seam: each action gets the Handel stand-in session and a child container holding it, as HmfConnectionPool does.</summary>
    internal sealed class ErpPool : IHmfConnectionPool
    {
        private readonly CHFactory factory;
        public ErpPool(CHFactory factory) { this.factory = factory; }
        public IUnityContainer Container { get; set; }

        /// <summary>
        /// Every action gets the same factory together with a fresh child container holding it,
        /// which is disposed when the action returns.
        /// </summary>
        public void PerformAction(Action<CHFactory, IUnityContainer> action, CancellationToken cancellationToken = default)
        {
            using (var child = new UnityContainer())
            {
                child.RegisterInstance(factory);
                action(factory, child);
            }
        }

        /// <summary>
        /// There is nothing to close or replace, and the pool reports no instances.
        /// </summary>
        public void CloseAll() { }
        public IEnumerable<HmfInstanceInfo> InstancesInfo() => new HmfInstanceInfo[0];
        public IEnumerable<HmfInstanceInfo> ReplaceFaulty(TimeSpan maxRealizationTime, TimeSpan maxPingTime, TimeSpan retryAfter, bool btrvIsFaulty) => new HmfInstanceInfo[0];
    }

    /// <summary>Database seam: a connection that is never opened (transactions are not used by the reads tested).</summary>
    internal sealed class UnopenedConnection : IConnectionContainer
    {
        /// <summary>
        /// Created without a connection string and never opened.
        /// </summary>
        public SqlConnection Connection { get; } = new SqlConnection();
        public SqlTransaction Transaction { get; set; }
        /// <summary>
        /// Dispose does nothing, so the connection is never closed by code that disposes this
        /// container.
        /// </summary>
        public void Dispose() { }
    }

    /// <summary>
    /// IsDebug stays false unless a test sets it.
    /// </summary>
    internal sealed class Debuggable : IDebuggableManager { public bool IsDebug { get; set; } }

    internal sealed class DictionarySettings : ISettingsProvider
    {
        private readonly Dictionary<string, string> values;
        public DictionarySettings(Dictionary<string, string> values) { this.values = values; }
        /// <summary>
        /// Looks up module/key and gives null for a missing key. The overloads without a module
        /// pass an empty module, so their dictionary key is /key.
        /// </summary>
        private string get(string module, string key) => values.TryGetValue(module + "/" + key, out var v) ? v : null;
        public List<string> GetList(string key) => new List<string>();
        public string GetString(string key) => get("", key);
        public string GetString(string module, string key) => get(module, key);
        public int GetInt(string key, int? defaultValue = null) => GetInt("", key, defaultValue);
        /// <summary>
        /// A missing or unparsable value gives the default, or 0 when there is none.
        /// </summary>
        public int GetInt(string module, string key, int? defaultValue = null) => int.TryParse(get(module, key), out var v) ? v : defaultValue ?? 0;
        /// <summary>
        /// Decimal and date reads never look at the dictionary; they return the default, or zero
        /// and DateTime.MinValue.
        /// </summary>
        public decimal GetDecimal(string key, decimal? defaultValue = null) => defaultValue ?? 0;
        public decimal GetDecimal(string module, string key, decimal? defaultValue = null) => defaultValue ?? 0;
        public DateTime GetDateTime(string key, DateTime? defaultValue = null) => defaultValue ?? DateTime.MinValue;
        public DateTime GetDateTime(string module, string key, DateTime? defaultValue = null) => defaultValue ?? DateTime.MinValue;
        public bool GetBool(string key, bool? defaultValue = null) => GetBool("", key, defaultValue);
        /// <summary>
        /// A stored value such as true parses as true; anything bool.TryParse rejects falls back to
        /// the default, or false.
        /// </summary>
        public bool GetBool(string module, string key, bool? defaultValue = null) => bool.TryParse(get(module, key), out var v) ? v : defaultValue ?? false;
        public bool TryGetString(string key, out string value) => TryGetString("", key, out value);
        /// <summary>
        /// True only when the key is present; the out value is null otherwise.
        /// </summary>
        public bool TryGetString(string module, string key, out string value) => (value = get(module, key)) != null;
        /// <summary>
        /// Users, feature flags, lists and generic values are always empty or default.
        /// </summary>
        public List<UserInformation> GetUserInformations(string module) => new List<UserInformation>();
        public int GetNumberOfRegisteredUsers(string module) => 0;
        public List<FeatureFlag> GetFeatureFlagsConfiguration() => new List<FeatureFlag>();
        public T GetValue<T>(string key, string module) => default(T);
        public IEnumerable<(string key, T value)> GetModuleValues<T>(string module) => new (string, T)[0];
    }
}
