/*
 * Serves HTTP endpoints that read and update a product's dimensions, addressing the product either
 * by numeric id or by product code, and one endpoint that lists dimension classifications. Each
 * action passes its arguments straight to productService and turns known exceptions into HTTP
 * results: product not found gives 404, an object being edited elsewhere gives 409, and an invalid
 * model or a SqlException gives 400. Not-found and conflict cases go to the message bus as Info
 * messages, while model and SQL failures are written to the error log. Both kinds of report are
 * prefixed with the request URI. Any other exception leaves the action uncaught.
 */
using Asp.Versioning;
using PrilaDex.WebAPI.Attributes;
using PrilaDex.WebAPI.Base.Exceptions;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Core.Base;
using PrilaDex.WebAPI.Core.Exceptions;
using PrilaDex.WebAPI.Interface.Attributes;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Products.Interfaces;
using PrilaDex.WebAPI.Module.Common.Exceptions;
using PrilaDex.WebAPI.Module.Products.Interfaces;
using Swashbuckle.Swagger.Annotations;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net;
using System.Web.Http;

namespace PrilaDex.WebAPI.Module.Products.Controllers
{
	[AuthorizeSession]
	[ExceptionLogHandling]
	[ControllerName("ProductDimensions")]
	[ApiVersion("2025.1")]
	[ApiVersion("2025.2")]
	[ApiVersion("2026.0")]
	public class ProductDimensionsController : AdvancedApiController, IProductDimensionsController
	{
		/// <summary>
		/// Injected collaborators: the message bus takes informational reports of expected
		/// client-side failures, the log service takes errors, and the product service does all
		/// data access.
		/// </summary>
		private readonly IMessageBus messageBus;
		private readonly ILogService logService;
		private readonly IProductService productService;

		/// <summary>
		/// Stores the injected services as given; no null checks are made here.
		/// </summary>
		public ProductDimensionsController(IMessageBus messageBus, ILogService logService, 
			IProductService productService)
		{
			this.messageBus = messageBus;
			this.logService = logService;
			this.productService = productService;
		}

		/// <summary>
		/// Each action has two WebApiRoute attributes, one without a template and one with a
		/// template; here the ":int" constraint accepts only integer segments for productId.
		/// </summary>
		[HttpGet, WebApiRoute(false, true), WebApiRoute("{productId:int}", true, true)]
		[SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<Dimension>))]
		[SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego towaru.")]
		public IHttpActionResult Get(int productId)
		{
			try
			{
				// The whole dimension list comes from the service unchanged; the hard-coded false
				// is passed through as is.
				var productDimensions = productService.GetProductDimensions(productId, false);
				return Ok(productDimensions);
			}
			catch (ProductNotFoundException ex)
			{
				// A missing product is an expected outcome, so it goes to the bus as Info rather
				// than to the error log, and the same message is returned as the 404 body.
				messageBus.SendMessage(enumMessageType.Info, $"{Request.RequestUri}{Environment.NewLine}{ex.Message}");
				return NotFound(ex.Message);
			}
		}

		/// <summary>
		/// Same flow as the id-based Get, but the template has no constraint, so any segment binds
		/// to productCode as a string.
		/// </summary>
		[HttpGet, WebApiRoute(false, true), WebApiRoute("{productCode}", true, true)]
		[SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<Dimension>))]
		[SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego towaru.")]
		public IHttpActionResult Get(string productCode)
		{
			try
			{
				var productDimensions = productService.GetProductDimensions(productCode, false);
				return Ok(productDimensions);
			}
			catch (ProductNotFoundException ex)
			{
				messageBus.SendMessage(enumMessageType.Info, $"{Request.RequestUri}{Environment.NewLine}{ex.Message}");
				return NotFound(ex.Message);
			}
		}

		/// <summary>
		/// Updates one dimension of a product; the body is bound with FromBody and the action also
		/// carries ValidateModelState.
		/// </summary>
		[HttpPut, WebApiRoute("Update", false, true), WebApiRoute("Update/{productId:int}", true, true), ValidateModelState]
		[SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<Dimension>))]
		[SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku gdy model jest niepoprawny. " +
			"W przypadku gdy nastąpi błąd wykonania procedury SQL")]
		[SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego towaru.")]
		[SwaggerResponse(HttpStatusCode.Conflict, Description = "W przypadku gdy obiekt jest obecnie edytowany przez innego użytkownika systemu.")]
		public IHttpActionResult Update(int productId, [FromBody] Dimension productDimension)
		{
			try
			{
				// The service call comes before the link is built, so the Location is produced
				// only after the update has returned without throwing.
				productService.UpdateDimension(productId, productDimension);
				// On success the response is 201 Created whose Location comes from the
				// "DefaultApi" route with action Get and the same productId, pointing the client
				// back at the dimension list it just changed.
				return Created(new Uri(Url.Link("DefaultApi", new { controller = "ProductDimensions", action = "Get", productId })));
			}
			catch (ProductNotFoundException ex)
			{
				messageBus.SendMessage(enumMessageType.Info, $"{Request.RequestUri}{Environment.NewLine}{ex.Message}");
				return NotFound(ex.Message);
			}
			catch (CannotEditObjectException ex)
			{
				messageBus.SendMessage(enumMessageType.Info, $"{Request.RequestUri}{Environment.NewLine}{ex.Message}");
				// CannotEditObjectException maps to 409 Conflict so the client can tell a lock
				// held by another user apart from a missing product.
				return Conflict(ex.Message);
			}
			catch (ModelStateIsInvalidException ex)
			{
				// The model state is turned into text with the base-class ToString helper for the
				// log, and the original ModelState object is handed back to the client with the
				// 400.
				logService.Error($"{Request.RequestUri}{Environment.NewLine}{ToString(ex.ModelState)}");
				return BadRequest(ex.Message, ex.ModelState);
			}
			catch (SqlException ex)
			{
				// The full exception, including its stack trace, goes to the log, while the client
				// gets only ex.Message inside the fixed prefix.
				logService.Error($"{Request.RequestUri}{Environment.NewLine}{ex}");
				return BadRequest($"Błąd wykonania procedury SQL: {ex.Message}");
			}
		}

		/// <summary>
		/// Code-based twin of the single update; apart from the key type and the route value passed
		/// to the link, every branch matches the id-based version.
		/// </summary>
		[HttpPut, WebApiRoute("Update", false, true), WebApiRoute("Update/{productCode}", true, true), ValidateModelState]
		[SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<Dimension>))]
		[SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku gdy model jest niepoprawny. " +
			"W przypadku gdy nastąpi błąd wykonania procedury SQL")]
		[SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego towaru.")]
		[SwaggerResponse(HttpStatusCode.Conflict, Description = "W przypadku gdy obiekt jest obecnie edytowany przez innego użytkownika systemu.")]
		public IHttpActionResult Update(string productCode, [FromBody] Dimension productDimension)
		{
			try
			{
				productService.UpdateDimension(productCode, productDimension);
				return Created(new Uri(Url.Link("DefaultApi", new { controller = "ProductDimensions", action = "Get", productCode })));
			}
			catch (ProductNotFoundException ex)
			{
				messageBus.SendMessage(enumMessageType.Info, $"{Request.RequestUri}{Environment.NewLine}{ex.Message}");
				return NotFound(ex.Message);
			}
			catch (CannotEditObjectException ex)
			{
				messageBus.SendMessage(enumMessageType.Info, $"{Request.RequestUri}{Environment.NewLine}{ex.Message}");
				return Conflict(ex.Message);
			}
			catch (ModelStateIsInvalidException ex)
			{
				logService.Error($"{Request.RequestUri}{Environment.NewLine}{ToString(ex.ModelState)}");
				return BadRequest(ex.Message, ex.ModelState);
			}
			catch (SqlException ex)
			{
				logService.Error($"{Request.RequestUri}{Environment.NewLine}{ex}");
				return BadRequest($"Błąd wykonania procedury SQL: {ex.Message}");
			}
		}

		/// <summary>
		/// Bulk variant on the UpdateList paths: the whole list goes to UpdateDimensions in one
		/// call, and the same four exception mappings apply.
		/// </summary>
		[HttpPut, WebApiRoute("UpdateList", false, true), WebApiRoute("UpdateList/{productId:int}", true, true), ValidateModelState]
		[SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<Dimension>))]
		[SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku gdy model jest niepoprawny. " +
			"W przypadku gdy nastąpi błąd wykonania procedury SQL")]
		[SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego towaru.")]
		[SwaggerResponse(HttpStatusCode.Conflict, Description = "W przypadku gdy obiekt jest obecnie edytowany przez innego użytkownika systemu.")]
		public IHttpActionResult Update(int productId, [FromBody] List<Dimension> productDimensions)
		{
			try
			{
				productService.UpdateDimensions(productId, productDimensions);
				return Created(new Uri(Url.Link("DefaultApi", new { controller = "ProductDimensions", action = "Get", productId })));
			}
			catch (ProductNotFoundException ex)
			{
				messageBus.SendMessage(enumMessageType.Info, $"{Request.RequestUri}{Environment.NewLine}{ex.Message}");
				return NotFound(ex.Message);
			}
			catch (CannotEditObjectException ex)
			{
				messageBus.SendMessage(enumMessageType.Info, $"{Request.RequestUri}{Environment.NewLine}{ex.Message}");
				return Conflict(ex.Message);
			}
			catch (ModelStateIsInvalidException ex)
			{
				logService.Error($"{Request.RequestUri}{Environment.NewLine}{ToString(ex.ModelState)}");
				return BadRequest(ex.Message, ex.ModelState);
			}
			catch (SqlException ex)
			{
				logService.Error($"{Request.RequestUri}{Environment.NewLine}{ex}");
				return BadRequest($"Błąd wykonania procedury SQL: {ex.Message}");
			}
		}

		/// <summary>
		/// Bulk update addressed by product code; the Location again points at the code-based Get.
		/// </summary>
		[HttpPut, WebApiRoute("UpdateList", false, true), WebApiRoute("UpdateList/{productCode}", true, true), ValidateModelState]
		[SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<Dimension>))]
		[SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku gdy model jest niepoprawny. " +
			"W przypadku gdy nastąpi błąd wykonania procedury SQL")]
		[SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego towaru.")]
		[SwaggerResponse(HttpStatusCode.Conflict, Description = "W przypadku gdy obiekt jest obecnie edytowany przez innego użytkownika systemu.")]
		public IHttpActionResult Update(string productCode, [FromBody] List<Dimension> productDimensions)
		{
			try
			{
				productService.UpdateDimensions(productCode, productDimensions);
				return Created(new Uri(Url
					.Link("DefaultApi", new { controller = "ProductDimensions", action = "Get", productCode })));
			}
			catch (ProductNotFoundException ex)
			{
				messageBus.SendMessage(enumMessageType.Info, $"{Request.RequestUri}{Environment.NewLine}{ex.Message}");
				return NotFound(ex.Message);
			}
			catch (CannotEditObjectException ex)
			{
				messageBus.SendMessage(enumMessageType.Info, $"{Request.RequestUri}{Environment.NewLine}{ex.Message}");
				return Conflict(ex.Message);
			}
			catch (ModelStateIsInvalidException ex)
			{
				logService.Error($"{Request.RequestUri}{Environment.NewLine}{ToString(ex.ModelState)}");
				return BadRequest(ex.Message, ex.ModelState);
			}
			catch (SqlException ex)
			{
				logService.Error($"{Request.RequestUri}{Environment.NewLine}{ex}");
				return BadRequest($"Błąd wykonania procedury SQL: {ex.Message}");
			}
		}

		/// <summary>
		/// Both route attributes use the same "Classification" template, with no key parameter.
		/// </summary>
		[HttpGet, WebApiRoute("Classification", false, true), WebApiRoute("Classification", true, true)]
		[SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<DimensionClassification>))]
		public IHttpActionResult GetClassification()
		{
			// Unlike the other actions, there is no try/catch here, so every exception from the
			// service propagates unchanged.
			var classification = productService.GetDimensionClassifications();
			return Ok(classification);
		}
	}
}
