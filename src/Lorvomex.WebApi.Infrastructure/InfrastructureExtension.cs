/*
 * Extension methods that fill a Unity container at start-up. They map SQL Server context
 * factories, repositories and services to their interfaces, build an AutoMapper mapper from one
 * shared configuration expression, add one memory cache, and set up logging through either Serilog
 * or NLog. Each method returns the same container so that calls can be chained. Some calls depend
 * on order: RegisterAutoMapperConfigurationExpression must run before RegisterAutoMapperProfile
 * and RegisterAutoMapper. Profiles added after RegisterAutoMapper are not in the built mapper.
 * ConfigureILogger with Serilog needs IConfiguration to be registered already.
 */
namespace Lorvomex.WebApi.Infrastructure
{
    using AutoMapper;
    using AutoMapper.Configuration;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.Extensions.Caching.Memory;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.Logging;
    using NLog;
    using NLog.Extensions.Logging;
    using NLog.Targets;
    using PrilaDex.WebAPI.Interface.Purchases.ViewModels;
    using PrilaDex.WebAPI.Interface.Reservations.ViewModels;
    using PrilaDex.WebAPI.Interface.Sales.ViewModels;
    using PrilaDex.WebAPI.Interface.Warehouse.ViewModels;
    using Serilog;
    using Serilog.Events;
    using Serilog.Settings.Configuration;
    using Lorvomex.WebApi.Domain.Interfaces;
    using Lorvomex.WebApi.Domain.Repositories;
    using Lorvomex.WebApi.Infrastructure.DatabaseModels;
    using Lorvomex.WebApi.Infrastructure.DbContextFactory;
    using Lorvomex.WebApi.Infrastructure.Managers;
    using Lorvomex.WebApi.Infrastructure.Mappings;
    using Lorvomex.WebApi.Infrastructure.Repositories;
    using Lorvomex.WebApi.Infrastructure.Services;
    using System;
    using Unity;
    using Unity.Injection;
    using Unity.Lifetime;
    using Serilog.Sinks.SystemConsole.Themes;

    public static class InfrastructureExtension
    {
        public static IUnityContainer RegisterBootstrapDbContext(this IUnityContainer container, string connectionString)
        {
            var optionsBuilder = new DbContextOptionsBuilder<BootstrapDbContext>();
            optionsBuilder.UseSqlServer(connectionString);
            // The options are built once here and given to the singleton factory as its
            // constructor argument, so every context it creates targets this connection string.
            container.RegisterSingleton<BoostrapContextFactory>(new InjectionConstructor(optionsBuilder.Options));
            container.RegisterType<IDbContextFactory<BootstrapDbContext>, BoostrapContextFactory>();
            // RegisterEntityFramework also registers IDbContextFactory<DbContext>. If both methods
            // are called, the later registration replaces the earlier one in Unity, so
            // SQLHelperEntityFramework works against whichever database was registered last.
            container.RegisterType<IDbContextFactory<DbContext>, BoostrapContextFactory>();
            container.RegisterType<SQLHelperEntityFramework>();
            return container;
        }

        public static IUnityContainer RegisterEntityFramework(this IUnityContainer container, string connectionString)
        {
            var optionsBuilder = new DbContextOptionsBuilder<WebApiDbContext>();
            optionsBuilder
                .UseSqlServer(connectionString);
            // The pooled factory is registered as a singleton whose constructor receives the
            // options and PooledDbContextFactory.DefaultPoolSize; the two interface registrations
            // below map onto this class.
            container.RegisterSingleton<PooledDbContextFactory>(new InjectionConstructor(optionsBuilder.Options, PooledDbContextFactory.DefaultPoolSize));

            container.RegisterType<IDbContextFactory<WebApiDbContext>, PooledDbContextFactory>();
            container.RegisterType<IDbContextFactory<DbContext>, PooledDbContextFactory>();

            container.RegisterType<SQLHelperEntityFramework>();
            return container;
        }

        /// <summary>
        /// Register all DI between 'Infrastructure' and 'Domain' servies
        /// implements all 'Domain.Interfaces'
        /// </summary>
        /// <param name="container"></param>
        /// <returns></returns>
        public static IUnityContainer RegisterRepositories(this IUnityContainer container)
        {
            // No lifetime manager is given, so Unity builds a new repository each time one is
            // resolved.
            container.RegisterType<IGenericRepository<PurchaseDocumentListElement>, PurchaseDocumentsRepository>();
            container.RegisterType<IGenericRepository<SaleDocumentListElement>, SaleDocumentsRepository>();
            container.RegisterType<IGenericRepository<WarehouseDocumentListElement>, WarehouseDocumentsRepository>();
            container.RegisterType<IGenericRepository<ReservationListElement>, ReservationsRepository>();
            container.RegisterType<IGenericRepository<WorkParametersModel>, WorkParametersRepository>();
            container.RegisterType<ICardIndexRepository, CardIndexRepository>();
            container.RegisterType<IDocumentExternalMetadataRepository, DocumentExternalMetadataRepository>();
            container.RegisterType<IRtfNotesRepository, RtfNotesRepository>();

            return container;
        }

        /// <summary>
        /// Register all DI between 'Infrastructure' services
        /// </summary>
        /// <param name="container"></param>
        /// <returns></returns>
        public static IUnityContainer RegisterInfrastructureServices(this IUnityContainer container)
        {
            container.RegisterType<ICardIndexService, CardIndexService>();
            container.RegisterType<ICardIndexDynamicSqlBuilderService, CardIndexDynamicSqlBuilderService>();
            // Unlike the two services above, which are created fresh on each resolve, the license
            // manager is one instance shared by the whole container.
            container.RegisterSingleton<IModuleLicenseManager, ModuleLicenseManager>();

            return container;
        }

        public static IUnityContainer RegisterAutoMapperConfigurationExpression(this IUnityContainer container)
        {
            var mapperConfigurationExpression = new MapperConfigurationExpression();

            mapperConfigurationExpression.AddProfile<PurchaseDocumentProfile>();
            mapperConfigurationExpression.AddProfile<SaleDocumentProfile>();
            mapperConfigurationExpression.AddProfile<WarehouseDocumentProfile>();
            mapperConfigurationExpression.AddProfile<ReservationProfile>();

            // The instance is registered so that RegisterAutoMapperProfile and RegisterAutoMapper
            // resolve this same object and add to or read from it.
            container.RegisterInstance(mapperConfigurationExpression);

            return container;
        }

        public static IUnityContainer RegisterAutoMapper(this IUnityContainer container)
        {
            var mapperConfigurationExpression = container.Resolve<MapperConfigurationExpression>();
            // The configuration is compiled from the expression at this point. A profile added
            // through RegisterAutoMapperProfile after this call never reaches the registered
            // mapper.
            var mapperConfiguration = new MapperConfiguration(mapperConfigurationExpression);
            container.RegisterInstance(mapperConfiguration.CreateMapper());

            return container;
        }

        /// <summary>
        /// T needs a parameterless constructor because AutoMapper creates the profile itself. The
        /// expression must already be registered, or Resolve fails.
        /// </summary>
        public static IUnityContainer RegisterAutoMapperProfile<T>(this IUnityContainer container) where T : Profile, new()
        {
            var mapperConfigurationExpression = container.Resolve<MapperConfigurationExpression>();
            mapperConfigurationExpression.AddProfile<T>();
            return container;
        }

        /// <summary>
        /// Adds a memory cache service to the service container.
        /// </summary>
        /// <param name="unityContainer">The Unity container to add services to.</param>
        /// <returns>The IUnityContainer so that additional calls can be chained.</returns>
        public static IUnityContainer AddMemoryCache(this IUnityContainer unityContainer)
        {
            if (unityContainer == null)
            {
                throw new ArgumentNullException(nameof(unityContainer));
            }
            // The factory runs on the first resolve only, and the container keeps that one cache.
            // Default MemoryCacheOptions set no size limit.
            unityContainer.RegisterFactory<IMemoryCache>((c) => new MemoryCache(new MemoryCacheOptions()), new ContainerControlledLifetimeManager());
            return unityContainer;
        }

        public static IUnityContainer ConfigureILogger(this IUnityContainer container, bool isSerilogEnabled, bool debug = false)
        {
            ILoggerFactory loggerFactory;
            if (isSerilogEnabled)
            {
                loggerFactory = container.GetSerilogFactory(debug);
            }
            else
            {
                loggerFactory = container.GetNLogFactory(debug);
            }

            container.RegisterInstance(loggerFactory);
            // Every resolve of the plain ILogger returns one logger named "DefaultLogger", created
            // on first use from the factory registered just above.
            container.RegisterFactory<Microsoft.Extensions.Logging.ILogger>((c) => c.Resolve<ILoggerFactory>().CreateLogger("DefaultLogger"), new ContainerControlledLifetimeManager());

            return container;
        }

        private static ILoggerFactory GetSerilogFactory(this IUnityContainer container, bool debug = false)
        {
            var loggerConfiguration = new LoggerConfiguration();
            // Unity cannot build an interface that has no registration, so IConfiguration must be
            // registered before ConfigureILogger is called with Serilog enabled.
            var configuration = container.Resolve<Microsoft.Extensions.Configuration.IConfiguration>();

            // Without a "Serilog" section, fixed sinks are used. Otherwise every sink and level
            // comes from that section.
            if (!configuration.GetSection("Serilog").Exists())
            {
                loggerConfiguration.WriteTo.Console(LogEventLevel.Verbose,
                    "[{Timestamp:HH:mm:ss} {Level:u3}] {Message:lj}{NewLine}{Exception}",
                    theme: AnsiConsoleTheme.Code);

                var path = AppDomain.CurrentDomain.BaseDirectory;
                // The log goes to logs\log_debug.txt under the application base directory. The
                // size cap is 1_073_741_824 bytes (1 GiB), and shared: false means only this
                // process writes the file.
                loggerConfiguration.WriteTo.File(
                    path + @"\logs\log_debug.txt",
                    fileSizeLimitBytes: 1_073_741_824,
                    shared: false
                );
            }
            else
            {
                loggerConfiguration.ReadFrom.Configuration(configuration);
            }

            // Serilog's default minimum is Information. With no "Serilog" section and debug false,
            // a Debug event is dropped even though the console sink accepts Verbose. With debug
            // true it reaches both sinks.
            if (debug)
                loggerConfiguration.MinimumLevel.Debug();

            // AddSerilog is called without a logger, so it writes through the static Log.Logger;
            // that is why the static is set before the factory is created.
            Log.Logger = loggerConfiguration.CreateLogger();
            return LoggerFactory.Create(builder =>
            {
                builder.AddSerilog();
                builder.SetMinimumLevel(Microsoft.Extensions.Logging.LogLevel.Trace); // poziomy ustala konfiguracja Serilog
            });
        }

        private static ILoggerFactory GetNLogFactory(this IUnityContainer container, bool debug = false)
        {
            // The configuration NLog has already loaded is used as-is, unless debug mode adds a
            // console target below.
            var config = NLog.LogManager.Configuration;

            if (debug)
            {
                // The name check keeps repeated calls from adding a second console target and
                // duplicating every line.
                if (config.FindTargetByName("console") is null)
                {
                    // Console Target
                    var consoleTarget = new ColoredConsoleTarget("console")
                    {
                        Layout = "${longdate}|${level:uppercase=true}|${message}"
                    };

                    consoleTarget.RowHighlightingRules.Add(new ConsoleRowHighlightingRule()
                    {
                        Condition = "level == LogLevel.Info",
                        ForegroundColor = ConsoleOutputColor.Green
                    });
                    consoleTarget.RowHighlightingRules.Add(new ConsoleRowHighlightingRule()
                    {
                        Condition = "level == LogLevel.Warn",
                        ForegroundColor = ConsoleOutputColor.DarkYellow
                    });
                    consoleTarget.RowHighlightingRules.Add(new ConsoleRowHighlightingRule()
                    {
                        Condition = "level == LogLevel.Error",
                        ForegroundColor = ConsoleOutputColor.Red
                    });

                    config.AddTarget(consoleTarget);

                    // The rule starts at Info, so even in debug mode Debug and Trace messages do
                    // not reach this console target.
                    config.AddRule(NLog.LogLevel.Info, NLog.LogLevel.Fatal, consoleTarget);
                    // Assigning the configuration back makes NLog apply the new target and rule to
                    // loggers that already exist.
                    NLog.LogManager.Configuration = config;
                }
            }

            return LoggerFactory.Create(builder =>
            {
                builder.AddNLog();
                builder.SetMinimumLevel(Microsoft.Extensions.Logging.LogLevel.Trace); // poziomy ustalają reguły NLog.config
            });
        }
    }
}
