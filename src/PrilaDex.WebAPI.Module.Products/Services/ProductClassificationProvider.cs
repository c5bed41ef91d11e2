/*
 * Supplies product dimension classifications as buffered objects: the product data adapter reads
 * them and the buffered-object mapper converts them.
 */
using PrilaDex.WebAPI.Module.Products.DataAdapters;
using PrilaDex.WebAPI.ObjectBuffer.Interfaces;
using PrilaDex.WebAPI.ObjectBuffer.Objects;
using System.Collections.Generic;
using PrilaDex.WebAPI.Module.Common.Interfaces.Mappers;
using Unity;

namespace PrilaDex.WebAPI.Module.Products.Services
{
    public class ProductClassificationProvider : IClassificationProvider
    {
        private readonly IUnityContainer unityContainer;
        private readonly IBufferedObjectMapper bufferedObjectMapper;

        public ProductClassificationProvider(IUnityContainer unityContainer, IBufferedObjectMapper bufferedObjectMapper)
        {
            this.unityContainer = unityContainer;
            this.bufferedObjectMapper = bufferedObjectMapper;
        }

        public List<BufferedClassification> GetClassifications()
        {
            // The adapter is resolved from the Unity container on every call instead of being
            // injected, so its lifetime follows the container's registration.
            var dimensionClassifications = unityContainer.Resolve<ProductDataAdapter>().GetDimensionClassifications();
            return bufferedObjectMapper.MapClassification(dimensionClassifications);
        }
    }
}
