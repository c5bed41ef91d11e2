using Asp.Versioning;
using Microsoft.Extensions.Logging;
using PrilaDex.WebAPI.Attributes;
using PrilaDex.WebAPI.Base.Enums;
using PrilaDex.WebAPI.Base.Extensions;
using PrilaDex.WebAPI.Core.Base;
using PrilaDex.WebAPI.Core.Exceptions;
using PrilaDex.WebAPI.Interface.Attributes;
using PrilaDex.WebAPI.Interface.Sales.ViewModels;
using PrilaDex.WebAPI.Module.Common.Exceptions;
using PrilaDex.WebAPI.Module.Sales.Exceptions;
using PrilaDex.WebAPI.Module.Sales.Interfaces;
using Swashbuckle.Swagger.Annotations;
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using static System.Environment;

namespace PrilaDex.WebAPI.Module.Sales.Controllers.V2026_1
{
    /// <summary>
    /// Kontroler obsługujący akcje związane z obsługą sprzedaży. 
    /// </summary>
    [AuthorizeSession]
    [ExceptionLogHandling]
    [ControllerName("SalesIssue")]
    [ApiVersion(2026.1)]
    public class SalesIssueController : AdvancedApiController
    {
        private ILogger _logger;
        private ISalesService _salesService;
        private readonly ISalesCorrectionService _salesCorrectionService;
        private readonly ISaleDocumentsRepository _saleDocumentsRepository;

        /// <summary>
        /// Konstruktor odpowiedzialny za zainicjowanie wartości kontrolera oraz serwisu sprzedaży.
        /// </summary>
        public SalesIssueController(ILogger logger, ISalesService salesService, ISalesCorrectionService salesCorrectionService,
            ISaleDocumentsRepository saleDocumentsRepository)
        {
            _logger = logger;
            _salesService = salesService;
            _salesCorrectionService = salesCorrectionService;
            _saleDocumentsRepository = saleDocumentsRepository;
        }

        /// <summary>
        /// Akcja: Dodanie nowego dokumentu sprzedaży wraz z pozycjami.       
        /// </summary>
        /// <returns>Obiekt dodanego dokumentu sprzedaży.</returns>
        /// <param name="document">Dokument sprzedaży, którego wpis ma zostać dodany do bazy danych.</param>
        /// <param name="issue">
        /// Opcjonalny parametr, którego ustawienie na <b>true</b> spowoduje wystawienie dokumentu (domyślna wartość parametru to <b>false</b>, 
        /// czyli domyślnie dokument nie zostanie wystawiony, lecz wstawiony do bufora).
        /// </param>
        /// <param name="invoiceKind">
        /// Opcjonalny parametr, określający rodzaj wystawienia faktury.
        /// </param>
        /// <response code="201">Pomyślne utworzenie nowego dokumentu sprzedaży.</response>
        /// <response code="400">
        /// W przypadku gdy model jest niepoprawny.
        /// W przypadku gdy charakter dokumentu nie jest obsługiwany
        /// W przypadku gdy znalezino więcej niż jeden rejestr pieniężny powiązany do tego samego numeru konta bankowego.
        /// W przypadku gdy w typie dokumentu nie zaznaczono opcji 'faktura wystawiania przez nabywcę'.
        /// W przypadku gdy dla tego typu dokumentu pole IsSmeProcedure nie może być zaznaczone.
        /// W przypadku gdy dla dokumentu z zaznaczonym polem IsSmeProcedure, stawki VAT muszą być NP.
        /// </response>                
        [HttpPost]
        [WebApiRoute("New/{issue:bool=false}/{invoiceKind:IssueInvoiceKind=-1}", true, true)]
        [DebuggableAction]
        [ValidateModelState]
        [SwaggerResponse(HttpStatusCode.Created, Type = typeof(SaleDocument))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku gdy model jest niepoprawny." +
            " W przypadku gdy charakter dokumentu nie jest obsługiwany" +
            " W przypadku gdy znalezino więcej niż jeden rejestr pieniężny powiązany do tego samego numeru konta bankowego." +
            " W przypadku gdy w typie dokumentu nie zaznaczono opcji 'faktura wystawiania przez nabywcę'." +
            " W przypadku gdy dla tego typu dokumentu pole IsSmeProcedure nie może być zaznaczone." +
            " W przypadku gdy dla dokumentu z zaznaczonym polem IsSmeProcedure, stawki VAT muszą być NP.")]
        public async Task<IHttpActionResult> AddNew([FromBody] Interface.Sales.ViewModels.DocumentIssue.V2026_1.SaleDocumentIssue document, [FromUri] bool issue = false, [FromUri] IssueInvoiceKind invoiceKind = IssueInvoiceKind.Default, CancellationToken cancellationToken = default)
        {
            try
            {
                // Clients send DocumentExternalMetadata Base64-encoded, so it is decoded before
                // saving. A missing value is stored as an empty string, never null.
                document.DocumentExternalMetadata = document.DocumentExternalMetadata?.DecodeBase64() ?? string.Empty;
                var id = await _salesService.SaveNewAsync(document, issue, invoiceKind, cancellationToken);
                // The response is read back from the repository by the new id instead of echoing
                // the request, so it shows what was actually saved, including values assigned on
                // save.
                var item = await _saleDocumentsRepository.GetByIdAsync(id, cancellationToken);
                // The stored metadata is encoded again so the client gets it back in the same
                // Base64 form it sent.
                item.DocumentExternalMetadata = item.DocumentExternalMetadata.EncodeBase64();

                return Created(item);
            }
            catch (ModelStateIsInvalidException ex)
            {
                // The request URI and the model state errors are logged on separate lines before
                // the model state is returned to the client with 400.
                _logger.LogError($"{base.Request.RequestUri}{NewLine}{ToString(ex.ModelState)}");
                return BadRequest(ex.Message, ex.ModelState);
            }
            catch (Exception ex) when (ex is NotSupportedDocumentCharacterException || ex is AmbigousPaymentRegistryBankAccountException
                || ex is DocCharacterSmeNotSupportedException || ex is SmeProcedureVatRateException || ex is IsIssuedByBuyerDocTypeException)
            {
                // Only these domain validation exceptions become 400 with the exception message as
                // the body. Any other exception propagates out of the action.
                _logger.LogError($"{base.Request.RequestUri}{NewLine}{ex.Message}");
                return BadRequest<string>(ex.Message);
            }
        }

        /// <summary>
        /// Akcja: Dodanie nowego dokumentu korygującego sprzedaży wraz z pozycjami.       
        /// </summary>
        /// <returns>Obiekt dodanego dokumentu korygującego sprzedaży.</returns>
        /// <param name="correction">Dokument korygujący sprzedaży, którego wpis ma zostać dodany do bazy danych.</param>
        /// <param name="issue">
        /// Opcjonalny parametr, którego ustawienie na <b>true</b> spowoduje wystawienie dokumentu (domyślna wartość parametru to <b>false</b>, 
        /// czyli domyślnie dokument nie zostanie wystawiony, lecz wstawiony do bufora).
        /// </param>
        /// <param name="invoiceKind">
        /// Opcjonalny parametr, określający rodzaj wystawienia faktury.
        /// </param>
        /// <response code="201">Pomyślne utworzenie nowego dokumentu korygującego sprzedaży.</response>
        /// <response code="400">W przypadku gdy model jest niepoprawny. W przypadku gdy charakter korygowanego dokumentu nie jest obsługiwany. 
        /// W przypadku gdy znalezino więcej niż jeden rejestr pieniężny powiązany do tego samego numeru konta bankowego. W przypadku gdy zostaną jednocześnie skorygowane kurs waluty i pozycja.
        /// W przypadku gdy format pola DocumentExternalMetadata jest niezgodny z kodowaniem Base64.
        /// </response>
        /// <response code="404">W przypadku gdy nie odnaleziono korygowanego dokumentu sprzedaży.</response>
        /// <response code="409">W przypadku gdy korygowany dokument sprzedaży jest w buforze.</response> 
        [HttpPost]
        [WebApiRoute("NewCorrection/{issue:bool=false}/{invoiceKind:IssueInvoiceKind=-1}", true, true)]
        [DebuggableAction]
        [ValidateModelState]
        [SwaggerResponse(HttpStatusCode.Created, Type = typeof(SaleDocument))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku gdy model jest niepoprawny." +
            " W przypadku gdy charakter korygowanego dokumentu nie jest obsługiwany." +
            " W przypadku gdy znalezino więcej niż jeden rejestr pieniężny powiązany do tego samego numeru konta bankowego." +
            " W przypadku gdy zostaną jednocześnie skorygowane kurs waluty i pozycja." +
            " W przypadku gdy format pola DocumentExternalMetadata jest niezgodny z kodowaniem Base64.")]
        [SwaggerResponse(HttpStatusCode.Conflict, Description = "W przypadku gdy korygowany dokument sprzedaży jest w buforze.")]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono korygowanego dokumentu sprzedaży.")]
        public async Task<IHttpActionResult> AddNew([FromBody] Interface.Sales.ViewModels.CorrectionIssue.V2026_1.SaleCorrectionIssue correction, [FromUri] bool issue = false, [FromUri] IssueInvoiceKind invoiceKind = IssueInvoiceKind.Default,
            CancellationToken cancellationToken = default)
        {
            try
            {
                // This decodes the same way as the document action. A value that is not valid
                // Base64 surfaces as FormatException, which the last catch turns into 400.
                correction.DocumentExternalMetadata = correction.DocumentExternalMetadata?.DecodeBase64() ?? string.Empty;
                var id = await _salesCorrectionService.SaveNewAsync(correction, issue, invoiceKind);
                // The correction is read back through the correction-specific lookup, not
                // GetByIdAsync, so the response has the correction shape.
                var item = await _saleDocumentsRepository.GetCorrectionByIdAsync(id, cancellationToken);
                item.DocumentExternalMetadata = item.DocumentExternalMetadata.EncodeBase64();

                return Created(item);
            }
            catch (ModelStateIsInvalidException ex)
            {
                _logger.LogError($"{base.Request.RequestUri}, {NewLine}, {ToString(ex.ModelState)}");
                return BadRequest(ex.Message, ex.ModelState);
            }
            catch (PreviousSaleDocumentNotFoundException ex)
            {
                _logger.LogError($"{base.Request.RequestUri}, {NewLine}, {ex.Message}");
                // The document being corrected does not exist, so the request maps to 404 rather
                // than 400.
                return Content(HttpStatusCode.NotFound, ex.Message);
            }
            catch (PreviousSaleDocumentInBufferException ex)
            {
                _logger.LogError($"{base.Request.RequestUri}, {NewLine}, {ex.Message}");
                // The document being corrected is still in the buffer, not issued. This is
                // reported as 409 because the request itself is well formed.
                return Content(HttpStatusCode.Conflict, ex.Message);
            }
            catch (Exception ex) when (ex is NotSupportedPreviousDocumentCharacterException || ex is SaleDocumentPositionCorrectionNotAllowedException ||
                           ex is FormatException)
            {
                // FormatException is listed so that bad Base64 metadata gives 400. Note that a
                // FormatException raised anywhere else in the try block also ends up as 400.
                _logger.LogError($"{base.Request.RequestUri}, {NewLine}, {ex.Message}");
                return BadRequest<string>(ex.Message);
            }
        }
    }
}
