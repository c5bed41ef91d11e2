/*
 * Registers the document mappers, the validators and the aspect processor, on top of the shared
 * module registrations.
 */
using PrilaDex.WebAPI.Module.Common.Interfaces;
using PrilaDex.WebAPI.Module.Common.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Common.Services;
using PrilaDex.WebAPI.Module.Common.Services.Mappers;
using Unity;

namespace PrilaDex.WebAPI.Module.Common.Extensions
{
    /// <summary>
    /// Rejestracja wspólnych usług i mapperów dokumentów handlowych (wywoływana w Configure modułu sprzedaży).
    /// </summary>
    public static class ModuleCommonSalesExtensions
    {
        public static IUnityContainer RegisterModuleCommonDocuments(this IUnityContainer container)
        {
            // Calls RegisterModuleCommon first, so a caller of this method gets both sets and
            // doesn't need to call the shared method separately.
            container.RegisterModuleCommon();
            // Document mappers are singletons shared across resolves; the validators and the
            // aspect processor below are transient.
            container.RegisterSingleton<IDocumentDimensionMapper, DocumentDimensionMapper>();
            container.RegisterSingleton<IAspectMapper, AspectMapper>();
            container.RegisterSingleton<IDocumentTypeMapper, DocumentTypeMapper>();
            container.RegisterSingleton<IDocumentSeriesMapper, DocumentSeriesMapper>();
            container.RegisterSingleton<IJPK_V7DocumentAttributeMapper, JPK_V7DocumentAttributeMapper>();
            container.RegisterType<IPositionValidator, PositionValidator>();
            container.RegisterType<IPositionDeliveriesQuantityValidator, PositionDeliveriesQuantityValidator>();
            container.RegisterType<IAspectProcessor, AspectProcessor>();
            // Returning the container lets calls chain, as in
            // container.RegisterModuleCommonDocuments().UseClassificationBuffer<P>(code).
            return container;
        }
    }
}
