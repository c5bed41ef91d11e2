/*
 * Supplies buffered classification lists for sale documents and for their positions through two
 * IClassificationProvider implementations, each resolving the sales data adapter from Unity,
 * reading dimension classifications and passing them to the injected mapper.
 */
using PrilaDex.WebAPI.Module.Common.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Common.Models;
using PrilaDex.WebAPI.Module.Sales.DataAdapters;
using PrilaDex.WebAPI.ObjectBuffer.Interfaces;
using PrilaDex.WebAPI.ObjectBuffer.Objects;
using System.Collections.Generic;
using Unity;

namespace PrilaDex.WebAPI.Module.Sales.Services
{
	public class SaleDocumentClassificationProvider : IClassificationProvider
	{
		private readonly IUnityContainer unityContainer;
		private readonly IBufferedObjectMapper bufferedObjectMapper;


		public SaleDocumentClassificationProvider(IUnityContainer unityContainer,
			IBufferedObjectMapper bufferedObjectMapper)
		{
			this.unityContainer = unityContainer;
			this.bufferedObjectMapper = bufferedObjectMapper;
		}


		public List<BufferedClassification> GetClassifications()
		{
			// The adapter is resolved on every call instead of being kept in a field, so its
			// lifetime follows the container's registration for it.
			var dimensionClassifications = unityContainer.Resolve<SaleDocumentDataAdapter>()
				.GetDimensionClassifications();
			return bufferedObjectMapper.MapClassification(dimensionClassifications);
		}
	}

	public class SaleDocumentPositionClassificationProvider : IClassificationProvider
	{
		private readonly IUnityContainer unityContainer;
		private readonly IBufferedObjectMapper bufferedObjectMapper;


		public SaleDocumentPositionClassificationProvider(IUnityContainer unityContainer,
			IBufferedObjectMapper bufferedObjectMapper)
		{
			this.unityContainer = unityContainer;
			this.bufferedObjectMapper = bufferedObjectMapper;
		}


		public List<BufferedClassification> GetClassifications()
		{
			// Same flow as the document provider, except that it reads position-level dimension
			// classifications; the two providers differ only in this call.
			var dimensionClassifications = unityContainer.Resolve<SaleDocumentDataAdapter>()
				.GetPositionDimensionClassifications();
			return bufferedObjectMapper.MapClassification(dimensionClassifications);
		}
	}
}
