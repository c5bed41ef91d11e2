/*
 * Registers the licencing services in a Unity container with two child containers, one for the
 * local licence source and one for the external licence source. Each child gets its own instances
 * of the per-source services. The parent exposes proxies whose factories combine the local and
 * external instances with IExternalLicenceConfiguration. RegisterBaseTypes must run first because
 * it sets all the container fields, and RegisterExtendedTypes calls it if needed. InstallData and
 * RegisterProxy then work against those same containers.
 */
using PrilaDex.WebAPI.Core.OnlineLicencing.ApplicationLayer;
using PrilaDex.WebAPI.Core.OnlineLicencing.Interfaces;
using PrilaDex.WebAPI.Core.OnlineLicencing.Repositories;
using PrilaDex.WebAPI.Core.OnlineLicencing.Services;
using PrilaDex.OnlineLicencing;
using PrilaDex.OnlineLicencing.ApplicationLayer;
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;
using PrilaDex.OnlineLicencing.Infrastructure;
using PrilaDex.OnlineLicencing.Interfaces;
using PrilaDex.OnlineLicencing.Interfaces.Entities;
using PrilaDex.OnlineLicencing.Interfaces.Enums;
using PrilaDex.OnlineLicencing.Interfaces.Providers;
using PrilaDex.WebAPI.OnlineLicencing;
using PrilaDex.WebAPI.Core.Interfaces;
using System;
using System.Collections.Generic;
using Lorvomex.WebApi.Domain.Repositories;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Unity.Resolution;

namespace PrilaDex.WebAPI.Core.OnlineLicencing
{
    public class WebApiLicencingModule
    {
        /// <summary>
        /// Parent container passed to RegisterBaseTypes. It stays null until then, so InstallData
        /// or RegisterProxy called earlier throws NullReferenceException.
        /// </summary>
        protected IUnityContainer _unityContainer;
        /// <summary>
        /// Child containers of _unityContainer. A type with a container-controlled lifetime
        /// registered in both gets one separate instance per child, and types a child lacks are
        /// resolved through the parent.
        /// </summary>
        protected IUnityContainer _externalLicenceContainer;
        protected IUnityContainer _localLicenceContainer;
        protected IApplicationModeProvider _applicationModeProvider;
        protected IPowerToysValidator _powerToysValidator;
        /// <summary>
        /// Set only as the last step of RegisterBaseTypes, so if a registration there throws,
        /// RegisterExtendedTypes will run the base registration again.
        /// </summary>
        private bool _baseTypesRegistred;

        /// <summary>
        /// Registers the base licencing types.
        /// </summary>
        public virtual void RegisterBaseTypes(IUnityContainer containerRegistry)
        {
            _unityContainer = containerRegistry;

            //Create local and external containers
            CreateLocalAndExternalContainer(_unityContainer);

            // Register internal containers
            _localLicenceContainer.RegisterInstance(LicenceSource.Local);
            _externalLicenceContainer.RegisterInstance(LicenceSource.External);

            // Registered only when absent, so a host can register its own validator or mode
            // provider before calling this method.
            if (!_unityContainer.IsRegistered<IPowerToysValidator>())
            {
                _unityContainer.RegisterSingleton<IPowerToysValidator, PowerToysValidator>();
            }
            if (!_unityContainer.IsRegistered<IApplicationModeProvider>())
            {
                _unityContainer.RegisterSingleton<IApplicationModeProvider, ApplicationModeProvider>();
            }
            // Resolved now because the offline flag picks the activation service at registration
            // time; a later change of mode does not swap the registration.
            _applicationModeProvider = _unityContainer.Resolve<IApplicationModeProvider>();

            if (_applicationModeProvider.IsOfflineMode)
            {
                _unityContainer.RegisterSingleton<ILicenceActivationService, OfflineLicenceActivationService>();
            }
            else
            {
                _unityContainer.RegisterSingleton<ILicenceActivationService, LicenceActivationService>();
            }

            _unityContainer.RegisterSingleton<ILicenceDecoder, LicenceDecoder>();

            _localLicenceContainer.RegisterType<ILicencesEmergencyModeService, LicencesEmergencyModeService>(new ContainerControlledLifetimeManager());
            _externalLicenceContainer.RegisterType<ILicencesEmergencyModeService, LicencesEmergencyModeService>(new ContainerControlledLifetimeManager());
            // The factory body runs only at resolve time, so it can use
            // IExternalLicenceConfiguration even though that is registered further down. Unlike
            // the other proxy factories, this one is given no lifetime manager.
            _unityContainer.RegisterFactory<ILicencesEmergencyModeService>(ct => new ProxyLicencesEmergencyModeService(_localLicenceContainer.Resolve<ILicencesEmergencyModeService>(), _externalLicenceContainer.Resolve<ILicencesEmergencyModeService>(), _unityContainer.Resolve<IExternalLicenceConfiguration>()));

            _localLicenceContainer.RegisterSingleton<ILicenceValidator, LicenceValidator>();
            _externalLicenceContainer.RegisterSingleton<ILicenceValidator, LicenceValidator>();

            _unityContainer.RegisterSingleton<ILicenceValidator, ProxyLicenceValidator>();


            _localLicenceContainer.RegisterSingleton<ILicencingManager, LicencingManager>();
            _externalLicenceContainer.RegisterSingleton<ILicencingManager, LicencingManager>();

            // One ProxyLicencingManager per parent container, built from the singleton
            // LicencingManager in each child.
            _unityContainer.RegisterFactory<ILicencingManager>(c => new ProxyLicencingManager(_localLicenceContainer.Resolve<ILicencingManager>(), _externalLicenceContainer.Resolve<ILicencingManager>(), _unityContainer.Resolve<IExternalLicenceConfiguration>()), new ContainerControlledLifetimeManager());

            // Named registration; the ServiceAddressProvider factory below resolves
            // IConfigurationService by this same name.
            _unityContainer.RegisterSingleton<IConfigurationService, UserConfigurationService>(nameof(UserConfigurationService));

            // Register server configuration
            _unityContainer.RegisterSingleton<IUserConfigurationService, UserConfigurationService>();
            _unityContainer.RegisterSingleton<IExternalLicenceConfiguration, ExternalLicenceConfiguration>();

            _powerToysValidator = _unityContainer.Resolve<IPowerToysValidator>();

            // Order matters: when the validator passes, the list is [secondary, primary];
            // otherwise it is [primary] only.
            var signatureFormattersList = new List<ISignatureFormattersProvider>();

            // A null validator is treated the same as one that fails.
            if (_powerToysValidator?.IsValid() ?? false)
            {
                // The secondary key provider is resolved immediately to build the constructor
                // argument. The formatter is then resolved once and kept in the list.
                _unityContainer.RegisterType<ISignatureFormattersProvider, SignatureFormattersProvider>(new ContainerControlledLifetimeManager(),
                    new InjectionConstructor(_unityContainer.Resolve<SecondarySignatureKeyProvider>()));
                signatureFormattersList.Add(_unityContainer.Resolve<ISignatureFormattersProvider>());
            }

            // Re-registering the same interface replaces the secondary registration. Because the
            // new lifetime manager has no instance yet, the resolve below builds a new formatter
            // with the primary key. From here on, ISignatureFormattersProvider resolves to the
            // primary one.
            _unityContainer.RegisterType<ISignatureFormattersProvider, SignatureFormattersProvider>(new ContainerControlledLifetimeManager(),
                new InjectionConstructor(_unityContainer.Resolve<PrimarySignatureKeyProvider>()));
            signatureFormattersList.Add(_unityContainer.Resolve<ISignatureFormattersProvider>());

            // Registered as the concrete List<ISignatureFormattersProvider> type, so consumers
            // must ask for that list type.
            _unityContainer.RegisterInstance(signatureFormattersList);

            _unityContainer.RegisterFactory<IServiceAddressProvider>(ct => new ServiceAddressProvider(_unityContainer.Resolve<IConfigurationService>(nameof(UserConfigurationService))), new ContainerControlledLifetimeManager());

            _localLicenceContainer.RegisterType<IFunctionalitiesService, FunctionalitiesService>(new ContainerControlledLifetimeManager());
            _externalLicenceContainer.RegisterType<IFunctionalitiesService, FunctionalitiesService>(new ContainerControlledLifetimeManager());

            // Resolves the configuration from the container doing the resolving (c), not from the
            // captured _unityContainer field.
            _unityContainer.RegisterFactory<IFunctionalitiesService>(c => new ProxyFunctionalitiesService(_localLicenceContainer.Resolve<IFunctionalitiesService>(), _externalLicenceContainer.Resolve<IFunctionalitiesService>(), c.Resolve<IExternalLicenceConfiguration>()), new ContainerControlledLifetimeManager());

            _unityContainer.RegisterSingleton<IFunctionalityPermissionsRegistry, FunctionalityPermissionsRegistry>();
            // Registered without a lifetime manager, so each resolve builds a new provider.
            _unityContainer.RegisterType<IFunctionalityPermissionsProvider, FunctionalityPermissionsProvider>();

            _localLicenceContainer.RegisterSingleton<IModuleUseManager, WebApiFunctionalitiesUseManager>();
            _externalLicenceContainer.RegisterSingleton<IModuleUseManager, WebApiFunctionalitiesUseManager>();

            // The casts require WebApiFunctionalitiesUseManager to implement
            // IFunctionalitiesUseManager; otherwise an InvalidCastException occurs when the proxy
            // is first resolved.
            _unityContainer.RegisterFactory<IModuleUseManager>(ct => new ProxyFunctionalitiesUseManager((IFunctionalitiesUseManager)_localLicenceContainer.Resolve<IModuleUseManager>(), (IFunctionalitiesUseManager)_externalLicenceContainer.Resolve<IModuleUseManager>(), _unityContainer.Resolve<IExternalLicenceConfiguration>()), new ContainerControlledLifetimeManager());

            _unityContainer.RegisterSingleton<ICryptographyKeyProvider, SymmetricAlgorithmKeyProvider>();
            // The injection constructor selects the constructor that takes an
            // ICryptographyKeyProvider and fills it from the container.
            _unityContainer.RegisterType<ICryptographyService, SymmetricCryptographyService>(new ContainerControlledLifetimeManager(),
                new InjectionConstructor(new ResolvedParameter<ICryptographyKeyProvider>()));

            _unityContainer.RegisterSingleton<ILicenceToRegisterValidator, LicenceToRegisterValidator>();
            _unityContainer.RegisterSingleton<ISwitchToDemoLicenceTool, SwitchToDemoLicenceTool>();

            _unityContainer.RegisterSingleton<ITargetIdGenerator, TargetIdGenerator>();

            _baseTypesRegistred = true;
        }

        /// <summary>
        /// Registers the extended licencing types.
        /// </summary>
        public virtual void RegisterExtendedTypes(IUnityContainer container)
        {
            // If the base types were already registered, the container argument here is ignored
            // and the one from RegisterBaseTypes is used.
            if (!_baseTypesRegistred)
            {
                RegisterBaseTypes(container);
            }

            // These registrations replace the base singletons with ones that have no lifetime
            // manager and no injection constructor, so each resolve builds new instances.
            _unityContainer.RegisterType<ICryptographyKeyProvider, SymmetricAlgorithmKeyProvider>();
            _unityContainer.RegisterType<ICryptographyService, SymmetricCryptographyService>();

            _unityContainer.RegisterType<IXmlDeserializer, XmlDeserializer>();
            _unityContainer.RegisterType<IDatabaseConfigurationReader, DatabaseConfigurationReader>();
            _unityContainer.RegisterType<ILicenceDateLogService, LicenceDateLogService>();

            // The parent and the local child both map to the local provider, while the external
            // child uses its own provider. Services built in a child therefore read that child's
            // connection string.
            _unityContainer.RegisterType<IConnectionStringProvider, LocalConnectionStringProvider>(new ContainerControlledLifetimeManager());
            _localLicenceContainer.RegisterType<IConnectionStringProvider, LocalConnectionStringProvider>(new ContainerControlledLifetimeManager());
            _externalLicenceContainer.RegisterType<IConnectionStringProvider, ExternalConnectionStringProvider>(new ContainerControlledLifetimeManager());


            // Named registration, so consumers must resolve it with the name
            // "LicenceTargetInfoRepository".
            _localLicenceContainer.RegisterType<ILicenceRepository<TargetInfo>, LicenceTargetInfoRepository<TargetInfo>>("LicenceTargetInfoRepository");
            _externalLicenceContainer.RegisterType<ILicenceRepository<TargetInfo>, LicenceTargetInfoRepository<TargetInfo>>("LicenceTargetInfoRepository");

            _unityContainer.RegisterType<IApplicationEnvironment, ApplicationEnvironment>(new ContainerControlledLifetimeManager());

            _localLicenceContainer.RegisterType<ITargetInfoProvider, TargetInfoProvider>(new ContainerControlledLifetimeManager());
            _externalLicenceContainer.RegisterType<ITargetInfoProvider, TargetInfoProvider>(new ContainerControlledLifetimeManager());

            _unityContainer.RegisterType<IDatabaseConfigurationService, DatabaseConfigurationService>();

            _localLicenceContainer.RegisterType<IExtendedDbLicenceRepository, DatabaseLicenceRepository>(new ContainerControlledLifetimeManager());
            _externalLicenceContainer.RegisterType<IExtendedDbLicenceRepository, DatabaseLicenceRepository>(new ContainerControlledLifetimeManager());

            _localLicenceContainer.RegisterType<ILicenceService, LicenceService>();
            _externalLicenceContainer.RegisterType<ILicenceService, LicenceService>();

            // ICommonSettingsProvider is not registered by this class. It must be in the parent
            // container before ILicenceService is first resolved.
            _unityContainer.RegisterFactory<ILicenceService>(ct => new ProxyLicenceService(_localLicenceContainer.Resolve<ILicenceService>(), _externalLicenceContainer.Resolve<ILicenceService>(), _unityContainer.Resolve<IExternalLicenceConfiguration>(), _unityContainer.Resolve<ICommonSettingsProvider>()), new ContainerControlledLifetimeManager());


            _localLicenceContainer.RegisterSingleton<ILockFunctionalityService, SqlLockService>();
            _externalLicenceContainer.RegisterSingleton<ILockFunctionalityService, SqlLockService>();


            _localLicenceContainer.RegisterType<ILicenceServerInfo, LicenceServerInfo>();
            _externalLicenceContainer.RegisterType<ILicenceServerInfo, LicenceServerInfo>();

            // These replace the base singleton registrations in both children, so each resolve
            // from a child builds a new manager.
            _localLicenceContainer.RegisterType<IModuleUseManager, WebApiFunctionalitiesUseManager>();
            _externalLicenceContainer.RegisterType<IModuleUseManager, WebApiFunctionalitiesUseManager>();

            // Replaces the base ProxyFunctionalitiesUseManager factory. Because this proxy is
            // container-controlled, each child's transient manager is resolved only once, when the
            // proxy is first built.
            _unityContainer.RegisterFactory<IModuleUseManager>(ct => new ProxyWebApiFunctionalitiesUseManager(_localLicenceContainer.Resolve<IModuleUseManager>(), _externalLicenceContainer.Resolve<IModuleUseManager>(), _unityContainer.Resolve<IExternalLicenceConfiguration>(), _unityContainer.Resolve<ICommonSettingsProvider>()), new ContainerControlledLifetimeManager());
        }

        /// <summary>
        /// Also stores the parent container, so the child containers are always created from the
        /// container given to RegisterBaseTypes.
        /// </summary>
        private void CreateLocalAndExternalContainer(IUnityContainer containerRegistry)
        {
            _unityContainer = containerRegistry;

            _localLicenceContainer = _unityContainer.CreateChildContainer();
            _externalLicenceContainer = _unityContainer.CreateChildContainer();
        }

        /// <summary>
        /// Relies on both registration methods having run: the target id generator comes from the
        /// base types and the date log service from the extended types. A new client target id is
        /// created and stored only when none exists, so repeated calls keep the first id. The
        /// install date is overwritten with the current local time on every call.
        /// </summary>
        public void InstallData()
        {
            var targetInfoProvider = _unityContainer.Resolve<ITargetInfoProvider>();
            var targetIdGenerator = _unityContainer.Resolve<ITargetIdGenerator>();

            var targetInfo = targetInfoProvider.GetTargetInfo();

            if (targetInfo == null)
            {
                targetInfo = new TargetInfo()
                {
                    TargetId = targetIdGenerator.GetNewTargetId(),
                    TargetType = TargetType.Client
                };

                targetInfoProvider.SetTargetInfo(targetInfo);
            }

            var logDateService = _unityContainer.Resolve<ILicenceDateLogService>();
            logDateService.SetInstallDate(DateTime.Now);
        }

        /// <summary>
        /// The factory receives the parent, local and external containers in that order. Without a
        /// lifetime manager, the proxy is built once per container. Calling this before
        /// RegisterBaseTypes throws, because _unityContainer is still null.
        /// </summary>
        public void RegisterProxy<TService>(Func<IUnityContainer, IUnityContainer, IUnityContainer, TService> factory, IFactoryLifetimeManager lifetimeManager = null)
        {
            if (factory == null) throw new ArgumentNullException(nameof(factory));
            var lifeTime = lifetimeManager ?? new ContainerControlledLifetimeManager();

            _unityContainer.RegisterFactory<TService>(ct => factory(_unityContainer, _localLicenceContainer, _externalLicenceContainer), lifeTime);
        }
    }
}
