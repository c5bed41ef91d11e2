/*
 * Describes the sales-documents module to its host and wires the module's services into the Unity
 * container passed to the constructor. The host calls Configure, which registers this class by
 * name for the SQL and blocked-types roles, adds mappers as singletons, sets up classification
 * buffers and common documents, registers services, a trigger manager and the repository, and adds
 * an AutoMapper profile. The remaining properties give the host the module's identity, version,
 * SQL location and type lists.
 */
using PrilaDex.WebAPI.Core.Interfaces;
using PrilaDex.WebAPI.DAL.PessimisticLocking.Interfaces;
using PrilaDex.WebAPI.DAL.SQLCreator.Interfaces;
using PrilaDex.WebAPI.Interfaces;
using PrilaDex.WebAPI.Module.Common.Extensions;
using PrilaDex.WebAPI.Module.Sales.Interfaces;
using PrilaDex.WebAPI.Module.Sales.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Sales.Repositories;
using PrilaDex.WebAPI.Module.Sales.Services;
using PrilaDex.WebAPI.Module.Sales.Services.Mappers;
using System;
using System.Collections.Generic;
using System.Reflection;
using Unity;

namespace PrilaDex.WebAPI.Module.Sales
{
    public class ApiModuleDescription : IApiModule, ISQLModule, IBlockedTypesModule
    {
        /// <summary>
        /// Set once by the constructor; Configure registers everything into this same container.
        /// </summary>
        private IUnityContainer _unityContainer;

        public ApiModuleDescription(IUnityContainer unityContainer)
        {
            _unityContainer = unityContainer; 
        }

        public string ModuleName => "Moduł dokumentów sprzedaży";

        /// <summary>
        /// Takes major, minor and build from the assembly version and puts DatabaseVersion in the
        /// revision slot, so assembly 1.4.7.x reports 1.4.7.32.
        /// </summary>
        public Version ModuleVersion => new Version(
           Assembly.GetExecutingAssembly().GetName().Version.Major,
           Assembly.GetExecutingAssembly().GetName().Version.Minor,
           Assembly.GetExecutingAssembly().GetName().Version.Build,
           DatabaseVersion);

        public void Configure()
        {
            // The "Sales" name keeps these registrations apart from other modules' registrations
            // of the same interfaces.
            _unityContainer.RegisterType<ISQLModule, ApiModuleDescription>("Sales");
            _unityContainer.RegisterType<IBlockedTypesModule, ApiModuleDescription>("Sales");

            // With RegisterSingleton, the container creates each mapper once and returns that same
            // instance on every resolve.
            _unityContainer.RegisterSingleton<ISaleDocumentMapper, SaleDocumentMapper>();
            _unityContainer.RegisterSingleton<ISaleCorrectionMapper, SaleCorrectionMapper>();
            _unityContainer.RegisterSingleton<ISaleDocumentPositionMapper, SaleDocumentPositionMapper>();
            _unityContainer.RegisterSingleton<ISaleCorrectionPositionMapper, SaleCorrectionPositionMapper>();
            _unityContainer.RegisterSingleton<IDocumentMapper, DocumentMapper>();
            _unityContainer.RegisterSingleton<IDocumentPositionMapper, DocumentPositionMapper>();
            _unityContainer.RegisterSingleton<ICorrectionMapper, CorrectionMapper>();
            _unityContainer.RegisterSingleton<ICorrectionPositionMapper, CorrectionPositionMapper>();
            _unityContainer.RegisterSingleton<ICorrectionVatMapper, CorrectionVatMapper>();
            _unityContainer.RegisterSingleton<ISaleDocumentStatusMapper, SaleDocumentStatusMapper>();
            _unityContainer.RegisterSingleton<ISaleDocumentWZMapper, SaleDocumentWZMapper>();
            _unityContainer.RegisterSingleton<ISaleDocumentZMOMapper, SaleDocumentZMOMapper>();
            _unityContainer.RegisterSingleton<ISaleDocumentCorrectionMapper, SaleDocumentCorrectionMapper>();
            _unityContainer.RegisterSingleton<IDocumentSettlementMapper, DocumentSettlementMapper>();
            _unityContainer.RegisterSingleton<IDocumentSettlementSummaryMapper, DocumentSettlementSummaryMapper>();

            _unityContainer.UseClassificationBuffer<SaleDocumentClassificationProvider>("Sales");
            // "SalesPositions" and "Aspects" are both backed by the position classification
            // provider.
            _unityContainer.UseClassificationBuffer<SaleDocumentPositionClassificationProvider>("SalesPositions");
            _unityContainer.UseClassificationBuffer<SaleDocumentPositionClassificationProvider>("Aspects");
            _unityContainer.RegisterModuleCommonDocuments();

            // Registered without a lifetime, so Unity builds a new instance on each resolve.
            _unityContainer.RegisterType<ISalesService, SalesService>();
            _unityContainer.RegisterType<ISalesCorrectionService, SalesCorrectionService>();
            _unityContainer.RegisterType<ISalesDocumentTypeService, SalesDocumentTypeService>();
            _unityContainer.RegisterType<ISalesDimensionService, SalesDimensionService>();
            _unityContainer.RegisterType<ISalesReportService, SalesReportService>();
            _unityContainer.RegisterType<ISalesAspectService, SalesAspectService>();
            _unityContainer.RegisterType<IModuleTriggerManager, SalesTriggerManager>("Sales");

            _unityContainer.RegisterType<ISaleDocumentsRepository, SaleDocumentsRepository>();

            // The null-conditional call skips adding the profile when the resolve yields null.
            _unityContainer.Resolve<AutoMapper.Configuration.MapperConfigurationExpression>()?.AddProfile<SaleDocumentsProfile>();

        }

        public bool GetLicence()
        {
            // Returns true on every call.
            return true; 
        }

        public string SQLFilesNamespace => "PrilaDex.WebAPI.Module.Sales.SQL";

        public Guid ModuleGuid => new Guid("115213F2-FAA2-45A0-8B32-237DFACB718E");

        public string ModuleDescription => "Moduł dokumentów sprzedaży";

        public Assembly Assembly => this.GetType().Assembly;

        /// <summary>
        /// Also used as the revision part of ModuleVersion, so changing it changes both values.
        /// </summary>
        public int DatabaseVersion => 32;

        /// <summary>
        /// Builds a new, empty list on each read, so items added by a caller are not kept.
        /// </summary>
        public List<ISQLCreator> Creators => new List<ISQLCreator>();

        public enumSQLModuleType Type => enumSQLModuleType.Dependent;

        /// <summary>
        /// Builds a new, empty list on each read, so items added by a caller are not kept.
        /// </summary>
        public List<Type> BlockedTypes => new List<Type>(); 
    
    }
}
