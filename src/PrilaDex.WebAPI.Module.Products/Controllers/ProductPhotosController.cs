/*
 * Serves a product's photo list, addressed by numeric product id or by product code, and single
 * photos fetched by photo id at a chosen quality. Each action passes its arguments to
 * productPhotoService. A missing product or photo is reported to the message bus as Info and
 * answered with 404. An unsupported file format is logged as a warning and answered with 422
 * Unprocessable Entity. Only the single-photo read is asynchronous.
 */
using Asp.Versioning;
using PrilaDex.WebAPI.Attributes;
using PrilaDex.WebAPI.Base.Exceptions;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Core.Base;
using PrilaDex.WebAPI.Interface.Attributes;
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Interface.Products.Interfaces;
using PrilaDex.WebAPI.Interface.Products.ViewModels;
using PrilaDex.WebAPI.Module.Common.Exceptions;
using PrilaDex.WebAPI.Module.Products.Exceptions;
using PrilaDex.WebAPI.Module.Products.Interfaces;
using Swashbuckle.Swagger.Annotations;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using System.Web.Http;

namespace PrilaDex.WebAPI.Module.Products.Controllers
{
	[AuthorizeSession]
	[ExceptionLogHandling]
	[ControllerName("ProductPhotos")]
	[ApiVersion("2025.1")]
	[ApiVersion("2025.2")]
	[ApiVersion("2026.0")]
	public class ProductPhotosController : AdvancedApiController, IProductPhotosController
	{
		/// <summary>
		/// The photo service does the lookups; the bus takes Info reports of not-found cases, and
		/// the log service takes warnings.
		/// </summary>
		private readonly IProductPhotoService productPhotoService;
		private readonly IMessageBus messageBus;
		private readonly ILogService logService;

		public ProductPhotosController(IProductPhotoService productPhotoService, IMessageBus messageBus, ILogService logService)
		{
			this.productPhotoService = productPhotoService;
			this.messageBus = messageBus;
			this.logService = logService;
		}

		[HttpGet, WebApiRoute(false, true), WebApiRoute("{productId:int}", true, true)]
		[SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<ProductPhotoListElement>))]
		[SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego towaru.")]
		public IHttpActionResult Get(int productId)
		{
			try
			{
				var productPhotos = productPhotoService.GetPhotos(productId);
				return Ok(productPhotos);
			}
			catch (ProductNotFoundException ex)
			{
				messageBus.SendMessage(enumMessageType.Info, $"{Request.RequestUri}{Environment.NewLine}{ex.Message}");
				return NotFound(ex.Message);
			}
		}

		[HttpGet, WebApiRoute(false, true), WebApiRoute("{productCode}", true, true)]
		[SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<ProductPhotoListElement>))]
		[SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego towaru.")]
		public IHttpActionResult Get(string productCode)
		{
			try
			{
				var productPhotos = productPhotoService.GetPhotos(productCode);
				return Ok(productPhotos);
			}
			catch (ProductNotFoundException ex)
			{
				messageBus.SendMessage(enumMessageType.Info, $"{Request.RequestUri}{Environment.NewLine}{ex.Message}");
				return NotFound(ex.Message);
			}
		}

		/// <summary>
		/// When the caller gives no quality, it defaults to Thumbnail; the templated route needs
		/// both integer segments.
		/// </summary>
		[HttpGet, WebApiRoute(false, true), WebApiRoute("{photoId:int}/{quality:int}", true, true)]
		[SwaggerResponse(HttpStatusCode.OK, Type = typeof(ProductPhoto))]
		[SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żadnego zdjęcia o wskazanym Id.")]
		public async Task<IHttpActionResult> Get(int photoId, enumPhotoQuality quality = enumPhotoQuality.Thumbnail)
		{
			try
			{
				// The service task is awaited inside the try, so exceptions thrown by the task
				// reach the catch clauses below instead of escaping.
				var result = await productPhotoService.GetPhoto(photoId, quality);
				return Ok(result);
			}
			catch (ProductPhotoNotFoundException ex)
			{
				messageBus.SendMessage(enumMessageType.Info, $"{Request.RequestUri}{Environment.NewLine}{ex.Message}");
				return NotFound(ex.Message);
			}
			catch (PhotoFileFormatNotSupportedException ex)
			{
				// An unsupported format is logged as a warning rather than sent to the bus, and
				// the client gets its message in a 422 response.
				logService.Warn($"{Request.RequestUri}{Environment.NewLine}{ex.Message}");
				return UnprocessableEntity(ex.Message);
			}
		}
	}
}
