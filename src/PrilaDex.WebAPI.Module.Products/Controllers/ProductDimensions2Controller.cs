/*
 * Serves the dimension list of a single product for API version 2.0 under the ProductDimensions
 * controller name. The product is looked up either by numeric id or by code through
 * IProductService. Both actions pass true as the second argument to GetProductDimensions and
 * return 200 with the result. A ProductNotFoundException is posted to the message bus as the
 * request URI followed by the exception message, then answered with a 404 carrying that message.
 * Any other exception is left uncaught by the action.
 */
using Asp.Versioning;
using PrilaDex.WebAPI.Attributes;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Core.Base;
using PrilaDex.WebAPI.Interface.Attributes;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Products.Interfaces;
using PrilaDex.WebAPI.Module.Common.Exceptions;
using PrilaDex.WebAPI.Module.Products.Interfaces;
using System;
using System.Collections.Generic;
using PrilaDex.WebAPI.Interface.Products.Filters;
using System.Net;
using System.Web.Http;
using Swashbuckle.Swagger.Annotations;

namespace PrilaDex.WebAPI.Module.Products.Controllers
{
	[AuthorizeSession]
	[ExceptionLogHandling]
    [ControllerName("ProductDimensions")]
    [ApiVersion("2.0")]
    public class ProductDimensions2Controller : AdvancedApiController, IProductDimensions2Controller
	{
		#region Private Fields
		private readonly IMessageBus messageBus;
		private readonly ILogService logService;
		private readonly IProductService productService;
		#endregion

		#region Constructors
		public ProductDimensions2Controller( IMessageBus messageBus, ILogService logService, IProductService productService )
		{
			this.messageBus = messageBus;
			this.logService = logService;
			this.productService = productService;
		}
		#endregion

		#region Public Action Methods
		[HttpGet]
		[WebApiRoute( true )]
		[SwaggerResponse( HttpStatusCode.OK, Type = typeof( List< Dimension > ) )]
		[SwaggerResponse( HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego towaru." )]
		public IHttpActionResult Get( int productId )
		{
			try
			{
				// Mirrors the code-based overload below except for the key type; both pass true as
				// the second argument.
				var result = productService.GetProductDimensions( productId, true );
				return Ok( result );
			}
			catch( ProductNotFoundException e )
			{
				// Reported before responding, so a failed lookup shows up on the message bus even
				// though the client only receives the 404.
				messageBus.SendMessage( enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{e.Message}" );
				return NotFound( e.Message );
			}
		}

		[HttpGet]
		[WebApiRoute( true )]
		[SwaggerResponse( HttpStatusCode.OK, Type = typeof( List< Dimension > ) )]
		[SwaggerResponse( HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego towaru." )]
		public IHttpActionResult Get( string productCode )
		{
			try
			{
				var result = productService.GetProductDimensions( productCode, true );
				return Ok( result );
			}
			catch( ProductNotFoundException e )
			{
				messageBus.SendMessage( enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{e.Message}" );
				return NotFound( e.Message );
			}
		}
		#endregion
	}
}
