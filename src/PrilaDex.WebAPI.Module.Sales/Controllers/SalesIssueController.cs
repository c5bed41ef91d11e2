#nullable enable
namespace PrilaDex.WebAPI.Module.Sales.Controllers;

using System;
using System.Net;
using System.Web.Http;

using Asp.Versioning;

using Swashbuckle.Swagger.Annotations;

using global::PrilaDex.WebAPI.Attributes;
using global::PrilaDex.WebAPI.Base.Enums;
using global::PrilaDex.WebAPI.Base.Exceptions;
using global::PrilaDex.WebAPI.Base.Extensions;
using global::PrilaDex.WebAPI.Base.Interfaces;
using global::PrilaDex.WebAPI.Core.Base;
using global::PrilaDex.WebAPI.Core.Exceptions;
using global::PrilaDex.WebAPI.Interface.Attributes;
using global::PrilaDex.WebAPI.Interface.Sales.Interfaces;
using global::PrilaDex.WebAPI.Interface.Sales.ViewModels;
using global::PrilaDex.WebAPI.Interface.Sales.ViewModels.DocumentIssue;
using global::PrilaDex.WebAPI.Module.Common.Exceptions;
using global::PrilaDex.WebAPI.Module.Sales.Exceptions;
using global::PrilaDex.WebAPI.Module.Sales.Interfaces;
using global::PrilaDex.WebAPI.Module.Sales.Models;
using global::PrilaDex.WebAPI.Module.Sales.Services;

using ControllerNameAttribute = Asp.Versioning.ControllerNameAttribute;

/// <summary>
/// Kontroler operacji zapisu modelu dokumentu sprzedaży do bufora.
/// </summary>
[AuthorizeSession]
[ExceptionLogHandling]
[ControllerName("SalesIssue")]
[ApiVersion(2025.1)]
[ApiVersion(2025.2)]
[ApiVersion(2026)]
public class SalesIssueController : AdvancedApiController, ISalesIssueController
{
    /// <summary>
    /// Two reporting channels are in use. logService handles model-state and validation errors.
    /// messageBus.SendMessage with enumMessageType.Error handles most not-found and conflict cases.
    /// A new handler should follow the channel its neighbours already use.
    /// </summary>
    private readonly IMessageBus messageBus;
    private readonly ILogService logService;
    private readonly ISalesService salesService;
    private readonly ISalesCorrectionService salesCorrectionService;

    /// <summary>
    /// Inicjuje nową instancję klasy <see cref="SalesIssueController"/>.
    /// </summary>
    /// <param name="messageBus">Usługa do wysyłania wiadomości i wygenerowania UniqueID.</param>
    /// <param name="logService">Usługa logowania.</param>
    /// <param name="salesService">Usługa dokumentu sprzedaży.</param>
    /// <param name="salesCorrectionService">Usługa korekty dokumentu sprzedaży.</param>
    public SalesIssueController(
        IMessageBus messageBus,
        ILogService logService,
        ISalesService salesService,
        ISalesCorrectionService salesCorrectionService)
    {
        this.messageBus = messageBus;
        this.logService = logService;
        this.salesService = salesService;
        this.salesCorrectionService = salesCorrectionService;
    }

    /// <summary>
    /// Zmienia numer modelu dokumentu sprzedaży.
    /// </summary>
    /// <param name="id">Identyfikator dokumentu sprzedaży.</param>
    /// <param name="number">Nowy numer modelu.</param>
    /// <returns><see cref="HttpStatusCode.OK">HTTP 200 (OK)</see>.</returns>
    /// <response code="200">Jeżeli operacja powiodła się.</response>
    /// <response code="400">W przypadku gdy model jest niepoprawny. W przypadku gdy numer dokumentu nie może być
    /// pusty i nie może być dłuższy niż 40 znaków.</response>
    /// <response code="404">W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży</response>
    [HttpPatch]
    [WebApiRoute(routeTemplate: "DocumentNumber", queryMode: false, tolerateTrailingRouteSegments: true)]
    [WebApiRoute("DocumentNumber/{id:int}/{number}")]
    [SwaggerResponse(HttpStatusCode.OK)]
    [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy model jest niepoprawny. W przypadku gdy numer " +
        "dokumentu nie może być pusty i nie może być dłuższy niż 40 znaków.")]
    [SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży")]
    public IHttpActionResult ChangeDocumentNumber(int id, string number)
    {
        // Only the three listed exceptions become HTTP answers. Any other exception leaves the
        // action unhandled.
        try
        {
            this.salesService.ChangeDocumentNumber(id, number);

            // Success gives 204 with no body.
            return this.NoContent();
        }
        catch (ModelStateIsInvalidException ex)
        {
            // The model state is written to the log as text and also returned in the 400 body, so
            // per-field errors reach both the log and the client.
            this.logService.Error($"{this.Request.RequestUri}{Environment.NewLine}{this.ToString(ex.ModelState)}");
            return this.BadRequest(ex.Message, ex.ModelState);
        }
        catch (InvalidDocumentNumberException ex)
        {
            this.logService.Error($"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.BadRequest(ex.Message);
        }
        catch (SaleDocumentNotFoundException ex)
        {
            // A missing document is reported over the message bus rather than through the log
            // service.
            this.messageBus.SendMessage(enumMessageType.Error, $"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.NotFound(ex.Message);
        }
    }

    /// <summary>
    /// Zapisuje nowy dokument sprzedaży do bufora.
    /// </summary>
    /// <remarks>
    /// Jeżeli w ciele metody podano listę pozycji lub listę rozrachunków sprzedawca i nabywca, to zostały one przypisane do
    /// wystawionego dokumentu sprzedaży.
    /// Jeżeli użytkownik dodatkowo nie podał listy rozrachunków, zostanie ona utworzona na podstawie typu formy płatności
    /// oraz wartości dokumentu.
    /// </remarks>
    /// <param name="document">Model Dokumentu sprzedaży.</param>
    /// <param name="issue">Parametr oznaczający, czy dokument ma być wystawiony podczas zapisywania.</param>
    /// <param name="invoiceKind">Sposób wystawienia faktury.</param>
    /// <returns><see cref="HttpStatusCode.Created">HTTP 201 (Created)</see>.</returns>
    /// <response code="201">Model <see cref="SaleDocument">Dokumentu sprzedaży</see>, który został utworzony.</response>
    /// <response code="400">W przypadku gdy model jest niepoprawny. W przypadku gdy charakter dokumentu nie jest
    /// obsługiwany W przypadku gdy znalezino więcej niż jeden rejestr pieniężny powiązany do tego samego numeru konta
    /// bankowego.W przypadku gdy dla tego typu dokumentu pole IsSmeProcedure nie może być zaznaczone. W przypadku gdy
    /// dla dokumentu z zaznaczonym polem IsSmeProcedure, stawki VAT muszą być NP.</response>
    [HttpPost]
    [WebApiRoute(routeTemplate: "New", queryMode: false, tolerateTrailingRouteSegments: true)]
    [WebApiRoute("New/{issue:bool=false}/{invoiceKind:IssueInvoiceKind=-1}")]
    [DebuggableAction]
    [ValidateModelState]
    [SwaggerResponse(HttpStatusCode.Created, Type = typeof(SaleDocument))]
    [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy model jest niepoprawny. W przypadku gdy charakter " +
        "dokumentu nie jest obsługiwany W przypadku gdy znalezino więcej niż jeden rejestr pieniężny powiązany do tego " +
        "samego numeru konta bankowego.W przypadku gdy dla tego typu dokumentu pole IsSmeProcedure nie może być " +
        "zaznaczone. W przypadku gdy dla dokumentu z zaznaczonym polem IsSmeProcedure, stawki VAT muszą być NP.")]
    public IHttpActionResult AddNew([FromBody] SaleDocumentIssue document, [FromUri] bool issue = false, [FromUri] IssueInvoiceKind invoiceKind = IssueInvoiceKind.Receipt)
    {
        try
        {
            // The field travels Base64-encoded over the API and is decoded before the save, so the
            // service stores plain text. For example, "YWJj" is stored as "abc". A missing value
            // becomes an empty string, so SaveNew never receives null here.
            document.DocumentExternalMetadata = document.DocumentExternalMetadata?.DecodeBase64() ?? string.Empty;

            // The returned id is used to read the document back. The response body therefore shows
            // the stored state, including values the service filled in, rather than echoing the
            // request.
            int id = this.salesService.SaveNew(document, issue, invoiceKind);

            SaleDocument createdDocument = this.salesService.GetSaleDocument(id);

            // The service stores and returns the metadata decoded. It is encoded again so the
            // client gets back the same Base64 form it sent.
            createdDocument.DocumentExternalMetadata = createdDocument.DocumentExternalMetadata.EncodeBase64();

            // The Location header points at the Get action of the Sales controller through the
            // DefaultApi route, not at this controller.
            return this.Created(
                this.Url.Link("DefaultApi", new { controller = "Sales", Action = "Get", id }),
                createdDocument);
        }
        catch (ModelStateIsInvalidException ex)
        {
            this.logService.Error($"{this.Request.RequestUri}{Environment.NewLine}{this.ToString(ex.ModelState)}");
            return this.BadRequest(ex.Message, ex.ModelState);
        }
        catch (NotSupportedDocumentCharacterException ex)
        {
            // An unsupported document character is logged as a warning. The other 400 cases in
            // this action are logged as errors.
            this.logService.Warn($"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.BadRequest(ex.Message);
        }
        catch (AmbigousPaymentRegistryBankAccountException ex)
        {
            this.logService.Error($"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.BadRequest(ex.Message);
        }
        catch (SmeProcedureVatRateException ex)
        {
            this.logService.Error($"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.BadRequest(ex.Message);
        }
        catch (DocCharacterSmeNotSupportedException ex)
        {
            this.logService.Error($"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.BadRequest(ex.Message);
        }
    }

    /// <summary>
    /// Zapisuje korektę dokumentu sprzedaży do bufora.
    /// </summary>
    /// <remarks>
    /// Jeżeli w ciele metody podano listę pozycji lub listę rozrachunków sprzedawca i nabywca, to zostały one przypisane do
    /// wystawionego dokumentu sprzedaży.
    /// Jeżeli użytkownik dodatkowo nie podał listy rozrachunków, zostanie ona utworzona na podstawie typu formy płatności
    /// oraz wartości dokumentu.
    /// Dla dokumentów które nie dodają do systemów kasa/bank/rozrachunki nie jest wystawiany dokument płatności mimo
    /// podanych w ciele metody rozrachunków.
    /// </remarks>
    /// <param name="correction">Model korekty dokumentu sprzedaży.</param>
    /// <param name="issue">Parametr oznaczający, czy dokument ma być wystawiony podczas zapisywania.</param>
    /// <param name="invoiceKind">Sposób wystawienia faktury.</param>
    /// <returns><see cref="HttpStatusCode.Created">HTTP 201 (Created)</see>.</returns>
    /// <response code="201">Model <see cref="SaleCorrection">Dokumentu sprzedaży</see>, który został utworzony.</response>
    /// <response code="400">W przypadku gdy model jest niepoprawny. W przypadku gdy charakter korygowanego dokumentu
    /// nie jest obsługiwany.
    /// W przypadku gdy znalezino więcej niż jeden rejestr pieniężny powiązany do tego samego numeru konta bankowego.
    /// W przypadku gdy zostaną jednocześnie skorygowane kurs waluty i pozycja.
    /// W przypadku gdy format pola DocumentExternalMetadata jest niezgodny z kodowaniem Base64.</response>
    /// <response code="404">W przypadku gdy nie odnaleziono korygowanego dokumentu sprzedaży.</response>
    /// <response code="409">W przypadku gdy korygowany dokument sprzedaży jest w buforze.</response>
    [HttpPost]
    [WebApiRoute(routeTemplate: "NewCorrection", queryMode: false, tolerateTrailingRouteSegments: true)]
    [WebApiRoute("NewCorrection/{issue:bool=false}/{invoiceKind:IssueInvoiceKind=-1}")]
    [DebuggableAction]
    [ValidateModelState]
    [SwaggerResponse(HttpStatusCode.Created, Type = typeof(SaleDocument))]
    [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy model jest niepoprawny. W przypadku gdy charakter " +
        "korygowanego dokumentu nie jest obsługiwany. W przypadku gdy znalezino więcej niż jeden rejestr pieniężny " +
        "powiązany do tego samego numeru konta bankowego. W przypadku gdy zostaną jednocześnie skorygowane kurs waluty " +
        "i pozycja. W przypadku gdy format pola DocumentExternalMetadata jest niezgodny z kodowaniem Base64.")]
    [SwaggerResponse(HttpStatusCode.Conflict, "W przypadku gdy korygowany dokument sprzedaży jest w buforze.")]
    [SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono korygowanego dokumentu sprzedaży.")]
    public IHttpActionResult AddNew([FromBody] SaleCorrectionIssue correction, [FromUri] bool issue = false, [FromUri] IssueInvoiceKind invoiceKind = IssueInvoiceKind.Receipt)
    {
        try
        {
            // This is the same decoding as for a new sale document: null becomes an empty string,
            // and the decoded text goes to the correction service. The FormatException handler
            // below answers 400 for a value that fails to decode.
            correction.DocumentExternalMetadata = correction.DocumentExternalMetadata?.DecodeBase64() ?? string.Empty;

            int id = this.salesCorrectionService.SaveNew(correction, issue, invoiceKind);

            SaleCorrection createdCorrection = this.salesCorrectionService.GetSaleCorrection(id);

            // This is encoded again for the same round trip: the client sent Base64 and receives
            // Base64.
            createdCorrection.DocumentExternalMetadata = createdCorrection.DocumentExternalMetadata.EncodeBase64();

            // Corrections are linked through the Correction action of the Sales controller, not
            // through Get.
            return this.Created(
                this.Url.Link("DefaultApi", new { controller = "Sales", Action = "Correction", id }),
                createdCorrection);
        }
        catch (ModelStateIsInvalidException ex)
        {
            this.logService.Error($"{this.Request.RequestUri}{Environment.NewLine}{this.ToString(ex.ModelState)}");
            return this.BadRequest(ex.Message, ex.ModelState);
        }
        catch (NotSupportedPreviousDocumentCharacterException ex)
        {
            this.logService.Error($"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.BadRequest(ex.Message);
        }
        catch (SaleDocumentPositionCorrectionNotAllowedException ex)
        {
            this.logService.Error($"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.BadRequest(ex.Message);
        }
        catch (PreviousSaleDocumentInBufferException ex)
        {
            // A correction of a document still in the buffer answers 409, because the request is
            // well-formed but the referenced document's state blocks it. A missing referenced
            // document answers 404 below.
            this.logService.Error($"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.Conflict(ex.Message);
        }
        catch (PreviousSaleDocumentNotFoundException ex)
        {
            this.logService.Error($"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.NotFound(ex.Message);
        }
        catch (FormatException _)
        {
            // Any FormatException thrown inside the try block gets this fixed Base64 message. That
            // includes one raised by a later call, not just by decoding the request field, so a
            // format error from the service is also reported as a metadata problem.
            string message = "DocumentExternalMetadata format tekstu niezgodny z kodowaniem Base64.";
            this.logService.Error($"{this.Request.RequestUri}{message}");
            return this.BadRequest(message);
        }
    }

    /// <summary>
    /// Wystawia dokument sprzedaży z bufora od razu bez zapisywania go do bazy danych.
    /// </summary>
    /// <param name="id">Id dokumentu.</param>
    /// <param name="invoiceKind">Sposób wystawienia faktury.</param>
    /// <returns>A HTTP 201 (Created) response.</returns>
    /// <response code="201">Model wystawionego dokumentu sprzedaży.</response>
    /// <response code="400">W przypadku gdy model jest niepoprawny. W przypadku gdy nie odnaleziono żądanego dokumentu
    /// sprzedaży w buforze.</response>
    [HttpPut]
    [WebApiRoute(routeTemplate: "InBuffer", queryMode: false, tolerateTrailingRouteSegments: true)]
    [WebApiRoute("InBuffer/{id:int}/{invoiceKind:IssueInvoiceKind=-1}")]
    [DebuggableAction]
    [SwaggerResponse(HttpStatusCode.Created, Type = typeof(SaleDocument))]
    [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy model jest niepoprawny. W przypadku gdy nie " +
        "odnaleziono żądanego dokumentu sprzedaży w buforze.")]
    public IHttpActionResult Issue(int id, [FromUri] IssueInvoiceKind invoiceKind = IssueInvoiceKind.Receipt)
    {
        try
        {
            // The response is built from IssuedDocumentId in the result, not from the buffer id
            // passed in.
            var issueSaleModel = this.salesService.Issue(id, invoiceKind);

            // The character of the issued item picks the reader. Members of the two document enums
            // go to the sale document lookup, and members of the two correction enums go to the
            // correction lookup. Enum.IsDefined only tests the value against declared members, so
            // a value outside all four enums falls through to the empty response. The document
            // test runs first, so a value declared in both a document enum and a correction enum
            // is treated as a sale document.
            if (Enum.IsDefined(typeof(enumSupportedDocumentCharacters), issueSaleModel.Character) ||
                Enum.IsDefined(typeof(enumAdvancePaymentDocumentCharacters), issueSaleModel.Character))
            {
                //wystawiono dokument sprzedaży
                SaleDocument createdDocument = this.salesService.GetSaleDocument(issueSaleModel.IssuedDocumentId);

                // Metadata read from storage is decoded text and is re-encoded before it leaves
                // the API.
                createdDocument.DocumentExternalMetadata = createdDocument.DocumentExternalMetadata.EncodeBase64();

                return this.Created(
                    this.Url.Link("DefaultApi", new { controller = "Sales", Action = "Get", id = issueSaleModel.IssuedDocumentId }),
                        createdDocument);
            }
            else if (Enum.IsDefined(typeof(enumSupportedCorrectionCharacters), issueSaleModel.Character) ||
                Enum.IsDefined(typeof(enumAdvancePaymentCorrectionCharacters), issueSaleModel.Character))
            {
                //wystawiono korektę
                SaleCorrection createdCorrection = this.salesCorrectionService.GetSaleCorrection(issueSaleModel.IssuedDocumentId);

                // The correction read back from storage is re-encoded the same way as a sale
                // document.
                createdCorrection.DocumentExternalMetadata = createdCorrection.DocumentExternalMetadata.EncodeBase64();

                return this.Created(
                    this.Url.Link("DefaultApi", new { controller = "Sales", Action = "Correction", id = issueSaleModel.IssuedDocumentId }),
                    createdCorrection);
            }
            else
            {
                // The issue call has already run when this branch is reached. This is a success
                // with no body and no Location header, not a failure.
                return this.NoContent();
            }
        }
        catch (ModelStateIsInvalidException ex)
        {
            // A model-state failure during issuing answers 400 with the field errors attached.
            this.logService.Error($"{this.Request.RequestUri}{Environment.NewLine}{this.ToString(ex.ModelState)}");
            return this.BadRequest(ex.Message, ex.ModelState);
        }
        catch (SaleDocumentNotFoundInBufferException ex)
        {
            // A document not found in the buffer answers 400, not 404.
            this.logService.Error($"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.BadRequest(ex.Message);
        }
    }

    /// <summary>
    /// Wystawia dokument sprzedaży z bufora od razu bez zapisywania go do bazy danych.
    /// </summary>
    /// <param name="number">Numer dokumentu.</param>
    /// <param name="invoiceKind">Sposób wystawienia faktury.</param>
    /// <returns>A HTTP 201 (Created) response.</returns>
    /// <response code="201">Model wystawionego dokumentu sprzedaży.</response>
    /// <response code="400">W przypadku gdy model jest niepoprawny. W przypadku gdy nie odnaleziono żądanego dokumentu
    /// sprzedaży w buforze.</response>
    [HttpPut]
    [WebApiRoute(routeTemplate: "InBuffer", queryMode: false, tolerateTrailingRouteSegments: true)]
    [WebApiRoute("InBuffer/{number}/{invoiceKind:IssueInvoiceKind=-1}")]
    [DebuggableAction]
    [SwaggerResponse(HttpStatusCode.Created, Type = typeof(SaleDocument))]
    [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy model jest niepoprawny. W przypadku gdy nie " +
        "odnaleziono żądanego dokumentu sprzedaży w buforze.")]
    public IHttpActionResult Issue(string number, [FromUri] IssueInvoiceKind invoiceKind = IssueInvoiceKind.Receipt)
    {
        // This overload differs from the id one only in the missing int constraint on the route
        // segment. The body is identical apart from the lookup by number.
        try
        {
            var issueSaleModel = this.salesService.Issue(number, invoiceKind);

            // The character dispatch matches the id overload: document enums first, then
            // correction enums, then an empty response.
            if (Enum.IsDefined(typeof(enumSupportedDocumentCharacters), issueSaleModel.Character) ||
                Enum.IsDefined(typeof(enumAdvancePaymentDocumentCharacters), issueSaleModel.Character))
            {
                //wystawiono dokument sprzedaży
                SaleDocument createdDocument = this.salesService.GetSaleDocument(issueSaleModel.IssuedDocumentId);

                createdDocument.DocumentExternalMetadata = createdDocument.DocumentExternalMetadata.EncodeBase64();

                return this.Created(
                    this.Url.Link("DefaultApi", new { controller = "Sales", Action = "Get", id = issueSaleModel.IssuedDocumentId }),
                        createdDocument);
            }
            else if (Enum.IsDefined(typeof(enumSupportedCorrectionCharacters), issueSaleModel.Character) ||
                Enum.IsDefined(typeof(enumAdvancePaymentCorrectionCharacters), issueSaleModel.Character))
            {
                //wystawiono korektę
                SaleCorrection createdCorrection = this.salesCorrectionService.GetSaleCorrection(issueSaleModel.IssuedDocumentId);

                createdCorrection.DocumentExternalMetadata = createdCorrection.DocumentExternalMetadata.EncodeBase64();

                return this.Created(
                    this.Url.Link("DefaultApi", new { controller = "Sales", Action = "Correction", id = issueSaleModel.IssuedDocumentId }),
                    createdCorrection);
            }
            else
            {
                // The issue has already been performed by this point, so the empty answer is still
                // a success.
                return this.NoContent();
            }
        }
        catch (ModelStateIsInvalidException ex)
        {
            this.logService.Error($"{this.Request.RequestUri}{Environment.NewLine}{this.ToString(ex.ModelState)}");
            return this.BadRequest(ex.Message, ex.ModelState);
        }
        catch (SaleDocumentNotFoundInBufferException ex)
        {
            this.logService.Error($"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.BadRequest(ex.Message);
        }
    }

    /// <summary>
    /// Wystawia dokument WZ dla dokumentu sprzedaży.
    /// </summary>
    /// <param name="documentId">Id dokumentu sprzedaży dla którego wystawiany jest dokument WZ.</param>
    /// <param name="warehouseId">Id magazynu.</param>
    /// <param name="inBuffer">Parametr oznaczający, czy dokument WZ ma być wystawiony w buforze czy bezpośrednio.</param>
    /// <returns>A HTTP 201 (Created) response.</returns>
    /// <response code="201">Model wystawionego dokumentu wz.</response>
    /// <response code="400">W przypadku gdy model jest niepoprawny. W przypadku gdy nie odnaleziono żądanego magazynu.</response>
    /// <response code="404">W przypadku gdy nie odnaleziono żądanego wystawionego dokumentu sprzedaży.</response>
    [HttpPut]
    [WebApiRoute(routeTemplate: "WZ", queryMode: false, tolerateTrailingRouteSegments: true)]
    [WebApiRoute("WZ/{documentId:int}/{inBuffer:bool=false}/{warehouseId:int?}")]
    [DebuggableAction]
    [SwaggerResponse(HttpStatusCode.Created, Type = typeof(SaleDocumentWZ))]
    [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy model jest niepoprawny. W przypadku gdy nie " +
        "odnaleziono żądanego magazynu.")]
    [SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego wystawionego dokumentu " +
        "sprzedaży.")]
    public IHttpActionResult IssueWZ(int documentId, int? warehouseId = null, bool inBuffer = false)
    {
        try
        {
            // warehouseId may be null and is passed on unchanged. The Location header uses the
            // sale document id, so it is keyed by the sale document, not by any WZ created here.
            var listSaleDocumentWZ = this.salesService.IssueWZ(documentId, warehouseId, inBuffer);

            return this.Created(new Uri(
                    this.Url.Link("DefaultApi", new { controller = "Sales", Action = "WZ", id = documentId })),
                        listSaleDocumentWZ);
        }
        catch (WarehouseNotFoundException ex)
        {
            // A missing warehouse and a missing issued sale document both answer 404 here.
            messageBus.SendMessage(enumMessageType.Error, $"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.NotFound(ex.Message);
        }
        catch (IssuedSaleDocumentNotFoundException ex)
        {
            messageBus.SendMessage(enumMessageType.Error, $"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.NotFound(ex.Message);
        }
        catch (ModelStateIsInvalidException ex)
        {
            this.logService.Error($"{this.Request.RequestUri}{Environment.NewLine}{this.ToString(ex.ModelState)}");
            return this.BadRequest(ex.Message, ex.ModelState);
        }
    }

    /// <summary>
    /// Wystawia dokument WZ dla dokumentu sprzedaży.
    /// </summary>
    /// <param name="documentNumber">Numer dokumentu sprzedaży dla którego wystawiany jest dokument WZ.</param>
    /// <param name="warehouseId">Id magazynu.</param>
    /// <param name="inBuffer">Parametr oznaczający, czy dokument WZ ma być wystawiony w buforze czy bezpośrednio.</param>
    /// <returns>A HTTP 201 (Created) response.</returns>
    /// <response code="201">Model wystawionego dokumentu wz.</response>
    /// <response code="400">W przypadku gdy model jest niepoprawny. W przypadku gdy nie odnaleziono żądanego magazynu.</response>
    /// <response code="404">W przypadku gdy nie odnaleziono żądanego wystawionego dokumentu sprzedaży.</response>
    [HttpPut]
    [WebApiRoute(routeTemplate: "WZ", queryMode: false, tolerateTrailingRouteSegments: true)]
    [WebApiRoute("WZ/{documentNumber}/{inBuffer:bool=false}/{warehouseId:int?}")]
    [DebuggableAction]
    [SwaggerResponse(HttpStatusCode.Created, Type = typeof(SaleDocumentWZ))]
    [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy model jest niepoprawny. W przypadku gdy nie " +
        "odnaleziono żądanego magazynu.")]
    [SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego wystawionego dokumentu " +
        "sprzedaży.")]
    public IHttpActionResult IssueWZ(string documentNumber, int? warehouseId = null, bool inBuffer = false)
    {
        try
        {
            var listSaleDocumentWZ = this.salesService.IssueWZ(documentNumber, warehouseId, inBuffer);

            // In this overload, the id route value carries the document number string.
            return this.Created(new Uri(
                    this.Url.Link("DefaultApi", new { controller = "Sales", Action = "WZ", id = documentNumber })),
                        listSaleDocumentWZ);
        }
        catch (WarehouseNotFoundException ex)
        {
            messageBus.SendMessage(enumMessageType.Error, $"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.NotFound(ex.Message);
        }
        catch (IssuedSaleDocumentNotFoundException ex)
        {
            messageBus.SendMessage(enumMessageType.Error, $"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.NotFound(ex.Message);
        }
        catch (ModelStateIsInvalidException ex)
        {
            this.logService.Error($"{this.Request.RequestUri}{Environment.NewLine}{this.ToString(ex.ModelState)}");
            return this.BadRequest(ex.Message, ex.ModelState);
        }
    }

    /// <summary>
    /// Wystawia dokument WZ Korekta dla dokumentu sprzedaży.
    /// </summary>
    /// <param name="documentId">Id dokumentu sprzedaży dla którego wystawiany jest dokument WZ.</param>
    /// <param name="issue">Parametr oznaczający, czy dokument WZ ma być wystawiony podczas zapisywania.</param>
    /// <returns>A HTTP 201 (Created) response.</returns>
    /// <response code="201">Lista wystawionych dokumentów WZ.</response>
    /// <response code="400">W przypadku gdy model jest niepoprawny.</response>
    /// <response code="404">W przypadku gdy nie odnaleziono żądanego wystawionego dokumentu sprzedaży.</response>
    [HttpPut]
    [WebApiRoute(routeTemplate: "WZCorrection", queryMode: false, tolerateTrailingRouteSegments: true)]
    [WebApiRoute("WZCorrection/{documentId:int}/{issue:bool=false}")]
    [DebuggableAction]
    [SwaggerResponse(HttpStatusCode.Created, Type = typeof(SaleDocumentWZ))]
    [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy model jest niepoprawny.")]
    [SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego wystawionego dokumentu " +
        "sprzedaży.")]
    public IHttpActionResult IssueWZCorrection([FromUri] int documentId, [FromUri] bool issue = false)
    {
        try
        {
            // Created is called without a location, unlike the IssueWZ actions. The body is the
            // list returned by the service.
            var listSaleDocumentWZ = this.salesService.IssueWZCorrections(documentId, issue);

            return this.Created(listSaleDocumentWZ);
        }
        catch (IssuedSaleDocumentNotFoundException ex)
        {
            messageBus.SendMessage(enumMessageType.Error, $"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.NotFound(ex.Message);
        }
        catch (ModelStateIsInvalidException ex)
        {
            this.logService.Error($"{this.Request.RequestUri}{Environment.NewLine}{this.ToString(ex.ModelState)}");
            return this.BadRequest(ex.Message, ex.ModelState);
        }
    }

    /// <summary>
    /// Wystawia dokument WZ Korekta dla dokumentu sprzedaży.
    /// </summary>
    /// <param name="documentNumber">Numer dokumentu sprzedaży dla którego wystawiany jest dokument WZ.</param>
    /// <param name="issue">Parametr oznaczający, czy dokument WZ ma być wystawiony podczas zapisywania.</param>
    /// <returns>A HTTP 201 (Created) response.</returns>
    /// <response code="201">Lista wystawionych dokumentów WZ.</response>
    /// <response code="400">W przypadku gdy model jest niepoprawny.</response>
    /// <response code="404">W przypadku gdy nie odnaleziono żądanego wystawionego dokumentu sprzedaży.</response>
    [HttpPut]
    [WebApiRoute(routeTemplate: "WZCorrection", queryMode: false, tolerateTrailingRouteSegments: true)]
    [WebApiRoute("WZCorrection/{documentNumber}/{issue:bool=false}")]
    [DebuggableAction]
    [SwaggerResponse(HttpStatusCode.Created, Type = typeof(SaleDocumentWZ))]
    [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy model jest niepoprawny.")]
    [SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego wystawionego dokumentu " +
        "sprzedaży.")]
    public IHttpActionResult IssueWZCorrection([FromUri] string documentNumber, [FromUri] bool issue = false)
    {
        try
        {
            // This is the same as the id overload, with the source document looked up by number.
            var listSaleDocumentWZ = this.salesService.IssueWZCorrections(documentNumber, issue);

            return this.Created(listSaleDocumentWZ);
        }
        catch (IssuedSaleDocumentNotFoundException ex)
        {
            messageBus.SendMessage(enumMessageType.Error, $"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.NotFound(ex.Message);
        }
        catch (ModelStateIsInvalidException ex)
        {
            this.logService.Error($"{this.Request.RequestUri}{Environment.NewLine}{this.ToString(ex.ModelState)}");
            return this.BadRequest(ex.Message, ex.ModelState);
        }
    }

    /// <summary>
    /// Wystawia dokument Zaliczka/KOREKTA na podstawie dokumentu sprzedaży.
    /// </summary>
    /// <param name="documentId">Id dokumentu sprzedaży dla którego wystawiany jest dokument Zaliczka.</param>
    /// <param name="options">Opcje do jakiej kwoty i ewentualnie z jakim opisem wystawić dokument Zaliczka.</param>
    /// <returns>A HTTP 201 (Created) response.</returns>
    /// <response code="201">Model wystawionego dokumentu sprzedaży.</response>
    /// <response code="400">W przypadku gdy model jest niepoprawny. W przypadku gdy nie odnaleziono żądanego wystawionego
    /// dokumentu sprzedaży. W przypadku gdy charakter dokumentu nie jest obsługiwany</response>
    [HttpPut]
    [WebApiRoute(routeTemplate: "AdvancePayment", queryMode: false, tolerateTrailingRouteSegments: true)]
    [WebApiRoute("AdvancePayment/{documentId:int}")]
    [SwaggerResponse(HttpStatusCode.Created, Type = typeof(SaleDocument))]
    [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy model jest niepoprawny. W przypadku gdy nie " +
        "odnaleziono żądanego wystawionego dokumentu sprzedaży. W przypadku gdy charakter dokumentu nie jest obsługiwany")]
    public IHttpActionResult IssueAdvancePayment(int documentId, [FromBody] AdvancePaymentOptions options)
    {
        try
        {
            // The service returns the id of the newly issued document. The response body is that
            // document read back, and the Location header points at it, not at the source
            // document.
            var issuedDocumentId = this.salesService.IssueAdvancePayment(documentId, options);

            //wystawiono dokument Zaliczka
            SaleDocument createdDocument = this.salesService.GetSaleDocument(issuedDocumentId);

            return this.Created(
                this.Url.Link("DefaultApi", new { controller = "Sales", Action = "Get", id = issuedDocumentId }),
                    createdDocument);
        }
        catch (ModelStateIsInvalidException ex)
        {
            this.logService.Error($"{this.Request.RequestUri}{Environment.NewLine}{this.ToString(ex.ModelState)}");
            return this.BadRequest(ex.Message, ex.ModelState);
        }
        catch (IssuedSaleDocumentNotFoundException ex)
        {
            // Here a missing issued sale document answers 400, not 404 as in the WZ and payment
            // actions.
            this.logService.Error($"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.BadRequest(ex.Message);
        }
        catch (NotSupportedDocumentCharacterException ex)
        {
            this.logService.Warn($"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.BadRequest(ex.Message);
        }
    }

    /// <summary>
    /// Wystawia dokument Zaliczka/KOREKTA na podstawie dokumentu sprzedaży.
    /// </summary>
    /// <param name="documentNumber">numer dokumentu sprzedaży dla którego wystawiany jest dokument Zaliczka.</param>
    /// <param name="options">Opcje do jakiej kwoty i ewentualnie z jakim opisem wystawić dokument Zaliczka.</param>
    /// <returns>A HTTP 201 (Created) response.</returns>
    /// <response code="201">Model wystawionego dokumentu sprzedaży.</response>
    /// <response code="400">W przypadku gdy model jest niepoprawny. W przypadku gdy nie odnaleziono żądanego wystawionego
    /// dokumentu sprzedaży. W przypadku gdy charakter dokumentu nie jest obsługiwany</response>
    [HttpPut]
    [WebApiRoute(routeTemplate: "AdvancePayment", queryMode: false, tolerateTrailingRouteSegments: true)]
    [WebApiRoute("AdvancePayment/{documentNumber}")]
    [SwaggerResponse(HttpStatusCode.Created, Type = typeof(SaleDocument))]
    [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy model jest niepoprawny. W przypadku gdy nie " +
        "odnaleziono żądanego wystawionego dokumentu sprzedaży. W przypadku gdy charakter dokumentu nie jest obsługiwany")]
    public IHttpActionResult IssueAdvancePayment(string documentNumber, [FromBody] AdvancePaymentOptions options)
    {
        try
        {
            // This is the same flow as the id overload. The returned id belongs to the new
            // document, not to the one named by documentNumber.
            var issuedDocumentId = this.salesService.IssueAdvancePayment(documentNumber, options);

            //wystawiono dokument Zaliczka
            SaleDocument createdDocument = this.salesService.GetSaleDocument(issuedDocumentId);

            return this.Created(
                this.Url.Link("DefaultApi", new { controller = "Sales", Action = "Get", id = issuedDocumentId }),
                    createdDocument);
        }
        catch (ModelStateIsInvalidException ex)
        {
            this.logService.Error($"{this.Request.RequestUri}{Environment.NewLine}{this.ToString(ex.ModelState)}");
            return this.BadRequest(ex.Message, ex.ModelState);
        }
        catch (IssuedSaleDocumentNotFoundException ex)
        {
            this.logService.Error($"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.BadRequest(ex.Message);
        }
        catch (NotSupportedDocumentCharacterException ex)
        {
            this.logService.Warn($"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.BadRequest(ex.Message);
        }
    }

    /// <summary>
    /// Wystawia Zapłatę lub Wypłatę dla wystawionego dokumentu sprzedaży.
    /// </summary>
    /// <param name="documentId">Id dokumentu sprzedaży dla którego wystawione zostaną płatności.</param>
    /// <param name="settlement">Informacje o wystawianiu Zapłaty/Wypłaty.</param>
    /// <returns>A HTTP 201 (Created) response.</returns>
    /// <response code="201">Utworzona zapłata/wypłata.</response>
    ///<response code="400">W przypadku gdy model jest niepoprawny.</response>
    ///<response code="404">W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży W przypadku gdy nie odnaleziono żądanego
    /// wystawionego dokumentu sprzedaży.</response>
    ///<response code="409">W przypadku gdy obiekt jest obecnie edytowany przez innego użytkownika systemu.
    /// W przypadku gdy wartość wpłaty/wypłaty jest większa niż maksymalna wartość dla tego dokumentu.
    /// W przypadku gdy nie uda się utworzyć dokumenty płatności do dokumentu sprzedaży.
    /// W przypadku gdy dokument sprzedaży jest już rozliczony.</response>
    [HttpPut]
    [WebApiRoute(routeTemplate: "IssuePayment", queryMode: false, tolerateTrailingRouteSegments: true)]
    [WebApiRoute("IssuePayment/{documentId:int}")]
    [SwaggerResponse(HttpStatusCode.Created)]
    [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy model jest niepoprawny.")]
    [SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży W przypadku gdy " +
        "nie odnaleziono żądanego wystawionego dokumentu sprzedaży.")]
    [SwaggerResponse(HttpStatusCode.Conflict, "W przypadku gdy obiekt jest obecnie edytowany przez innego użytkownika systemu. " +
        "W przypadku gdy wartość wpłaty/wypłaty jest większa niż maksymalna wartość dla tego dokumentu. " +
        "W przypadku gdy nie uda się utworzyć dokumenty płatności do dokumentu sprzedaży. " +
        "W przypadku gdy dokument sprzedaży jest już rozliczony.")]
    public IHttpActionResult IssuePN(int documentId, [FromBody] DocumentIssueSettlement settlement)
    {
        try
        {
            // The service returns the payment id. The Location header points at the Get action of
            // the Payments controller, and the body wraps the id, for example {"paymentId": 17}.
            var paymentId = this.salesService.IssuePN(documentId, settlement);
            return this.Created(
                        new Uri(
                            this.Url.Link(
                                    "DefaultApi", new { controller = "Payments", action = "Get", id = paymentId })),
                                    new { paymentId });
        }
        catch (SaleDocumentNotFoundException ex)
        {
            // A missing sale document and a missing issued document both answer 404. Each of the
            // following answers 409: editing by another user, a settlement above the allowed
            // value, a payment that is settled or cannot be created, and an already settled
            // document.
            messageBus.SendMessage(enumMessageType.Error, $"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.NotFound(ex.Message);
        }
        catch (CannotEditObjectException ex)
        {
            messageBus.SendMessage(enumMessageType.Error, $"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.Conflict(ex.Message);
        }
        catch (IssuedSaleDocumentNotFoundException ex)
        {
            messageBus.SendMessage(enumMessageType.Error, $"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.NotFound(ex.Message);
        }
        catch (SettlementValueBiggerThanPnValueException ex)
        {
            messageBus.SendMessage(enumMessageType.Error, $"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.Conflict(ex.Message);
        }
        catch (PaymentSettledOrCantCreateException ex)
        {
            messageBus.SendMessage(enumMessageType.Error, $"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.Conflict(ex.Message);
        }
        catch (ModelStateIsInvalidException ex)
        {
            // Only model-state failures answer 400 in this action. Every other handled case is 404
            // or 409.
            this.logService.Error($"{this.Request.RequestUri}{Environment.NewLine}{this.ToString(ex.ModelState)}");
            return this.BadRequest(ex.Message, ex.ModelState);
        }
        catch (SaleDocumentAlreadySettledException ex)
        {
            messageBus.SendMessage(enumMessageType.Error, $"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.Conflict(ex.Message);
        }
    }

    /// <summary>
    /// Wystawia Zapłatę lub Wypłatę dla wystawionego dokumentu sprzedaży.
    /// </summary>
    /// <param name="documentNumber">Numer dokumentu sprzedaży dla którego wystawione zostaną płatności.</param>
    /// <param name="settlement">Informacje o wystawianiu Zapłaty/Wypłaty.</param>
    /// <returns>A HTTP 201 (Created) response.</returns>
    /// <response code="201">Utworzona zapłata/wypłata.</response>
    ///<response code="400">W przypadku gdy model jest niepoprawny.</response>
    ///<response code="404">W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży W przypadku gdy nie odnaleziono żądanego
    /// wystawionego dokumentu sprzedaży.</response>
    ///<response code="409">W przypadku gdy obiekt jest obecnie edytowany przez innego użytkownika systemu.
    /// W przypadku gdy wartość wpłaty/wypłaty jest większa niż maksymalna wartość dla tego dokumentu.
    /// W przypadku gdy nie uda się utworzyć dokumenty płatności do dokumentu sprzedaży.
    /// W przypadku gdy dokument sprzedaży jest już rozliczony.</response>
    [HttpPut]
    [WebApiRoute(routeTemplate: "IssuePayment", queryMode: false, tolerateTrailingRouteSegments: true)]
    [WebApiRoute("IssuePayment/{documentNumber}")]
    [SwaggerResponse(HttpStatusCode.Created)]
    [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy model jest niepoprawny.")]
    [SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży W przypadku gdy " +
        "nie odnaleziono żądanego wystawionego dokumentu sprzedaży.")]
    [SwaggerResponse(HttpStatusCode.Conflict, "W przypadku gdy obiekt jest obecnie edytowany przez innego użytkownika systemu. " +
        "W przypadku gdy wartość wpłaty/wypłaty jest większa niż maksymalna wartość dla tego dokumentu. " +
        "W przypadku gdy nie uda się utworzyć dokumenty płatności do dokumentu sprzedaży. " +
        "W przypadku gdy dokument sprzedaży jest już rozliczony.")]
    public IHttpActionResult IssuePN(string documentNumber, [FromBody] DocumentIssueSettlement settlement)
    {
        try
        {
            // This is the same flow and status mapping as the id overload, with the sale document
            // looked up by number.
            var paymentId = this.salesService.IssuePN(documentNumber, settlement);
            return this.Created(
                        new Uri(
                            this.Url.Link(
                                    "DefaultApi", new { controller = "Payments", action = "Get", id = paymentId })),
                                    new { paymentId });
        }
        catch (SaleDocumentNotFoundException ex)
        {
            messageBus.SendMessage(enumMessageType.Error, $"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.NotFound(ex.Message);
        }
        catch (CannotEditObjectException ex)
        {
            messageBus.SendMessage(enumMessageType.Error, $"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.Conflict(ex.Message);
        }
        catch (IssuedSaleDocumentNotFoundException ex)
        {
            messageBus.SendMessage(enumMessageType.Error, $"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.NotFound(ex.Message);
        }
        catch (SettlementValueBiggerThanPnValueException ex)
        {
            messageBus.SendMessage(enumMessageType.Error, $"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.Conflict(ex.Message);
        }
        catch (PaymentSettledOrCantCreateException ex)
        {
            messageBus.SendMessage(enumMessageType.Error, $"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.Conflict(ex.Message);
        }
        catch (ModelStateIsInvalidException ex)
        {
            this.logService.Error($"{this.Request.RequestUri}{Environment.NewLine}{this.ToString(ex.ModelState)}");
            return this.BadRequest(ex.Message, ex.ModelState);
        }
        catch (SaleDocumentAlreadySettledException ex)
        {
            messageBus.SendMessage(enumMessageType.Error, $"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.Conflict(ex.Message);
        }
    }

    /// <summary>
    /// Zmienia informacje o fiskalizacji dokumentu sprzedaży.
    /// </summary>
    /// <param name="documentId">Id dokumentów sprzedaży dla których mają zostać włączone/wyłączone informacje o fiskalizacji.</param>
    /// <param name="fiscalData">Model informacji o fiskalizacji.</param>
    /// <returns>A HTTP status 200 response.</returns>
    /// <response code="200">Jeżeli udana próba ustawienia informacji fiskalnych o dokumentach.</response>
    /// <response code="400">W przypadku gdy żądany dokument sprzedaży został już zafiskalizowany.
    /// W przypadku gdy żądany dokument sprzedaży znajduje się w buforze.</response>
    /// <response code="404">W przypadku gdy nie odnaleziono żądanego wystawionego dokumentu sprzedaży.</response>
    [HttpPatch]
    [WebApiRoute(routeTemplate: "FiscalStatus", queryMode: false, tolerateTrailingRouteSegments: true)]
    [WebApiRoute("FiscalStatus/{documentId:int}")]
    [ValidateModelState]
    [SwaggerResponse(HttpStatusCode.OK)]
    [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy żądany dokument sprzedaży został już zafiskalizowany. W " +
        "przypadku gdy żądany dokument sprzedaży znajduje się w buforze.")]
    [SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego wystawionego dokumentu " +
        "sprzedaży.")]
    public IHttpActionResult ChangeFiscalStatus(int documentId, [FromBody] SaleDocumentFiscalData fiscalData)
    {
        try
        {
            // Success gives 204 with no body. A document that is already fiscalized or still in
            // the buffer answers 400, and a missing issued document answers 404.
            this.salesService.ChangeFiscalStatus(documentId, fiscalData);

            return this.NoContent();
        }
        catch (IssuedSaleDocumentNotFoundException ex)
        {
            messageBus.SendMessage(enumMessageType.Error, $"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.NotFound(ex.Message);
        }
        catch (SaleDocumentAlreadyFiscalized ex)
        {
            messageBus.SendMessage(enumMessageType.Error, $"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.BadRequest(ex.Message);
        }
        catch (SaleDocumentInBufferException ex)
        {
            messageBus.SendMessage(enumMessageType.Error, $"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.BadRequest(ex.Message);
        }
    }

    /// <summary>
    /// Zmienia informacje o fiskalizacji dokumentu sprzedaży.
    /// </summary>
    /// <param name="documentNumber">Numer dokumentów sprzedaży dla których mają zostać włączone/wyłączone informacje o fiskalizacji.</param>
    /// <param name="fiscalData">Model informacji o fiskalizacji.</param>
    /// <returns>A HTTP status 200 response.</returns>
    /// <response code="200">Jeżeli udana próba ustawienia informacji fiskalnych o dokumentach.</response>
    /// <response code="400">W przypadku gdy żądany dokument sprzedaży został już zafiskalizowany.
    /// W przypadku gdy żądany dokument sprzedaży znajduje się w buforze.</response>
    /// <response code="404">W przypadku gdy nie odnaleziono żądanego wystawionego dokumentu sprzedaży.</response>
    [HttpPatch]
    [WebApiRoute(routeTemplate: "FiscalStatus", queryMode: false, tolerateTrailingRouteSegments: true)]
    [WebApiRoute("FiscalStatus/{documentNumber}")]
    [ValidateModelState]
    [SwaggerResponse(HttpStatusCode.OK)]
    [SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy żądany dokument sprzedaży został już zafiskalizowany. W " +
        "przypadku gdy żądany dokument sprzedaży znajduje się w buforze.")]
    [SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego wystawionego dokumentu " +
        "sprzedaży.")]
    public IHttpActionResult ChangeFiscalStatus(string documentNumber, [FromBody] SaleDocumentFiscalData fiscalData)
    {
        try
        {
            // This follows the same mapping as the id overload: 204 on success, 400 for fiscalized
            // or buffered documents, and 404 when not found.
            this.salesService.ChangeFiscalStatus(documentNumber, fiscalData);

            return this.NoContent();
        }
        catch (IssuedSaleDocumentNotFoundException ex)
        {
            messageBus.SendMessage(enumMessageType.Error, $"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.NotFound(ex.Message);
        }
        catch (SaleDocumentAlreadyFiscalized ex)
        {
            messageBus.SendMessage(enumMessageType.Error, $"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.BadRequest(ex.Message);
        }
        catch (SaleDocumentInBufferException ex)
        {
            messageBus.SendMessage(enumMessageType.Error, $"{this.Request.RequestUri}{Environment.NewLine}{ex.Message}");
            return this.BadRequest(ex.Message);
        }
    }
}
