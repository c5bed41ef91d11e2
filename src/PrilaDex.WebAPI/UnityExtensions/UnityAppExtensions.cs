/*
 * Sets up the Unity container for database access. Registrations cover connection pools,
 * connection containers, SQL helpers, data adapters, procedure and database creators, and the HMF
 * and ITG connection pools. One method reads the company row from the bootstrap database into the
 * company information provider. Two obsolete methods add named "HMF" and "FKF" registrations that
 * mostly forward to the unnamed ones. Those forwards only work once RegisterDatabaseInfrastructure
 * has run. Each method returns the container so calls can be chained.
 */
using System;
using System.Linq;
using Lorvomex.WebApi.Infrastructure;
using Lorvomex.WebApi.Infrastructure.Models;
using Lorvomex.WebApi.Infrastructure.DbContextFactory;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Core.Interfaces;
using PrilaDex.WebAPI.DAL;
using PrilaDex.WebAPI.DAL.Adapters;
using PrilaDex.WebAPI.DAL.Interfaces;
using PrilaDex.WebAPI.DAL.MultiConnection;
using PrilaDex.WebAPI.DAL.MultiConnection.Interfaces;
using PrilaDex.WebAPI.DAL.PessimisticLocking;
using PrilaDex.WebAPI.DAL.PessimisticLocking.DataAdapters;
using PrilaDex.WebAPI.DAL.PessimisticLocking.Services;
using PrilaDex.WebAPI.DAL.SQLCreator;
using PrilaDex.WebAPI.DAL.SQLCreator.DataAdapters;
using PrilaDex.WebAPI.DAL.SQLCreator.Interfaces;
using PrilaDex.WebAPI.DAL.SQLCreator.Services;
using PrilaDex.WebAPI.HMFConnection;
using PrilaDex.WebAPI.HMFConnection.Interfaces;
using PrilaDex.WebAPI.HMFConnection.Services;
using PrilaDex.WebAPI.ITGConnection;
using PrilaDex.WebAPI.ITGConnection.Interfaces;
using PrilaDex.WebAPI.Services;
using Unity;
using Unity.Lifetime;
using Unity.Resolution;

namespace PrilaDex.WebAPI.UnityExtensions
{
    static class UnityAppExtensions
    {
        public static IUnityContainer RegisterDatabaseInfrastructure(this IUnityContainer container)
        {
            // The resolved instance is discarded: the call throws here, before anything is
            // registered, if IConnectionStringProvider cannot be resolved.
            container.Resolve<IConnectionStringProvider>();

            container.RegisterSingleton<IConnectionPool, ConnectionPool>();

            // No lifetime manager is given, so each resolve calls the factory again and asks
            // ConnectionFactory for a connection container.
            container.RegisterFactory<IConnectionContainer>(c => c.Resolve<ConnectionFactory>().GetConnectionContainer());

            container.RegisterType<SQLHelperFactory>();

            // The helper is built by SQLHelperFactory from its own resolved dependencies, so it
            // uses the unnamed IConnectionContainer registered above.
            container.RegisterFactory<ISQLHelper>(c => c.Resolve<SQLHelperFactory>().Create());
            container.RegisterType<IModuleSQLVersionDataAdapter, ModuleSQLVersionDataAdapter>();
            container.RegisterType<IProcedureCreator, ProcedureCreator>();

            // Covers every closed BaseReadOnlyDataAdapter<T>. The requested closed type is built
            // by its constructor that takes the container and an ISQLHelper, and that helper is
            // the unnamed one.
            container.RegisterFactory(typeof(BaseReadOnlyDataAdapter<>), (con, type, name) =>
                Activator.CreateInstance(type, con, con.Resolve<ISQLHelper>()));

            container.RegisterType<BlockedObjectTypesDataAdapter>();
            container.RegisterType<BlockedObjectDataAdapter>();
            container.RegisterType<BlockedObjectsModuleLoader>();
            container.RegisterType<BlockedObjectCleaner>();

            container.RegisterSingleton<HmfConnectionPool>();
            container.RegisterSingleton<ItgConnectionPool>();

            #region Interfaces

            // The interface resolves to the singleton concrete pool, so IHmfConnectionPool and
            // HmfConnectionPool give the same instance. The lifetime manager also caches the
            // factory's result.
            container.RegisterFactory<IHmfConnectionPool>(con => con.Resolve<HmfConnectionPool>(),
                new ContainerControlledLifetimeManager());

            container.RegisterFactory<IItgConnectionPool>(con => con.Resolve<ItgConnectionPool>(),
                new ContainerControlledLifetimeManager());

            container.RegisterType<IApplicationInformationProvider, ApplicationInformationProvider>();

            container.RegisterSingleton<IWatchdog, Watchdog>();

            #endregion

            #region HMF/MASTER

            // The named MASTER connection comes from the pool's master connection instead of from
            // ConnectionFactory.
            container.RegisterFactory<IConnectionContainer>("MASTER", con => con.Resolve<IConnectionPool>().GetMasterConnection());
            // ParameterOverride supplies the MASTER connection for the factory's constructor
            // parameter named connectionContainer. The parameter name must match that constructor
            // exactly, or the override has no effect.
            container.RegisterFactory<ISQLHelper>("MASTER", c => c.Resolve<SQLHelperFactory>(new ParameterOverride("connectionContainer", c.Resolve<IConnectionContainer>("MASTER"))).Create());
            container.RegisterType<IDBCreator, DBCreator>();

            #endregion
            return container;
        }

        /// <summary>
        /// Dane firmy (SSCommon.STCompanyData) z bazy programu do dostawcy danych firmy; bez wiersza danych firmy nie ma.
        /// Adres nie jest przechowywany w danych podmiotu, więc pozostaje pusty.
        /// </summary>
        public static IUnityContainer LoadCompanyInformation(this IUnityContainer container)
        {
            // The context is disposed when the method returns, after the single query has run.
            using var context = container.Resolve<IDbContextFactory<BootstrapDbContext>>().CreateDbContext();
            // No ordering is applied, so with several rows the database decides which one is
            // taken.
            var company = context.Set<STCompanyDataModel>().FirstOrDefault();
            if (company != null)
            {
                container.Resolve<ICompanyInformationProvider>().SetInformations(company.Name, company.NIP,
                    string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            }

            return container;
        }

        /// <summary>
        /// Callers get a compiler warning. The method only adds registrations, so it assumes
        /// RegisterDatabaseInfrastructure has already set up the unnamed types that its factories
        /// forward to.
        /// </summary>
        [Obsolete("Named registrations are no longer supported")]
        public static IUnityContainer RegisterLegacyHmfDatabase(this IUnityContainer container)
        {
            container.Resolve<ICommonSettingsProvider>();

            // The named pool resolves the unnamed IConnectionPool, which is a singleton, so both
            // names yield the same pool.
            container.RegisterFactory<IConnectionPool>
                ("FKF",
                    con => con.Resolve<IConnectionPool>());

            container.RegisterFactory<IConnectionContainer>("HMF", con => con.Resolve<ConnectionFactory>().GetConnectionContainer());
            // The factory has no lifetime manager, so the user id is read again on every resolve
            // and reflects the user current at that moment.
            container.RegisterFactory<int>("CurrentHMFUser", con => con.Resolve<ICurrentUserService>().GetCurrentUserId());

            container.RegisterType<IDBCreator, DBCreator>("HMF");
            // As with MASTER, the override makes the HMF helper use the HMF connection container
            // rather than the unnamed one.
            container.RegisterFactory<ISQLHelper>("HMF", con => con.Resolve<SQLHelperFactory>(new ParameterOverride("connectionContainer", con.Resolve<IConnectionContainer>("HMF"))).Create());
            container.RegisterType<ISQLModule, HMFSQLCreatorModule>("HMF_SQLCreator");
            container.RegisterType<ISQLModule, HMFPesimisticLockingSQLModule>("HMF_PesimisticLocking");
            container.RegisterType<IModuleSQLVersionDataAdapter, ModuleSQLVersionDataAdapter>("HMF");
            // This unnamed registration overwrites the identical one made in
            // RegisterDatabaseInfrastructure.
            container.RegisterType<IProcedureCreator, ProcedureCreator>();
            container.RegisterType<IProcedureCreator, ProcedureCreator>("HMF");
            // An unnamed registration, so if both legacy methods run, the later call decides which
            // start service IOnStartService resolves to.
            container.RegisterType<IOnStartService, OnHMFStartService>();

            // The named open-generic factory forwards to an unnamed resolve. That resolve reaches
            // the BaseReadOnlyDataAdapter<> factory above, so HMF adapters use the unnamed
            // ISQLHelper, not the HMF one.
            container.RegisterFactory(typeof(BaseReadOnlyDataAdapter<>), "HMF", (con, type, name) => con.Resolve(type));

            // Each named adapter resolves its unnamed registration. These have no lifetime
            // manager, so every resolve creates a new instance.
            container.RegisterFactory<BlockedObjectTypesDataAdapter>("HMF", con => con.Resolve<BlockedObjectTypesDataAdapter>());
            container.RegisterFactory<BlockedObjectDataAdapter>("HMF", con => con.Resolve<BlockedObjectDataAdapter>());
            container.RegisterFactory<BlockedObjectCleaner>("HMF", con => con.Resolve<BlockedObjectCleaner>());
            return container;
        }

        [Obsolete("Named registrations are no longer supported")]
        public static IUnityContainer RegisterLegacyFkfDatabase(this IUnityContainer container)
        {
            container.Resolve<ICommonSettingsProvider>();

            container.RegisterFactory<IConnectionPool>
                ("FKF",
                    con => con.Resolve<IConnectionPool>());

            container.RegisterFactory<IConnectionContainer>("FKF", con => con.Resolve<ConnectionFactory>().GetConnectionContainer());
            container.RegisterFactory<int>("CurrentFKFUser", con => con.Resolve<ICurrentUserService>().GetCurrentUserId());

            container.RegisterType<IDBCreator, DBCreator>("FKF");
            // Unlike HMF, the FKF helper is the unnamed helper itself and uses the unnamed
            // connection container, not the FKF one registered above.
            container.RegisterFactory<ISQLHelper>("FKF", con => con.Resolve<ISQLHelper>());
            container.RegisterType<ISQLModule, FKFSQLCreatorModule>("FKF_SQLCreator");
            container.RegisterType<ISQLModule, FKFPesimisticLockingSQLModule>("FKF_PesimisticLocking");
            container.RegisterType<IModuleSQLVersionDataAdapter, ModuleSQLVersionDataAdapter>("FKF");
            container.RegisterType<IProcedureCreator, ProcedureCreator>("FKF");
            // This replaces any unnamed IOnStartService registered earlier, including the one set
            // in RegisterLegacyHmfDatabase.
            container.RegisterType<IOnStartService, OnFKFStartService>();

            // As for HMF, FKF adapters are built by the unnamed open-generic factory and get the
            // unnamed ISQLHelper.
            container.RegisterFactory(typeof(BaseReadOnlyDataAdapter<>), "FKF", (con, type, name) => con.Resolve(type));

            container.RegisterFactory<BlockedObjectTypesDataAdapter>("FKF", con => con.Resolve<BlockedObjectTypesDataAdapter>());
            container.RegisterFactory<BlockedObjectDataAdapter>("FKF", con => con.Resolve<BlockedObjectDataAdapter>());
            container.RegisterFactory<BlockedObjectCleaner>("FKF", con => con.Resolve<BlockedObjectCleaner>());
            return container;
        }
    }
}
