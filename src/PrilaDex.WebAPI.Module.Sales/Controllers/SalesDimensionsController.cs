/*
 * Exposes HTTP endpoints that read and update the dimensions of sales documents and their
 * positions. It also serves the dimension classification lists and reads and updates document
 * aspects. Each action passes its route values and body straight to one of two injected services
 * and turns only the exceptions it expects into responses. Not-found errors become 404 with the
 * exception message and a Debug bus message; invalid models and SQL failures become 400 and are
 * written to the error log. Most document-level actions come in pairs: one keyed by a numeric ID,
 * one by a document number plus a buffer flag that defaults to false.
 */
using Asp.Versioning;
using PrilaDex.WebAPI.Attributes;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Core.Base;
using PrilaDex.WebAPI.Core.Exceptions;
using PrilaDex.WebAPI.Interface.Attributes;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Common.ViewModels.Aspects;
using PrilaDex.WebAPI.Interface.Sales.Interfaces;
using PrilaDex.WebAPI.Module.Common.Exceptions;
using PrilaDex.WebAPI.Module.Sales.Exceptions;
using PrilaDex.WebAPI.Module.Sales.Interfaces;
using Swashbuckle.Swagger.Annotations;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net;
using System.Web.Http;
using System.Web.Http.Results;

namespace PrilaDex.WebAPI.Module.Sales.Controllers
{
    /// <summary>
    /// Kontroler odpowiedzial za wystawianie punktów końcowych odnosnie wymiarów dokumentów sprzedaży
    /// </summary>   
    [AuthorizeSession]
    [ExceptionLogHandling]
    [ControllerName("SalesDimensions")]
    [ApiVersion(2025.1)]
    [ApiVersion(2025.2)]
    [ApiVersion(2026.0)]
    public class SalesDimensionsController : AdvancedApiController, ISalesDimensionsController
    {
        /// <summary>
        /// Receives a Debug message with the request URI and the exception text whenever an action
        /// turns a not-found exception into 404; no action writes to the error log through it.
        /// </summary>
        private readonly IMessageBus messageBus;
        /// <summary>
        /// Error sink for invalid models, SQL failures and the two aspect-specific exceptions.
        /// Entries hold the request URI followed by either the formatted model state or the whole
        /// exception, whose ToString includes the type and stack trace.
        /// </summary>
        private readonly ILogService logService;
        /// <summary>
        /// Backs every dimension read and update, for documents and positions alike, and both
        /// classification lists.
        /// </summary>
        private readonly ISalesDimensionService salesDimensionService;
        /// <summary>
        /// Used only by the three aspect actions at the end of the controller.
        /// </summary>
        private readonly ISalesAspectService salesAspectService;

        /// <summary>
        /// Dependencies are stored as given, with no null checks, so a missing one surfaces only
        /// when an action first dereferences its field.
        /// </summary>
        public SalesDimensionsController(IMessageBus messageBus, ILogService logService, ISalesDimensionService salesDimensionService, ISalesAspectService salesAspectService)
        {
            this.messageBus = messageBus;
            this.logService = logService;
            this.salesDimensionService = salesDimensionService;
            this.salesAspectService = salesAspectService;
        }

        /// <summary>
        /// Pobiera wymiary dla dokumentu sprzedaży o podanym ID
        /// </summary>
        /// <param name="documentId">Wyliczona wartość wand_Id dla podanego dokumentu</param>        
        /// <remarks>Ścieżka: App/SalesDimensions/{documentId}</remarks>
        [HttpGet]
        [WebApiRoute(false)]
        [WebApiRoute("{documentId:int}")]        
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<Dimension>))]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "Dokument o podanym ID nie został odnaleziony", Type = typeof(string))]
        public IHttpActionResult Get(int documentId)
        {
            // The service is asked for the non-standardized format (standardizedFormat false), as
            // in every dimension read here. Only SaleDocumentNotFoundException is caught, so any
            // other failure leaves the action unhandled.
            try
            {
                var wymiary = salesDimensionService.GetDocumentDimensions(documentId, standardizedFormat: false);

                return Ok(wymiary);
            }
            catch (SaleDocumentNotFoundException exception)
            {
                // A missing document is treated as an expected outcome, so it goes to the bus at
                // Debug level instead of the error log. The text is the full request URI, a
                // newline, then the exception message, e.g. the URL ending in SalesDimensions/42
                // followed by the service's message.
                messageBus.SendMessage(enumMessageType.Debug, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");

                // The caller receives the same exception message as the 404 body.
                return NotFound(exception.Message);
            }
        }


        /// <summary>
        /// Pobiera wymiary dla dokumentu sprzedaży o podanym numerze
        /// </summary>
        /// <param name="documentNumber">Numer dokumentu</param>
        /// <param name="buffer">Czy dokument znajduje się w buforze</param>                
        /// <remarks>Ścieżka: App/SalesDimensions/{documentNumber}</remarks>        
        [HttpGet]
        [WebApiRoute(false)]
        [WebApiRoute("{documentNumber}/{buffer:bool=false}", false)]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<Dimension>))]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży", Type = typeof(string))]
        public IHttpActionResult Get(string documentNumber, bool buffer = false)
        {
            try
            {
                // Same flow as the ID overload, but the document is located by its number, and the
                // buffer flag is passed through unchanged. When the URL omits the last segment,
                // both the route default and the parameter default give false.
                var wymiary = salesDimensionService.GetDocumentDimensions(documentNumber, buffer, standardizedFormat: false);

                return Ok(wymiary);
            }
            catch (SaleDocumentNotFoundException exception)
            {
                messageBus.SendMessage(enumMessageType.Debug, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");

                return NotFound(exception.Message);
            }
        }


        /// <summary>
        /// Zwraca wszystkie pozycje dokumentu sprzedaży 
        /// </summary>
        /// <param name="documentId">ID dokumentu sprzedaży</param>
        /// <remarks>Ścieżka: App/SalesDimensions/Positions/{documentId:int}</remarks>        
        [HttpGet]
        [WebApiRoute("Positions", false)]
        [WebApiRoute("Positions/{documentId:int}")]        
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<PositionDimension>))]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży", Type = typeof(string))]
        [ActionNotAvailable(WorkMode.WMS)]
        public IHttpActionResult GetPositionsByDocumentId(int documentId)
        {
            try
            {
                // Only a SaleDocumentNotFoundException produces 404 here; what an existing
                // document without positions yields is decided by the service.
                var positions = salesDimensionService.GetDocumentPositionsDimensions(documentId, standardizedFormat: false);

                return Ok(positions);
            }
            catch (SaleDocumentNotFoundException exception)
            {
                messageBus.SendMessage(enumMessageType.Debug, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");

                return NotFound(exception.Message);
            }
        }

        /// <summary>
        /// Zwraca wszystkie pozycje dokumentu sprzedaży 
        /// </summary>
        /// <param name="documentNumber">Numer dokumentu sprzedaży</param>
        /// <param name="buffer">Czy dokument znajduje się w buforze</param>        
        /// <remarks>Ścieżka: App/SalesDimensions/Positions/{documentNumber}</remarks>        
        [HttpGet]        
        [WebApiRoute("Positions", false)]
        [WebApiRoute("Positions/{documentNumber}/{buffer:bool=false}", true)]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<PositionDimension>))]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży", Type = typeof(string))]
        [ActionNotAvailable(WorkMode.WMS)]
        public IHttpActionResult GetPositionsByDocumentNumber(string documentNumber, bool buffer = false)
        {
            try
            {
                // Number-based counterpart of the positions read. documentNumber and buffer reach
                // the service exactly as bound from the route.
                var positions = salesDimensionService.GetDocumentPositionsDimensions(documentNumber, buffer, standardizedFormat: false);

                return Ok(positions);
            }
            catch (SaleDocumentNotFoundException exception)
            {
                messageBus.SendMessage(enumMessageType.Debug, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");

                return NotFound(exception.Message);
            }
        }

        /// <summary>
        /// Zwraca wymiary dla pozycji dokumentu sprzedaży
        /// </summary>
        /// <param name="positionId">ID poisji dokumentu</param>
        /// <remarks>Ścieżka: App/SalesDimensions/Position/{positionId:int}</remarks>
        [WebApiRoute("Position", false)]
        [WebApiRoute("Position/{positionId:int}")]
        [HttpGet]        
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<Dimension>))]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży", Type = typeof(string))]
        [ActionNotAvailable(WorkMode.WMS)]
        public IHttpActionResult GetPosition(int positionId)
        {
            try
            {
                // The lookup is by position ID, so the expected failure is
                // SaleDocumentPositionNotFoundException. A SaleDocumentNotFoundException thrown
                // from this call would not be caught.
                var positions = salesDimensionService.GetDocumentPositionDimensions(positionId, standardizedFormat: false);

                // The variable is named positions but holds the dimensions of the one requested
                // position, declared as List<Dimension> in the Swagger metadata.
                return Ok(positions);
            }
            catch (SaleDocumentPositionNotFoundException exception)
            {
                messageBus.SendMessage(enumMessageType.Debug, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");

                return NotFound(exception.Message);
            }
        }

        /// <summary>
        /// Pobiera klasyfikacje wymiarów dla dokumentów
        /// </summary>        
        /// <remarks>Ścieżka: App/SalesDimensions/Classification</remarks>
        [HttpGet]
        [WebApiRoute("Classification", false)]
        [WebApiRoute("Classification")]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<DimensionClassification>))]        
        public IHttpActionResult GetClassification()
        {
            // No try block: no exception from this call is turned into a status code here, so any
            // failure leaves the action unhandled.
            var classifications = salesDimensionService.GetDimensionClassifications();

            return Ok(classifications);
        }


        /// <summary>
        /// Pobiera klasyfikacje wymiarów dla pozycji dokumentów
        /// </summary>        
        /// <remarks>Ścieżka: App/SalesDimensions/PositionClassification</remarks>
        [HttpGet]
        [WebApiRoute("PositionClassification", false)]
        [WebApiRoute("PositionClassification")]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<DimensionClassification>))]
        [ActionNotAvailable(WorkMode.WMS)]
        public IHttpActionResult GetPositionClassification()
        {
            // Same shape as GetClassification, but returns the classifications used for
            // position-level dimensions.
            var classifications = salesDimensionService.GetPositionDimensionClassifications();

            return Ok(classifications);
        }

        /// <summary>
        /// Aktualizowanie wymiarów dokumentu WAPI o podanym ID
        /// </summary>
        /// <param name="documentId">Wyliczona wartość wand_Id dla podanego dokumentu</param>
        /// <param name="documentDimension">Model wymiarów dokumentu do aktualizacji</param>
        /// <remarks>Ścieżka: App/SalesDimensions/Update/{documentId}</remarks>        
        [HttpPut]
        [ValidateModelState]
        [WebApiRoute("Update", false)]
        [WebApiRoute("Update/{documentId:int}")]
        [SwaggerResponse(HttpStatusCode.Created, Type = typeof(ResponseMessageResult))]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku gdy model jest niepoprawny.", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku błędu wykonania procedury SQL", Type = typeof(string))]
        public IHttpActionResult Update(int documentId, [FromBody] Dimension documentDimension)
        {
            try
            {
                // When the service returns normally the change has been accepted and the action
                // answers 201 Created. Any exception other than the three caught below leaves the
                // action without building a response.
                salesDimensionService.UpdateDimension(documentId, documentDimension);

                // The Location header comes from the named route DefaultApi pointing at the Get
                // action with the same ID; e.g. documentId 42 yields a link to Get with
                // documentId=42. Url.Link produces an absolute URL, which is what new Uri needs
                // without a UriKind argument.
                return Created(new Uri(Url.Link("DefaultApi", new { controller = "SalesDimensions", action = "Get", documentId = documentId})));
            }
            catch (SaleDocumentNotFoundException exception)
            {
                messageBus.SendMessage(enumMessageType.Debug, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");

                return NotFound(exception.Message);
            }
            catch (ModelStateIsInvalidException exception)
            {
                // Invalid models are logged at Error level with the model state rendered by the
                // base class's ToString overload, so the log shows which fields failed.
                logService.Error($"{Request.RequestUri}{Environment.NewLine}{base.ToString(exception.ModelState)}");

                // The 400 body carries both the exception message and the model state, through the
                // base controller's two-argument BadRequest.
                return BadRequest(exception.Message, exception.ModelState);
            }
            catch (SqlException exception)
            {
                // The whole exception is logged, while only its message reaches the client in the
                // next line.
                logService.Error($"{Request.RequestUri}{Environment.NewLine}{exception}");

                // Database failures are reported as 400, not 500, as the fixed Polish prefix
                // followed by the SQL message.
                return BadRequest($"Błąd wykonania procedury SQL: {exception.Message}");
            }
        }

        /// <summary>
        /// Aktualizowanie wymiarów dokumentu WAPI o podanym numerze
        /// </summary>
        /// <param name="documentNumber">Numer dokumentu</param>
        /// <param name="documentDimension">Model wymiarów dokumentu do aktualizacji</param>
        /// <param name="buffer">Czy dokument znajduje się w buforze</param>        
        /// <remarks>Ścieżka: App/SalesDimensions/Update/{documentNumber}</remarks>        
        [HttpPut]
        [ValidateModelState]
        [WebApiRoute("Update", false)]
        [WebApiRoute("Update/{documentNumber}/{buffer:bool=false}")]
        [SwaggerResponse(HttpStatusCode.Created, Type = typeof(ResponseMessageResult))]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku gdy model jest niepoprawny.", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku błędu wykonania procedury SQL", Type = typeof(string))]
        public IHttpActionResult Update(string documentNumber, [FromBody] Dimension documentDimension, bool buffer = false)
        {
            try
            {
                // The service takes its arguments in a different order from the action: number,
                // then buffer, then the model.
                salesDimensionService.UpdateDimension(documentNumber, buffer, documentDimension);

                // The link repeats both route values, so Update/ABC/true gives a Location for Get
                // with documentNumber ABC and buffer true. Without buffer here the link would fall
                // back to the default false.
                return Created(new Uri(Url.Link("DefaultApi", new { controller = "SalesDimensions", action = "Get", documentNumber = documentNumber, buffer = buffer })));
            }
            catch (SaleDocumentNotFoundException exception)
            {
                messageBus.SendMessage(enumMessageType.Debug, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");

                return NotFound(exception.Message);
            }
            catch (ModelStateIsInvalidException exception)
            {
                logService.Error($"{Request.RequestUri}{Environment.NewLine}{base.ToString(exception.ModelState)}");

                return BadRequest(exception.Message, exception.ModelState);
            }
            catch (SqlException exception)
            {
                logService.Error($"{Request.RequestUri}{Environment.NewLine}{exception}");

                return BadRequest($"Błąd wykonania procedury SQL: {exception.Message}");
            }
        }

        /// <summary>
        /// Aktualizowanie listy wymiarów dokumentu WAPI o podanym ID
        /// </summary>
        /// <param name="documentId">Wyliczona wartość wand_Id dla podanego dokumentu</param>
        /// <param name="documentDimensions">Lista wymiarów dokumentu do aktualizacji</param>
        /// <remarks>Ścieżka: App/SalesDimensions/UpdateList/{documentId}</remarks>        
        [HttpPut]
        [ValidateModelState]
        [WebApiRoute("UpdateList", false)]
        [WebApiRoute("UpdateList/{documentId:int}")]
        [SwaggerResponse(HttpStatusCode.Created, Type = typeof(ResponseMessageResult))]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku gdy model jest niepoprawny.", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku błędu wykonania procedury SQL", Type = typeof(string))]
        public IHttpActionResult Update(int documentId, [FromBody] List<Dimension> documentDimensions)
        {
            try
            {
                // The whole list goes to the service in one call, and any caught exception becomes
                // a single response for the entire list; no per-item result is returned.
                salesDimensionService.UpdateDimensions(documentId, documentDimensions);

                // Success links back to the same Get as the single-dimension update; there is no
                // list-specific resource.
                return Created(new Uri(Url.Link("DefaultApi", new { controller = "SalesDimensions", action = "Get", documentId = documentId })));
            }
            catch (SaleDocumentNotFoundException exception)
            {
                messageBus.SendMessage(enumMessageType.Debug, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");

                return NotFound(exception.Message);
            }
            catch (ModelStateIsInvalidException exception)
            {
                logService.Error($"{Request.RequestUri}{Environment.NewLine}{base.ToString(exception.ModelState)}");

                return BadRequest(exception.Message, exception.ModelState);
            }
            catch (SqlException exception)
            {
                logService.Error($"{Request.RequestUri}{Environment.NewLine}{exception}");

                return BadRequest($"Błąd wykonania procedury SQL: {exception.Message}");
            }
        }

        /// <summary>
        /// Aktualizowanie listy wymiarów dokumentu WAPI o podanym numerze
        /// </summary>
        /// <param name="documentNumber">Numer dokumentu</param>
        /// <param name="buffer">Czy dokument znajduje się w buforze</param>
        /// <param name="documentDimensions">Lista wymiarów dokumentu do aktualizacji</param>    
        /// <remarks>Ścieżka: App/SalesDimensions/UpdateList/{documentNumber}</remarks>        
        [HttpPut]
        [ValidateModelState]
        [WebApiRoute("UpdateList", false)]
        [WebApiRoute("UpdateList/{documentNumber}/{buffer:bool=false}")]
        [SwaggerResponse(HttpStatusCode.Created, Type = typeof(ResponseMessageResult))]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku gdy model jest niepoprawny.", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku błędu wykonania procedury SQL", Type = typeof(string))]
        public IHttpActionResult Update(string documentNumber, [FromBody] List<Dimension> documentDimensions, bool buffer = false)
        {
            try
            {
                // Number-based list variant; again the service takes number and buffer before the
                // list.
                salesDimensionService.UpdateDimensions(documentNumber, buffer, documentDimensions);

                return Created(new Uri(Url.Link("DefaultApi", new { controller = "SalesDimensions", action = "Get", documentNumber = documentNumber, buffer = buffer })));
            }
            catch (SaleDocumentNotFoundException exception)
            {
                messageBus.SendMessage(enumMessageType.Debug, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");

                return NotFound(exception.Message);
            }
            catch (ModelStateIsInvalidException exception)
            {
                logService.Error($"{Request.RequestUri}{Environment.NewLine}{base.ToString(exception.ModelState)}");

                return BadRequest(exception.Message, exception.ModelState);
            }
            catch (SqlException exception)
            {
                logService.Error($"{Request.RequestUri}{Environment.NewLine}{exception}");

                return BadRequest($"Błąd wykonania procedury SQL: {exception.Message}");
            }
        }

        /// <summary>
        /// Aktualizowanie wymiarów dokumentu WAPI o podanym ID_ROW
        /// </summary>
        /// <param name="positionId">Wyliczona wartość ID_ROW dla podanej pozycji dokumentu</param>
        /// <param name="positionDimension">Model wymiarów pozycji dokumentu do edycji</param>        
        /// <remarks>Ścieżka: App/SalesDimensions/UpdatePosition/{positionId}</remarks>
        [HttpPut]
        [ActionNotAvailable(WorkMode.WMS)]
        [ValidateModelState]
        [WebApiRoute("UpdatePosition", false)]
        [WebApiRoute("UpdatePosition/{positionId:int}", true)]
        [SwaggerResponse(HttpStatusCode.Created, Type = typeof(ResponseMessageResult))]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku gdy model jest niepoprawny.", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku błędu wykonania procedury SQL", Type = typeof(string))]
        public IHttpActionResult UpdatePosition(int positionId, [FromBody] Dimension positionDimension)
        {
            try
            {
                // Position updates report a missing target with
                // SaleDocumentPositionNotFoundException, so only that not-found type yields 404
                // here.
                salesDimensionService.UpdatePositionDimension(positionId, positionDimension);

                // The Location is built through the same DefaultApi route as the document updates,
                // but with action Position and the position ID as route values.
                return Created(new Uri(Url.Link("DefaultApi", new { controller = "SalesDimensions", action = "Position", positionId = positionId })));
            }
            catch (SaleDocumentPositionNotFoundException exception)
            {
                messageBus.SendMessage(enumMessageType.Debug, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");

                return NotFound(exception.Message);
            }
            catch (ModelStateIsInvalidException exception)
            {
                logService.Error($"{Request.RequestUri}{Environment.NewLine}{base.ToString(exception.ModelState)}");

                return BadRequest(exception.Message, exception.ModelState);
            }
            catch (SqlException exception)
            {
                logService.Error($"{Request.RequestUri}{Environment.NewLine}{exception}");

                return BadRequest($"Błąd wykonania procedury SQL: {exception.Message}");
            }
        }

        /// <summary>
        /// Aktualizowanie listy wymiarów dokumentu WAPI o podanym ID_ROW
        /// </summary>
        /// <param name="positionId">Wyliczona wartość ID_ROW dla podanej pozycji dokumentu</param>
        /// <param name="positionDimensions">Lista wymiarów pozycji dokumentu do edycji</param>        
        /// <remarks>Ścieżka: App/SalesDimensions/UpdatePositionList/{positionId}</remarks>
        [HttpPut]
        [ActionNotAvailable(WorkMode.WMS)]
        [ValidateModelState]
        [WebApiRoute("UpdatePositionList", false)]
        [WebApiRoute("UpdatePositionList/{positionId:int}", true)]
        [SwaggerResponse(HttpStatusCode.Created, Type = typeof(ResponseMessageResult))]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku gdy model jest niepoprawny.", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku błędu wykonania procedury SQL", Type = typeof(string))]
        public IHttpActionResult UpdatePosition(int positionId, [FromBody] List<Dimension> positionDimensions)
        {
            try
            {
                // List variant for one position: every dimension in the body is sent with the
                // single position ID taken from the URL.
                salesDimensionService.UpdatePositionDimensions(positionId, positionDimensions);

                return Created(new Uri(Url.Link("DefaultApi", new { controller = "SalesDimensions", action = "Position", positionId = positionId })));
            }
            catch (SaleDocumentPositionNotFoundException exception)
            {
                messageBus.SendMessage(enumMessageType.Debug, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");

                return NotFound(exception.Message);
            }
            catch (ModelStateIsInvalidException exception)
            {
                logService.Error($"{Request.RequestUri}{Environment.NewLine}{base.ToString(exception.ModelState)}");

                return BadRequest(exception.Message, exception.ModelState);
            }
            catch (SqlException exception)
            {
                logService.Error($"{Request.RequestUri}{Environment.NewLine}{exception}");

                return BadRequest($"Błąd wykonania procedury SQL: {exception.Message}");
            }
        }

        /// <summary>
        /// Updates dimensions for several positions in one request. The route carries no ID, so the
        /// positions to change must come from the PositionDimension items in the body. Like the
        /// other position endpoints, it carries ActionNotAvailable for WorkMode.WMS.
        /// </summary>
        [HttpPut]
        [ActionNotAvailable(WorkMode.WMS)]
        [ValidateModelState]
        [WebApiRoute("UpdateMultiPositionsList", false)]
        [WebApiRoute("UpdateMultiPositionsList")]
        [SwaggerResponse(HttpStatusCode.Created, Type = typeof(ResponseMessageResult))]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku gdy model jest niepoprawny.", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku błędu wykonania procedury SQL", Type = typeof(string))]
        public IHttpActionResult UpdatePosition([FromBody] List<PositionDimension> positionDimension)
        {
            try
            {
                // All items go to the service in a single call, so a missing position anywhere in
                // the list produces one 404 for the whole request.
                salesDimensionService.UpdateMultiPositionsDimensions(positionDimension);

                // Unlike the single-target updates, no Location link is built, since there is no
                // single ID to point at; the parameterless Created comes from the base controller.
                return Created();
            }
            catch (SaleDocumentPositionNotFoundException exception)
            {
                messageBus.SendMessage(enumMessageType.Debug, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");

                return NotFound(exception.Message);
            }
            catch (ModelStateIsInvalidException exception)
            {
                logService.Error($"{Request.RequestUri}{Environment.NewLine}{base.ToString(exception.ModelState)}");

                return BadRequest(exception.Message, exception.ModelState);
            }
            catch (SqlException exception)
            {
                logService.Error($"{Request.RequestUri}{Environment.NewLine}{exception}");

                return BadRequest($"Błąd wykonania procedury SQL: {exception.Message}");
            }
        }

        /// <summary>
        /// Metoda zwraca aspekty dla żądanego dokumentu o podanym ID
        /// </summary>
        /// <param name="documentId">ID dokumentu</param>        
        /// <remarks>Ścieżka: App/SalesDimensions/Aspects/{documentId:int}</remarks>        
        [HttpGet]
        [WebApiRoute("Aspects", false)]
        [WebApiRoute("Aspects/{documentId:int}")]        
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(AspectDocument))]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży", Type = typeof(string))]
        public IHttpActionResult GetAspects(int documentId) 
        {
            try
            {
                // Aspects come from the aspect service, which takes no format flag; Swagger
                // declares the result as an AspectDocument, not a dimension list.
                var documentAspects = salesAspectService.GetDocumentAspects(documentId);

                return Ok(documentAspects);
            }
            catch (SaleDocumentNotFoundException exception)
            {
                messageBus.SendMessage(enumMessageType.Debug, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");

                return NotFound(exception.Message);
            }
        }

        /// <summary>
        /// Metoda zwraca aspekty dla żądanego dokumentu o podanym numerze
        /// </summary>
        /// <param name="documentNumber">Numer dokumentu</param>
        /// <param name="buffer">Czy dokument znajduje się w buforze</param>        
        /// <remarks>Ścieżka: App/SalesDimensions/Aspects/{documentNumber}</remarks>
        [HttpGet]
        [WebApiRoute("Aspects", false)]
        [WebApiRoute("Aspects/{documentNumber}/{buffer:bool=false}")]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(AspectDocument))]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży", Type = typeof(string))]
        public IHttpActionResult GetAspects(string documentNumber, bool buffer = false)
        {
            try
            {
                // Number-based aspect read; buffer is passed through as in the dimension reads.
                var documentAspects = salesAspectService.GetDocumentAspects(documentNumber, buffer);

                return Ok(documentAspects);
            }
            catch (SaleDocumentNotFoundException exception)
            {
                messageBus.SendMessage(enumMessageType.Debug, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");

                return NotFound(exception.Message);
            }
        }

        /// <summary>
        /// Metoda do aktualizowania aspektu określonej pozycji na dokumencie
        /// </summary>
        /// <param name="aspectPosition">Model z aspektem do aktualizacji</param>
        /// <remarks>Ścieżka: App/SalesDimensions/Aspects</remarks>
        [HttpPut]
        [ValidateModelState]
        [WebApiRoute("Aspects", false)]
        [WebApiRoute("Aspects")]
        [SwaggerResponse(HttpStatusCode.Created, Type = typeof(ResponseMessageResult))]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku gdy model jest niepoprawny.", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku błędu wykonania procedury SQL", Type = typeof(string))]
        public IHttpActionResult UpdateAspect([FromBody]AspectPositionEdit aspectPosition)
        {
            try
            {
                // Every value that identifies the aspect to change comes from the body model, so
                // the route has no parameters.
                salesAspectService.UpdateDocumentAspect(aspectPosition);

                // As in the multi-position update, the response has no Location link.
                return Created();
            }
            catch (SaleDocumentPositionNotFoundException exception)
            {
                // A missing position is handled like the other not-found cases: a Debug bus
                // message and 404.
                messageBus.SendMessage(enumMessageType.Debug, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");

                return NotFound(exception.Message);
            }
            catch (AspectPositionNotFoundException exception)
            {
                // A missing aspect also yields 404, but unlike a missing position it is logged at
                // Error level with the full exception, so the two not-found cases leave different
                // traces.
                logService.Error($"{Request.RequestUri}{Environment.NewLine}{exception}");

                return NotFound(exception.Message);
            }
            catch (AspectValueNotEqualsException exception)
            {
                // AspectValueNotEqualsException maps to 400 with just its message; unlike the
                // model-state case, no model state is attached.
                logService.Error($"{Request.RequestUri}{Environment.NewLine}{exception}");

                return BadRequest(exception.Message);
            }
            catch (ModelStateIsInvalidException exception)
            {
                logService.Error($"{Request.RequestUri}{Environment.NewLine}{base.ToString(exception.ModelState)}");

                return BadRequest(exception.Message, exception.ModelState);
            }
            catch (SqlException exception)
            {
                logService.Error($"{Request.RequestUri}{Environment.NewLine}{exception}");

                return BadRequest($"Błąd wykonania procedury SQL: {exception.Message}");
            }
        }
    }
}
