/*
 * Registers the RepX print module with the host. Through IApiModule and ISQLModule it describes
 * the module: name, GUID, version, SQL script namespace and required database version. Its
 * Configure method maps the module's repositories, services, caches and mappers into the Unity
 * container it was given. Configure also adds two entity types to WebApiDbContext, replaces the
 * global column image provider, registers custom report expression functions and adds AutoMapper
 * profiles. Order inside Configure matters: type registrations come first, because the functions
 * registered afterwards are resolved from the same container and need their dependencies already
 * mapped.
 */
using Lorvomex.WebAPI.Module.RepX.Cache;
using Lorvomex.WebAPI.Module.RepX.Customization;
using Lorvomex.WebAPI.Module.RepX.Customization.Functions;
using Lorvomex.WebAPI.Module.RepX.Mappers;
using Lorvomex.WebAPI.Module.RepX.Repositories;
using Lorvomex.WebAPI.Module.RepX.Services;
using DevExpress.Data.Browsing.Design;
using DevExpress.XtraReports.Expressions;
using PrilaDex.Common.Application.Certificates;
using PrilaDex.Common.Business.ApplicationLayer.Ksef.Services;
using PrilaDex.Common.Business.ApplicationLayer.Services;
using PrilaDex.Common.Business.Interfaces;
using PrilaDex.Common.Business.Interfaces.KsefCertificates;
using PrilaDex.Common.Business.Interfaces.Ksef;
using PrilaDex.Common.Cryptography;
using PrilaDex.Common.Interfaces.Cryptography;
using PrilaDex.Common.Interfaces.Certificates;
using PrilaDex.Handel.Interfaces.Repositories;
using PrilaDex.Users.Interfaces.Services;
using PrilaDex.WebAPI.Core.Interfaces;
using PrilaDex.WebAPI.DAL.SQLCreator.Interfaces;
using PrilaDex.WebAPI.Services;
using Lorvomex.WebApi.Infrastructure;
using Lorvomex.WebApi.Domain.Interfaces;
using PrilaDex.WebAPI.Module.Common.Models.EntityFrameworkCore;
using PrilaDex.WebAPI.Module.Common.Repositories.EntityFrameworkCore;
using Unity;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Lorvomex.WebAPI.Module.RepX {
    public class ApiModuleDescription : IApiModule, ISQLModule {
        /// <summary>
        /// Container supplied at construction; Configure writes every registration into this
        /// instance and resolves the report functions from it.
        /// </summary>
        private readonly IUnityContainer unityContainer;

        public ApiModuleDescription(IUnityContainer unityContainer) {
            this.unityContainer = unityContainer;
        }

        /// <summary>
        /// Nazwa modułu
        /// </summary>
        public string ModuleName => "Moduł wydruków RepX";

        /// <summary>
        /// Wersja moduły
        /// </summary>
        public Version ModuleVersion => new Version(
            Assembly.GetExecutingAssembly().GetName().Version.Major,
            Assembly.GetExecutingAssembly().GetName().Version.Minor,
            Assembly.GetExecutingAssembly().GetName().Version.Build,
            DatabaseVersion);

        /// <summary>
        /// Nazwa pliku z definicja
        /// </summary>
        public string SQLFilesNamespace => "Lorvomex.WebAPI.Module.RepX.SQL";
        /// <summary>
        /// GUID moduły
        /// </summary>
        public Guid ModuleGuid => new Guid("3779AF87-62E8-4414-B07F-D2965C9426CA");
        /// <summary>
        /// Opis modułu
        /// </summary>
        public string ModuleDescription => "Moduł wydruków RepX";
        /// <summary>
        /// Assembly definicji
        /// </summary>
        public Assembly Assembly => GetType().Assembly;
        /// <summary>
        /// Wersja struktury bazy potrzebna modułowi
        /// </summary>
        public int DatabaseVersion => 2;

        /// <summary>
        /// Builds a new empty list on each read, so no SQL creators come from this property, and
        /// anything added to the returned list is lost.
        /// </summary>
        public List<ISQLCreator> Creators => new List<ISQLCreator>();

        public PrilaDex.WebAPI.DAL.SQLCreator.Interfaces.enumSQLModuleType Type => PrilaDex.WebAPI.DAL.SQLCreator.Interfaces.enumSQLModuleType.AddOn;

        /// <summary>
        /// Singletons registered here (connection storage, print data cache, both mappers, company
        /// data cache, symmetric cryptography) keep one instance for the container's lifetime.
        /// RegisterType entries get a new instance per resolve under Unity's default lifetime.
        /// </summary>
        public void Configure() {
            // Named registration under "RepX", so this mapping sits beside other named ISQLModule
            // mappings instead of replacing the unnamed default.
            unityContainer.RegisterType<ISQLModule, ApiModuleDescription>("RepX");
            // Swaps the DevExpress data access wizard's connection storage for the module's own
            // implementation, shared as one instance.
            unityContainer.RegisterSingleton<DevExpress.DataAccess.Wizard.Services.IConnectionStorageService, Lorvomex.WebAPI.Module.RepX.Customization.ConnectionStorageService>();
            unityContainer.RegisterSingleton<IPrintDataCache, PrintDataCache>();
            unityContainer.RegisterSingleton<ICompanyDataMapper, CompanyDataMapper>();
            unityContainer.RegisterSingleton<IReportDefinitionMapper, ReportDefinitionMapper>();

            unityContainer.RegisterType<IReportFactory, ReportFactory>();
            unityContainer.RegisterType<IReportRepository, ReportRepository>();
            unityContainer.RegisterType<ICompanyDataRepository, CompanyDataRepository>();
            unityContainer.RegisterType<IDictionaryElementRepository, DictionaryElementRepository>();
            unityContainer.RegisterType<ITradeDictionaryElementRepository, TradeDictionaryElementRepository>();
            unityContainer.RegisterType<ITranslationRepository, TranslationRepository>();
            unityContainer.RegisterType<IReportDefinitionRepository, ReportDefinitionRepository>();

            unityContainer.RegisterType<ICompanyDataService, CompanyDataService>();
            unityContainer.RegisterSingleton<ICompanyDataCache, CompanyDataCache>();
            unityContainer.RegisterType<ICustomReportBaseInfoService, CustomReportBaseInfoService>();
            unityContainer.RegisterType<ICustomReportDataSourceService, CustomReportDataSourceService>();
            unityContainer.RegisterType<IDictionaryElementService, DictionaryElementService>();
            unityContainer.RegisterType<ITranslateTextService, TranslateTextService>();
            unityContainer.RegisterType<Services.IReportService, ReportService>();
            unityContainer.RegisterSingleton<ISymmetricCryptographyService, DefaultSymmetricCryptographyService>();
            // ICurrentUserService -> CurrentUserService: rejestruje host (UnityConfig); klasa hosta nie jest widoczna z modułu
            unityContainer.RegisterType<ILoginService, LoginServiceOverride>();

            unityContainer.RegisterType<IKsefDocumentXmlRepository, KsefDocumentXmlRepository>();
            unityContainer.RegisterType<IKsefPrintService, KsefPrintService>();
            unityContainer.RegisterType<IKsefQrCodeUrlGenerator, KsefQrCodeUrlGenerator>();

            unityContainer.RegisterType<ICertificateService, CertificateService>();
            unityContainer.RegisterType<IKsefCertificatesService, KsefCertificatesService>();
            unityContainer.RegisterType<ICryptographyService, CryptographyService>();
            unityContainer.RegisterType<IKsefCertificatesRepository, KsefCertificatesRepository>();

            // Adds the department and inventory models to the shared context before their generic
            // repositories are mapped, so those repositories work with registered entity types.
            WebApiDbContext.RegisterEntities(new[] { typeof(DepartmentModel), typeof(InventoryModel) });
            unityContainer.RegisterType<IGenericRepository<DepartmentModel>, DepartmentsRepository>();
            unityContainer.RegisterType<IGenericRepository<InventoryModel>, InventoriesRepository>();

            // Assigns a static on the DevExpress side, so the change reaches every user of
            // ColumnImageProvider.Instance in the process, not only this module.
            ColumnImageProvider.Instance = new CustomFieldsColumnImageProvider();
            // Functions resolved from the container receive injected dependencies, which is why
            // these calls come after the registrations above. The three created with new do not go
            // through the container.
            CustomFunctions.Register(unityContainer.Resolve<AmountToWords>());
            CustomFunctions.Register(unityContainer.Resolve<GetDictionaryValue>());
            CustomFunctions.Register(unityContainer.Resolve<GetTradeDictionaryValue>());
            CustomFunctions.Register(new GetFormattedAddress());
            CustomFunctions.Register(new GetContractorIdentificationNumber());
            CustomFunctions.Register(new GetFormattedBankAccountNumber());
            CustomFunctions.Register(unityContainer.Resolve<GetCompanyDataForDocument>());
            CustomFunctions.Register(unityContainer.Resolve<GetCompanyDataForInventoryDocument>());
            CustomFunctions.Register(unityContainer.Resolve<TranslateText>());
            CustomFunctions.Register(unityContainer.Resolve<GetCompanyAddressForDocument>());
            CustomFunctions.Register(unityContainer.Resolve<GetKsefCertificateQRLink>());
            CustomFunctions.Register(unityContainer.Resolve<GetKsefDocumentQRLink>());

            unityContainer.RegisterAutoMapperProfile<KsefCertificateProfile>();
            unityContainer.RegisterAutoMapperProfile<KsefCertificatesUserProfile>();
            unityContainer.RegisterAutoMapperProfile<KsefDocumentProfile>();
        }

        /// <summary>
        /// Always reports the module as licensed; no check is made.
        /// </summary>
        public bool GetLicence() {
            return true;
        }
    }
}
