/*
 * Reads sale correction documents and their correction chains, and creates new correction
 * documents through a pooled HMF connection. Reads first confirm that the document exists through
 * SaleDocumentDataAdapter. They then load models through SaleCorrectionDataAdapter, turn them into
 * view models with the injected mappers, and attach any stored external metadata. SaveNew turns
 * any request into the V2026_1 issue type, checks it against the previous document and validates
 * new positions. It then hands off to save, which fills a CIORec field by field inside one
 * PerformAction callback, imports it and, if asked, issues the document. Validation problems are
 * gathered in the inherited ModelState and raised as ModelStateIsInvalidException, and the chf
 * property keeps the CHFactory resolved by the latest save on this instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PrilaDex.HMF.Objects;
using PrilaDex.WebAPI.Base;
using PrilaDex.WebAPI.Base.Enums;
using PrilaDex.WebAPI.Base.ExtensionMethods;
using PrilaDex.WebAPI.Core.Base;
using PrilaDex.WebAPI.Core.Exceptions;
using PrilaDex.WebAPI.HMFConnection.Interfaces;
using AutoMapper;
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Interface.Sales.ViewModels;
using PrilaDex.WebAPI.Interfaces;
using PrilaDex.WebAPI.Module.Common;
using PrilaDex.WebAPI.Module.Common.DataAdapters;
using PrilaDex.WebAPI.Module.Common.Exceptions;
using PrilaDex.WebAPI.Module.Common.Interfaces;
using PrilaDex.WebAPI.Module.Common.Repositories;
using PrilaDex.WebAPI.Module.Sales.DataAdapters;
using PrilaDex.WebAPI.Module.Sales.Exceptions;
using PrilaDex.WebAPI.Module.Sales.Interfaces;
using PrilaDex.WebAPI.Module.Sales.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Sales.Models;
using Lorvomex.WebApi.Infrastructure.Repositories;
using Unity;
using Unity.Resolution;
using CorrectionIssueV20262 = PrilaDex.WebAPI.Interface.Sales.ViewModels.CorrectionIssue.V2026_1.SaleCorrectionIssue;
using Lorvomex.WebApi.Infrastructure.DatabaseModels;

namespace PrilaDex.WebAPI.Module.Sales.Services
{
    /// <summary>
    /// Service behind ISalesCorrectionService. It relies on ModelState, NotFound, CustomError,
    /// Validate, ValidateSave and ValidateHMFErrors from ValidationService to collect errors and to
    /// wrap HMF calls.
    /// </summary>
    public class SalesCorrectionService : ValidationService, ISalesCorrectionService
    {
        /// <summary>
        /// Every save runs inside PerformAction on this pool, whose callback receives a factory and
        /// a Unity container from which the HMF objects are resolved.
        /// </summary>
        private readonly IHmfConnectionPool _hmfConnectionPool;
        /// <summary>
        /// The Lazy adapters are only built on their first .Value access, so a path that never
        /// touches one does not create it.
        /// </summary>
        private readonly Lazy<SaleCorrectionDataAdapter> _saleCorrectionDataAdapter;
        private readonly Lazy<SaleDocumentDataAdapter> _saleDocumentDataAdapter;
        private readonly Lazy<SaleDocumentTypeDataAdapter> _saleDocumentTypeDataAdapter;
        private readonly ISaleCorrectionMapper _saleCorrectionMapper;
        private readonly ISaleCorrectionPositionMapper _saleCorrectionPositionMapper;
        private readonly ISaleDocumentCorrectionMapper _saleDocumentCorrectionMapper;
        private readonly IDebuggableManager _debuggableManager;
        private readonly IPositionValidator _positionValidator;
        /// <summary>
        /// Used only when a payment registry has to be matched by bank account number.
        /// </summary>
        private readonly Lazy<PaymentRegistryDataAdapter> _paymentRegistryDataAdapter;
        /// <summary>
        /// Consulted in save to decide whether the currency rate date is moved back one day.
        /// </summary>
        private readonly IWorkParameterRepository _workParameterRepository;
        /// <summary>
        /// Holds external metadata keyed by document id and document type. getSaleDocument reads it
        /// and SaveExternalMetadata writes it.
        /// </summary>
        private readonly IDocumentExternalMetadataRepository _documentExternalMetadataRepository;
        /// <summary>
        /// AutoMapper instance, used only to convert a SaleCorrectionIssue that is not already the
        /// V2026_1 type.
        /// </summary>
        private readonly Lazy<IMapper> _mapper;

        /// <summary>
        /// Holds the CHFactory resolved in save. Its messages are cleared before the import and
        /// again in the finally block, so messages from one save are not reported as errors of the
        /// next save on this instance.
        /// </summary>
        private CHFactory chf
        {
            get => _chf;
            set => _chf = value;
        }

        /// <summary>
        /// Stores the injected dependencies and resolves none of the Lazy values.
        /// </summary>
        public SalesCorrectionService(
            IHmfConnectionPool  hmfConnectionPool,

            Lazy<SaleCorrectionDataAdapter> saleCorrectionDataAdapter,
            Lazy<SaleDocumentDataAdapter> saleDocumentDataAdapter,
            Lazy<SaleDocumentTypeDataAdapter> saleDocumentTypeDataAdapter,
            ISaleCorrectionMapper saleCorrectionMapper,
            ISaleCorrectionPositionMapper saleCorrectionPositionMapper,
            ISaleDocumentCorrectionMapper saleDocumentCorrectionMapper,
            IDebuggableManager debuggableManager,
            IPositionValidator positionValidator,
            Lazy<PaymentRegistryDataAdapter> paymentRegistryDataAdapter,
            Lazy<IsExistDataAdapter> isExistDataAdapter,
            IWorkParameterRepository workParameterRepository,
            IDocumentExternalMetadataRepository documentExternalMetadataRepository,
            Lazy<IMapper> mapper)
        {
            _hmfConnectionPool = hmfConnectionPool;

            _saleCorrectionDataAdapter = saleCorrectionDataAdapter;
            _saleDocumentDataAdapter = saleDocumentDataAdapter;
            _saleDocumentTypeDataAdapter = saleDocumentTypeDataAdapter;
            _saleCorrectionMapper = saleCorrectionMapper;
            _saleCorrectionPositionMapper = saleCorrectionPositionMapper;
            _saleDocumentCorrectionMapper = saleDocumentCorrectionMapper;
            _debuggableManager = debuggableManager;
            _positionValidator = positionValidator;
            _paymentRegistryDataAdapter = paymentRegistryDataAdapter;
            _workParameterRepository = workParameterRepository;
            _documentExternalMetadataRepository = documentExternalMetadataRepository;
            _mapper = mapper;
        }

        /// <summary>
        /// Returns the correction view of a sale document by id. IsSaleDocumentExist must return a
        /// positive value, otherwise SaleDocumentNotFoundException is thrown with the id.
        /// </summary>
        public SaleCorrection GetSaleCorrection(int id)
        {
            if (_saleDocumentDataAdapter.Value.IsSaleDocumentExist(id) > 0)
                return getSaleDocument(id);
            else
                throw new SaleDocumentNotFoundException(id);
        }

        /// <summary>
        /// Lookup by number: IsSaleDocumentExist receives the number and the buffer flag unchanged
        /// and returns the document id, which is then loaded. A result of zero or less throws
        /// SaleDocumentNotFoundException carrying the number.
        /// </summary>
        public SaleCorrection GetSaleCorrection(string number, bool buffer)
        {
            var idDocument = _saleDocumentDataAdapter.Value.IsSaleDocumentExist(number, buffer);
            if (idDocument > 0)
                return getSaleDocument(idDocument);
            else
                throw new SaleDocumentNotFoundException(number);
        }

        /// <summary>
        /// Shared loader for both GetSaleCorrection overloads; callers have already confirmed that
        /// the id exists.
        /// </summary>
        private SaleCorrection getSaleDocument(int id)
        {
            int character = _saleDocumentDataAdapter.Value.GetSaleDocumentCharacter(id);

            // The character is accepted if it is defined in either
            // enumSupportedCorrectionCharacters or enumAdvancePaymentCorrectionCharacters; only a
            // value found in neither throws.
            if (!Enum.IsDefined(typeof(enumSupportedCorrectionCharacters), character) && !Enum.IsDefined(typeof(enumAdvancePaymentCorrectionCharacters), character))
                throw new NotSupportedDocumentCharacterException(character);

            // The header and its positions come from two separate calls to the same adapter, both
            // keyed by the same id.
            SaleCorrectionModel document = _saleCorrectionDataAdapter.Value.GetObject(id);
            List<SaleCorrectionPositionModel> positions = _saleCorrectionDataAdapter.Value.GetPositionList(id);

            SaleCorrection result = _saleCorrectionMapper.Map(document);
            // Positions are attached only when the header mapper returned an object.
            if (result != null)
                result.Positions = _saleCorrectionPositionMapper.Map(positions);

            DocumentExternalMetadataModel model = _documentExternalMetadataRepository.GetDocumentExternalMetadataByDocumentIdAndDocumentType(result.Id, enumDocumentType.Sale);
            // When no metadata row exists, DocumentExternalMetadata is set to an empty string
            // rather than null.
            result.DocumentExternalMetadata = model?.ExternalMetadata ?? string.Empty;
            return result;
        }

        /// <summary>
        /// Returns the chain of corrections for a document id, with the same existence check and
        /// exception as GetSaleCorrection.
        /// </summary>
        public List<SaleDocumentCorrection> GetSaleCorrectionSequence(int documentId)
        {
            if (_saleDocumentDataAdapter.Value.IsSaleDocumentExist(documentId) > 0)
                return getSaleCorrectionSequence(documentId);
            else
                throw new SaleDocumentNotFoundException(documentId);
        }

        /// <summary>
        /// Lookup by number: the id returned by IsSaleDocumentExist is reused to load the chain,
        /// and zero or less throws with the number.
        /// </summary>
        public List<SaleDocumentCorrection> GetSaleCorrectionSequence(string documentNumber, bool buffer)
        {
            var idDocument = _saleDocumentDataAdapter.Value.IsSaleDocumentExist(documentNumber, buffer);
            if (idDocument > 0)
                return getSaleCorrectionSequence(idDocument);
            else
                throw new SaleDocumentNotFoundException(documentNumber);
        }

        /// <summary>
        /// Loads all correction sequence models for the document and maps the whole list in a
        /// single mapper call.
        /// </summary>
        private List<SaleDocumentCorrection> getSaleCorrectionSequence(int documentId)
        {
            List<SaleDocumentCorrectionModel> model = _saleCorrectionDataAdapter.Value.GetCorrectionSequence(documentId);
            return _saleDocumentCorrectionMapper.Map(model);
        }

        /// <summary>
        /// Runs the synchronous SaveNew on a thread-pool thread. The checks and HMF work are
        /// identical, and any exception from SaveNew surfaces when the task is awaited.
        /// </summary>
        public async Task<int> SaveNewAsync(SaleCorrectionIssue corr, bool issue, IssueInvoiceKind invoiceKind)
        {
            return await Task.Run(() => SaveNew(corr, issue, invoiceKind));
        }

        /// <summary>
        /// The token is checked once here and passed to Task.Run, which skips the work if
        /// cancellation happens before it starts. SaveNew itself does not observe the token, so a
        /// save that is already running completes.
        /// </summary>
        public async Task<int> SaveNewAsync(SaleCorrectionIssue corr, bool issue, IssueInvoiceKind invoiceKind, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            return await Task.Run(() => SaveNew(corr, issue, invoiceKind), cancellationToken);
        }

        /// <summary>
        /// Checks a correction request against the document it corrects, then saves it, stores any
        /// external metadata, and returns the id produced by save.
        /// </summary>
        public int SaveNew(SaleCorrectionIssue corr, bool issue, IssueInvoiceKind invoiceKind)
        {
            // A request that is already the V2026_1 type is used as it is; any other
            // SaleCorrectionIssue is mapped with AutoMapper, so the rest of the method handles
            // only one shape.
            var correctionDocument = (corr is CorrectionIssueV20262)
                ? corr as CorrectionIssueV20262
                : _mapper.Value.Map<CorrectionIssueV20262>(corr);
            
            // A MasterDocumentId above zero selects the lookup by id; a null or non-positive id
            // falls back to MasterDocumentNumber.
            var previous = correctionDocument.MasterDocumentId > 0
                ? _saleCorrectionDataAdapter.Value.GetPrevious(correctionDocument.MasterDocumentId.Value)
                : _saleCorrectionDataAdapter.Value.GetPrevious(correctionDocument.MasterDocumentNumber);

            if (previous == null)
                throw new PreviousSaleDocumentNotFoundException(correctionDocument.MasterDocumentId, correctionDocument.MasterDocumentNumber);

            // A previous document whose Buffer equals 1 cannot be corrected yet, so the request
            // stops here.
            if (previous.Buffer == 1)
                throw new PreviousSaleDocumentInBufferException(previous.Oid, previous.DocumentNumber);

            // The previous document may be a regular supported document or an earlier correction,
            // so corrections can be chained on top of each other.
            if (!Enum.IsDefined(typeof(enumSupportedDocumentCharacters), previous.Character) && !Enum.IsDefined(typeof(enumSupportedCorrectionCharacters), previous.Character))
                throw new NotSupportedPreviousDocumentCharacterException(previous.Character);

            // A currency rate and position changes cannot be combined. A CurrencyRate above zero
            // together with at least one position is rejected before anything is written.
            if (correctionDocument.CurrencyRate > 0 && correctionDocument.Positions != null && correctionDocument.Positions.Count > 0)
                throw new SaleDocumentPositionCorrectionNotAllowedException();

            // Each position is projected to its Code when No is null (a new line) and to null when
            // No is set (a change to an existing line). Select keeps the list order, so every
            // index the validator returns is reported under Positions[index].Code in the request.
            if (correctionDocument.Positions != null)
                foreach (var position in _positionValidator.Validate(correctionDocument.Positions.Select(x => x.No == null ? x.Code : null)))
                    NotFound(FullKey($"{nameof(CorrectionIssueV20262.Positions)}[{position.Index}]", "Code"), position.Code);

            // All NotFound entries from the loop above are reported together here, not one at a
            // time.
            if (!ModelState.IsValid)
                throw new ModelStateIsInvalidException(ModelState);

            // Reached only after every check above has passed; save performs the import and, if
            // requested, the issue.
            var id = save(correctionDocument, previous, issue, invoiceKind);

            // Metadata is saved only for a positive id and non-empty text. This happens after save
            // has returned, so it runs outside the PerformAction callback.
            if (id > 0 && !string.IsNullOrEmpty(correctionDocument.DocumentExternalMetadata))
            {
                SaveExternalMetadata(id, enumDocumentType.Sale, correctionDocument.DocumentExternalMetadata);
            }

            return id;
        }

        /// <summary>
        /// Builds the import record and runs ImportSP and, when issue is set, WystawDokument, all
        /// within one PerformAction callback. id starts at -1 and is changed only inside the
        /// callback, so -1 is returned if nothing there assigns it.
        /// </summary>
        private int save(CorrectionIssueV20262 document, SaleDocumentPreviousModel previous, bool issue, IssueInvoiceKind invoiceKind)
        {
            int id = -1, nErr;
            _hmfConnectionPool.PerformAction((factory, container) =>
            {
                {
                    // The factory is kept in chf so that ValidateHMFErrors and the finally block
                    // work on the same instance. Its messages are cleared first so that earlier
                    // messages are not reported as errors of this save.
                    chf = container.Resolve<CHFactory>();
                    chf.ClearAndEmptyKomunikaty();

                    CIORec ioRec = container.Resolve<CIORec>();
                    // The CFunkcja instance is disposed when the using block ends, which is after
                    // the finally block has cleared the messages.
                    using (CFunkcja sp = container.Resolve<CFunkcja>())
                    {
                        try
                        {
                            ioRec.Clear();

                            // TypeCode is resolved to a document type first. An unknown code
                            // records a NotFound entry and aborts at once, and a known type whose
                            // character is not in enumSupportedCorrectionCharacters is rejected.
                            var type = _saleDocumentTypeDataAdapter.Value.GetObject(document.TypeCode);
                            if (type == null)
                            {
                                NotFound("TypeCode", document.TypeCode);
                                throw new ModelStateIsInvalidException(ModelState);
                            }
                            if (!Enum.IsDefined(typeof(enumSupportedCorrectionCharacters), type.Character))
                                throw new NotSupportedDocumentCharacterException(type.Character);

                            // The corrected document is referenced through idDokKoryg when
                            // MasterDocumentId has a value, and otherwise through kodDokKoryg with
                            // the number.
                            if (document.MasterDocumentId != null)
                                ioRec.SetField("idDokKoryg", $"{document.MasterDocumentId}");
                            else
                                ioRec.SetField("kodDokKoryg", document.MasterDocumentNumber);

                            ioRec.SetField("typDk", document.TypeCode.SafeNull());
                            ioRec.SetField("seria", document.Series.SafeNull());
                            
                            if (document.NumberInSeries != null)
                                ioRec.SetField("numerWSerii", $"{document.NumberInSeries}");
                            
                            ioRec.SetField("odebranyPrzez", document.ReceivedBy.SafeNull());
                            ioRec.SetField("opis", document.CorrectionReason.SafeNull());
                            ioRec.SetField("notatka", document.Note.SafeNull());

                            // A correction without its own SaleDate takes the previous document's
                            // sale date. Either value goes through SafeSqlDateTimeOrNow and is
                            // written as yyyy-MM-dd.
                            if (document.SaleDate != null)
                                ioRec.SetField("dataSprzedazy", document.SaleDate.SafeSqlDateTimeOrNow().ToString("yyyy-MM-dd"));
                            else
                                ioRec.SetField("dataSprzedazy", previous.SaleDate.SafeSqlDateTimeOrNow().ToString("yyyy-MM-dd"));
                            
                            ioRec.SetField("dataWystawienia", document.IssueDate.SafeSqlDateTimeOrNow().ToString("yyyy-MM-dd"));

                            CFormaPl paymentForm = null;
                            // Payment forms are loaded only when PaymentFormId is above zero.
                            // Otherwise paymentForm stays null, and the payment term below falls
                            // back to the previous document.
                            if (document.PaymentFormId > 0)
                            {
                                CFormyPl formyPl = container.Resolve<CFormyPl>();
                                // Validate wraps the Load call. A non-zero result adds a custom
                                // error and aborts the save.
                                if (Validate(formyPl.Load, true) != 0)
                                {
                                    CustomError("Load", "Nie udało się załadować form płatności.");
                                    throw new ModelStateIsInvalidException(ModelState);
                                }
                                else
                                {
                                    if (document.PaymentFormId > 0)
                                        paymentForm = formyPl.Give(document.PaymentFormId.Value);

                                    // A form that is missing, or that comes back with both id and
                                    // klient equal to zero, is treated as not found.
                                    if (paymentForm == null || (paymentForm.id == 0 && paymentForm.klient == 0))
                                    {
                                        NotFound("PaymentFormId", document.PaymentFormId);
                                        throw new ModelStateIsInvalidException(ModelState);
                                    }
                                }
                            }
                            // The term in days comes from the chosen payment form, or from
                            // previous.Days when no form was given.
                            var paymentFormDays = paymentForm?.termin ?? previous.Days;

                            // An explicit MaturityDate wins. Otherwise the due date is the issue
                            // day plus paymentFormDays: a form with termin 14 gives 14 days after
                            // the issue day, and with no form and previous.Days of 30 it is 30
                            // days after.
                            ioRec.SetField("terminPlatnosci", (document.MaturityDate ?? document.IssueDate.SafeSqlDateTimeOrNow().Date.AddDays(paymentFormDays)).ToString("yyyy-MM-dd"));

                            // The rate block runs only when the previous document has a currency.
                            // The currency always comes from the previous document, not from the
                            // request.
                            if (!string.IsNullOrEmpty(previous.Currency))
                            {
                                CKursy ratesFactory = container.Resolve<CKursy>();
                                
                                // The rate date comes from the correction's own SaleDate, not from
                                // previous.SaleDate. When the work parameter returns PreviousDay,
                                // the date moves back one day, so a sale on a Tuesday looks up
                                // Monday's rate.
                                DateTime? currencyDate = document.SaleDate.SafeSqlDateTimeOrNow();
                                var workCurrency = _workParameterRepository.RetrieveCurrencyWork(enumWayOfSuggestingCurrencyWorkParameter.PreviousDay);
                                if (workCurrency == enumWayOfSuggestingCurrencyWorkParameter.PreviousDay)
                                    currencyDate = currencyDate.Value.AddDays(-1);

                                // Looks up the kxtKursSredni rate type for that date and the
                                // previous document's currency.
                                CKurs rate = ratesFactory.Give(currencyDate.Value
                                                , previous.Currency
                                                , CXKursParams._xTypyKursu.kxtKursSredni
                                                );

                                // A rate supplied by the caller is stored through UstawKurs only
                                // if no rate exists for that date, and it is always written to
                                // kurs. Without a positive CurrencyRate, kurs is left unset.
                                if (document.CurrencyRate > 0)
                                {
                                    if (rate == null)
                                        ratesFactory.UstawKurs(currencyDate.Value
                                                , previous.Currency
                                                , CXKursParams._xTypyKursu.kxtKursSredni
                                                , Convert.ToDouble(document.CurrencyRate));

                                    ioRec.SetField("kurs", $"{document.CurrencyRate}");
                                }
                            }

                            // The registry is matched in this order: by Id when above zero, then
                            // by Code, then by AccountNumber. Each later step runs only while no
                            // registry with a non-zero id has been found.
                            if (document.PaymentRegistry != null)
                            {
                                CRejestr paymentRegistry = null;
                                if (document.PaymentRegistry.Id > 0)
                                    paymentRegistry = container.Resolve<CRejestr>(new ParameterOverride("id", document.PaymentRegistry.Id));
                                if (paymentRegistry == null || paymentRegistry.id == 0)
                                    if (!string.IsNullOrEmpty(document.PaymentRegistry.Code))
                                        paymentRegistry = container.Resolve<CRejestr>(new ParameterOverride("code", document.PaymentRegistry.Code));
                                if (paymentRegistry == null || paymentRegistry.id == 0)
                                    if (!string.IsNullOrEmpty(document.PaymentRegistry.AccountNumber))
                                    {
                                        // More than one registry with the same account number is
                                        // rejected as ambiguous. Exactly one is loaded through the
                                        // container by its Oid, and none leaves the registry
                                        // unresolved.
                                        var paymetRegistries = _paymentRegistryDataAdapter.Value.GetListByAccountNumber(document.PaymentRegistry.AccountNumber);
                                        if (paymetRegistries != null && paymetRegistries.Count > 1)
                                            throw new AmbigousPaymentRegistryBankAccountException();
                                        var registry = paymetRegistries?.FirstOrDefault();
                                        if (registry != null)
                                            paymentRegistry = container.Resolve<CRejestr>(new ParameterOverride("id", registry.Oid));
                                    }

                                // If all three attempts fail, the Id and Code are reported as not
                                // found and the save aborts.
                                if (paymentRegistry == null || paymentRegistry.id == 0)
                                {
                                    NotFound("PaymentRegistry", document.PaymentRegistry.Id, document.PaymentRegistry.Code);
                                    throw new ModelStateIsInvalidException(ModelState);
                                }

                                // Only the resolved registry's kod goes into the Rejestr section,
                                // whichever step found it.
                                ioRec.BeginSection("Rejestr");
                                ioRec.SetField("kod", paymentRegistry.kod);
                                ioRec.EndSection();
                            }

                            // paymentForm is not null here, because the earlier block with the
                            // same condition either assigned it or threw.
                            if (document.PaymentFormId > 0)
                            {
                                ioRec.BeginSection("formaPl");

                                // A positive termin is written next to the name; a term of zero or
                                // less sends the name alone.
                                if (paymentForm.termin > 0)
                                {
                                    ioRec.SetField("nazwa", paymentForm.nazwa);
                                    ioRec.SetField("termin", paymentForm.termin.ToString());
                                }
                                else
                                {
                                    ioRec.SetField("nazwa", paymentForm.nazwa);
                                }

                                ioRec.EndSection();
                            }

                            if (document.Catalog != null)
                            {
                                ioRec.BeginSection("katalog");

                                ioRec.SetField("nazwa", document.Catalog.FullPath.SafeNull());
                                // Booleans in this record are written as the text "1" or "0",
                                // including dodajJesliNowy here and in the rodzaj section.
                                ioRec.SetField("dodajJesliNowy", document.Catalog.AddIfNotExist ? "1" : "0");

                                ioRec.EndSection();
                            }

                            if (document.Kind != null)
                            {
                                ioRec.BeginSection("rodzaj");

                                ioRec.SetField("kod", document.Kind.Code.SafeNull());
                                ioRec.SetField("dodajJesliNowy", document.Kind.AddIfNotExist ? "1" : "0");

                                ioRec.EndSection();
                            }

                            ioRec.SetField("znacznik", $"{document.Marker}");
                            ioRec.SetField("SplitPayment", document.SplitPayment ? "1" : "0");
                            // procedura_SME is copied from the previous document, not taken from
                            // the request.
                            ioRec.SetField("procedura_SME", previous.IsSmeProcedure ? "1" : "0");
                            if (document.JPK_V7Attributes != null)
                            {
                                string enumDocumentAttributes = string.Empty;
                                // Each flag set in JPK_V7Attributes, except the zero value, is
                                // appended with a comma and the last comma is trimmed. Two set
                                // flags therefore give their two names joined by a single comma.
                                foreach (Enum dokTyp in Enum<enumJPK_V7DocumentAttribute>.GetFlags(document.JPK_V7Attributes.Value).Where(x => (int)(enumJPK_V7DocumentAttribute)x != 0))
                                {
                                    enumDocumentAttributes += $"{dokTyp},";
                                }
                                enumDocumentAttributes = enumDocumentAttributes.TrimEnd(',');
                                ioRec.SetField("JPK_V7", enumDocumentAttributes);
                            }
                            // A document type that requires third-party contractor data is
                            // rejected without it. The check comes before ImportSP, so no document
                            // is created.
                            if (type.IsThirdPartyContractorEnabled && document.ThirdPartyContractor == null)
                            {
                                CustomError("ThirdPartyContractor", $"Dokument {type.Code} wymaga wypełnienia danych podmiotu trzeciego, należy użyć analogicznego endpointa dostępnego od wersji 2026.1 z uzupełnionymi danymi: ThirdPartyContractor");
                                throw new ModelStateIsInvalidException(ModelState);
                            }

                            // The buyer, recipient and third-party sections share one layout: a
                            // price-recalculation flag, name and address fields, and a nested kraj
                            // section holding the country symbol.
                            if (document.Buyer != null)
                            {
                                ioRec.BeginSection("DaneKh");
                                ioRec.SetField("przeliczajCeny", document.Buyer.RecalculatePrices ? "1" : "0");

                                ioRec.SetField("KhNazwa", document.Buyer.Data.Name.SafeNull());
                                ioRec.SetField("KhUlica", document.Buyer.Data.Street.SafeNull());
                                ioRec.SetField("KhDomu", document.Buyer.Data.HouseNo.SafeNull());
                                ioRec.SetField("KhLokal", document.Buyer.Data.ApartmentNo.SafeNull());
                                ioRec.SetField("KhNIP", document.Buyer.Data.NIP.SafeNull());
                                ioRec.SetField("KhKodPocz", document.Buyer.Data.PostCode.SafeNull());
                                ioRec.SetField("KhMiasto", document.Buyer.Data.City.SafeNull());

                                ioRec.BeginSection("kraj");
                                ioRec.SetField("symbol", document.Buyer.Data.Country.SafeNull());
                                ioRec.EndSection();

                                ioRec.EndSection();
                            }

                            if (document.Recipient != null)
                            {
                                ioRec.BeginSection("DaneOd");
                                ioRec.SetField("przeliczajCeny", document.Recipient.RecalculatePrices ? "1" : "0");
                                // nazwaAdresu is written only for a non-empty DeliveryAddressCode;
                                // the buyer section has no such field.
                                if (!string.IsNullOrEmpty(document.Recipient.DeliveryAddressCode))
                                    ioRec.SetField("nazwaAdresu", document.Recipient.DeliveryAddressCode);
                                ioRec.SetField("KhNazwa", document.Recipient.Data.Name.SafeNull());
                                ioRec.SetField("KhUlica", document.Recipient.Data.Street.SafeNull());
                                ioRec.SetField("KhDomu", document.Recipient.Data.HouseNo.SafeNull());
                                ioRec.SetField("KhLokal", document.Recipient.Data.ApartmentNo.SafeNull());
                                ioRec.SetField("KhNIP", document.Recipient.Data.NIP.SafeNull());
                                ioRec.SetField("KhKodPocz", document.Recipient.Data.PostCode.SafeNull());
                                ioRec.SetField("KhMiasto", document.Recipient.Data.City.SafeNull());

                                ioRec.BeginSection("kraj");
                                ioRec.SetField("symbol", document.Recipient.Data.Country.SafeNull());
                                ioRec.EndSection();

                                ioRec.EndSection();
                            }
                            if (document.ThirdPartyContractor != null)
                            {
                                ioRec.BeginSection("Dane kontrahenta innego niz platnik");
                                ioRec.SetField("przeliczajCeny", document.ThirdPartyContractor.RecalculatePrices ? "1" : "0");

                                ioRec.SetField("KhNazwa", document.ThirdPartyContractor.Data.Name.SafeNull());
                                ioRec.SetField("KhUlica", document.ThirdPartyContractor.Data.Street.SafeNull());
                                ioRec.SetField("KhDomu", document.ThirdPartyContractor.Data.HouseNo.SafeNull());
                                ioRec.SetField("KhLokal", document.ThirdPartyContractor.Data.ApartmentNo.SafeNull());
                                ioRec.SetField("KhNIP", document.ThirdPartyContractor.Data.NIP.SafeNull());
                                ioRec.SetField("KhKodPocz", document.ThirdPartyContractor.Data.PostCode.SafeNull());
                                ioRec.SetField("KhMiasto", document.ThirdPartyContractor.Data.City.SafeNull());

                                ioRec.BeginSection("kraj");
                                ioRec.SetField("symbol", document.ThirdPartyContractor.Data.Country.SafeNull());
                                ioRec.EndSection();

                                ioRec.EndSection();
                            }
                            // A position with No changes an existing line. A position without No
                            // is a new line, added either on its own or as a header followed by
                            // its Elements.
                            if (document.Positions != null && document.Positions.Count > 0)
                            {
                                // VAT rates are resolved once here and shared by every position
                                // written below.
                                CStawkiVAT vatList = container.Resolve<CStawkiVAT>();
                                foreach (var position in document.Positions)
                                {
                                    if (position.No != null)
                                        correctPosition(ref ioRec, position, vatList);
                                    else
                                    {
                                        if (position.Elements != null && position.Elements.Count > 0)
                                        {
                                            // The header is added with header true and each
                                            // element with header false, which addPosition writes
                                            // as dodajJako 2 and 1.
                                            addPosition(ref ioRec, position, vatList, true);
                                            foreach (var element in position.Elements)
                                                addPosition(ref ioRec, element, vatList, false);
                                        }
                                        else
                                            addPosition(ref ioRec, position, vatList);
                                    }
                                }
                            }

                            // ImportSP receives the filled record, and the value returned through
                            // ValidateSave becomes the new document id, positive on success.
                            id = ValidateSave(sp.ImportSP, ioRec);

                            // Issuing is attempted only after a successful import with issue set.
                            // If WystawDokument returns zero or less, HMF messages are collected,
                            // the imported BDokumentSp object is removed by id, a custom error is
                            // added if that removal fails, and id becomes -1. A failed import only
                            // collects the HMF messages.
                            if (id > 0 & issue)
                            {
                                nErr = ValidateSave(sp.WystawDokument, id, 16, _debuggableManager.IsDebug, false, invoiceKind);
                                if (nErr <= 0)
                                {
                                    ValidateHMFErrors(chf);
                                    nErr = Validate(sp.UsunObiekt, "BDokumentSp", id, true);
                                    if (nErr != 0)
                                        CustomError("UsunObiekt", $"Próba usunięcia z buforu dokumentu o id: [{id}], się niepowiodła. Proszę ręcznie usunąć dokument z systemu.");
                                    id = -1;
                                }
                            }
                            else if (id <= 0)
                                ValidateHMFErrors(chf);

                            // Any error recorded by the steps above becomes
                            // ModelStateIsInvalidException here, still inside the callback.
                            if (!ModelState.IsValid)
                                throw new ModelStateIsInvalidException(ModelState);
                        }
                        finally
                        {
                            // Runs whether the import succeeds or throws, so the factory's
                            // messages never carry over to the next save.
                            chf?.ClearAndEmptyKomunikaty();
                        }
                    }
                }
            });

            return id;
        }

        /// <summary>
        /// Upserts the metadata: an existing row for this document id and type is updated,
        /// otherwise a new model is built, and both go through SaveOrUpdateObject.
        /// </summary>
        private void SaveExternalMetadata(int documentId, int documentType, string metadata)
        {
            DocumentExternalMetadataModel model = _documentExternalMetadataRepository.GetDocumentExternalMetadataByDocumentIdAndDocumentType(documentId, documentType);
            if (model != null)
                model.ExternalMetadata = metadata;
            else
                model = new DocumentExternalMetadataModel() { DocumentId = documentId, DocumentType = documentType, ExternalMetadata = metadata };
            _documentExternalMetadataRepository.SaveOrUpdateObject(model);
        }

        /// <summary>
        /// Writes a Pozycja dokumentu section that changes an existing line, identified by Lp from
        /// position.No, with czyPoKorekcie set to "1". A null record or position writes nothing.
        /// </summary>
        private void correctPosition(ref CIORec ioRec, SaleCorrectionIssuePosition position, CStawkiVAT vatList)
        {
            if (ioRec == null || position == null)
            {
                return;
            }

            ioRec.BeginSection("Pozycja dokumentu");

            ioRec.SetField("Lp", $"{position.No}");
            ioRec.SetField("czyPoKorekcie", "1");
            ioRec.SetField("opis", position.Name.SafeNull());
            ioRec.SetField("ilosc", $"{position.Quantity}");

            // The unit is written only when it is non-empty.
            if (!string.IsNullOrEmpty(position.UnitOfMeasurement))
                ioRec.SetField("jednostkaMiary", position.UnitOfMeasurement);

            // The VAT rate is looked up by Id when above zero, with Code as the fallback. A rate
            // found by neither records NotFound and aborts the whole save, since this runs inside
            // save's try block.
            if (position.VatRate != null)
            {
                CStawkaVAT stawkaVat = null;

                if (position.VatRate.Id != null && position.VatRate.Id > 0)
                    stawkaVat = vatList.Give(position.VatRate.Id.Value);
                if (stawkaVat == null && !string.IsNullOrEmpty(position.VatRate.Code))
                    stawkaVat = vatList.Give(position.VatRate.Code);

                if (stawkaVat == null)
                {
                    NotFound( nameof(position.VatRate), position.VatRate.Id, position.VatRate.Code);
                    throw new ModelStateIsInvalidException(ModelState);
                }

                ioRec.BeginSection("stVAT");
                // The rate's typ is written as its integer value, followed by its wartosc.
                ioRec.SetField("typ", $"{(int)stawkaVat.typ}");
                ioRec.SetField("wartosc", $"{stawkaVat.wartosc}");
                ioRec.EndSection();
            }

            ioRec.SetField("wartosc", $"{position.Value}");

            ioRec.EndSection();
        }

        /// <summary>
        /// Writes a Pozycja dokumentu section for a new line. header picks the role: null for a
        /// plain line, true for a header whose elements follow, false for one of its elements.
        /// </summary>
        private void addPosition(ref CIORec ioRec, SaleCorrectionIssuePositionElement position, CStawkiVAT vatList, bool? header = null)
        {
            if (ioRec == null || position == null)
            {
                return;
            }

            ioRec.BeginSection("Pozycja dokumentu");

            // kod is written only when non-empty, so a line without a code is sent with only its
            // description.
            if(!string.IsNullOrEmpty(position.Code))
                ioRec.SetField("kod", position.Code);

            ioRec.SetField("opis", position.Name.SafeNull());
            ioRec.SetField("ilosc", $"{position.Quantity}");

            if(!string.IsNullOrEmpty(position.UnitOfMeasurement))
                ioRec.SetField("jednostkaMiary", position.UnitOfMeasurement);
            // VAT is written for plain lines and headers, never for elements. It also requires the
            // object to be a SaleCorrectionIssuePosition that has a VatRate, looked up by Id and
            // then Code as in correctPosition.
            if (!header.HasValue || header.Value)
            {
                if (position is SaleCorrectionIssuePosition pos && pos.VatRate != null)
                {
                    CStawkaVAT stawkaVat = null;

                    if (pos.VatRate.Id != null && pos.VatRate.Id > 0)
                        stawkaVat = vatList.Give(pos.VatRate.Id.Value);
                    if (stawkaVat == null && !string.IsNullOrEmpty(pos.VatRate.Code))
                        stawkaVat = vatList.Give(pos.VatRate.Code);

                    if (stawkaVat == null)
                    {
                        NotFound(nameof(pos.VatRate), pos.VatRate.Id, pos.VatRate.Code);
                        throw new ModelStateIsInvalidException(ModelState);
                    }

                    ioRec.BeginSection("stVAT");
                    ioRec.SetField("typ", $"{(int)stawkaVat.typ}");
                    ioRec.SetField("wartosc", $"{stawkaVat.wartosc}");
                    ioRec.EndSection();
                }
            }

            // Maps the role to dodajJako: true gives "2", false gives "1", and null gives "0".
            if (header.HasValue && header.Value)
                ioRec.SetField("dodajJako", "2");
            else if (header.HasValue && !header.Value)
                ioRec.SetField("dodajJako", "1");
            else
                ioRec.SetField("dodajJako", "0");

            // The value is written last, just before the position section is closed.
            ioRec.SetField("wartosc", $"{position.Value}");

            ioRec.EndSection();
        }
    }
}
