using AutoMapper;
using Asp.Versioning;
using PrilaDex.WebAPI.Attributes;
using PrilaDex.WebAPI.Base.Extensions;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Base.Objects;
using PrilaDex.WebAPI.Core.Base;
using PrilaDex.WebAPI.Core.Exceptions;
using PrilaDex.WebAPI.Interface.Attributes;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Sales.Interfaces;
using PrilaDex.WebAPI.Interface.Sales.ViewModels;
using PrilaDex.WebAPI.Interface.ViewModels;
using PrilaDex.WebAPI.Module.Common;
using PrilaDex.WebAPI.Module.Common.Exceptions;
using PrilaDex.WebAPI.Module.Sales.Exceptions;
using PrilaDex.WebAPI.Module.Sales.Interfaces;
using Swashbuckle.Swagger.Annotations;
using Lorvomex.WebApi.Domain.Interfaces;
using Lorvomex.WebApi.Domain.Models;
using Lorvomex.WebApi.Infrastructure.DatabaseModels;
using Lorvomex.WebApi.Infrastructure.Repositories;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Web.Http;

namespace PrilaDex.WebAPI.Module.Sales.Controllers
{
    /// <summary>
    /// Kontroler API odpowiadający 
    /// za przetwarzanie żądań http typu "Sale".
    /// </summary>
    [AuthorizeSession, ExceptionLogHandling]
    [ControllerName("Sales")]
    [ApiVersion("2025.1")]
    [ApiVersion("2025.2")]
    [ApiVersion("2026.0")]
    public class SalesController : AdvancedApiController, ISalesController
    {
        /// <summary>
        /// Missing documents, missing contractors and bad dates or parameters are sent to the
        /// message bus with only the exception message. An unsupported document character goes to
        /// the warning log. The remaining handled errors go to the error log, several of them with
        /// the full exception.
        /// </summary>
        private readonly IMessageBus _messageBus;
        private readonly ILogService _logService;
        private readonly ISalesService _salesService;
        private readonly ISalesCorrectionService _salesCorrectionService;
        private readonly ISalesDocumentTypeService _salesDocumentTypeService;
        private readonly ISalesReportService _salesReportService;
        private readonly IGenericRepository<SaleDocumentListElement> _saleDocumentsRepository;
        private readonly IDocumentExternalMetadataRepository _documentExternalMetadataRepository;


        /// <summary>
        /// Konstruktor klasy SalesController.
        /// </summary>
        public SalesController(IMessageBus messageBus, ILogService logService, ISalesService salesService,
            ISalesCorrectionService salesCorrectionService, ISalesDocumentTypeService salesDocumentTypeService,
            ISalesReportService salesReportService, IGenericRepository<SaleDocumentListElement> saleDocumentsRepository,
            IDocumentExternalMetadataRepository documentExternalMetadataRepository)
        {
            //inject
            _messageBus = messageBus;
            _logService = logService;
            _salesService = salesService;
            _salesCorrectionService = salesCorrectionService;
            _salesDocumentTypeService = salesDocumentTypeService;
            _salesReportService = salesReportService;
            _saleDocumentsRepository = saleDocumentsRepository;
            _documentExternalMetadataRepository = documentExternalMetadataRepository;
        }

        #region Sprawdzenie poprawności zaimplementowania interfejsu

        /// <summary>
        /// Metoda pobiera dowolny dokument sprzedaży spośród wymienionych w zadaniu 4.8.15 definicji tasków, posiadający zadany nr ID.
        /// </summary>
        /// <param name="id">Numer ID dokumentu sprzedaży.</param>
        /// <returns>Model danych dokumentu sprzedaży spośród wymienionych w zadaniu 4.8.15 definicji tasków.</returns>
        /// <response code="OK">Model danych dokumentu sprzedaży spośród wymienionych w zadaniu 4.8.15 definicji tasków.</response>
        /// <response code="BadRequest">Nieobsługiwany charakter dokumentu</response>
        /// <response code="NotFound">Dokument o podanym ID nie został odnaleziony</response>
        [HttpGet, WebApiRoute(false, true), WebApiRoute("{id:int}", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(SaleDocument)),
        SwaggerResponse(HttpStatusCode.BadRequest, "Nieobsługiwany charakter dokumentu"),
        SwaggerResponse(HttpStatusCode.NotFound, "Dokument o podanym ID nie został odnaleziony")]
        public IHttpActionResult Get(int id)
        {
            // Only the two exceptions below become 400 and 404. Any other exception leaves the
            // action and is handled by the filters on the class.
            try
            {
                SaleDocument document = _salesService.GetSaleDocument(id);
                // The metadata on the returned object is replaced by its Base64 form, so clients
                // always receive Base64 and must decode it. The update endpoint expects the same
                // encoding on input.
                document.DocumentExternalMetadata = document.DocumentExternalMetadata.EncodeBase64();
                return Ok(document);
            }
            catch (NotSupportedDocumentCharacterException exception)
            {
                // In this case the document exists but its character is not handled. This is
                // answered with 400 rather than 404 and logged only as a warning.
                _logService.Warn($"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return BadRequest(exception.Message);
            }
            catch (SaleDocumentNotFoundException exception)
            {
                // The request URI goes into the message so that the missing id can be identified
                // from the bus alone.
                _messageBus.SendMessage(enumMessageType.Error,
                    $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return NotFound(exception.Message);
            }
        }

        /// <summary>
        /// Metoda pobiera dowolny dokument sprzedaży spośród wymienionych w zadaniu 4.8.15 definicji tasków, posiadający zadany numer.
        /// </summary>
        /// <param name="number">Numer dokumentu sprzedaży.</param>
        /// <param name="buffer">Parametr informujący o pobraniu dokumentu z formatek sprzedaży (false) lub z bufora (true).</param>
        /// <returns>Model danych dokumentu sprzedaży spośród wymienionych w zadaniu 4.8.15 definicji tasków.</returns>
        /// <response code="OK">Model danych dokumentu sprzedaży spośród wymienionych w zadaniu 4.8.15 definicji tasków.</response>
        /// <response code="BadRequest">Nieobsługiwany charakter dokumentu</response>
        /// <response code="NotFound">Dokument o podanym ID nie został odnaleziony</response>
        [HttpGet, WebApiRoute(false, true), WebApiRoute(@"{number}/{buffer:bool=false}", true, true),
       SwaggerResponse(HttpStatusCode.OK, Type = typeof(SaleDocument)),
        SwaggerResponse(HttpStatusCode.BadRequest, "Nieobsługiwany charakter dokumentu"),
        SwaggerResponse(HttpStatusCode.NotFound, "Dokument o podanym ID nie został odnaleziony")]
        public IHttpActionResult Get(string number, bool buffer = false)
        {
            // Unlike the id overload, this route has no int constraint on the first segment.
            // Non-numeric document numbers arrive here.
            try
            {
                // When buffer is false the document is read from the sales forms; when true it is
                // read from the buffer. The route default makes a bare number behave like
                // number/false.
                SaleDocument document = _salesService.GetSaleDocument(number, buffer);
                document.DocumentExternalMetadata = document.DocumentExternalMetadata.EncodeBase64();
                return Ok(document);
            }
            catch (NotSupportedDocumentCharacterException exception)
            {
                _logService.Warn($"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return BadRequest(exception.Message);
            }
            catch (SaleDocumentNotFoundException exception)
            {
                _messageBus.SendMessage(enumMessageType.Error,
                    $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return NotFound(exception.Message);
            }
        }

        /// <summary>
        /// Metoda pobiera pojedynczy dokument korekty sprzedaży spośród wymienionych w zadaniu 4.8.15 definicji tasków, posiadający zadany nr ID.
        /// </summary>
        /// <param name="id">Numer ID dokumentu sprzedaży.</param>
        /// <returns>Model danych dokumentu korekty sprzedaży spośród wymienionych w zadaniu 4.8.15 definicji tasków.</returns>
        /// <response code="OK">Model danych dokumentu sprzedaży spośród wymienionych w zadaniu 4.8.15 definicji tasków.</response>
        /// <response code="BadRequest">Nieobsługiwany charakter dokumentu</response>
        /// <response code="NotFound">Dokument o podanym ID nie został odnaleziony</response>
        [HttpGet, WebApiRoute(@"Correction", false, true), WebApiRoute(@"Correction/{id:int}", true, true),
       SwaggerResponse(HttpStatusCode.OK, Type = typeof(SaleCorrection)),
        SwaggerResponse(HttpStatusCode.BadRequest, "Nieobsługiwany charakter dokumentu"),
        SwaggerResponse(HttpStatusCode.NotFound, "Dokument o podanym ID nie został odnaleziony")]
        public IHttpActionResult GetCorrection(int id)
        {
            // Same error mapping as Get(int). A correction that does not exist is still reported
            // through SaleDocumentNotFoundException and answered with 404.
            try
            {
                SaleCorrection document = _salesCorrectionService.GetSaleCorrection(id);
                // Corrections get the same Base64 encoding of metadata as sale documents, so
                // clients decode both kinds the same way.
                document.DocumentExternalMetadata = document.DocumentExternalMetadata.EncodeBase64();
                return Ok(document);
            }
            catch (NotSupportedDocumentCharacterException exception)
            {
                _logService.Warn($"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return BadRequest(exception.Message);
            }
            catch (SaleDocumentNotFoundException exception)
            {
                _messageBus.SendMessage(enumMessageType.Error,
                    $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return NotFound(exception.Message);
            }
        }

        /// <summary>
        /// Metoda pobiera pojedynczy dokument korekty sprzedaży spośród wymienionych w zadaniu 4.8.15 definicji tasków, posiadający zadany numer.
        /// </summary>
        /// <param name="number">Numer dokumentu sprzedaży.</param>
        /// <param name="buffer">Parametr informujący o pobraniu dokumentu z formatek sprzedaży (false) lub z bufora (true).</param>
        /// <returns>Model danych dokumentu korekty sprzedaży spośród wymienionych w zadaniu 4.8.15 definicji tasków.</returns>
        /// <response code="OK">Model danych dokumentu sprzedaży spośród wymienionych w zadaniu 4.8.15 definicji tasków.</response>
        /// <response code="BadRequest">Nieobsługiwany charakter dokumentu</response>
        /// <response code="NotFound">Dokument o podanym ID nie został odnaleziony</response>
        [HttpGet, WebApiRoute(@"Correction", false, true), WebApiRoute(@"Correction/{number}/{buffer:bool=false}", true, true),
       SwaggerResponse(HttpStatusCode.OK, Type = typeof(SaleCorrection)),
        SwaggerResponse(HttpStatusCode.BadRequest, "Nieobsługiwany charakter dokumentu"),
        SwaggerResponse(HttpStatusCode.NotFound, "Dokument o podanym ID nie został odnaleziony")]
        public IHttpActionResult GetCorrection(string number, bool buffer = false)
        {
            try
            {
                // The lookup by number uses the same buffer switch as Get(string), defaulting to
                // false.
                SaleCorrection document = _salesCorrectionService.GetSaleCorrection(number, buffer);
                document.DocumentExternalMetadata = document.DocumentExternalMetadata.EncodeBase64();
                return Ok(document);
            }
            catch (NotSupportedDocumentCharacterException exception)
            {
                _logService.Warn($"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return BadRequest(exception.Message);
            }
            catch (SaleDocumentNotFoundException exception)
            {
                _messageBus.SendMessage(enumMessageType.Error,
                    $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return NotFound(exception.Message);
            }
        }


        /// <summary>
        /// Metoda pobiera wszystkie dokument sprzedaży.
        /// </summary>
        /// <returns>Tablica elementów typu <see cref="SaleDocumentListElement"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="SaleDocumentListElement"/>.</response>
        [HttpGet, WebApiRoute(false, true), WebApiRoute(true, true), SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<SaleDocumentListElement>))]
        public IHttpActionResult Get()
        {
            // No paging, filtering or error mapping: the whole list from the service is returned
            // as is.
            var saleDocumentList = _salesService.GetSaleDocumentList();
            return Ok(saleDocumentList);
        }

        /// <summary>
        /// Metoda pobiera wszystkie dokumenty które zostały dodane/zmodyfikowane od czasu wskazane w parametrze "dateFrom" oraz stan ich synchronizacji.
        /// </summary>
        /// <param name="dateFrom">Data przyrostu od której zwracane są wyniki.</param>
        /// <returns>Tablica elementów typu <see cref="IncrementalSyncListElement{SaleDocumentListElement}"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="IncrementalSyncListElement{SaleDocumentListElement}"/>.</response>
        /// <response code="NotAcceptable">W przypadku gdy synchronizacja przyrostowa nie została uruchomiona.</response>
        [HttpGet, WebApiRoute("IncrementalSync", false, true), WebApiRoute("IncrementalSync", true, true),
       SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<IncrementalSyncListElement<SaleDocumentListElement>>)),
        SwaggerResponse(HttpStatusCode.NotAcceptable, "W przypadku gdy synchronizacja przyrostowa nie została uruchomiona.")]
        public IHttpActionResult IncrementalSync(DateTime dateFrom)
        {
            try
            {
                // The date is checked before the service is called. An out-of-range date is
                // therefore answered with 400 without querying the sync state.
                ValidateDate(dateFrom);
                var saleDocumentList = _salesService.GetIncrementalSaleDocumentList(dateFrom);
                return Ok(saleDocumentList);
            }
            catch (ArgumentOutOfRangeException exception)
            {
                _messageBus.SendMessage(enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return BadRequest(exception.Message);
            }
            catch (IncrementalSyncNotRunningException exception)
            {
                // When incremental sync is not running the answer is 406 instead of a list. A 200
                // response with no items is therefore not the signal for this state.
                _logService.Error($"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return NotAcceptable(exception.Message);
            }
        }


        /// <summary>
        /// Metoda pobiera dokument sprzedaży o podanej daterze poczatkowej i koncowej.
        /// </summary>
        /// <param name="dateFrom">Data od której zwracane są wyniki.</param>
        /// <param name="dateTo">Data do której zwracane są wyniki.</param>
        /// <returns>Tablica elementów typu <see cref="SaleDocumentListElement"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="List{SaleDocumentListElement}"/>.</response>
        /// <response code="BadRequest">W przypadku gdy wartość parametru [dateFrom] jest większa niż większa niż wartość parametru [dateTo].</response>
        [HttpGet, WebApiRoute("Filter", false, true), WebApiRoute("Filter/{dateFrom:datetime?}/{dateTo:datetime?}", true, true),
       SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<SaleDocumentListElement>)),
        SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy wartość parametru [dateFrom] jest większa niż większa niż wartość parametru [dateTo]")]
        public IHttpActionResult GetList(DateTime? dateFrom = null, DateTime? dateTo = null)
        {
            try
            {
                // Both bounds are optional, and with optional path segments a single date segment
                // is read as dateFrom. The service receives only the range produced by
                // ValidateDateRange, never the raw arguments.
                DateRange dateRange = ValidateDateRange(dateFrom, dateTo);
                var saleDocumentList = _salesService.GetSaleDocumentList(dateRange.DateFrom, dateRange.DateTo);
                return Ok(saleDocumentList);
            }
            catch (InvalidDateRangeException exception)
            {
                // A range rejected by ValidateDateRange becomes 400, and the service is not
                // called.
                _messageBus.SendMessage(enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return BadRequest(exception.Message);
            }
        }

        /// <summary>
        /// Metoda pobiera dokument sprzedaży o podanym ID kontrahenta, o podanej daterze poczatkowej i koncowej.
        /// </summary>
        /// <param name="buyerId">Identyfikator kontrahenta.</param>    
        /// <param name="dateFrom">Data od której zwracane są wyniki.</param>
        /// <param name="dateTo">Data do której zwracane są wyniki.</param>
        /// <returns>Tablica elementów typu <see cref="SaleDocumentListElement"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="List{SaleDocumentListElement}"/>.</response>
        /// <response code="BadRequest">W przypadku gdy wartość parametru [dateFrom] jest większa niż większa niż wartość parametru [dateTo].</response>
        /// <response code="NotFound">W przypadku braku wymaganego kontrahenta.</response>
        [HttpGet, WebApiRoute("Filter", false, true), WebApiRoute("Filter/{buyerId:int}/{dateFrom:datetime?}/{dateTo:datetime?}", true, true),
       SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<SaleDocumentListElement>)),
        SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy wartość parametru [dateFrom] jest większa niż większa niż wartość parametru [dateTo]"),
        SwaggerResponse(HttpStatusCode.NotFound, "W przypadku braku wymaganego kontrahenta")]
        public IHttpActionResult GetListByBuyer(int buyerId, DateTime? dateFrom = null, DateTime? dateTo = null)
        {
            try
            {
                // The range is checked before the buyer is looked up. A bad range gives 400 even
                // for a buyer that does not exist; a valid range with a missing buyer gives 404.
                DateRange dateRange = ValidateDateRange(dateFrom, dateTo);
                var saleDocumentList = _salesService.GetSaleDocumentListByBuyer(buyerId, dateRange.DateFrom, dateRange.DateTo);
                return Ok(saleDocumentList);
            }
            catch (ContractorNotFoundException exception)
            {
                _messageBus.SendMessage(enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return NotFound(exception.Message);
            }
            catch (InvalidDateRangeException exception)
            {
                _messageBus.SendMessage(enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return BadRequest(exception.Message);
            }
        }

        /// <summary>
        /// Metoda pobiera dokument sprzedaży o podanym kodzie kontrahenta, o podanej daterze poczatkowej i koncowej.
        /// </summary>
        /// <param name="buyerCode">Kod kontrahenta.</param>       
        /// <param name="dateFrom">Data od której zwracane są wyniki.</param>
        /// <param name="dateTo">Data do której zwracane są wyniki.</param>
        /// <returns>Tablica elementów typu <see cref="SaleDocumentListElement"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="List{SaleDocumentListElement}"/>.</response>
        /// <response code="BadRequest">W przypadku gdy wartość parametru [dateFrom] jest większa niż większa niż wartość parametru [dateTo].</response>
        /// <response code="NotFound">W przypadku braku wymaganego kontrahenta.</response>
        [HttpGet, WebApiRoute("Filter", false, true), WebApiRoute("Filter/{buyerCode}/{dateFrom:datetime?}/{dateTo:datetime?}", true, true),
       SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<SaleDocumentListElement>)),
        SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy wartość parametru [dateFrom] jest większa niż większa niż wartość parametru [dateTo]"),
        SwaggerResponse(HttpStatusCode.NotFound, "W przypadku braku wymaganego kontrahenta")]
        public IHttpActionResult GetListByBuyer(string buyerCode, DateTime? dateFrom = null, DateTime? dateTo = null)
        {
            try
            {
                // buyerCode has no constraint, so a code made only of digits, or one that parses
                // as a date, also fits the buyerId and the date-only Filter routes and may not
                // reach this action.
                DateRange dateRange = ValidateDateRange(dateFrom, dateTo);
                var saleDocumentList = _salesService.GetSaleDocumentListByBuyer(buyerCode, dateRange.DateFrom, dateRange.DateTo);
                return Ok(saleDocumentList);
            }
            catch (ContractorNotFoundException exception)
            {
                _messageBus.SendMessage(enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return NotFound(exception.Message);
            }
            catch (InvalidDateRangeException exception)
            {
                _messageBus.SendMessage(enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return BadRequest(exception.Message);
            }
        }

        /// <summary>
        /// Metoda pobiera dokument sprzedaży o podanym ID odbiorcy, o podanej daterze poczatkowej i koncowej.
        /// </summary>
        /// <param name="recipientId">Identyfikator kontrahenta.</param>     
        /// <param name="dateFrom">Data od której zwracane są wyniki.</param>
        /// <param name="dateTo">Data do której zwracane są wyniki.</param>
        /// <returns>Tablica elementów typu <see cref="SaleDocumentListElement"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="List{SaleDocumentListElement}"/>.</response>
        /// <response code="BadRequest">W przypadku gdy wartość parametru [dateFrom] jest większa niż większa niż wartość parametru [dateTo].</response>
        /// <response code="NotFound">W przypadku braku wymaganego kontrahenta.</response>
        [HttpGet, WebApiRoute("Filter", false, true), WebApiRoute("FilterByRecipient/{recipientId:int}/{dateFrom:datetime?}/{dateTo:datetime?}", true, true),
       SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<SaleDocumentListElement>)),
        SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy wartość parametru [dateFrom] jest większa niż większa niż wartość parametru [dateTo]"),
        SwaggerResponse(HttpStatusCode.NotFound, "W przypadku braku wymaganego kontrahenta")]
        public IHttpActionResult GetListByRecipient(int recipientId, DateTime? dateFrom = null, DateTime? dateTo = null)
        {
            try
            {
                // Checks run in the same order as GetListByBuyer, so a bad range wins over a
                // missing recipient. The id here selects the recipient, under the
                // FilterByRecipient path.
                DateRange dateRange = ValidateDateRange(dateFrom, dateTo);
                var saleDocumentList = _salesService.GetSaleDocumentListByRecipient(recipientId, dateRange.DateFrom, dateRange.DateTo);
                return Ok(saleDocumentList);
            }
            catch (ContractorNotFoundException exception)
            {
                _messageBus.SendMessage(enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return NotFound(exception.Message);
            }
            catch (InvalidDateRangeException exception)
            {
                _messageBus.SendMessage(enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return BadRequest(exception.Message);
            }
        }

        /// <summary>
        /// Metoda pobiera dokument sprzedaży o podanym kodzie odbiorcy, o podanej daterze poczatkowej i koncowej.
        /// </summary>
        /// <param name="recipientCode">Kod kontrahenta.</param>      
        /// <param name="dateFrom">Data od której zwracane są wyniki.</param>
        /// <param name="dateTo">Data do której zwracane są wyniki.</param>
        /// <returns>Tablica elementów typu <see cref="SaleDocumentListElement"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="List{SaleDocumentListElement}"/>.</response>
        /// <response code="BadRequest">W przypadku gdy wartość parametru [dateFrom] jest większa niż większa niż wartość parametru [dateTo].</response>
        /// <response code="NotFound">W przypadku braku wymaganego kontrahenta.</response>
        [HttpGet, WebApiRoute("Filter", false, true), WebApiRoute("FilterByRecipient/{recipientCode}/{dateFrom:datetime?}/{dateTo:datetime?}", true, true),
       SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<SaleDocumentListElement>)),
        SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy wartość parametru [dateFrom] jest większa niż większa niż wartość parametru [dateTo]"),
        SwaggerResponse(HttpStatusCode.NotFound, "W przypadku braku wymaganego kontrahenta")]
        public IHttpActionResult GetListByRecipient(string recipientCode, DateTime? dateFrom = null, DateTime? dateTo = null)
        {
            try
            {
                // A recipient code made only of digits also fits the recipientId route, so such a
                // code may not reach this action.
                DateRange dateRange = ValidateDateRange(dateFrom, dateTo);
                var saleDocumentList = _salesService.GetSaleDocumentListByRecipient(recipientCode, dateRange.DateFrom, dateRange.DateTo);
                return Ok(saleDocumentList);
            }
            catch (ContractorNotFoundException exception)
            {
                _messageBus.SendMessage(enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return NotFound(exception.Message);
            }
            catch (InvalidDateRangeException exception)
            {
                _messageBus.SendMessage(enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return BadRequest(exception.Message);
            }
        }


        /// <summary>
        /// Metoda pobiera dokument sprzedaży o podanym kodzie oraz wartości wymiaru, opcjonalnie można podać kod elementu słownika powiązanego z wartością wymiaru
        /// </summary>
        /// <param name="dimensionCode">Kod wymiaru przez który filtrowane są wyniki</param>
        /// <param name="value">Wartość wymiaru przez którą filtrawane są wyniki</param> 
        /// <param name="dictionaryValue">Wartość elementu słownika powiązanego z wartością wymiaru przez którą filtrawane są wyniki</param> 
        /// <returns>Tablica elementów typu <see cref="List{SaleDocumentListElement}"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="List{SaleDocumentListElement}"/>.</response>
        /// <response code="NotFound">W przypadku gdy nie odnaleziono w klasyfikacji wymiaru o podanym kodzie</response>
        /// <response code="NotFound">W przypadku gdy nie znaleziono żądanego elementu słownika</response>
        /// <response code="BadRequest">W przypadku błędnego przekazania parametrów</response>
        /// <response code="BadRequest">W przypadku gdy typ przekazanej wartości jest niezgodny z typem wymiaru</response>
        [HttpGet, WebApiRoute("Filter", false, true), WebApiRoute("FilterByDimension/{dimensionCode}/{value}/{dictionaryValue?}", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<SaleDocumentListElement>)),
        SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono w klasyfikacji wymiaru o podanym kodzie"),
        SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie znaleziono żądanego elementu słownika"),
        SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku błędnego przekazania parametrów"),
        SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy typ przekazanej wartości jest niezgodny z typem wymiaru")]
        public IHttpActionResult GetListByDimension(string dimensionCode, string value, string dictionaryValue = null)
        {
            try
            {
                // All three values go to the service unchecked, and dictionaryValue is null when
                // its segment is omitted. A missing dimension or dictionary element becomes 404. A
                // missing required value or a value that does not fit the dimension's type becomes
                // 400.
                var salesDocumentList = _salesService.GetSaleDocumentListByDimension(dimensionCode, value, dictionaryValue);
                return Ok(salesDocumentList);
            }
            catch (DimensionNotFoundExcepetion exception)
            {
                _messageBus.SendMessage(enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return NotFound(exception.Message);
            }
            catch (DictionaryElementNotFoundException exception)
            {
                _messageBus.SendMessage(enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return NotFound(exception.Message);
            }
            catch (ArgumentNullException exception)
            {
                // For these two cases the full exception, including the stack trace, goes to the
                // error log. The not-found cases above send only the message to the bus.
                _logService.Error($"{Request.RequestUri}{Environment.NewLine}{exception}");
                return BadRequest(exception.Message);
            }
            catch (DimensionTypeMismatchException exception)
            {
                _logService.Error($"{Request.RequestUri}{Environment.NewLine}{exception}");
                return BadRequest(exception.Message);
            }
        }

        /// <summary>
        /// Metoda pobiera listę dokumentów WZ powiązanych z danym dokumentem.
        /// </summary>
        /// <param name="documentId">Id dokumentu</param>
        /// <returns>Tablica elementów typu <see cref="SaleDocumentWZ"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="SaleDocumentWZ"/>.</response>
        /// <response code="NotFound">W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży</response>
        [HttpGet, WebApiRoute("WZ", false, true), WebApiRoute("WZ/{documentId:int}", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<SaleDocumentWZ>)),
        SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży", typeof(string))]
        public IHttpActionResult GetWZ(int documentId)
        {
            // Only a missing parent document is mapped, to 404. A document with no linked WZ
            // documents comes back as whatever the service returns, with status 200.
            try
            {
                return Ok(_salesService.GetSaleDocumentWZList(documentId));
            }
            catch (SaleDocumentNotFoundException exception)
            {
                _messageBus.SendMessage(enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return NotFound(exception.Message);
            }
        }

        /// <summary>
        /// Metoda pobiera listę dokumentów WZ powiązanych z danym dokumentem.
        /// </summary>
        /// <param name="documentNumber">Numer dokumentu</param>
        /// <param name="buffer">Parametr wskazujacy czy dokument jest pobrany z buffora, false nie z bufora, true z bufora</param>
        /// <returns>Tablica elementów typu <see cref="SaleDocumentWZ"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="SaleDocumentWZ"/>.</response>
        /// <response code="NotFound">W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży</response>
        [HttpGet, WebApiRoute("WZ", false, true), WebApiRoute("WZ/{documentNumber}/{buffer:bool=false}", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<SaleDocumentWZ>)),
        SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży", typeof(string))]
        public IHttpActionResult GetWZ(string documentNumber, bool buffer = false)
        {
            try
            {
                // The buffer switch defaults to false, as in the other lookups by number.
                return Ok(_salesService.GetSaleDocumentWZList(documentNumber, buffer));
            }
            catch (SaleDocumentNotFoundException exception)
            {
                _messageBus.SendMessage(enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return NotFound(exception.Message);
            }
        }

        /// <summary>
        /// Metoda pobiera listę dokumentów ZMO powiązanych z danym dokumentem.
        /// </summary>
        /// <param name="documentId">Id dokumentu</param>
        /// <returns>Tablica elementów typu <see cref="SaleDocumentZMO"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="SaleDocumentZMO"/>.</response>
        /// <response code="NotFound">W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży</response>
        [HttpGet, WebApiRoute("ZMO", false, true), WebApiRoute("ZMO/{documentId:int}", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<SaleDocumentZMO>)),
        SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży", typeof(string))]
        public IHttpActionResult GetZMO(int documentId)
        {
            try
            {
                // Same shape as GetWZ(int): only a missing parent document is turned into 404.
                return Ok(_salesService.GetSaleDocumentZMOList(documentId));
            }
            catch (SaleDocumentNotFoundException exception)
            {
                _messageBus.SendMessage(enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return NotFound(exception.Message);
            }
        }

        /// <summary>
        /// Metoda pobiera listę dokumentów ZMO powiązanych z danym dokumentem.
        /// </summary>
        /// <param name="documentNumber">Numer dokumentu</param>
        /// <param name="buffer">Parametr wskazujacy czy dokument jest pobrany z buffora, false nie z bufora, true z bufora</param>
        /// <returns>Tablica elementów typu <see cref="SaleDocumentZMO"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="SaleDocumentZMO"/>.</response>
        /// <response code="NotFound">W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży</response>
        [HttpGet, WebApiRoute("ZMO", false, true), WebApiRoute("ZMO/{documentNumber}/{buffer:bool=false}", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<SaleDocumentZMO>)),
        SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży", typeof(string))]
        public IHttpActionResult GetZMO(string documentNumber, bool buffer = false)
        {
            try
            {
                return Ok(_salesService.GetSaleDocumentZMOList(documentNumber, buffer));
            }
            catch (SaleDocumentNotFoundException exception)
            {
                _messageBus.SendMessage(enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return NotFound(exception.Message);
            }
        }


        /// <summary>
        /// Metoda pobiera listę dokumentów korekt powiązanych z danym dokumentem.
        /// </summary>
        /// <param name="documentId">Id dokumentu</param>  
        /// <returns>Tablica elementów typu <see cref="SaleDocumentCorrection"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="SaleDocumentCorrection"/>.</response>
        /// <response code="NotFound">W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży</response>
        [HttpGet, WebApiRoute("CorrectionSequence", false, true), WebApiRoute("CorrectionSequence/{documentId:int}", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<SaleDocumentCorrection>)),
        SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży", typeof(string))]
        public IHttpActionResult GetCorrectionSequence(int documentId)
        {
            try
            {
                // Correction sequences come from the correction service, not the sales service
                // used by the WZ and ZMO lookups.
                return Ok(_salesCorrectionService.GetSaleCorrectionSequence(documentId));
            }
            catch (SaleDocumentNotFoundException exception)
            {
                _messageBus.SendMessage(enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return NotFound(exception.Message);
            }
        }

        /// <summary>
        /// Metoda pobiera listę dokumentów korekt powiązanych z danym dokumentem.
        /// </summary>
        /// <param name="documentNumber">Numer dokumentu</param> 
        /// <param name="buffer">Parametr wskazujacy czy dokument jest pobrany z buffora, false nie z bufora, true z bufora</param> 
        /// <returns>Tablica elementów typu <see cref="SaleDocumentCorrection"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="SaleDocumentCorrection"/>.</response>
        /// <response code="NotFound">W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży</response>
        [HttpGet, WebApiRoute("CorrectionSequence", false, true), WebApiRoute("CorrectionSequence/{documentNumber}/{buffer:bool=false}", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<SaleDocumentCorrection>)),
        SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży", typeof(string))]
        public IHttpActionResult GetCorrectionSequence(string documentNumber, bool buffer = false)
        {
            try
            {
                // Lookup by number with the same buffer switch; a missing document still yields
                // 404.
                return Ok(_salesCorrectionService.GetSaleCorrectionSequence(documentNumber, buffer));
            }
            catch (SaleDocumentNotFoundException exception)
            {
                _messageBus.SendMessage(enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return NotFound(exception.Message);
            }
        }


        /// <summary>
        /// Metoda pobiera status dokumentu sprzedaży (AN/ZM/EK/RW).
        /// </summary>
        /// <param name="documentId">Id dokumentu</param>   
        /// <returns>Model danych  <see cref="SaleDocumentStatus"/>.</returns>
        /// <response code="OK">Model danych  <see cref="SaleDocumentStatus"/>.</response>
        /// <response code="NotFound">W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży</response>
        [HttpGet, WebApiRoute("Status", false, true), WebApiRoute("Status/{documentId:int}", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(SaleDocumentStatus)),
        SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży", typeof(string))]
        public IHttpActionResult GetStatus(int documentId)
        {
            try
            {
                // Only a missing document is mapped. Any other failure reaches the class filters.
                return Ok(_salesService.GetSaleDocumentStatus(documentId));
            }
            catch (SaleDocumentNotFoundException exception)
            {
                _messageBus.SendMessage(enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return NotFound(exception.Message);
            }
        }

        /// <summary>
        /// Metoda pobiera status dokumentu sprzedaży (AN/ZM/EK/RW).
        /// </summary>
        /// <param name="documentNumber">Numer dokumentu</param>    
        /// <param name="buffer">Parametr wskazujacy czy dokument jest pobrany z buffora, false nie z bufora, true z bufora</param> 
        /// <returns>Model danych  <see cref="SaleDocumentStatus"/>.</returns>
        /// <response code="OK">Model danych  <see cref="SaleDocumentStatus"/>.</response>
        /// <response code="NotFound">W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży</response>
        [HttpGet, WebApiRoute("Status", false, true), WebApiRoute("Status/{documentNumber}/{buffer:bool=false}", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(SaleDocumentStatus)),
        SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży", typeof(string))]
        public IHttpActionResult GetStatus(string documentNumber, bool buffer = false)
        {
            try
            {
                return Ok(_salesService.GetSaleDocumentStatus(documentNumber, buffer));
            }
            catch (SaleDocumentNotFoundException exception)
            {
                _messageBus.SendMessage(enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return NotFound(exception.Message);
            }
        }

        /// <summary>
        /// Metoda pobiera wszytskie dostępne znaczniki dla pozycji pakietu sprzedaży, ciała dokumentu i korekty.
        /// </summary>
        /// <returns>Tablica elementów typu <see cref="Marker"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="Marker"/>.</response>
        [HttpGet, WebApiRoute("Markers", false, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<Marker>))]
        public IHttpActionResult GetMarkers()
        {
            // The markers, kinds and catalogs lists have no error mapping and return the service
            // result unchanged.
            return Ok(_salesService.GetMarkers());
        }

        /// <summary>
        /// Metoda pobiera rodzaje transakcji w pakiecie handlowym sprzedaży.
        /// </summary>
        /// <returns>Tablica elementów typu <see cref="Kind"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="Kind"/>.</response>
        [HttpGet, WebApiRoute("Kinds", false, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<Kind>))]
        public IHttpActionResult GetKinds()
        {
            return Ok(_salesService.GetKinds());
        }

        /// <summary>
        /// Metoda pobiera katalogi handlowe w pakiecie handlowym sprzedaży.
        /// </summary>
        /// <returns>Tablica elementów typu <see cref="Catalog"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="Catalog"/>.</response>
        [HttpGet, WebApiRoute("Catalogs", false, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<Catalog>))]
        public IHttpActionResult GetCatalogs()
        {
            return Ok(_salesService.GetCatalogs());
        }

        /// <summary>
        /// Metoda generuje dokument PDF na podstawie ustawień domyślnych.
        /// </summary>
        /// <param name="documentId">Numer ID dokumentu sprzedaży.</param>
        /// <param name="printNote">Informacja czy drukować opis dokumentu</param>
        /// <returns>Model danych dokumentu PDF</returns>
        /// <response code="OK">Model danych dokumentu PDF.</response>
        /// <response code="NotFound">W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży</response>
        /// <response code="BadRequest">W przypadku gdy charakter dokumentu nie jest obsługiwany</response>
        [HttpGet, WebApiRoute("PDF", false, true), WebApiRoute("PDF/{documentId:int}/{printNote:bool=false}", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(PDF)),
        SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży", typeof(string)),
        SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy charakter dokumentu nie jest obsługiwany", typeof(string))]
        public IHttpActionResult GetPDF(int documentId, bool printNote = false)
        {
            try
            {
                // Passing null settings is what makes this GET variant use the default PDF
                // settings. printNote comes from the route and defaults to false.
                return Ok(_salesReportService.GetPDF(documentId, printNote, null));
            }
            catch (NotSupportedDocumentCharacterException exception)
            {
                _logService.Warn($"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return BadRequest(exception.Message);
            }
            catch (SaleDocumentNotFoundException exception)
            {
                _messageBus.SendMessage(enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return NotFound(exception.Message);
            }
        }

        /// <summary>
        /// Metoda generuje dokument PDF na podstawie ustawień domyślnych.
        /// </summary>
        /// <param name="documentNumber">Numer dokumentu sprzedaży.</param>
        /// <param name="buffer">Parametr wskazujacy czy dokument jest pobrany z buffora, false nie z bufora, true z bufora.</param> 
        /// <param name="printNote">Informacja czy drukować opis dokumentu</param>
        /// <returns>Model danych dokumentu PDF</returns>
        /// <response code="OK">Model danych dokumentu PDF.</response>
        /// <response code="NotFound">W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży</response>
        /// <response code="BadRequest">W przypadku gdy charakter dokumentu nie jest obsługiwany</response>
        [HttpGet, WebApiRoute("PDF", false, true), WebApiRoute("PDF/{documentNumber}/{buffer:bool=false}/{printNote:bool=false}", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(PDF)),
        SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży", typeof(string)),
        SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy charakter dokumentu nie jest obsługiwany", typeof(string))]
        public IHttpActionResult GetPDF(string documentNumber, bool buffer = false, bool printNote = false)
        {
            try
            {
                // printNote is the last optional segment, so setting it requires giving buffer as
                // well. For example, PDF/ABC/false/true prints the note for document ABC read
                // outside the buffer.
                return Ok(_salesReportService.GetPDF(documentNumber, buffer, printNote, null));
            }
            catch (NotSupportedDocumentCharacterException exception)
            {
                _logService.Warn($"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return BadRequest(exception.Message);
            }
            catch (SaleDocumentNotFoundException exception)
            {
                _messageBus.SendMessage(enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return NotFound(exception.Message);
            }
        }


        /// <summary>
        /// Metoda generuje dokument PDF na podstawie ustawień przekazanych w parametrze.
        /// </summary>
        /// <param name="settings">Ustawienia dokumentu PDF na podstawie których ma być wygenerowany PDF.</param>
        /// <param name="documentId">Numer ID dokumentu sprzedaży.</param>
        /// <returns>Model danych dokumentu PDF</returns>
        /// <response code="OK">Model danych dokumentu PDF.</response>
        /// <response code="NotFound">W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży</response>
        /// <response code="BadRequest">W przypadku gdy charakter dokumentu nie jest obsługiwany</response>
        /// <response code="BadRequest">W przypadku gdy model jest niepoprawny.</response>
        [HttpPatch, WebApiRoute("PDF", false, true), WebApiRoute("PDF/{documentId:int}", true, true), 
        ValidateModelState,
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(PDF)),
        SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży", typeof(string)),
        SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy charakter dokumentu nie jest obsługiwany", typeof(string)),
        SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy model jest niepoprawny.", typeof(string))]
        public IHttpActionResult GetPDF([FromBody] PDFSettings settings, int documentId)
        {
            try
            {
                // Here printNote is taken from the body's PrintNote, and the whole settings object
                // is passed on. The route has no printNote segment in this variant.
                return Ok(_salesReportService.GetPDF(documentId, settings.PrintNote, settings));
            }
            catch (SaleDocumentNotFoundException exception)
            {
                _messageBus.SendMessage(enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return NotFound(exception.Message);
            }
            catch (ModelStateIsInvalidException exception)
            {
                // The ModelState errors are written in full to the error log and are also returned
                // to the client together with the message.
                _logService.Error($"{Request.RequestUri}{Environment.NewLine}{ToString(exception.ModelState)}");
                return BadRequest(exception.Message, exception.ModelState);
            }
            catch (NotSupportedDocumentCharacterException exception)
            {
                _logService.Warn($"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return BadRequest(exception.Message);
            }
        }

        /// <summary>
        /// Metoda generuje dokument PDF na podstawie ustawień przekazanych w parametrze.
        /// </summary>
        /// <param name="settings">Ustawienia dokumentu PDF na podstawie których ma być wygenerowany PDF.</param>
        /// <param name="documentNumber">Numer dokumentu sprzedaży.</param>
        /// <param name="buffer">Parametr wskazujacy czy dokument jest pobrany z buffora, false nie z bufora, true z bufora.</param> 
        /// <returns>Model danych dokumentu PDF</returns>
        /// <response code="OK">Model danych dokumentu PDF.</response>
        /// <response code="NotFound">W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży</response>
        /// <response code="BadRequest">W przypadku gdy charakter dokumentu nie jest obsługiwany</response>
        /// <response code="BadRequest">W przypadku gdy model jest niepoprawny.</response>
        [HttpPatch, WebApiRoute("PDF", false, true), WebApiRoute("PDF/{documentNumber}/{buffer:bool=false}", true, true),
        ValidateModelState, 
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(PDF)),
        SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy nie odnaleziono żądanego dokumentu sprzedaży", typeof(string)),
        SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy charakter dokumentu nie jest obsługiwany", typeof(string)),
        SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy model jest niepoprawny.", typeof(string))]
        public IHttpActionResult GetPDF([FromBody] PDFSettings settings, string documentNumber, bool buffer = false)
        {
            try
            {
                // Same as the id variant, but the document is looked up by number using the buffer
                // switch.
                return Ok(_salesReportService.GetPDF(documentNumber, buffer, settings.PrintNote, settings));
            }
            catch (SaleDocumentNotFoundException exception)
            {
                _messageBus.SendMessage(enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return NotFound(exception.Message);
            }
            catch (ModelStateIsInvalidException exception)
            {
                _logService.Error($"{Request.RequestUri}{Environment.NewLine}{ToString(exception.ModelState)}");
                return BadRequest(exception.Message, exception.ModelState);
            }
            catch (NotSupportedDocumentCharacterException exception)
            {
                _logService.Warn($"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return BadRequest(exception.Message);
            }
        }

        /// <summary>
        /// Metoda pobiera jedną stronę dokumentów sprzedaży spośród wymienionych w zadaniu 4.8.15 definicji tasków.
        /// </summary>
        /// <param name="page">Numer strony</param>
        /// <param name="size">Wielkość strony</param>
        /// <param name="orderBy">Numer w enum enumOrderByType</param>
        /// <returns>Obiekt typu Page</returns>
        /// <response code="OK">Obiekt typu Page</response>
        /// <response code="BadRequest">W przypadku gdy wartość parametru jest nieprawidłowa.</response>
        [HttpGet, WebApiRoute("Page", false, true, Name = "SalesPage"),
            WebApiRoute("Page/{page:int}/{size:int}/{orderBy:int}", true, true, Name = "SalesVersionedPage"),
       SwaggerResponse(HttpStatusCode.OK, Type = typeof(Page<SaleDocumentListElement>)),
        SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy wartość parametru jest nieprawidłowa.", typeof(string))]
        public IHttpActionResult GetPagedDocument(int page, int size, Interface.Enums.enumOrderByType orderBy)
        {
            try
            {
                // Pagination is checked before the enum, so a bad page or size is reported ahead
                // of a bad orderBy.
                ValidatePagination(page, size);
                // Model binding accepts any integer for enumOrderByType; for example, orderBy=99
                // binds without error. IsDefined rejects values that have no named member.
                if (!Enum.IsDefined(typeof(Interface.Enums.enumOrderByType), orderBy))
                {
                    throw new InvalidParameterValueException("orderBy", "Wartość pola nie znajduje się w zakresie wyliczenia enumOrderByType.");
                }
                var pageModel = _salesService.GetPagedDocument(page, size, orderBy);
                // The links are built from the page number, size and order in pageModel, not from
                // the request arguments, so they follow whatever the service actually returned.
                pageModel.NextPage = GenerateNextPageLink(pageModel.TotalItems, pageModel.LimitPerPage, pageModel.PageNumber, 
                    (int)pageModel.OrderBy);
                // The previous link needs no total count; the current page and size are enough to
                // step back.
                pageModel.PreviousPage = GeneratePreviousPageLink(pageModel.LimitPerPage, pageModel.PageNumber, 
                    (int)pageModel.OrderBy);
                return Ok(pageModel);
            }
            catch (InvalidParameterValueException exception)
            {
                _messageBus.SendMessage(enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return BadRequest(exception.Message);
            }
        }

        /// <summary>
        /// Metoda pobiera dokumenty sprzedaży wybranych typów z zadanego zakresu dat.
        /// </summary>
        /// <param name="filter">Lista wybranych typów dokumentów</param>
        /// <param name="dateFrom">Data OD zakresu</param>
        /// <param name="dateTo">Data DO zakresu</param>
        /// <returns>Tablica elementów typu <see cref="SaleDocumentListElement"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="SaleDocumentListElement"/>.</response>
        /// <response code="BadRequest">W przypadku gdy wartość parametru jest nieprawidłowa.</response>
        [HttpGet, WebApiRoute("Filter/ByDocumentTypes", false, true), WebApiRoute("ByDocumentTypes/{dateFrom:datetime?}/{dateTo:datetime?}", true, true),
        ValidateModelState,
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<SaleDocumentListElement>)),
        SwaggerResponse(HttpStatusCode.NotFound, "W przypadku gdy podany typ dokumentu sprzedaży nie został odnaleziony jako charakter dokumentu sprzedaży", typeof(string)),
        SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy wartość parametru [dateFrom] jest większa niż większa niż wartość parametru [dateTo]", typeof(string)),
        SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku gdy model jest niepoprawny.", typeof(string)),
        SwaggerResponse(HttpStatusCode.BadRequest, "W przypadku błędu wykonania procedury SQL", typeof(string))]
        public IHttpActionResult GetDocumentTypesWithRange([FromBody] FilterDocumentType filter,
            [FromUri] DateTime? dateFrom = null, [FromUri] DateTime? dateTo = null)
        {
            try
            {
                // filter is bound from the request body while the dates come from the URI. The
                // range is checked before any SQL runs.
                DateRange dateRange = ValidateDateRange(dateFrom, dateTo);
                return Ok(_salesService.RetrieveOrdersByTypesAndRange(filter, dateRange.DateFrom, dateRange.DateTo));
            }
            catch (InvalidDateRangeException exception)
            {
                _messageBus.SendMessage(enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                return BadRequest(exception.Message);
            }
            catch (InvalidSaleDocumentTypeCodeException exception)
            {
                _messageBus.SendMessage(enumMessageType.Error, $"{Request.RequestUri}{Environment.NewLine}{exception.Message}");
                // A type code that is not a known sales document character is answered with 404,
                // not 400.
                return NotFound(exception.Message);
            }
            catch (SqlException exception)
            {
                // SQL failures are answered with 400 and the driver's message. The full exception,
                // with its stack trace, goes only to the log.
                _logService.Error($"{Request.RequestUri}{Environment.NewLine}{exception}");
                return BadRequest($"Błąd wykonania procedury SQL: {exception.Message}");
            }
            catch (ModelStateIsInvalidException exception)
            {
                _logService.Error($"{Request.RequestUri}{Environment.NewLine}{ToString(exception.ModelState)}");
                return BadRequest(exception.Message, exception.ModelState);
            }
        }

        /// <summary>
        /// Metoda pobiera dokumenty z parametrami runtime (zdefiniowane przez klienta)
        /// </summary>
        /// <returns>Tablica elementów typu <see cref="DocumentExternalMetadataModel"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="DocumentExternalMetadataModel"/>.</response>
        [HttpGet, WebApiRoute("ExternalMetadata", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(DocumentExternalMetadataModel))]
        public async Task<IHttpActionResult> GetDocumentExternalMetadata()
        {
            // Only metadata records whose document type is Sale are read.
            var documents = await _documentExternalMetadataRepository.GetDocumentExternalByDocumentTypeAsync(enumDocumentType.Sale);
            // The metadata is Base64-encoded in place on the returned models. These objects now
            // hold the encoded form and should not be saved back as they are.
            documents.ForEach(document => document.ExternalMetadata = document.ExternalMetadata.EncodeBase64());
            return Ok(documents);
        }

        /// <summary>
        /// Metoda zapisuje ExternalMetadata dokumentów sprzedaży
        /// </summary>
        /// <param name="saleExternalMetadata">Dane dokumentu sprzedaży do zaktualizowania.</param>
        /// <response code="Ok">Dokument został zapisany.</response>
        /// <response code="BadRequest">Wartość ExternalMetadata nie jest w formacie Base64.</response>
        [WebApiRoute("ExternalMetadata", true, true),
        HttpPatch,
        SwaggerResponse(HttpStatusCode.OK),
        SwaggerResponse(HttpStatusCode.BadRequest, "Wartość ExternalMetadata nie jest w formacie Base64.")]
        public async Task<IHttpActionResult> UpdateDocumentsExternalMetadata(IEnumerable<DocumentExternalMetadata> saleExternalMetadata)
        {
            try
            {
                // All items are checked before any lookup, so one value that is not valid Base64
                // rejects the whole batch and nothing is saved. A null body makes Any throw
                // ArgumentNullException, which the general catch turns into 400.
                if (saleExternalMetadata.Any(s => !s.ExternalMetadata.IsBase64Decodable()))
                    throw new InvalidParameterValueException(nameof(DocumentExternalMetadata.ExternalMetadata), @"Wartość ExternalMetadata nie jest w formacie Base64.");

                // Select is lazy. The lookups below run only when SaveOrUpdateObjectsAsync
                // enumerates updateObjects, and they would run again on every further enumeration,
                // creating fresh models for missing records each time.
                var updateObjects = saleExternalMetadata.Select(externalMetadata =>
                {
                    var documentExternalMetadata = _documentExternalMetadataRepository
                        .GetDocumentExternalMetadataByDocumentIdAndDocumentType(externalMetadata.DocumentId, enumDocumentType.Sale);

                    // If no record exists for this document, a new Sale model is created;
                    // otherwise the existing record is kept and only its metadata is replaced. Two
                    // items with the same DocumentId are looked up separately, and both go into
                    // the save.
                    if (documentExternalMetadata == null)
                    {
                        documentExternalMetadata = new DocumentExternalMetadataModel
                        {
                            DocumentId = externalMetadata.DocumentId,
                            DocumentType = enumDocumentType.Sale,
                            ExternalMetadata = externalMetadata.ExternalMetadata.DecodeBase64()
                        };
                    }
                    else
                    {
                        // The decoded value is what gets stored. The read endpoints encode it
                        // again on the way out.
                        documentExternalMetadata.ExternalMetadata = externalMetadata.ExternalMetadata.DecodeBase64();
                    }

                    return documentExternalMetadata;
                });

                // Because of the deferred Select, exceptions from the per-item lookups surface
                // here during enumeration and fall through to the general catch.
                await _documentExternalMetadataRepository.SaveOrUpdateObjectsAsync(updateObjects);
                return Ok();
            }
            catch (InvalidParameterValueException exception)
            {
                _logService.Error($"{Request.RequestUri}{Environment.NewLine}{exception}");
                return BadRequest(exception.Message);
            }
            catch (Exception exception)
            {
                // Every other failure, including repository errors, also becomes 400 and returns
                // the exception message.
                _logService.Error($"{Request.RequestUri}{Environment.NewLine}{exception}");
                return BadRequest(exception.Message);
            }
        }
        #endregion Sprawdzenie poprawności zaimplementowania interfejsu

        /// <summary>
        /// Metoda pobiera dostępne typy przychodów.
        /// </summary>
        /// <returns>Tablica elementów typu <see cref="DocumentType"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="DocumentType"/>.</response>
        [HttpGet, WebApiRoute("DEXDocumentTypes", false, true), WebApiRoute("DEXDocumentTypes", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<DocumentType>))]

        public IHttpActionResult GetDEXDocumentTypes()
        {
            // The document-type endpoints return the type service's result directly with no error
            // mapping. Failures reach the filters on the class.
            return Ok(_salesDocumentTypeService.GetDEXDocumentTypes());
        }

        /// <summary>
        /// Metoda pobiera dostępne typy faktur VAT.
        /// </summary>
        /// <returns>Tablica elementów typu <see cref="DocumentType"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="DocumentType"/>.</response>
        [HttpGet, WebApiRoute("FVSMDocumentTypes", false, true), WebApiRoute("FVSMDocumentTypes", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<DocumentType>))]

        public IHttpActionResult GetFVSMDocumentTypes()
        {
            return Ok(_salesDocumentTypeService.GetFVSMDocumentTypes());
        }

        /// <summary>
        /// Metoda pobiera dostępne typy sprzedaży detalicznej.
        /// </summary>
        /// <returns>Tablica elementów typu <see cref="DocumentType"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="DocumentType"/>.</response>
        [HttpGet, WebApiRoute("FVSDocumentTypes", false, true), WebApiRoute("FVSDocumentTypes", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<DocumentType>))]

        public IHttpActionResult GetFVSDocumentTypes()
        {
            return Ok(_salesDocumentTypeService.GetFVSDocumentTypes());
        }

        /// <summary>
        /// Metoda pobiera dostępne typy faktury walutowych.
        /// </summary>
        /// <returns>Tablica elementów typu <see cref="DocumentType"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="DocumentType"/>.</response>
        [HttpGet, WebApiRoute("FVWDocumentTypes", false, true), WebApiRoute("FVWDocumentTypes", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<DocumentType>))]

        public IHttpActionResult GetFVWDocumentTypes()
        {
            return Ok(_salesDocumentTypeService.GetFVWDocumentTypes());
        }

        /// <summary>
        /// Metoda pobiera dostępne typy paragonów.
        /// </summary>
        /// <returns>Tablica elementów typu <see cref="DocumentType"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="DocumentType"/>.</response>
        [HttpGet, WebApiRoute("SKODocumentTypes", false, true), WebApiRoute("SKODocumentTypes", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<DocumentType>))]

        public IHttpActionResult GetSKODocumentTypes()
        {
            return Ok(_salesDocumentTypeService.GetSKODocumentTypes());
        }

        /// <summary>
        /// Metoda pobiera dostępne typy paragonów zwrotu.
        /// </summary>
        /// <returns>Tablica elementów typu <see cref="DocumentType"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="DocumentType"/>.</response>
        [HttpGet, WebApiRoute("SKWDocumentTypes", false, true), WebApiRoute("SKWDocumentTypes", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<DocumentType>))]

        public IHttpActionResult GetSKWDocumentTypes()
        {
            return Ok(_salesDocumentTypeService.GetSKWDocumentTypes());
        }

        /// <summary>
        /// Metoda pobiera dostępne typy paragonów zwrotu.
        /// </summary>
        /// <returns>Tablica elementów typu <see cref="DocumentType"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="DocumentType"/>.</response>
        [HttpGet, WebApiRoute("PARDocumentTypes", false, true), WebApiRoute("PARDocumentTypes", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<DocumentType>))]

        public IHttpActionResult GetPARDocumentTypes()
        {
            return Ok(_salesDocumentTypeService.GetPARDocumentTypes());
        }

        /// <summary>
        /// Metoda pobiera dostępne typy rachunków-faktur.
        /// </summary>
        /// <returns>Tablica elementów typu <see cref="DocumentType"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="DocumentType"/>.</response>
        [HttpGet, WebApiRoute("SRSDocumentTypes", false, true), WebApiRoute("SRSDocumentTypes", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<DocumentType>))]

        public IHttpActionResult GetSRSDocumentTypes()
        {
            return Ok(_salesDocumentTypeService.GetSRSDocumentTypes());
        }

        /// <summary>
        /// Metoda pobiera dostępne typy rozchodów.
        /// </summary>
        /// <returns>Tablica elementów typu <see cref="DocumentType"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="DocumentType"/>.</response>
        [HttpGet, WebApiRoute("REXDocumentTypes", false, true), WebApiRoute("REXDocumentTypes", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<DocumentType>))]

        public IHttpActionResult GetREXDocumentTypes()
        {
            return Ok(_salesDocumentTypeService.GetREXDocumentTypes());
        }

        /// <summary>
        /// Metoda pobiera dostępne typy przyjęć zewnętrznych.
        /// </summary>
        /// <returns>Tablica elementów typu <see cref="DocumentType"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="DocumentType"/>.</response>
        [HttpGet, WebApiRoute("RUSDocumentTypes", false, true), WebApiRoute("RUSDocumentTypes", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<DocumentType>))]

        public IHttpActionResult GetRUSDocumentTypes()
        {
            return Ok(_salesDocumentTypeService.GetRUSDocumentTypes());
        }

        /// <summary>
        /// Metoda pobiera dostępne typy wydań zewnętrznych.
        /// </summary>
        /// <returns>Tablica elementów typu <see cref="DocumentType"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="DocumentType"/>.</response>
        [HttpGet, WebApiRoute("WDTDocumentTypes", false, true), WebApiRoute("WDTDocumentTypes", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<DocumentType>))]

        public IHttpActionResult GetWDTDocumentTypes()
        {
            return Ok(_salesDocumentTypeService.GetWDTDocumentTypes());
        }


        /// <summary>
        /// Metoda pobiera dostępne typy dokumentów sprzedażowych obsługujących kaucje.
        /// </summary>
        /// <returns>Tablica elementów typu <see cref="DocumentType"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="DocumentType"/>.</response>
        [HttpGet, WebApiRoute("DXKDocumentTypes", false, true), WebApiRoute("DXKDocumentTypes", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<DocumentType>))]

        public IHttpActionResult GetDXKDocumentTypes()
        {
            return Ok(_salesDocumentTypeService.GetDXKDocumentTypes());
        }

        /// <summary>
        /// Metoda pobiera dostępne typy paragonów z kaucją.
        /// </summary>
        /// <returns>Tablica elementów typu <see cref="DocumentType"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="DocumentType"/>.</response>
        [HttpGet, WebApiRoute("PRKDocumentTypes", false, true), WebApiRoute("PRKDocumentTypes", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<DocumentType>))]

        public IHttpActionResult GetPRKDocumentTypes()
        {
            return Ok(_salesDocumentTypeService.GetPRKDocumentTypes());
        }

        /// <summary>
        ///  Metoda pobiera dostępne typy rachunków-faktur z kaucją.
        /// </summary>
        /// <returns>Tablica elementów typu <see cref="DocumentType"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="DocumentType"/>.</response>
        [HttpGet, WebApiRoute("SRKDocumentTypes", false, true), WebApiRoute("SRKDocumentTypes", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<DocumentType>))]

        public IHttpActionResult GetSRKDocumentTypes()
        {
            return Ok(_salesDocumentTypeService.GetSRKDocumentTypes());
        }

        /// <summary>
        /// Metoda pobiera dostępne typy rozchodów zewnętrznych z kaucją.
        /// </summary>
        /// <returns>Tablica elementów typu <see cref="DocumentType"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="DocumentType"/>.</response>
        [HttpGet, WebApiRoute("RKSDocumentTypes", false, true), WebApiRoute("RKSDocumentTypes", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<DocumentType>))]

        public IHttpActionResult GetRKSDocumentTypes()
        {
            return Ok(_salesDocumentTypeService.GetRKSDocumentTypes());
        }

        /// <summary>
        /// Metoda pobiera dostępne typy przychodów zewnętrznych z kaucją.
        /// </summary>
        /// <returns>Tablica elementów typu <see cref="DocumentType"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="DocumentType"/>.</response>
        [HttpGet, WebApiRoute("RXKDocumentTypes", false, true), WebApiRoute("RXKDocumentTypes", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<DocumentType>))]

        public IHttpActionResult GetRXKDocumentTypes()
        {
            return Ok(_salesDocumentTypeService.GetRXKDocumentTypes());
        }

        /// <summary>
        /// Metoda pobiera dostępne typy faktur VAT z kaucją.
        /// </summary>
        /// <returns>Tablica elementów typu <see cref="DocumentType"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="DocumentType"/>.</response>
        [HttpGet, WebApiRoute("FVMKDocumentTypes", false, true), WebApiRoute("FVMKDocumentTypes", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<DocumentType>))]

        public IHttpActionResult GetFVMKDocumentTypes()
        {
            return Ok(_salesDocumentTypeService.GetFVMKDocumentTypes());
        }

        /// <summary>
        /// Metoda pobiera dostępne typy zapasowo-obrotowe z kaucją.
        /// </summary>
        /// <returns>Tablica elementów typu <see cref="DocumentType"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="DocumentType"/>.</response>
        [HttpGet, WebApiRoute("FKSDocumentTypes", false, true), WebApiRoute("FKSDocumentTypes", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<DocumentType>))]

        public IHttpActionResult GetFKSDocumentTypes()
        {
            return Ok(_salesDocumentTypeService.GetFKSDocumentTypes());
        }

        /// <summary>
        /// Metoda pobiera dostępne typy zapasowo-obrotowe walutowe z kaucją.
        /// </summary>
        /// <returns>Tablica elementów typu <see cref="DocumentType"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="DocumentType"/>.</response>
        [HttpGet, WebApiRoute("FKWDocumentTypes", false, true), WebApiRoute("FKWDocumentTypes", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<DocumentType>))]

        public IHttpActionResult GetFKWDocumentTypes()
        {
            return Ok(_salesDocumentTypeService.GetFKWDocumentTypes());
        }

        /// <summary>
        /// Metoda pobiera dostępne typy paragonów z kaucją.
        /// </summary>
        /// <returns>Tablica elementów typu <see cref="DocumentType"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="DocumentType"/>.</response>
        [HttpGet, WebApiRoute("SKKDocumentTypes", false, true), WebApiRoute("SKKDocumentTypes", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<DocumentType>))]
        public IHttpActionResult GetSKKDocumentTypes()
        {
            return Ok(_salesDocumentTypeService.GetSKKDocumentTypes());
        }

        /// <summary>
        /// Metoda pobiera dostępne typy paragonów zwrotu z kaucją.
        /// </summary>
        /// <returns>Tablica elementów typu <see cref="DocumentType"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="DocumentType"/>.</response>
        [HttpGet, WebApiRoute("SKWKDocumentTypes", false, true), WebApiRoute("SKWKDocumentTypes", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<DocumentType>))]
        public IHttpActionResult GetSKWKDocumentTypes()
        {
            return Ok(_salesDocumentTypeService.GetSKWKDocumentTypes());
        }

        /// <summary>
        /// Metoda pobiera dostępne typy rachunków-faktur z kaucją.
        /// </summary>
        /// <returns>Tablica elementów typu <see cref="DocumentType"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="DocumentType"/>.</response>
        [HttpGet, WebApiRoute("WKSDocumentTypes", false, true), WebApiRoute("WKSDocumentTypes", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<DocumentType>))]
        public IHttpActionResult GetWKSDocumentTypes()
        {
            return Ok(_salesDocumentTypeService.GetWKSDocumentTypes());
        }

        /// <summary>
        /// Metoda pobiera dostępne typy wydań zewnętrznych z kaucją.
        /// </summary>
        /// <returns>Tablica elementów typu <see cref="DocumentType"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="DocumentType"/>.</response>
        [HttpGet, WebApiRoute("WDTKDocumentTypes", false, true), WebApiRoute("WDTKDocumentTypes", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<DocumentType>))]

        public IHttpActionResult GetWDTKDocumentTypes()
        {
            return Ok(_salesDocumentTypeService.GetWDTKDocumentTypes());
        }

        /// <summary>
        /// Metoda pobiera dostępne serie dla wskazanego typu dokumentu.
        /// </summary>
        /// <returns>Tablica elementów typu <see cref="DocumentSeries"/>.</returns>
        /// <response code="OK">Tablica elementów typu <see cref="DocumentSeries"/>.</response>
        [HttpGet, WebApiRoute("DocumentSeries", false, true), WebApiRoute("DocumentSeries", true, true),
        SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<DocumentType>))]
        public IHttpActionResult GetDocumentSeries(int documentTypeId)
        {
            // documentTypeId is not in the route template, so it is bound from the query string,
            // as in DocumentSeries?documentTypeId=5.
            var series = _salesDocumentTypeService.GetDocumentSeries(documentTypeId);
            return Ok(series);
        }
    }
}
