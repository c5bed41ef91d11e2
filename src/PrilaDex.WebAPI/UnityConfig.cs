/*
 * Builds the application's Unity container in two stages. CreateUnityContainer creates a new
 * container, stores it in a static field and registers JSON configuration. It then calls
 * AddAppSettings for the XML settings and connection-string providers, and configures logging from
 * a settings flag. ConfigureWebApi then adds the Web API services, jobs, database registrations
 * and the licencing session manager to a container; any failure there is logged through the
 * container's ILogger and rethrown. GetConfiguredUnityContainer hands back whatever container
 * CreateUnityContainer built last.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using NLog;
using PrilaDex.WebAPI.Base.Enums;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Base.Interfaces.Mappers;
using PrilaDex.WebAPI.Base.Objects;
using PrilaDex.WebAPI.Core.Extensions;
using PrilaDex.WebAPI.Core.Helpers;
using PrilaDex.WebAPI.Core.Interfaces;
using PrilaDex.WebAPI.Core.OnlineLicencing;
using PrilaDex.WebAPI.Core.Services;
using PrilaDex.WebAPI.Core.Lorvomex.Common;
using PrilaDex.WebAPI.DAL.MultiConnection;
using PrilaDex.WebAPI.DAL.MultiConnection.Interfaces;
using PrilaDex.WebAPI.DAL.SQLCreator.Interfaces;
using PrilaDex.WebAPI.DAL.SQLCreator.Services;
using PrilaDex.WebAPI.HMFConnection.Attributes;
using PrilaDex.WebAPI.Interfaces;
using PrilaDex.WebAPI.Interfaces.Mappers;
using PrilaDex.WebAPI.Managers;
using PrilaDex.WebAPI.Middleware;
using PrilaDex.WebAPI.ObjectBuffer.Interfaces;
using PrilaDex.WebAPI.ObjectBuffer.Services;
using PrilaDex.WebAPI.Services;
using PrilaDex.WebAPI.Services.Mappers;
using PrilaDex.WebAPI.UnityExtensions;
using PrilaDex.WebAPI.XmlConfig;
using PrilaDex.WebAPI.XmlConfig.Helpers;
using Lorvomex.WebApi.Infrastructure;
using Lorvomex.WebAPI.Authorization.Extensions;
using System;
using System.Linq;
using System.Web.Http.Dispatcher;
using Unity;
using Unity.Lifetime;

namespace PrilaDex.WebAPI
{
  public static class UnityConfig
  {
    /// <summary>
    /// Shared by every caller of GetConfiguredUnityContainer; it stays null until
    /// CreateUnityContainer first runs, and each later call replaces it.
    /// </summary>
    private static IUnityContainer unityContainer;

    public static IUnityContainer GetConfiguredUnityContainer()
    {
      return unityContainer;
    }

    public static IUnityContainer CreateUnityContainer(bool debug = false)
    {
      unityContainer = new UnityContainer();

      // Both files are optional, so a missing file adds no keys instead of throwing; keys in the
      // Development file override the same keys from appsettings.json because later sources win.
      var configuration = new ConfigurationBuilder()
          .SetBasePath(System.IO.Directory.GetCurrentDirectory())
          .AddJsonFile("appsettings.json", reloadOnChange: true, optional: true)
          .AddJsonFile($"appsettings.Development.json", reloadOnChange: true, optional: true)
          .Build();

      // AddAppSettings registers a second IConfiguration, built from the application base
      // directory without the Development file; being the later unnamed registration, it is the
      // one resolved afterwards.
      unityContainer.RegisterInstance<IConfiguration>(configuration);

      unityContainer.RegisterSingleton<ILorvomexCommonService, LorvomexCommonService>();
      unityContainer.AddAppSettings();
      // This resolve must follow AddAppSettings, which is where ICommonSettingsProvider gets
      // registered.
      ICommonSettingsProvider commonSettingsProvider = unityContainer.Resolve<ICommonSettingsProvider>();
      // Logging is configured only after the settings exist, because the Serilog choice comes from
      // the experimental-feature flag in those settings.
      unityContainer.ConfigureILogger(commonSettingsProvider.ExperimentalFeatures[FeaturesGuids.SerilogGuid].IsEnabled == ExperimentalFeatureStatus.Enabled, debug);
      unityContainer.ConfigureLegacyLogging();

      return unityContainer;
    }

    private static IUnityContainer AddAppSettings(this IUnityContainer container)
    {
      container.RegisterType<IXmlWriter, XmlWriter>();
      container.RegisterType<IXmlReader, XmlReader>();
      // The XML file named by ConfigurationHelper is loaded here, and the value Initialize returns
      // is registered as an instance.
      container.RegisterInstance(container.Resolve<XmlSettingsProvider>().Initialize(ConfigurationHelper.Instance.ConfigurationFileName));
      container.RegisterInstance<ISettingsProvider>(container.Resolve<XmlSettingsProvider>());
      container.RegisterSingleton<IPasswordEncrypter, PasswordEncrypter>();
      container.RegisterSingleton<IConnectionStringProvider, ConnectionStringProvider>();
      container.RegisterSingleton<ICommonSettingsProvider, CommonSettingsProvider>();

      var configuration = new ConfigurationBuilder()
           .SetBasePath(AppDomain.CurrentDomain.BaseDirectory)
           .AddJsonFile("appsettings.json", reloadOnChange: true, optional: true)
           .Build();

      container.RegisterInstance<IConfiguration>(configuration);

      // The connection string is published to NLog's global diagnostics context so logging layouts
      // can use it; because it is set only when absent, the first container's value stays after
      // later CreateUnityContainer calls.
      string myConnectionString = container.ResolveConnectionString();
      if (!GlobalDiagnosticsContext.Contains("myConnectionstring"))
      {
        GlobalDiagnosticsContext.Set("myConnectionstring", myConnectionString);
      }

      return container;
    }

    public static IUnityContainer ConfigureWebApi(this IUnityContainer container)
    {
      try
      {
        container.AddNewExtension<HMFOptionalDependencyExtension>();

        // With a hierarchical lifetime, each child container, such as the per-scope one from
        // UnityResolver.BeginScope, gets its own DebuggableManager.
        container.RegisterType<IDebuggableManager, DebuggableManager>(new HierarchicalLifetimeManager());

        container.RegisterSingleton<IModuleLoader, ModuleLoader>();
        container.RegisterType<IAssembliesResolver, ModulesAssembliesResolver>();

        container.RegisterSingleton<IIncrementalSyncSettingsProvider, IncrementalSyncSettingsProvider>();

        container.RegisterSingleton<ILicenceInformationProvider, LicenceInformationProvider>();
        container.RegisterSingleton<ICompanyInformationProvider, CompanyInformationProvider>();

        container.RegisterSingleton<IDictionaryBufferService, DictionaryBufferService>();

        container.RegisterSingleton<ISessionFactory, SessionFactory>();

        container.RegisterSingleton<ConnectionDependencyFactory>();

        container.RegisterSingleton<ConnectionFactory>();
        container.RegisterSingleton<ICurrentUserService, CurrentUserService>();

        container.RegisterType<ITriggersManager, TriggersManager>();
        container.RegisterSingleton<SQLModuleLoader>();

        // Resolved once and passed to each database-related registration below, so they all share
        // the same connection string.
        string myConnectionString = container.ResolveConnectionString();
        container.AddMemoryCache();
        container.RegisterBootstrapDbContext(myConnectionString);
        container.RegisterEntityFramework(myConnectionString);
        container.RegisterRepositories();
        container.RegisterUpdateExchangeRates(myConnectionString);
        container.RegisterAutoMapperConfigurationExpression();
        container.RegisterAutoMapper();
        container.RegisterInfrastructureServices();

        // The named Guid factory has no lifetime manager, so it is re-evaluated on each resolve
        // and returns whichever session is current at that moment.
        container.RegisterFactory<Guid>("CurrentSession", (con) => con.Resolve<ISessionFactory>().GetCurrentSessionGuid(), null);

        container.RegisterDatabaseInfrastructure();
        container.RegisterLegacyHmfDatabase();
        container.RegisterLegacyFkfDatabase();

        container.RegisterType<IPingService, PingService>();
        container.RegisterType<ICompanyInfoProvider, CompanyInfoProvider>();
        // One JobScheduler singleton is exposed under three interfaces; the two factories return
        // that same instance instead of building separate schedulers.
        container.RegisterSingleton<IJobSchedulerExt, JobScheduler>();
        container.RegisterFactory<IJobScheduler>(con => con.Resolve<IJobSchedulerExt>(), new ContainerControlledLifetimeManager());
        container.RegisterFactory<IJobSchedulerAsync>(con => con.Resolve<IJobSchedulerExt>(), new ContainerControlledLifetimeManager());

        container.RegisterSingleton<IStringHelper, Base.Helpers.StringHelper>();
        container.RegisterSingleton<IDateTimeHelper, Base.Helpers.DateTimeHelper>();
        container.RegisterSingleton<IMoneyHelper, Base.Helpers.MoneyHelper>();


        container.RegisterSingleton<ICompanyInformationMapper, CompanyInformationMapper>();
        container.RegisterSingleton<ILicenceInformationMapper, LicenceInformationMapper>();

        container.AddOnlineLicencing();
        // The factory receives root, local and external containers; local and external each get
        // their own SessionManager singleton, and the proxy wraps both together with settings
        // resolved from the root. The container-controlled lifetime keeps a single proxy.
        container.Resolve<WebApiLicencingModule>().RegisterProxy<ISessionManager>((root, local, external) =>
        {
          local.RegisterSingleton<ISessionManager, SessionManager>();
          external.RegisterSingleton<ISessionManager, SessionManager>();

          return new ProxySessionManager(
            local.Resolve<ISessionManager>(),
            external.Resolve<ISessionManager>(),
            root.Resolve<PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces.IExternalLicenceConfiguration>(),
            root.Resolve<PrilaDex.WebAPI.Core.Interfaces.ICommonSettingsProvider>());
        }, new ContainerControlledLifetimeManager());

        container.RegisterType<IModuleLicenseVerificationService, ModuleLicenseVerificationService>();
        container.RegisterSingleton<ISessionIdleManager, SessionIdleManager>();
        container.RegisterType<SessionCheckActivityHandler>();

        container.RegisterLorvomexAuthorization();
        // Giving the job a name lets it sit beside other IJob registrations, and Unity's
        // ResolveAll returns only named registrations.
        container.RegisterType<IJob, Core.Jobs.MsalTokenRenewalJob>("MsalTokenRenewalJob");
      }
      catch (Exception e)
      {
        container.Resolve<Microsoft.Extensions.Logging.ILogger>().LogError(e, e.Message);
        throw;
      }

      return container;
    }
  }
}
