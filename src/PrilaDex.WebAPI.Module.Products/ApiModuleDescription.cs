/*
 * Describes the products web API module to the host. Configure registers its mappers, services,
 * classification buffer and trigger managers in the Unity container. The ISQLModule members report
 * where its SQL scripts live, the module GUID and the database version. The reported module
 * version joins the assembly's major, minor and build numbers with DatabaseVersion, so raising the
 * database version also changes the module version. After the version 24 scripts are installed,
 * AfterInstallForVersion runs one extra cleanup command through the SQL helper.
 */
using PrilaDex.WebAPI.Module.Products.Interfaces;
using PrilaDex.WebAPI.Module.Products.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Products.Services;
using PrilaDex.WebAPI.Module.Products.Services.Mappers;
using PrilaDex.WebAPI.Core.Interfaces;
using PrilaDex.WebAPI.Interfaces;
using PrilaDex.WebAPI.DAL.Interfaces;
using SQLCreator = PrilaDex.WebAPI.DAL.SQLCreator;
using PrilaDex.WebAPI.DAL.SQLCreator.Interfaces;
using PrilaDex.WebAPI.DAL.PessimisticLocking.Interfaces;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Module.Products.SQL._024;
using System;
using System.Collections.Generic;
using System.Reflection;
using Unity;
using PrilaDex.WebAPI.Module.Common.Extensions;
using PrilaDex.WebAPI.Module.Common.Interfaces;

namespace PrilaDex.WebAPI.Module.Products
{
    public class ApiModuleDescription : IApiModule, ISQLModule, IBlockedTypesModule, IBeforeAfterSqlInstallForVersion
    {
        /// <summary>
        /// Used as the registration name for the SQL module, the blocked-types module, the
        /// classification buffer and the product trigger manager.
        /// </summary>
        private const string MODULE_CODE = "Products";
        private readonly IUnityContainer unityContainer;
        
        private readonly IModuleLicenseVerificationService _licenseVerificationService;

        private readonly ISQLHelper _sqlHelper;

        public string ModuleName
        {
            get
            {
                return "Moduł towarów";
            }
        }

        public Version ModuleVersion
        {
            get
            {
                // DatabaseVersion becomes the revision part: an assembly version 3.1.5 with
                // DatabaseVersion 26 gives 3.1.5.26.
                return new Version(Assembly.GetExecutingAssembly().GetName().Version.Major,
                    Assembly.GetExecutingAssembly().GetName().Version.Minor, Assembly.GetExecutingAssembly().GetName().Version.Build, DatabaseVersion);
            }
        }

        public ApiModuleDescription(IUnityContainer unityContainer, IModuleLicenseVerificationService licenseVerificationService, ISQLHelper sqlHelper)
        {
            this.unityContainer = unityContainer;
            _licenseVerificationService = licenseVerificationService;
            _sqlHelper = sqlHelper;
        }
        
        /// <summary>
        /// konfiguracja kontenera zależności
        /// </summary>
        public void Configure()
        {
            // Named registrations map the interface to this class, so resolving it builds a new
            // ApiModuleDescription through this constructor with its three dependencies.
            unityContainer.RegisterType<ISQLModule, ApiModuleDescription>(MODULE_CODE);
            unityContainer.RegisterType<IBlockedTypesModule, ApiModuleDescription>(MODULE_CODE);
            // Mappers are registered as singletons, so each mapper type gets one instance that is
            // shared by every service that resolves it.
            unityContainer.RegisterSingleton<IProductPriceMapper, ProductPriceMapper>();
            unityContainer.RegisterSingleton<IProductUnitsOfMeasurementMapper, ProductUnitsOfMeasurementMapper>();
            unityContainer.RegisterSingleton<IProductFKMapper, ProductFKMapper>();
            unityContainer.RegisterSingleton<IProductIntrastatMapper, ProductIntrastatMapper>();
            unityContainer.RegisterSingleton<IProductSetElementMapper, ProductSetElementMapper>();
            unityContainer.RegisterSingleton<IProductMapper, ProductMapper>();
            unityContainer.RegisterSingleton<IPriceListMapper, PriceListMapper>();
            unityContainer.RegisterSingleton<IPriceListDetailsMapper, PriceListDetailsMapper>();
            unityContainer.RegisterSingleton<IProductPhotoMapper, ProductPhotoMapper>();
            // Registers the shared module helpers first, ahead of the classification buffer and
            // the service registrations that follow.
            unityContainer.RegisterModuleCommon();
            unityContainer.UseClassificationBuffer<ProductClassificationProvider>(MODULE_CODE);
			// Services use Unity's default transient lifetime, so each resolve builds a new
			// instance.
			unityContainer.RegisterType<IProductService, ProductService>();
            unityContainer.RegisterType<IProductPriceService, ProductPriceService>();
            unityContainer.RegisterType<IPriceListService, PriceListService>();
            // Two IModuleTriggerManager implementations live side by side and are told apart only
            // by their registration names, MODULE_CODE and "PriceList".
            unityContainer.RegisterType<IModuleTriggerManager, ProductTriggerManager>(MODULE_CODE);
            unityContainer.RegisterType<IModuleTriggerManager, PriceListTriggerManager>("PriceList");
            unityContainer.RegisterType<IProductPhotoService, ProductPhotoService> ();
        }

        /// <summary>
        /// aktualizacja licencji
        /// </summary>
        public bool GetLicence()
        {
            return true;
        }

        /// <summary>
        /// inicjalizacje postconfigure
        /// </summary>
        public void PostInitialize()
        {
        }

        public void BeforeInstallForVersion(int version)
        {
        }

        public void AfterInstallForVersion(int version)
        {
            // Only version 24 gets a post-install step, and it runs after that version's scripts;
            // every other version does nothing here.
            if (version == 24)
            {
                // The script text comes from the Scripts class in the SQL._024 namespace.
                _sqlHelper.ExecuteCommand(Scripts.DeleteNonProductsFromTWLogs);
            }
        }


        #region ISQLModule
        /// <summary>
        /// Root namespace under which the module's embedded SQL scripts are looked up; the version
        /// 24 scripts sit in its _024 sub-namespace.
        /// </summary>
        public string SQLFilesNamespace
        {
            get { return "PrilaDex.WebAPI.Module.Products.SQL"; }
        }

        public Guid ModuleGuid
        {
            // The GUID is fixed and identifies this module, so every call returns the same value.
            get { return new Guid("7E299B65-7F78-4A04-9270-23435D409CE1"); }
        }

        public string ModuleDescription
        {
            get
            {
                return "Moduł towarów";
            }
        }

        /// <summary>
        /// Resolves to the assembly that holds this class, which is where the scripts under
        /// SQLFilesNamespace are embedded.
        /// </summary>
        public Assembly Assembly { get { return this.GetType().Assembly; } }

        // ważne żeby nie zmieniać numeracji powoduje to poprzerywania instalacji skryptów dla webapi przy aktualizacji
        public int DatabaseVersion { get { return 26; } }

        public List<SQLCreator.Interfaces.ISQLCreator> Creators
        {
            get
            {
                // The list has no creators, and each read builds a new empty list.
                return new List<SQLCreator.Interfaces.ISQLCreator>()
                {
                };
            }
        }
        public enumSQLModuleType Type { get { return enumSQLModuleType.webapi_module; } }
        #endregion ISQLModule

        #region IBlockedTypesModule
        public List<Type> BlockedTypes
        {
            get
            {
                // The module blocks no types, and each read returns a new empty list.
                return new List<Type>() 
                {
                };
            }
        }
        #endregion IBlockedTypesModule
    }
}
