/*
 * Serves read-only price-list endpoints under several API versions. Each action delegates to
 * IPriceListService and turns the service's known exceptions into HTTP results. A price list can
 * be fetched by numeric id or by code, the parameterless action returns the whole list, and
 * IncrementalSync returns changes since a given date. Not-found and bad-argument failures are
 * posted to the message bus with the request URI before the error response is returned. The
 * incremental-sync-not-running case goes only to the log service. Any other exception is not
 * caught here and leaves the action.
 */
using Asp.Versioning;
using PrilaDex.WebAPI.Attributes;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Core.Base;
using PrilaDex.WebAPI.Interface.Attributes;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Products.Interfaces;
using PrilaDex.WebAPI.Interface.Products.ViewModels.PriceLists;
using PrilaDex.WebAPI.Module.Common.Exceptions;
using PrilaDex.WebAPI.Module.Products.Exceptions;
using PrilaDex.WebAPI.Module.Products.Interfaces;
using System;
using System.Collections.Generic;
using System.Net;
using System.Web.Http;
using Swashbuckle.Swagger.Annotations;

namespace PrilaDex.WebAPI.Module.Products.Controllers
{
	[AuthorizeSession]
	[ExceptionLogHandling]
    [ControllerName("PriceLists")]
    [ApiVersion("2025.1")]
    [ApiVersion("2025.2")]
    [ApiVersion("2026.0")]
    public class PriceListsController : AdvancedApiController, IPriceListsController
	{
		#region Private Fields
		/// <summary>
		/// Receives the error notifications for not-found and bad-argument cases; each message is
		/// the request URI, a newline, then the exception message.
		/// </summary>
		private readonly IMessageBus messageBus;
		private readonly ILogService logService;
		private readonly IPriceListService priceListService;
		#endregion

		#region Constructors		
		public PriceListsController( IMessageBus messageBus, ILogService logService, IPriceListService priceListService )
		{
			this.messageBus = messageBus;
			this.logService = logService;
			this.priceListService = priceListService;
		}
		#endregion

		#region Public Action Methods
		/// <summary>
		/// Looks up one price list by integer id; a PriceListNotFoundException becomes a 404 that
		/// carries the service's own exception text.
		/// </summary>
		[HttpGet]
		[ValidateModelState]
		[WebApiRoute]
		[WebApiRoute( "{id:int}" )]
		[SwaggerResponse( HttpStatusCode.OK, Type = typeof( PriceList ) )]
		[SwaggerResponse( HttpStatusCode.NotFound, Description = "Kiedy nie odnaleziono żądanego cennika." )]
		public IHttpActionResult Get( int id )
		{
			try
			{
				var result = priceListService.GetPriceList( id );
				return Ok( result );
			}
			catch( PriceListNotFoundException e )
			{
				messageBus.SendMessage( enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{e.Message}" );
				return NotFound( e.Message );
			}
		}

		/// <summary>
		/// Code-based lookup: an ArgumentNullException thrown by the service maps to 400 and an
		/// unknown code to 404, and both are first posted to the message bus.
		/// </summary>
		[HttpGet]
		[ValidateModelState]
		[WebApiRoute]
		[WebApiRoute( "{code}" )]
		[SwaggerResponse( HttpStatusCode.OK, Type = typeof( PriceList ) )]
		[SwaggerResponse( HttpStatusCode.NotFound, Description = "Kiedy nie odnaleziono żądanego cennika." )]
		public IHttpActionResult Get( string code )
		{
			try
			{
				var result = priceListService.GetPriceList( code );
				return Ok( result );
			}
			catch( ArgumentNullException e )
			{
				messageBus.SendMessage( enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{e.Message}" );
				return BadRequest( e.Message );
			}
			catch( PriceListNotFoundException e )
			{
				messageBus.SendMessage( enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{e.Message}" );
				return NotFound( e.Message );
			}
		}

		[HttpGet]
		[WebApiRoute]
		[WebApiRoute( true )]
		[SwaggerResponse( HttpStatusCode.OK, Type = typeof( List< PriceListListElement > ) )]
		public IHttpActionResult Get( )
		{
			var result = priceListService.GetPriceListList( );
			return Ok( result );
		}

		[HttpGet]
		[WebApiRoute( "IncrementalSync" )]
		[WebApiRoute( "IncrementalSync/{dateFrom:datetime}" )]
		[SwaggerResponse( HttpStatusCode.OK, Type = typeof( List< IncrementalSyncListElement< PriceListListElement > > ) )]
		[SwaggerResponse( HttpStatusCode.NotFound, Description = "W przypadku gdy synchronizacja przyrostowa nie została uruchomiona." )]
		public IHttpActionResult IncrementalSync( DateTime dateFrom )
		{
			try
			{
				// Validation runs before the service call, so a rejected date never reaches the
				// query; its ArgumentOutOfRangeException becomes a 400 below.
				ValidateDate( dateFrom );

				var result = priceListService.GetIncrementalPriceListList( dateFrom );
				return Ok( result );
			}
			catch( ArgumentOutOfRangeException e )
			{
				messageBus.SendMessage( enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{e.Message}" );
				return BadRequest( e.Message );
			}
			catch( IncrementalSyncNotRunningException e )
			{
				// Unlike the other failures in this controller, this case is written through
				// logService rather than the message bus, and it is answered with 406 Not
				// Acceptable.
				logService.Error( $"{Request.RequestUri}{Environment.NewLine}{e.Message}" );
				return NotAcceptable( e.Message );
			}
		}
		#endregion
	}
}
