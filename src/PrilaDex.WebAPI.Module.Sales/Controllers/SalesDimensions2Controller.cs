/*
 * Serves version 2.0 HTTP GET lookups of sales dimensions: each action passes a document id, a
 * document number with a buffer flag, or a position id to the sales dimension service and returns
 * its result with 200. Each action catches only the service's not-found exception for what it
 * looked up, posts a warning to the message bus and answers 404 with the exception message. Any
 * other exception leaves the action uncaught. The Positions and Position routes are marked as not
 * available in Invoice work mode. The controller's only state is the three dependencies set once
 * in the constructor.
 */
using Asp.Versioning;
using PrilaDex.WebAPI.Attributes;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Core.Base;
using PrilaDex.WebAPI.Interface.Attributes;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Sales.Interfaces;
using PrilaDex.WebAPI.Module.Sales.Exceptions;
using PrilaDex.WebAPI.Module.Sales.Interfaces;
using Swashbuckle.Swagger.Annotations;
using System;
using System.Collections.Generic;
using System.Net;
using System.Web.Http;

namespace PrilaDex.WebAPI.Module.Sales.Controllers
{
    /// <summary>
    /// The controller is exposed under the name SalesDimensions instead of its class name, and the
    /// 2.0 API version selects it.
    /// </summary>
    [AuthorizeSession]
    [ExceptionLogHandling]
    [ApiVersion("2.0")]
    [ControllerName("SalesDimensions")]
    public class SalesDimensions2Controller : AdvancedApiController, ISalesDimensions2Controller
    {
        #region Fields
        /// <summary>
        /// Receives a warning each time a requested document or position is not found.
        /// </summary>
        private readonly IMessageBus messageBus;
        private readonly ILogService logService;
        /// <summary>
        /// Performs every lookup and signals a missing document or position by throwing, which the
        /// actions turn into 404.
        /// </summary>
        private readonly ISalesDimensionService salesDimensionService;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// The dependencies are stored without null checks, so a null message bus would only fail
        /// on the not-found path.
        /// </summary>
        public SalesDimensions2Controller(IMessageBus messageBus, ILogService logService, ISalesDimensionService salesDimensionService)
        {
            this.messageBus = messageBus;
            this.logService = logService;
            this.salesDimensionService = salesDimensionService;
        }
        #endregion Constructors

        #region Public Methods
        /// <summary>
        /// Web API tells this action apart from the documentNumber overload by which query
        /// parameters the request carries.
        /// </summary>
        [HttpGet]
        [WebApiRoute(onlyDefaultDatabase:true, useLoginDomain:true)]
        [SwaggerResponse(HttpStatusCode.OK, type: typeof(List<Dimension>))]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "Dokument o podanym ID nie został odnaleziony", Type = typeof(string))]
        public IHttpActionResult Get(int documentId)
        {
            try
            {
                // The id is passed on as given, so range checks such as rejecting zero or negative
                // ids are left to the service.
                var result = salesDimensionService.GetDocumentDimensions(documentId);
                return Ok(result);
            }
            catch (SaleDocumentNotFoundException ex)
            {
                // The warning text is the request URI, a newline, then the exception message, e.g.
                // the full query URL followed on the next line by the service's not-found text.
                messageBus.SendMessage(enumMessageType.Warning, string.Format("{0}{1}{2}", Request.RequestUri, Environment.NewLine, ex.Message));
                return NotFound(ex.Message);
            }
        }

        /// <summary>
        /// Metoda zwracająca listę wymiarów dla danego dokumentu sprzedaży
        /// </summary>
        /// <param name="documentNumber">Numer dokumentu sprzedaży</param>
        /// <param name="buffer">True - sprawdzenie dokumentu w buforze</param>
        [HttpGet]
        [WebApiRoute(onlyDefaultDatabase: true, useLoginDomain: true)]
        [SwaggerResponse(HttpStatusCode.OK, type: typeof(List<Dimension>))]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży", Type = typeof(string))]
        public IHttpActionResult Get(string documentNumber, bool buffer = false)
        {
            // When the query omits buffer it defaults to false, and the document is then not
            // checked in the buffer.
            try
            {
                var result = salesDimensionService.GetDocumentDimensions(documentNumber, buffer);
                return Ok(result);
            }
            catch (SaleDocumentNotFoundException ex)
            {
                messageBus.SendMessage(enumMessageType.Warning, string.Format("{0}{1}{2}", Request.RequestUri, Environment.NewLine, ex.Message));
                return NotFound(ex.Message);
            }
        }

        #region Pozycje dokumentu
        /// <summary>
        /// Shares the Positions route with the documentNumber overload, and the query parameters
        /// present decide which of the two runs.
        /// </summary>
        [HttpGet]
        [WebApiRoute("Positions", onlyDefaultDatabase: true, useLoginDomain: true)]
        [SwaggerResponse(HttpStatusCode.OK, type: typeof(List<PositionDimension>))]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży", Type = typeof(string))]
        [ActionNotAvailable(WorkMode.Invoice)]
        public IHttpActionResult GetPositionsByDocumentId(int documentId)
        {
            try
            {
                // Returns dimensions for every position of the document, unlike the Position
                // route, which targets one position.
                var result = salesDimensionService.GetDocumentPositionsDimensions(documentId);
                return Ok(result);
            }
            catch (SaleDocumentNotFoundException ex)
            {
                messageBus.SendMessage(enumMessageType.Warning, string.Format("{0}{1}{2}", Request.RequestUri, Environment.NewLine, ex.Message));
                return NotFound(ex.Message);
            }
        }

        /// <summary>
        /// Metoda zwracająca listę wymiarów pozycji danego dokumentu sprzedaży
        /// </summary>
        /// <param name="documentNumber">Numer dokumentu sprzedaży</param>
        /// <param name="buffer">True - sprawdzenie dokumentu w buforze</param>
        [HttpGet]
        [WebApiRoute("Positions", onlyDefaultDatabase: true, useLoginDomain: true)]
        [SwaggerResponse(HttpStatusCode.OK, type: typeof(List<PositionDimension>))]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży", Type = typeof(string))]
        [ActionNotAvailable(WorkMode.Invoice)]
        public IHttpActionResult GetPositionsByDocumentNumber(string documentNumber, bool buffer = false)
        {
            try
            {
                // Buffer behaves as in the document-level lookup, defaulting to false.
                var result = salesDimensionService.GetDocumentPositionsDimensions(documentNumber, buffer);
                return Ok(result);
            }
            catch (SaleDocumentNotFoundException ex)
            {
                messageBus.SendMessage(enumMessageType.Warning, string.Format("{0}{1}{2}", Request.RequestUri, Environment.NewLine, ex.Message));
                return NotFound(ex.Message);
            }
        }
        #endregion Pozycje dokumentu

        #region Pozycja dokumentu
        /// <summary>
        /// Metoda zwracająca listę wymiarów dla danej pozycji dokumentu sprzedaży
        /// </summary>
        [HttpGet]
        [WebApiRoute("Position", onlyDefaultDatabase: true, useLoginDomain: true)]
        [SwaggerResponse(HttpStatusCode.OK, type: typeof(List<Dimension>))]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży", Type = typeof(string))]
        [ActionNotAvailable(WorkMode.Invoice)]
        public IHttpActionResult GetPosition(int positionId)
        {
            // Only a missing position becomes 404 here, so a SaleDocumentNotFoundException thrown
            // by the service would not be caught by this action.
            try
            {
                var result = salesDimensionService.GetDocumentPositionDimensions(positionId);
                return Ok(result);
            }
            catch (SaleDocumentPositionNotFoundException ex)
            {
                // Uses the same URI-newline-message warning format as the document lookups.
                messageBus.SendMessage(enumMessageType.Warning, string.Format("{0}{1}{2}", Request.RequestUri, Environment.NewLine, ex.Message));
                return NotFound(ex.Message);
            }
        }
        #endregion Pozycja dokumentu
        #endregion Public Methods
    }
}
