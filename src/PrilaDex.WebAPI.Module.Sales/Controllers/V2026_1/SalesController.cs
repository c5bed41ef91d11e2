/*
 * Serves sale documents and their corrections over HTTP, either as data objects or as generated
 * PDF printouts, and hands every lookup and rendering step to one injected repository. Actions
 * find a document either by integer id or by a catch-all number, so a number that contains slashes
 * reaches the action as one string. The four data actions turn a null result into an empty 404.
 * The sixteen PDF actions instead catch typed exceptions from the repository, log them with the
 * request URI, and map them to 400, 404 or 422. The PATCH variants add a PrintData body and also
 * map invalid model state to 400.
 */
using Asp.Versioning;
using Microsoft.Extensions.Logging;
using PrilaDex.WebAPI.Attributes;
using PrilaDex.WebAPI.Core.Base;
using PrilaDex.WebAPI.Core.Exceptions;
using PrilaDex.WebAPI.Interface.Attributes;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Sales.ViewModels;
using PrilaDex.WebAPI.Module.Common.Exceptions;
using PrilaDex.WebAPI.Module.Sales.Exceptions;
using PrilaDex.WebAPI.Module.Sales.Interfaces;
using Swashbuckle.Swagger.Annotations;
using Lorvomex.WebAPI.Interface.RepX.ViewModels;
using Lorvomex.WebAPI.Module.RepX.Exceptions;
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using ReportGenerateException = Lorvomex.WebAPI.Module.RepX.Exceptions.ReportGenerateException;

namespace PrilaDex.WebAPI.Module.Sales.Controllers.V2026_1
{
    /// <summary>
    /// Every action in this class gets the Sales controller name, the 2026.1 API version and the
    /// AuthorizeSession attribute from these class-level attributes. A new action added here is
    /// versioned and carries that attribute without any extra markup.
    /// </summary>
    [ControllerName("Sales")]
    [ApiVersion("2026.1")]
    [AuthorizeSession]
    public class SalesController : AdvancedApiController
    {
        /// <summary>
        /// Assigned once in the constructor and shared by all actions. Data-read misses and all
        /// mapped PDF failures log at warning level. Only invalid model state in the PATCH actions
        /// logs at error level.
        /// </summary>
        private ILogger _logger;
        /// <summary>
        /// The controller's only back end. The controller treats a null from the data reads as not
        /// found, while the PDF generators report failure only by throwing. The controller adds no
        /// caching or retries around either kind of call.
        /// </summary>
        private readonly ISaleDocumentsRepository _saleDocumentsRepository;

        /// <summary>
        /// Both dependencies are stored as given, with no null check. A missing repository would
        /// surface only as a NullReferenceException when an action first calls it.
        /// </summary>
        public SalesController(ILogger logger, ISaleDocumentsRepository saleDocumentsRepository)
        {
            _logger = logger;
            _saleDocumentsRepository = saleDocumentsRepository;
        }

        /// <summary>
        /// Reads a sale document by integer id. The :int constraint admits only integer segments
        /// such as 12, so a number like FV/12/2026 can only be served by the catch-all overload
        /// below. There is no try/catch here, so any exception from the repository leaves the
        /// action unhandled.
        /// </summary>
        [HttpGet]
        [WebApiRoute("{id:int}")]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(SaleDocument))]
        [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy charakter dokumentu nie jest obsługiwany", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.NotFound, "Dokument o podanym ID nie został odnaleziony", Type = typeof(string))]
        public async Task<IHttpActionResult> GetSaleDocumentAsync(int id, CancellationToken cancellationToken = default)
        {
            // In the data reads the cancellation token is the last argument, but in every PDF
            // generator call below it is the first. Keep that in mind when editing either group.
            var doc = await _saleDocumentsRepository.GetByIdAsync(id, cancellationToken);
            // A null result is the only not-found case checked. Any non-null object that comes
            // back is returned with 200 as is.
            if (doc == null)
            {
                // The exception is constructed only to reuse its message text in the warning. It
                // is never thrown, so no catch or exception filter ever sees it.
                _logger.LogWarning(new DocumentNotFoundException().Message);
                // Returns 404 with no body, and the log line does not include the id. The PDF
                // actions differ: they send the exception message and log the request URI.
                return NotFound();
            }
            return Ok(doc);
        }

        /// <summary>
        /// Reads a sale document by number. {*number} captures the rest of the path, slashes
        /// included, so GET .../FV/12/2026 binds number to FV/12/2026. An all-digit value fits both
        /// this template and the {id:int} one, so route ranking decides which overload answers it,
        /// not code in this class.
        /// </summary>
        [HttpGet]
        [WebApiRoute("{*number}")]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(SaleDocument))]
        [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy charakter dokumentu nie jest obsługiwany", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.NotFound, "Dokument o podanym ID nie został odnaleziony", Type = typeof(string))]
        public async Task<IHttpActionResult> GetSaleDocumentAsync(string number, CancellationToken cancellationToken = default)
        {
            // The bound string is passed on untouched: no trimming, decoding or validation happens
            // here.
            var doc = await _saleDocumentsRepository.GetByDocNumberAsync(number, cancellationToken);
            if (doc == null)
            {
                // Logs the same generic message as the id lookup, so the log line does not show
                // which number was requested.
                _logger.LogWarning(new DocumentNotFoundException().Message);
                return NotFound();
            }
            return Ok(doc);
        }

        /// <summary>
        /// Reads a correction by integer id, with the same null-to-404 contract as the
        /// sale-document reads. The literal Correction/ prefix keeps these routes apart from the
        /// sale-document ones, and SaleCorrection is the declared response type.
        /// </summary>
        [HttpGet]
        [WebApiRoute("Correction/{id:int}")]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(SaleCorrection))]
        [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy charakter dokumentu nie jest obsługiwany", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.NotFound, "Dokument o podanym ID nie został odnaleziony", Type = typeof(string))]
        public async Task<IHttpActionResult> GetSaleCorrectionAsync(int id, CancellationToken cancellationToken = default)
        {
            // Calls the repository's correction read. The controller itself does not check which
            // kind of document the id belongs to.
            var doc = await _saleDocumentsRepository.GetCorrectionByIdAsync(id, cancellationToken);
            if (doc == null)
            {
                // The warning text is the same for corrections as for sale documents, so the log
                // cannot tell these two misses apart.
                _logger.LogWarning(new DocumentNotFoundException().Message);
                return NotFound();
            }
            return Ok(doc);
        }

        /// <summary>
        /// Reads a correction by number. Everything after Correction/, slashes included, becomes
        /// the number string.
        /// </summary>
        [HttpGet]
        [WebApiRoute("Correction/{*number}")]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(SaleCorrection))]
        [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy charakter dokumentu nie jest obsługiwany", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.NotFound, "Dokument o podanym ID nie został odnaleziony", Type = typeof(string))]
        public async Task<IHttpActionResult> GetSaleCorrectionAsync(string number, CancellationToken cancellationToken = default)
        {
            // Same contract as the id variant: null gives an empty 404, and any exception
            // propagates to the caller.
            var doc = await _saleDocumentsRepository.GetCorrectionByDocNumberAsync(number, cancellationToken);
            if (doc == null)
            {
                _logger.LogWarning(new DocumentNotFoundException().Message);
                return NotFound();
            }
            return Ok(doc);
        }

        #region PDF
        /// <summary>
        /// Generates the PDF of a sale document by id. The repository either returns the PDF
        /// object, which is sent back with 200, or it throws. Each of five exception types is
        /// logged and mapped to a response. Any other exception, cancellation included, escapes the
        /// action uncaught.
        /// </summary>
        [HttpGet]
        [WebApiRoute("PDF/{documentId:int}")]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(PDF))]
        [SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży Nie odnaleziono żądanej definicji raportu RepX.", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy charakter dokumentu nie jest obsługiwany Wystąpił błąd podczas generowania wydruku.", Type = typeof(string))]
        [SwaggerResponse((HttpStatusCode)422, Description = "W przypadku gdy definicja raportu RepX jest w niewspieranej lokalizacji.")]
        public async Task<IHttpActionResult> GetPDFAsync(int documentId, CancellationToken cancellationToken = default)
        {
            // C# rejects a catch clause that comes after one for its own base type, so because
            // this order compiles, every clause below can be reached. The same five-way mapping
            // repeats in every PDF action.
            try
            {
                // Token first, then id. The id-based generators take no buffer flag, because the
                // id routes have no buffer segment.
                var pdfFile = await _saleDocumentsRepository.GeneratePDFSaleDocumentByDocIdAsync(cancellationToken, documentId);
                // The PDF object is returned as the 200 body; no headers or content type are set
                // here.
                return Ok(pdfFile);
            }
            catch (NotSupportedDocumentCharacterException e)
            {
                // Prefixing Request.RequestUri puts the exact route and id of the failing call
                // into the log. The same message then becomes the 400 body.
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return BadRequest(e.Message);
            }
            catch (SaleDocumentNotFoundException e)
            {
                // A missing sale document maps to 404 with the exception's message as the body,
                // unlike the empty 404 of the data reads.
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return NotFound(e.Message);
            }
            catch (ReportGenerateException e)
            {
                // ReportGenerateException resolves through the file's using alias to the RepX
                // module's type. Its inner exception is handed to LogWarning as an extra argument
                // after the message.
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}", e.InnerException);
                // Generation failures share status 400 with an unsupported document character, so
                // clients must read the message to tell the two apart.
                return BadRequest(e.Message);
            }
            catch (ReportDefinitionNotFoundException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                // A missing report definition also yields 404, the same status as a missing
                // document; only the message differs.
                return NotFound(e.Message);
            }
            catch (ReportDefinitionLocationNotSupportedException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                // This is the only path that answers 422. UnprocessableEntity is not a member of
                // the framework's ApiController, so it is supplied by the base controller or an
                // extension.
                return UnprocessableEntity(e.Message);
            }
        }

        /// <summary>
        /// Generates a sale document PDF by number. The bool buffer segment comes before the
        /// catch-all, so PDF/true/FV/12/2026 binds buffer=true and documentNumber=FV/12/2026.
        /// buffer defaults to false in both the template and the parameter list. The controller
        /// never reads buffer itself; it only forwards it.
        /// </summary>
        [HttpGet]
        [WebApiRoute("PDF/{buffer:bool=false}/{*documentNumber}")]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(PDF))]
        [SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży Nie odnaleziono żądanej definicji raportu RepX.", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy charakter dokumentu nie jest obsługiwany Wystąpił błąd podczas generowania wydruku.", Type = typeof(string))]
        [SwaggerResponse((HttpStatusCode)422, Description = "W przypadku gdy definicja raportu RepX jest w niewspieranej lokalizacji.")]
        public async Task<IHttpActionResult> GetPDFAsync(string documentNumber, bool buffer = false, CancellationToken cancellationToken = default)
        {
            try
            {
                // Argument order is token, number, buffer. It differs from the id variant only by
                // the trailing flag.
                var pdfFile = await _saleDocumentsRepository.GeneratePDFSaleDocumentByDocNumberAsync(cancellationToken, documentNumber, buffer);
                return Ok(pdfFile);
            }
            catch (NotSupportedDocumentCharacterException e)
            {
                // The logged URI here includes the buffer segment and the full number, which is
                // what identifies the failing request in the log.
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return BadRequest(e.Message);
            }
            catch (SaleDocumentNotFoundException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return NotFound(e.Message);
            }
            catch (ReportGenerateException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}", e.InnerException);
                return BadRequest(e.Message);
            }
            catch (ReportDefinitionNotFoundException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return NotFound(e.Message);
            }
            catch (ReportDefinitionLocationNotSupportedException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return UnprocessableEntity(e.Message);
            }
        }

        /// <summary>
        /// PATCH variant by id that also takes a PrintData body and passes it, with the id, to the
        /// repository. ValidateModelState is an attribute applied outside this method body, so
        /// anything it raises before the action runs is outside this try. Only exceptions thrown
        /// from the repository call reach these catches.
        /// </summary>
        [HttpPatch]
        [WebApiRoute("PDF/{documentId:int}")]
        [ValidateModelState]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(PDF))]
        [SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży Nie odnaleziono żądanej definicji raportu RepX.", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy charakter dokumentu nie jest obsługiwany", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy model jest niepoprawny. Wystąpił błąd podczas generowania wydruku.", Type = typeof(string))]
        [SwaggerResponse((HttpStatusCode)422, Description = "W przypadku gdy definicja raportu RepX jest w niewspieranej lokalizacji.")]
        public async Task<IHttpActionResult> GetPDFAsync([FromBody]PrintData data, int documentId, CancellationToken cancellationToken = default)
        {
            try
            {
                // data is forwarded as bound. With an empty body, Web API binds a [FromBody]
                // parameter to null, and this method does not check for that.
                var pdfFile = await _saleDocumentsRepository.GeneratePDFSaleDocumentByDocIdWithDataAsync(cancellationToken, documentId, data);
                return Ok(pdfFile);
            }
            catch (SaleDocumentNotFoundException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return NotFound(e.Message);
            }
            catch (ModelStateIsInvalidException e)
            {
                // The one error-level log. The model state is rendered with the
                // ToString(ModelState) helper from the base controller. The 400 carries both the
                // message and the ModelState, so the client sees what was rejected.
                _logger.LogError($"{Request.RequestUri}{Environment.NewLine}{ToString(e.ModelState)}");
                return BadRequest(e.Message, e.ModelState);
            }
            catch (NotSupportedDocumentCharacterException e)
            {
                // An unsupported document character still gives 400 here, alongside invalid model
                // state. The status alone does not say whether the body or the document caused the
                // failure.
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return BadRequest(e.Message);
            }
            catch (ReportGenerateException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}", e.InnerException);
                return BadRequest(e.Message);
            }
            catch (ReportDefinitionNotFoundException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return NotFound(e.Message);
            }
            catch (ReportDefinitionLocationNotSupportedException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return UnprocessableEntity(e.Message);
            }
        }

        /// <summary>
        /// PATCH variant by number with print data and the optional buffer segment. The repository
        /// receives token, number, data and buffer in that order.
        /// </summary>
        [HttpPatch]
        [WebApiRoute("PDF/{buffer:bool=false}/{*documentNumber}")]
        [ValidateModelState]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(PDF))]
        [SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży Nie odnaleziono żądanej definicji raportu RepX.", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy charakter dokumentu nie jest obsługiwany Wystąpił błąd podczas generowania wydruku.", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy model jest niepoprawny.", Type = typeof(string))]
        [SwaggerResponse((HttpStatusCode)422, Description = "W przypadku gdy definicja raportu RepX jest w niewspieranej lokalizacji.")]
        public async Task<IHttpActionResult> GetPDFAsync([FromBody]PrintData data, string documentNumber, bool buffer = false, CancellationToken cancellationToken = default)
        {
            try
            {
                // In this call data comes before buffer, whereas in the route buffer comes before
                // the number. Check argument positions carefully when changing this call.
                var pdfFile = await _saleDocumentsRepository.GeneratePDFSaleDocumentByDocNumberWithDataAsync(cancellationToken, documentNumber, data, buffer);
                return Ok(pdfFile);
            }
            catch (SaleDocumentNotFoundException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return NotFound(e.Message);
            }
            catch (ModelStateIsInvalidException e)
            {
                _logger.LogError($"{Request.RequestUri}{Environment.NewLine}{ToString(e.ModelState)}");
                // Same model-state response as the id variant: the message plus the ModelState
                // object in a 400.
                return BadRequest(e.Message, e.ModelState);
            }
            catch (NotSupportedDocumentCharacterException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return BadRequest(e.Message);
            }
            catch (ReportGenerateException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}", e.InnerException);
                return BadRequest(e.Message);
            }
            catch (ReportDefinitionNotFoundException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return NotFound(e.Message);
            }
            catch (ReportDefinitionLocationNotSupportedException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return UnprocessableEntity(e.Message);
            }
        }

        /// <summary>
        /// Correction PDF by id. The status mapping is identical to the sale PDF actions, and
        /// rendering is done by the repository's correction generator. A missing document is still
        /// reported through SaleDocumentNotFoundException, so it returns 404.
        /// </summary>
        [HttpGet]
        [WebApiRoute("PDF/Correction/{documentId:int}")]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(PDF))]
        [SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży Nie odnaleziono żądanej definicji raportu RepX.", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy charakter dokumentu nie jest obsługiwany Wystąpił błąd podczas generowania wydruku.", Type = typeof(string))]
        [SwaggerResponse((HttpStatusCode)422, Description = "W przypadku gdy definicja raportu RepX jest w niewspieranej lokalizacji.")]
        public async Task<IHttpActionResult> GetPDFCorrectionAsync(int documentId, CancellationToken cancellationToken = default)
        {
            try
            {
                // Token first, then id, with no buffer flag, as in the sale-document id route.
                var pdfFile = await _saleDocumentsRepository.GeneratePDFSaleDocumentCorrectionByDocIdAsync(cancellationToken, documentId);
                return Ok(pdfFile);
            }
            catch (NotSupportedDocumentCharacterException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return BadRequest(e.Message);
            }
            catch (SaleDocumentNotFoundException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return NotFound(e.Message);
            }
            catch (ReportGenerateException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}", e.InnerException);
                return BadRequest(e.Message);
            }
            catch (ReportDefinitionNotFoundException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return NotFound(e.Message);
            }
            catch (ReportDefinitionLocationNotSupportedException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return UnprocessableEntity(e.Message);
            }
        }

        /// <summary>
        /// PATCH correction PDF by id with a PrintData body. It uses the same catches as the
        /// sale-document PATCH by id, ModelStateIsInvalidException included.
        /// </summary>
        [HttpPatch]
        [WebApiRoute("PDF/Correction/{documentId:int}")]
        [ValidateModelState]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(PDF))]
        [SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży Nie odnaleziono żądanej definicji raportu RepX.", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy charakter dokumentu nie jest obsługiwany", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy model jest niepoprawny. Wystąpił błąd podczas generowania wydruku.", Type = typeof(string))]
        [SwaggerResponse((HttpStatusCode)422, Description = "W przypadku gdy definicja raportu RepX jest w niewspieranej lokalizacji.")]
        public async Task<IHttpActionResult> GetPDFCorrectionAsync([FromBody]PrintData data, int documentId, CancellationToken cancellationToken = default)
        {
            try
            {
                // The body goes to the correction generator unchanged; a null body is not rejected
                // at this level.
                var pdfFile = await _saleDocumentsRepository.GeneratePDFSaleDocumentCorrectionByDocIdWithDataAsync(cancellationToken, documentId, data);
                return Ok(pdfFile);
            }
            catch (SaleDocumentNotFoundException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return NotFound(e.Message);
            }
            catch (ModelStateIsInvalidException e)
            {
                _logger.LogError($"{Request.RequestUri}{Environment.NewLine}{ToString(e.ModelState)}");
                return BadRequest(e.Message, e.ModelState);
            }
            catch (NotSupportedDocumentCharacterException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return BadRequest(e.Message);
            }
            catch (ReportGenerateException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}", e.InnerException);
                return BadRequest(e.Message);
            }
            catch (ReportDefinitionNotFoundException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return NotFound(e.Message);
            }
            catch (ReportDefinitionLocationNotSupportedException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return UnprocessableEntity(e.Message);
            }
        }

        /// <summary>
        /// Correction PDF by number. The literal Correction segment comes before the bool buffer
        /// segment, so PDF/Correction/true/FK/3/2026 binds buffer=true and
        /// documentNumber=FK/3/2026. Correction is not a valid bool, so it can never be bound as
        /// the buffer value of the sale-document number route.
        /// </summary>
        [HttpGet]
        [WebApiRoute("PDF/Correction/{buffer:bool=false}/{*documentNumber}")]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(PDF))]
        [SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży Nie odnaleziono żądanej definicji raportu RepX.", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy charakter dokumentu nie jest obsługiwany Wystąpił błąd podczas generowania wydruku.", Type = typeof(string))]
        [SwaggerResponse((HttpStatusCode)422, Description = "W przypadku gdy definicja raportu RepX jest w niewspieranej lokalizacji.")]
        public async Task<IHttpActionResult> GetPDFCorrectionAsync(string documentNumber, bool buffer = false, CancellationToken cancellationToken = default)
        {
            try
            {
                // Only the generator differs from the sale-document number route; buffer is again
                // passed through unread.
                var pdfFile = await _saleDocumentsRepository.GeneratePDFSaleDocumentCorrectionByDocNumberAsync(cancellationToken, documentNumber, buffer);
                return Ok(pdfFile);
            }
            catch (NotSupportedDocumentCharacterException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return BadRequest(e.Message);
            }
            catch (SaleDocumentNotFoundException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return NotFound(e.Message);
            }
            catch (ReportGenerateException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}", e.InnerException);
                return BadRequest(e.Message);
            }
            catch (ReportDefinitionNotFoundException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return NotFound(e.Message);
            }
            catch (ReportDefinitionLocationNotSupportedException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return UnprocessableEntity(e.Message);
            }
        }

        /// <summary>
        /// PATCH correction PDF by number. Body, number and buffer all reach the correction
        /// generator. The catches match the other PATCH actions, with invalid model state logged at
        /// error level.
        /// </summary>
        [HttpPatch]
        [WebApiRoute("PDF/Correction/{buffer:bool=false}/{*documentNumber}")]
        [ValidateModelState]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(PDF))]
        [SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży Nie odnaleziono żądanej definicji raportu RepX.", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy charakter dokumentu nie jest obsługiwany Wystąpił błąd podczas generowania wydruku.", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy model jest niepoprawny.", Type = typeof(string))]
        [SwaggerResponse((HttpStatusCode)422, Description = "W przypadku gdy definicja raportu RepX jest w niewspieranej lokalizacji.")]
        public async Task<IHttpActionResult> GetPDFCorrectionAsync([FromBody]PrintData data, string documentNumber, bool buffer = false, CancellationToken cancellationToken = default)
        {
            try
            {
                // Order is token, number, data, buffer, the same as the sale-document PATCH by
                // number.
                var pdfFile = await _saleDocumentsRepository.GeneratePDFSaleDocumentCorrectionByDocNumberWithDataAsync(cancellationToken, documentNumber, data, buffer);
                return Ok(pdfFile);
            }
            catch (SaleDocumentNotFoundException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return NotFound(e.Message);
            }
            catch (ModelStateIsInvalidException e)
            {
                _logger.LogError($"{Request.RequestUri}{Environment.NewLine}{ToString(e.ModelState)}");
                return BadRequest(e.Message, e.ModelState);
            }
            catch (NotSupportedDocumentCharacterException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return BadRequest(e.Message);
            }
            catch (ReportGenerateException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}", e.InnerException);
                return BadRequest(e.Message);
            }
            catch (ReportDefinitionNotFoundException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return NotFound(e.Message);
            }
            catch (ReportDefinitionLocationNotSupportedException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return UnprocessableEntity(e.Message);
            }
        }

        /// <summary>
        /// Transaction PDF by id. The literal Transaction segment after PDF/ separates these routes
        /// from the correction ones, and the five-way exception mapping is unchanged.
        /// </summary>
        [HttpGet]
        [WebApiRoute("PDF/Transaction/{documentId:int}")]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(PDF))]
        [SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży Nie odnaleziono żądanej definicji raportu RepX.", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy charakter dokumentu nie jest obsługiwany Wystąpił błąd podczas generowania wydruku.", Type = typeof(string))]
        [SwaggerResponse((HttpStatusCode)422, Description = "W przypadku gdy definicja raportu RepX jest w niewspieranej lokalizacji.")]
        public async Task<IHttpActionResult> GetPDFTransactionAsync(int documentId, CancellationToken cancellationToken = default)
        {
            try
            {
                // Uses the repository's transaction generator with token and id; the id routes
                // carry no buffer flag.
                var pdfFile = await _saleDocumentsRepository.GeneratePDFSaleDocumentTransactionByDocIdAsync(cancellationToken, documentId);
                return Ok(pdfFile);
            }
            catch (NotSupportedDocumentCharacterException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return BadRequest(e.Message);
            }
            catch (SaleDocumentNotFoundException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return NotFound(e.Message);
            }
            catch (ReportGenerateException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}", e.InnerException);
                return BadRequest(e.Message);
            }
            catch (ReportDefinitionNotFoundException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return NotFound(e.Message);
            }
            catch (ReportDefinitionLocationNotSupportedException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return UnprocessableEntity(e.Message);
            }
        }

        /// <summary>
        /// Transaction PDF by number. For example, PDF/Transaction/false/FV/12/2026 binds
        /// buffer=false and documentNumber=FV/12/2026.
        /// </summary>
        [HttpGet]
        [WebApiRoute("PDF/Transaction/{buffer:bool=false}/{*documentNumber}")]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(PDF))]
        [SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży Nie odnaleziono żądanej definicji raportu RepX.", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy charakter dokumentu nie jest obsługiwany Wystąpił błąd podczas generowania wydruku.", Type = typeof(string))]
        [SwaggerResponse((HttpStatusCode)422, Description = "W przypadku gdy definicja raportu RepX jest w niewspieranej lokalizacji.")]
        public async Task<IHttpActionResult> GetPDFTransactionAsync(string documentNumber, bool buffer = false, CancellationToken cancellationToken = default)
        {
            try
            {
                // Token, number, buffer, as in the other number routes.
                var pdfFile = await _saleDocumentsRepository.GeneratePDFSaleDocumentTransactionByDocNumberAsync(cancellationToken, documentNumber, buffer);
                return Ok(pdfFile);
            }
            catch (NotSupportedDocumentCharacterException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return BadRequest(e.Message);
            }
            catch (SaleDocumentNotFoundException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return NotFound(e.Message);
            }
            catch (ReportGenerateException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}", e.InnerException);
                return BadRequest(e.Message);
            }
            catch (ReportDefinitionNotFoundException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return NotFound(e.Message);
            }
            catch (ReportDefinitionLocationNotSupportedException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return UnprocessableEntity(e.Message);
            }
        }

        /// <summary>
        /// PATCH transaction PDF by id with a PrintData body. Like every PATCH action here, it logs
        /// invalid model state at error level and returns the ModelState in the 400.
        /// </summary>
        [HttpPatch]
        [WebApiRoute("PDF/Transaction/{documentId:int}")]
        [ValidateModelState]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(PDF))]
        [SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży Nie odnaleziono żądanej definicji raportu RepX.", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy charakter dokumentu nie jest obsługiwany", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy model jest niepoprawny. Wystąpił błąd podczas generowania wydruku.", Type = typeof(string))]
        [SwaggerResponse((HttpStatusCode)422, Description = "W przypadku gdy definicja raportu RepX jest w niewspieranej lokalizacji.")]
        public async Task<IHttpActionResult> GetPDFTransactionAsync([FromBody]PrintData data, int documentId, CancellationToken cancellationToken = default)
        {
            try
            {
                // Token, id, data: the id-based PATCH generators take no buffer flag.
                var pdfFile = await _saleDocumentsRepository.GeneratePDFSaleDocumentTransactionByDocIdWithDataAsync(cancellationToken, documentId, data);
                return Ok(pdfFile);
            }
            catch (SaleDocumentNotFoundException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return NotFound(e.Message);
            }
            catch (ModelStateIsInvalidException e)
            {
                _logger.LogError($"{Request.RequestUri}{Environment.NewLine}{ToString(e.ModelState)}");
                return BadRequest(e.Message, e.ModelState);
            }
            catch (NotSupportedDocumentCharacterException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return BadRequest(e.Message);
            }
            catch (ReportGenerateException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}", e.InnerException);
                return BadRequest(e.Message);
            }
            catch (ReportDefinitionNotFoundException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return NotFound(e.Message);
            }
            catch (ReportDefinitionLocationNotSupportedException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return UnprocessableEntity(e.Message);
            }
        }

        /// <summary>
        /// PATCH transaction PDF by number with print data and the optional buffer flag, forwarded
        /// as token, number, data, buffer.
        /// </summary>
        [HttpPatch]
        [WebApiRoute("PDF/Transaction/{buffer:bool=false}/{*documentNumber}")]
        [ValidateModelState]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(PDF))]
        [SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży Nie odnaleziono żądanej definicji raportu RepX.", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy charakter dokumentu nie jest obsługiwany Wystąpił błąd podczas generowania wydruku.", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy model jest niepoprawny.", Type = typeof(string))]
        [SwaggerResponse((HttpStatusCode)422, Description = "W przypadku gdy definicja raportu RepX jest w niewspieranej lokalizacji.")]
        public async Task<IHttpActionResult> GetPDFTransactionAsync([FromBody]PrintData data, string documentNumber, bool buffer = false, CancellationToken cancellationToken = default)
        {
            try
            {
                var pdfFile = await _saleDocumentsRepository.GeneratePDFSaleDocumentTransactionByDocNumberWithDataAsync(cancellationToken, documentNumber, data, buffer);
                return Ok(pdfFile);
            }
            catch (SaleDocumentNotFoundException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return NotFound(e.Message);
            }
            catch (ModelStateIsInvalidException e)
            {
                _logger.LogError($"{Request.RequestUri}{Environment.NewLine}{ToString(e.ModelState)}");
                return BadRequest(e.Message, e.ModelState);
            }
            catch (NotSupportedDocumentCharacterException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return BadRequest(e.Message);
            }
            catch (ReportGenerateException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}", e.InnerException);
                return BadRequest(e.Message);
            }
            catch (ReportDefinitionNotFoundException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return NotFound(e.Message);
            }
            catch (ReportDefinitionLocationNotSupportedException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return UnprocessableEntity(e.Message);
            }
        }

        /// <summary>
        /// Transaction correction PDF by id. The route nests Correction under PDF/Transaction, and
        /// rendering uses the combined transaction-correction generator. Statuses map exactly as in
        /// the other PDF GET actions.
        /// </summary>
        [HttpGet]
        [WebApiRoute("PDF/Transaction/Correction/{documentId:int}")]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(PDF))]
        [SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży Nie odnaleziono żądanej definicji raportu RepX.", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy charakter dokumentu nie jest obsługiwany Wystąpił błąd podczas generowania wydruku.", Type = typeof(string))]
        [SwaggerResponse((HttpStatusCode)422, Description = "W przypadku gdy definicja raportu RepX jest w niewspieranej lokalizacji.")]
        public async Task<IHttpActionResult> GetPDFTransactionCorrectionAsync(int documentId, CancellationToken cancellationToken = default)
        {
            try
            {
                // Token first, id second, with no buffer flag.
                var pdfFile = await _saleDocumentsRepository.GeneratePDFSaleDocumentTransactionCorrectionByDocIdAsync(cancellationToken, documentId);
                return Ok(pdfFile);
            }
            catch (NotSupportedDocumentCharacterException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return BadRequest(e.Message);
            }
            catch (SaleDocumentNotFoundException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return NotFound(e.Message);
            }
            catch (ReportGenerateException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}", e.InnerException);
                return BadRequest(e.Message);
            }
            catch (ReportDefinitionNotFoundException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return NotFound(e.Message);
            }
            catch (ReportDefinitionLocationNotSupportedException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return UnprocessableEntity(e.Message);
            }
        }

        /// <summary>
        /// Transaction correction PDF by number. Transaction and Correction are literal segments,
        /// so PDF/Transaction/Correction/true/FK/3/2026 binds buffer=true and
        /// documentNumber=FK/3/2026.
        /// </summary>
        [HttpGet]
        [WebApiRoute("PDF/Transaction/Correction/{buffer:bool=false}/{*documentNumber}")]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(PDF))]
        [SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży Nie odnaleziono żądanej definicji raportu RepX.", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy charakter dokumentu nie jest obsługiwany Wystąpił błąd podczas generowania wydruku.", Type = typeof(string))]
        [SwaggerResponse((HttpStatusCode)422, Description = "W przypadku gdy definicja raportu RepX jest w niewspieranej lokalizacji.")]
        public async Task<IHttpActionResult> GetPDFTransactionCorrectionAsync(string documentNumber, bool buffer = false, CancellationToken cancellationToken = default)
        {
            try
            {
                var pdfFile = await _saleDocumentsRepository.GeneratePDFSaleDocumentTransactionCorrectionByDocNumberAsync(cancellationToken, documentNumber, buffer);
                return Ok(pdfFile);
            }
            catch (NotSupportedDocumentCharacterException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return BadRequest(e.Message);
            }
            catch (SaleDocumentNotFoundException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return NotFound(e.Message);
            }
            catch (ReportGenerateException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}", e.InnerException);
                return BadRequest(e.Message);
            }
            catch (ReportDefinitionNotFoundException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return NotFound(e.Message);
            }
            catch (ReportDefinitionLocationNotSupportedException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return UnprocessableEntity(e.Message);
            }
        }

        /// <summary>
        /// PATCH transaction correction PDF by id with a PrintData body. As in all PATCH actions,
        /// validation by the ValidateModelState attribute happens outside this try. Only exceptions
        /// from the generator call reach the catches below.
        /// </summary>
        [HttpPatch]
        [WebApiRoute("PDF/Transaction/Correction/{documentId:int}")]
        [ValidateModelState]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(PDF))]
        [SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży Nie odnaleziono żądanej definicji raportu RepX.", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy charakter dokumentu nie jest obsługiwany", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy model jest niepoprawny. Wystąpił błąd podczas generowania wydruku.", Type = typeof(string))]
        [SwaggerResponse((HttpStatusCode)422, Description = "W przypadku gdy definicja raportu RepX jest w niewspieranej lokalizacji.")]
        public async Task<IHttpActionResult> GetPDFTransactionCorrectionAsync([FromBody]PrintData data, int documentId, CancellationToken cancellationToken = default)
        {
            try
            {
                var pdfFile = await _saleDocumentsRepository.GeneratePDFSaleDocumentTransactionCorrectionByDocIdWithDataAsync(cancellationToken, documentId, data);
                return Ok(pdfFile);
            }
            catch (SaleDocumentNotFoundException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return NotFound(e.Message);
            }
            catch (ModelStateIsInvalidException e)
            {
                _logger.LogError($"{Request.RequestUri}{Environment.NewLine}{ToString(e.ModelState)}");
                return BadRequest(e.Message, e.ModelState);
            }
            catch (NotSupportedDocumentCharacterException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return BadRequest(e.Message);
            }
            catch (ReportGenerateException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}", e.InnerException);
                return BadRequest(e.Message);
            }
            catch (ReportDefinitionNotFoundException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return NotFound(e.Message);
            }
            catch (ReportDefinitionLocationNotSupportedException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return UnprocessableEntity(e.Message);
            }
        }

        /// <summary>
        /// PATCH transaction correction PDF by number, the most specific route here. It has three
        /// literal segments, the bool buffer segment and then the catch-all number, plus a
        /// PrintData body.
        /// </summary>
        [HttpPatch]
        [WebApiRoute("PDF/Transaction/Correction/{buffer:bool=false}/{*documentNumber}")]
        [ValidateModelState]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(PDF))]
        [SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży Nie odnaleziono żądanej definicji raportu RepX.", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy charakter dokumentu nie jest obsługiwany Wystąpił błąd podczas generowania wydruku.", Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy model jest niepoprawny.", Type = typeof(string))]
        [SwaggerResponse((HttpStatusCode)422, Description = "W przypadku gdy definicja raportu RepX jest w niewspieranej lokalizacji.")]
        public async Task<IHttpActionResult> GetPDFTransactionCorrectionAsync([FromBody]PrintData data, string documentNumber, bool buffer = false, CancellationToken cancellationToken = default)
        {
            try
            {
                // Arguments go as token, number, data, buffer, the same order as every
                // number-based PATCH generator.
                var pdfFile = await _saleDocumentsRepository.GeneratePDFSaleDocumentTransactionCorrectionByDocNumberWithDataAsync(cancellationToken, documentNumber, data, buffer);
                return Ok(pdfFile);
            }
            catch (SaleDocumentNotFoundException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return NotFound(e.Message);
            }
            catch (ModelStateIsInvalidException e)
            {
                // Error-level log with the rendered model state, as in the other PATCH actions;
                // the 400 body includes the ModelState.
                _logger.LogError($"{Request.RequestUri}{Environment.NewLine}{ToString(e.ModelState)}");
                return BadRequest(e.Message, e.ModelState);
            }
            catch (NotSupportedDocumentCharacterException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return BadRequest(e.Message);
            }
            catch (ReportGenerateException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}", e.InnerException);
                return BadRequest(e.Message);
            }
            catch (ReportDefinitionNotFoundException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                return NotFound(e.Message);
            }
            catch (ReportDefinitionLocationNotSupportedException e)
            {
                _logger.LogWarning($"{Request.RequestUri}{Environment.NewLine}{e.Message}");
                // This is the last of the sixteen PDF actions. A new exception type from the
                // repository would need its own catch in each of them, or it escapes unmapped.
                return UnprocessableEntity(e.Message);
            }
        }
        #endregion
    }
}
