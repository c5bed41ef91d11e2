/*
 * Registers shared mappers and services in a Unity container and returns the container so calls
 * can be chained. The mappers are singletons, while the feature-availability service and the
 * work-parameter repository are created anew on each resolve.
 */
using PrilaDex.WebAPI.Interface.Common.Interfaces;
using PrilaDex.WebAPI.Module.Common.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Common.Repositories;
using PrilaDex.WebAPI.Module.Common.Services;
using PrilaDex.WebAPI.Module.Common.Services.Mappers;
using Unity;

namespace PrilaDex.WebAPI.Module.Common.Extensions
{
    /// <summary>
    /// Rejestracja wspólnych usług i mapperów modułów (wywoływana w Configure modułu).
    /// </summary>
    public static class ModuleCommonExtensions
    {
        public static IUnityContainer RegisterModuleCommon(this IUnityContainer container)
        {
            // RegisterSingleton keeps one instance for the container's lifetime and shares it
            // across all resolves, so these mappers must not hold per-request state.
            container.RegisterSingleton<IKindMapper, KindMapper>();
            container.RegisterSingleton<IMarkerMapper, MarkerMapper>();
            container.RegisterSingleton<ICatalogMapper, CatalogMapper>();
            container.RegisterSingleton<IDimensionMapper, DimensionMapper>();
            container.RegisterSingleton<IDimensionClassificationMapper, DimensionClassificationMapper>();
            container.RegisterSingleton<IVatRateMapper, VatRateMapper>();
            container.RegisterSingleton<IBufferedObjectMapper, BufferedObjectMapper>();
            // RegisterType without a lifetime manager is transient in Unity, so each resolve
            // creates a new instance.
            container.RegisterType<IFeatureAvailabilityService, FeatureAvailabilityService>();
            container.RegisterType<IWorkParameterRepository, WorkParameterRepository>();
            return container;
        }
    }
}
