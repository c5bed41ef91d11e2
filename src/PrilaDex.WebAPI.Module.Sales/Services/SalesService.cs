/*
 * Handles sale documents end to end: lookups, listing, saving, issuing, warehouse documents,
 * corrections, advance payments, settlements, renumbering and fiscal status. Read methods first
 * confirm the document or contractor exists through the data adapter, then map adapter models to
 * view models. Write methods run inside `_hmfConnectionPool.PerformAction`, resolve their working
 * objects from the container that action supplies, and fill a `CIORec` record field by field and
 * section by section before calling a `CFunkcja` operation. Validation errors collect in the
 * inherited ModelState and are thrown as `ModelStateIsInvalidException` at fixed checkpoints. Each
 * action sets the `chf` property on entry and clears its messages at the start and again in a
 * `finally` block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PrilaDex.Enums;
using PrilaDex.HMF.Objects;
using PrilaDex.WebAPI.Base;
using Unity;
using Unity.Resolution;
using PrilaDex.WebAPI.Module.Sales.Interfaces;
using PrilaDex.WebAPI.HMFConnection.Interfaces;
using PrilaDex.WebAPI.Core.Base;
using PrilaDex.WebAPI.Interface.Sales.ViewModels;
using PrilaDex.WebAPI.Module.Sales.DataAdapters;
using PrilaDex.WebAPI.Module.Sales.Models;
using PrilaDex.WebAPI.Module.Common.DataAdapters;
using PrilaDex.WebAPI.Module.Sales.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Common.Repositories;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Common.ViewModels.DocumentIssue;
using PrilaDex.WebAPI.Module.Common.Interfaces;
using PrilaDex.WebAPI.Module.Common.Models;
using PrilaDex.WebAPI.Module.Common.Interfaces.Mappers;
using PrilaDex.WebAPI.Interfaces;
using PrilaDex.WebAPI.Base.Enums;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Base.ExtensionMethods;
using PrilaDex.WebAPI.Core.Exceptions;
using PrilaDex.WebAPI.Module.Common.Exceptions;
using PrilaDex.WebAPI.Module.Sales.Exceptions;
using PrilaDex.WebAPI.Base.Exceptions;
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Interface.Attributes;
using PrilaDex.WebAPI.Module.Common.Repositories.Interfaces;
using Lorvomex.WebApi.Domain;
using EnumExt = PrilaDex.WebAPI.Base.ExtensionMethods.EnumExt;
using PrilaDex.WebAPI.Interface.ViewModels;
using Lorvomex.WebApi.Infrastructure.DatabaseModels;
using Lorvomex.WebApi.Infrastructure.Repositories;
using PrilaDex.WebAPI.Base.Helpers;
using AutoMapper;
using PrilaDex.WebAPI.Interface.Sales.ViewModels.DocumentIssue.V2026_1;
using PrilaDex.WebAPI.Interface.Sales.ViewModels.DocumentIssue;

namespace PrilaDex.WebAPI.Module.Sales.Services
{
    public class SalesService : ValidationService, ISalesService
    {
        private readonly IUnityContainer _unityContainer;
        private readonly IHmfConnectionPool _hmfConnectionPool;

        /// <summary>
        /// Adapters and the mapper are wrapped in `Lazy`, so each one is created only when a method
        /// first reads `.Value`.
        /// </summary>
        private readonly Lazy<SaleDocumentDataAdapter> _saleDocumentDataAdapter;
        private readonly Lazy<SaleDocumentTypeDataAdapter> _saleDocumentTypeDataAdapter;
        private readonly Lazy<IsExistDataAdapter> _isExistDataAdapter;
        private readonly IClassificationValidator _classificationValidator;
        private readonly ISaleDocumentMapper _saleDocumentMapper;
        private readonly ISaleDocumentPositionMapper _saleDocumentPositionMapper;
        private readonly IDocumentMapper _documentMapper;
        private readonly ISaleDocumentStatusMapper _saleDocumentStatusMapper;
        private readonly ISaleDocumentWZMapper _saleDocumentWZMapper;
        private readonly ISaleDocumentZMOMapper _saleDocumentZMOMapper;
        private readonly IMarkerMapper _markerMapper;
        private readonly IKindMapper _kindMapper;
        private readonly ICatalogMapper _catalogMapper;
        private readonly IDebuggableManager _debuggableManager;
        private readonly IPositionValidator _positionValidator;
        private readonly IIncrementalSyncSettingsProvider _incrementalSyncSettingsProvider;
        private readonly Lazy<PaymentRegistryDataAdapter> _paymentRegistryDataAdapter;
        private readonly Lazy<DocumentTypeDataAdapter> _documentTypeDataAdapter;
        private readonly IPositionDeliveriesQuantityValidator _positionDeliveriesQuantityValidator;
        private readonly IWorkParameterRepository _workParameterRepository;
        private readonly IDocumentExternalMetadataRepository _documentExternalMetadataRepository;
        /// <summary>
        /// Used only to turn a request in the older `SaleDocumentIssue` shape into the V2026_1
        /// shape, which is the shape `Save` works on.
        /// </summary>
        private readonly Lazy<IMapper> _mapper;
        private readonly ISalesDocumentTypeService _documentTypeService;

        /// <summary>
        /// Instance-level state. Every pooled action overwrites it with the `CHFactory` from its
        /// own container, and its `finally` block reads it back to clear the collected messages.
        /// </summary>
        private CHFactory chf
        {
            get { return _chf; }
            set { _chf = value; }
        }

        /// <summary>
        /// The classification validator is the one registered under the name "Sales"
        /// (`Dependency("Sales")`). All other dependencies are stored as given.
        /// </summary>
        public SalesService(IUnityContainer unityContainer,
            IHmfConnectionPool hmfConnectionPool,
            Lazy<SaleDocumentDataAdapter> saleDocumentDataAdapter,
            Lazy<SaleDocumentTypeDataAdapter> saleDocumentTypeDataAdapter,
            Lazy<IsExistDataAdapter> isExistDataAdapter,
            [Dependency("Sales")]
            IClassificationValidator classificationValidator,
            ISaleDocumentMapper saleDocumentMapper,
            ISaleDocumentPositionMapper saleDocumentPositionMapper,
            IDocumentMapper documentMapper,
            ISaleDocumentStatusMapper saleDocumentStatusMapper,
            ISaleDocumentWZMapper saleDocumentWZMapper,
            ISaleDocumentZMOMapper saleDocumentZMOMapper,
            IMarkerMapper markerMapper,
            IKindMapper kindMapper,
            ICatalogMapper catalogMapper,
            IDebuggableManager debuggableManager,
            IPositionValidator positionValidator,
            IIncrementalSyncSettingsProvider incrementalSyncSettingsProvider,
            Lazy<PaymentRegistryDataAdapter> paymentRegistryDataAdapter,
            Lazy<DocumentTypeDataAdapter> documentTypeDataAdapter,
            IPositionDeliveriesQuantityValidator positionDeliveriesQuantityValidator,
            IWorkParameterRepository workParameterRepository,
            IDocumentExternalMetadataRepository documentExternalMetadataRepository,
            Lazy<IMapper> mapper,
            ISalesDocumentTypeService documentTypeService)
        {
            _unityContainer = unityContainer;
            _hmfConnectionPool = hmfConnectionPool;

            _saleDocumentDataAdapter = saleDocumentDataAdapter;
            _saleDocumentTypeDataAdapter = saleDocumentTypeDataAdapter;
            _isExistDataAdapter = isExistDataAdapter;
            _paymentRegistryDataAdapter = paymentRegistryDataAdapter;
            _documentTypeDataAdapter = documentTypeDataAdapter;

            _classificationValidator = classificationValidator;
            _saleDocumentMapper = saleDocumentMapper;
            _saleDocumentPositionMapper = saleDocumentPositionMapper;
            _documentMapper = documentMapper;
            _saleDocumentStatusMapper = saleDocumentStatusMapper;
            _saleDocumentWZMapper = saleDocumentWZMapper;
            _saleDocumentZMOMapper = saleDocumentZMOMapper;
            _markerMapper = markerMapper;
            _kindMapper = kindMapper;
            _catalogMapper = catalogMapper;

            _debuggableManager = debuggableManager;
            _positionValidator = positionValidator;
            _incrementalSyncSettingsProvider = incrementalSyncSettingsProvider;
            _positionDeliveriesQuantityValidator = positionDeliveriesQuantityValidator;
            _workParameterRepository = workParameterRepository;
            _documentExternalMetadataRepository = documentExternalMetadataRepository;
            _mapper = mapper;
            _documentTypeService = documentTypeService;
        }

        /// <summary>
        /// `IsSaleDocumentExist` is used only as a positive/non-positive test here. The id the
        /// caller passed is the one that gets loaded.
        /// </summary>
        public SaleDocument GetSaleDocument(int id)
        {
            if (_saleDocumentDataAdapter.Value.IsSaleDocumentExist(id) > 0)
            {
                return getSaleDocument(id);
            }

            throw new SaleDocumentNotFoundException(id);
        }

        /// <summary>
        /// Looks the document up by number, in the buffer or among issued documents depending on
        /// `buffer`. The positive value returned is the id that gets loaded.
        /// </summary>
        public SaleDocument GetSaleDocument(string number, bool buffer)
        {
            var id = _saleDocumentDataAdapter.Value.IsSaleDocumentExist(number, buffer);
            if (id > 0)
            {
                return getSaleDocument(id);
            }

            throw new SaleDocumentNotFoundException(number);
        }

        /// <summary>
        /// Loads a document only if its character belongs to `enumSupportedDocumentCharacters` or
        /// `enumAdvancePaymentDocumentCharacters`. Otherwise it throws before reading anything
        /// else.
        /// </summary>
        private SaleDocument getSaleDocument(int id)
        {
            var character = _saleDocumentDataAdapter.Value.GetSaleDocumentCharacter(id);
            if (
                !(System.Enum.IsDefined(typeof(enumSupportedDocumentCharacters), character)
                  || System.Enum.IsDefined(typeof(enumAdvancePaymentDocumentCharacters), character)))
            {
                throw new NotSupportedDocumentCharacterException(character);
            }

            // The header and the position list come from two separate adapter calls. They are
            // mapped separately, and the mapped positions are then attached to the header.
            var documentModel = _saleDocumentDataAdapter.Value.GetObject(id);
            var positionsModels = _saleDocumentDataAdapter.Value.GetPositionList(id);
            var document = _saleDocumentMapper.Map(documentModel);
            if (document != null)
            {
                document.Positions = _saleDocumentPositionMapper.Map(positionsModels);
            }

            // External metadata is keyed by document id together with the SaleDocument document
            // type. When no metadata row exists, the property is set to an empty string, not left
            // null.
            var docExternalMetadata = _documentExternalMetadataRepository.GetDocumentExternalMetadataByDocumentIdAndDocumentType(document.Id, (int)Lorvomex.WebApi.Domain.Enums.DocumentType.SaleDocument);
            document.DocumentExternalMetadata = docExternalMetadata?.ExternalMetadata ?? string.Empty;
            return document;

        }

        public List<SaleDocumentListElement> GetSaleDocumentList()
        {
            var dataModel = _saleDocumentDataAdapter.Value.GetListElems();
            return _saleDocumentMapper.MapListElement(dataModel);
        }

        public List<SaleDocumentListElement> GetSaleDocumentList(DateTime dateFrom, DateTime dateTo)
        {
            var dataModel = _saleDocumentDataAdapter.Value.GetListWithinDateRange(dateFrom, dateTo);
            return _saleDocumentMapper.MapListElement(dataModel);
        }

        /// <summary>
        /// Refuses to run unless the sale incremental-sync setting is on. This check comes before
        /// any query.
        /// </summary>
        public List<IncrementalSyncListElement<SaleDocumentListElement>> GetIncrementalSaleDocumentList(DateTime dateTime)
        {
            if (!_incrementalSyncSettingsProvider.SaleIncrementalSyncStatus)
            {
                throw new IncrementalSyncNotRunningException();
            }

            var incrementalSyncModels = _saleDocumentDataAdapter.Value.GetIncrementalSyncListElems(dateTime);
            return _saleDocumentMapper.MapListElement(incrementalSyncModels);
        }

        public List<SaleDocumentListElement> GetSaleDocumentListByBuyer(int buyerId, DateTime dateFrom,
            DateTime dateTo)
        {
            // `IsContractorExist` returns the contractor's id, or a non-positive value when it is
            // absent. The returned id, not the argument, is passed on to the range query.
            var id = _isExistDataAdapter.Value.IsContractorExist(buyerId);
            if (id > 0)
            {
                return getSaleDocumentListByBuyer(id, dateFrom, dateTo);
            }

            throw new ContractorNotFoundException(buyerId);
        }

        public List<SaleDocumentListElement> GetSaleDocumentListByBuyer(string buyerCode, DateTime dateFrom,
            DateTime dateTo)
        {

            // Same check as the id overload, but by contractor code. The code is turned into the
            // contractor id before the range query runs.
            var id = _isExistDataAdapter.Value.IsContractorExist(buyerCode);
            if (id > 0)
            {
                return getSaleDocumentListByBuyer(id, dateFrom, dateTo);
            }

            throw new ContractorNotFoundException(buyerCode);
        }

        private List<SaleDocumentListElement> getSaleDocumentListByBuyer(int buyerId, DateTime dateFrom,
            DateTime dateTo)
        {
            var dataModel = _saleDocumentDataAdapter.Value.GetListByBuyerOidWithinDateRange(buyerId, dateFrom, dateTo);
            return _saleDocumentMapper.MapListElement(dataModel);
        }

        public List<SaleDocumentListElement> GetSaleDocumentListByRecipient(int recipientId, DateTime dateFrom,
            DateTime dateTo)
        {
            // The recipient is checked the same way as a buyer. The id from the existence check
            // drives the recipient range query.
            var id = _isExistDataAdapter.Value.IsContractorExist(recipientId);
            if (id > 0)
            {
                return getSaleDocumentListByRecipient(id, dateFrom, dateTo);
            }

            throw new ContractorNotFoundException(recipientId);
        }

        public List<SaleDocumentListElement> GetSaleDocumentListByRecipient(string recipientCode, DateTime dateFrom,
            DateTime dateTo)
        {
            var id = _isExistDataAdapter.Value.IsContractorExist(recipientCode);
            if (id > 0)
            {
                return getSaleDocumentListByRecipient(id, dateFrom, dateTo);
            }

            throw new ContractorNotFoundException(recipientCode);
        }

        private List<SaleDocumentListElement> getSaleDocumentListByRecipient(int recipientId, DateTime dateFrom,
            DateTime dateTo)
        {
            var dataModel =
                _saleDocumentDataAdapter.Value.GetListByRecipientOidWithinDateRange(recipientId, dateFrom, dateTo);
            return _saleDocumentMapper.MapListElement(dataModel);
        }

        /// <summary>
        /// `code` must be non-empty. `value` is passed by `ref`, so the validator may replace it,
        /// and the query uses the possibly changed value. `dictionaryValue` only reaches the
        /// validator.
        /// </summary>
        public List<SaleDocumentListElement> GetSaleDocumentListByDimension(string code, string value,
            string dictionaryValue)
        {
            if (string.IsNullOrEmpty(code))
            {
                throw new ArgumentNullException("code");
            }

            _classificationValidator.Validate(code, ref value, dictionaryValue);
            var dataModel = _saleDocumentDataAdapter.Value.GetListElemsByDimension(code, value);
            return _saleDocumentMapper.MapListElement(dataModel);
        }

        public List<SaleDocumentWZ> GetSaleDocumentWZList(int documentId)
        {
            // The WZ list is read only after the document exists. A missing document throws
            // `SaleDocumentNotFoundException` with the id.
            if (_saleDocumentDataAdapter.Value.IsSaleDocumentExist(documentId) > 0)
            {
                return getWZ(documentId);
            }

            throw new SaleDocumentNotFoundException(documentId);
        }

        public List<SaleDocumentWZ> GetSaleDocumentWZList(string documentNumber, bool buffer)
        {
            // The number overload resolves the id first and passes that id to `getWZ`.
            var id = _saleDocumentDataAdapter.Value.IsSaleDocumentExist(documentNumber, buffer);
            if (id > 0)
            {
                return getWZ(id);
            }

            throw new SaleDocumentNotFoundException(documentNumber);
        }

        private List<SaleDocumentWZ> getWZ(int documentId)
        {
            var list = _saleDocumentDataAdapter.Value.GetListWZ(documentId);
            return _saleDocumentWZMapper.Map(list);
        }

        public List<SaleDocumentZMO> GetSaleDocumentZMOList(int documentId)
        {
            // ZMO lookups follow the same exists-then-load pattern as the WZ lookups.
            if (_saleDocumentDataAdapter.Value.IsSaleDocumentExist(documentId) > 0)
            {
                return getZMO(documentId);
            }

            throw new SaleDocumentNotFoundException(documentId);
        }

        public List<SaleDocumentZMO> GetSaleDocumentZMOList(string documentNumber, bool buffer)
        {
            var id = _saleDocumentDataAdapter.Value.IsSaleDocumentExist(documentNumber, buffer);
            if (id > 0)
            {
                return getZMO(id);
            }

            throw new SaleDocumentNotFoundException(documentNumber);
        }

        private List<SaleDocumentZMO> getZMO(int documentId)
        {
            var list = _saleDocumentDataAdapter.Value.GetListZMO(documentId);
            return _saleDocumentZMOMapper.Map(list);
        }

        public SaleDocumentStatus GetSaleDocumentStatus(int documentId)
        {
            // The status is read only for an existing document. The number overload below resolves
            // the id from the number and buffer flag first.
            if (_saleDocumentDataAdapter.Value.IsSaleDocumentExist(documentId) > 0)
            {
                return getSaleDocumentStatus(documentId);
            }

            throw new SaleDocumentNotFoundException(documentId);
        }

        public SaleDocumentStatus GetSaleDocumentStatus(string documentNumber, bool buffer)
        {
            var id = _saleDocumentDataAdapter.Value.IsSaleDocumentExist(documentNumber, buffer);
            if (id > 0)
            {
                return getSaleDocumentStatus(id);
            }
            throw new SaleDocumentNotFoundException(documentNumber);
        }

        private SaleDocumentStatus getSaleDocumentStatus(int id)
        {
            var documentStatusModel = _saleDocumentDataAdapter.Value.GetSaleDocumentStatus(id);
            return _saleDocumentStatusMapper.Map(documentStatusModel);
        }

        /// <summary>
        /// Converts the request to the V2026_1 shape before anything else: an object already of
        /// that type is reused, any other is mapped. The token is checked once before validation.
        /// Passing it to `Task.Run` cancels only a task that has not started yet, because `Save`
        /// runs its pooled action with `CancellationToken.None`.
        /// </summary>
        public async Task<int> SaveNewAsync(Interface.Sales.ViewModels.SaleDocumentIssue doc, bool issue,
            IssueInvoiceKind invoiceKind, CancellationToken cancellationToken = default)
        {
            var document = doc is Interface.Sales.ViewModels.DocumentIssue.V2026_1.SaleDocumentIssue ? doc as Interface.Sales.ViewModels.DocumentIssue.V2026_1.SaleDocumentIssue : _mapper.Value.Map<Interface.Sales.ViewModels.DocumentIssue.V2026_1.SaleDocumentIssue>(doc);
            cancellationToken.ThrowIfCancellationRequested();
            // This overload sees the V2026_1 shape, so the full third-party contractor rules
            // apply. Their errors are thrown here, before any save work.
            ValidateThirdPartyContractor(document);
            if (!ModelState.IsValid)
            {
                throw new ModelStateIsInvalidException(ModelState);
            }
            return await Task.Run(() => { return Save(document, issue, invoiceKind);}, cancellationToken);
        }

        /// <summary>
        /// Overload resolution follows the static type, so `doc` always goes through the
        /// older-shape check. That check rejects any document type with third-party contractor
        /// enabled, even when the runtime object is V2026_1.
        /// </summary>
        public int SaveNew(Interface.Sales.ViewModels.SaleDocumentIssue doc, bool issue, IssueInvoiceKind invoiceKind)
        {
            ValidateThirdPartyContractor(doc);
            if (!ModelState.IsValid)
            {
                throw new ModelStateIsInvalidException(ModelState);
            }

            return Save(doc, issue, invoiceKind);
        }

        /// <summary>
        /// Validates positions, then builds one import record from the request and imports it. When
        /// `issue` is set, it then issues the imported document. Returns the imported id, or -1
        /// when nothing was imported or issuing failed.
        /// </summary>
        private int Save(Interface.Sales.ViewModels.SaleDocumentIssue doc, bool issue, IssueInvoiceKind invoiceKind)
        {
            // When called from `SaveNewAsync` the document is already V2026_1, so this only casts.
            // Requests from `SaveNew` in the older shape are mapped here.
            var document = doc is Interface.Sales.ViewModels.DocumentIssue.V2026_1.SaleDocumentIssue ? doc as Interface.Sales.ViewModels.DocumentIssue.V2026_1.SaleDocumentIssue : _mapper.Value.Map<Interface.Sales.ViewModels.DocumentIssue.V2026_1.SaleDocumentIssue>(doc);

            var id = -1;
            var nErr = 0;

            // Errors for unknown position codes are keyed as `Positions[i].Code`. They are only
            // recorded here. They are thrown together with the delivery errors below, so one
            // response reports all of them.
            var errors = _positionValidator.Validate(document.Positions.Select(x => x.Code));
            foreach (var errorPosition in errors)
            {
                NotFound(FullKey($"Positions[{errorPosition.Index}]", "Code"), errorPosition.Code);
            }

            // A delivery error on a set element is keyed `Positions[i].Elements[j].Quantity`. Any
            // other is keyed `Positions[i].Quantity`. The message carries the delivery sum, the
            // difference, and the unit's `EnumPolishName` description.
            var invalidDeliveriesPositions = _positionDeliveriesQuantityValidator.Validate(document.Positions);
            foreach (var invalidDeliveryPosition in invalidDeliveriesPositions)
            {
                if(!invalidDeliveryPosition.IsSetElement)
                    CustomError(
                    FullKey($"Positions[{invalidDeliveryPosition.Index}]", "Quantity"),
                    ErrorMessages.InvalidDeliveriesQuantity(
                        invalidDeliveryPosition.DeliverySumInPositionUoM,
                        invalidDeliveryPosition.QuantityDifference,
                        invalidDeliveryPosition.PositionUoM.GetAttributeDescription<EnumPolishName>()));
                else
                    CustomError(FullKey($"Positions[{invalidDeliveryPosition.Index}]", $"Elements[{invalidDeliveryPosition.SetElementIndex.Value}]", "Quantity"),
                    ErrorMessages.InvalidDeliveriesQuantity(
                        invalidDeliveryPosition.DeliverySumInPositionUoM,
                        invalidDeliveryPosition.QuantityDifference,
                        invalidDeliveryPosition.PositionUoM.GetAttributeDescription<EnumPolishName>()));
            }

            // The last checkpoint before any pooled connection is used. Position errors stop the
            // save here.
            if (!ModelState.IsValid)
            {
                throw new ModelStateIsInvalidException(ModelState);
            }

            // Everything inside this lambda runs on one pooled connection. `id` is assigned inside
            // and read after the action returns.
            _hmfConnectionPool.PerformAction((factory, container) =>
            {
                chf = container.Resolve<CHFactory>();
                // Messages left from an earlier action are cleared first, so `ValidateHMFErrors`
                // below reports only what this import produced.
                chf.ClearAndEmptyKomunikaty();

                var obiectIO = container.Resolve<CIORec>();
                using (var xFunkcja = container.Resolve<CFunkcja>())
                {
                    try
                    {
                        obiectIO.Clear();

                        obiectIO.SetField("dzial", document.Department.SafeNull());

                        // The document type is looked up by `TypeCode`. An unknown code is
                        // reported against `TypeCode` and thrown at once, because the later steps
                        // need the type's character.
                        var saleDocumentType = _saleDocumentTypeDataAdapter.Value.GetObject(document.TypeCode);
                        if (saleDocumentType == null)
                        {
                            NotFound(nameof(document.TypeCode), document.TypeCode);
                            throw new ModelStateIsInvalidException(ModelState);
                        }
                        // Unlike `getSaleDocument`, saving accepts only
                        // `enumSupportedDocumentCharacters`. Advance payment characters are
                        // rejected here.
                        if (!System.Enum.IsDefined(typeof(enumSupportedDocumentCharacters), saleDocumentType.Character))
                        {
                            throw new NotSupportedDocumentCharacterException(saleDocumentType.Character);
                        }

                        // For return and correction invoices under the SME procedure, every
                        // position must have a VAT rate with code "NP". A null position or a null
                        // VatRate counts as a mismatch, because the null-conditional chain yields
                        // null.
                        if(saleDocumentType.Character == (int)enumSupportedDocumentCharacters.Return_Invoice
                            || saleDocumentType.Character == (int)enumSupportedDocumentCharacters.Correction_Invoice)
                        {
                            if (document.IsSmeProcedure && document.Positions.Any(p => p?.VatRate?.Code != "NP"))
                            {
                                throw new SmeProcedureVatRateException(document.TypeCode);
                            }
                        }

                        // The SME procedure is allowed only on return and correction invoices. Any
                        // other character with `IsSmeProcedure` set throws.
                        if (saleDocumentType.Character != (int)enumSupportedDocumentCharacters.Return_Invoice
                            && saleDocumentType.Character != (int)enumSupportedDocumentCharacters.Correction_Invoice
                            && document.IsSmeProcedure)
                        {
                            throw new DocCharacterSmeNotSupportedException(document.TypeCode);
                        }

                        obiectIO.SetField("typDk", document.TypeCode.SafeNull());
					    obiectIO.SetField("seria", document.Series.SafeNull());

                        // `numerWSerii` and `magazynRezerwacji` are written only when a value is
                        // given, so the record does not carry an empty value for them.
                        if (document.NumberInSeries != null)
					    {
                            obiectIO.SetField("numerWSerii", $"{document.NumberInSeries}");
					    }

						if(!string.IsNullOrEmpty(document.Warehouse))
						{
                            obiectIO.SetField("magazynRezerwacji", document.Warehouse);
                        }

                        obiectIO.SetField("odebranyPrzez", document.ReceivedBy.SafeNull());
					    obiectIO.SetField("opis", document.Description.SafeNull());
					    obiectIO.SetField("notatka", document.Note.SafeNull());

					    // The `eArchiveId` and the KSeF issue date are likewise written only when
					    // present. `numberKsef` is always written, passed through `SafeNull`.
					    if (document.eArchiveId != null)
					    {
						    obiectIO.SetField("guidEarch", $"{document.eArchiveId}");
					    }

						obiectIO.SetField("numberKsef", document.NumberKSeF.SafeNull());

					    if(document.IssueDateKSeF != null)
					    {
						    obiectIO.SetField("dataWystawieniaKsef", document.IssueDateKSeF.SafeSqlDateTimeOrNow().ToString("yyyy-MM-dd"));
					    }

						// A missing `ReservationType` is written as the enum's default value,
						// which is 0 after the cast.
						obiectIO.SetField("rezerwacja", $"{(int)document.ReservationType.GetValueOrDefault()}");
					    // Both dates go through `SafeSqlDateTimeOrNow` and are written as
					    // yyyy-MM-dd, with no time part.
					    obiectIO.SetField("dataSprzedazy", document.SaleDate.SafeSqlDateTimeOrNow().ToString("yyyy-MM-dd"));
					    obiectIO.SetField("dataWystawienia", document.IssueDate.SafeSqlDateTimeOrNow().ToString("yyyy-MM-dd"));

					    CFormaPl formaPlatnosci = null;

					    var formyPlatnosci = container.Resolve<CFormyPl>();
					    // The payment form list must load before a form can be picked. If loading
					    // fails, it is reported under `CFormyPl.Load`.
					    if (Validate(formyPlatnosci.Load, true) != 0)
					    {
						    CustomError(nameof(CFormyPl.Load), "Nie udało się załadować form płatności.");
						    throw new ModelStateIsInvalidException(ModelState);
					    }

					    // A form is looked up only for a positive `PaymentFormId`. A missing form,
					    // or one whose `id` and `klient` are both 0, is reported as not found.
					    if (document.PaymentFormId > 0)
					    {
						    formaPlatnosci = formyPlatnosci.Give(document.PaymentFormId);
					    }
					    if (formaPlatnosci == null
					        || (formaPlatnosci.id == 0 && formaPlatnosci.klient == 0))
					    {
						    NotFound("PaymentFormId", document.PaymentFormId);
						    throw new ModelStateIsInvalidException(ModelState);
					    }

					    // An explicit `MaturityDate` wins. Otherwise the due date is the issue day
					    // plus the form's `termin` days. For example, with no MaturityDate and
					    // `termin` 14, it is the issue date's day plus 14 days.
					    var dataTermin = document.MaturityDate
						    ?? (document.IssueDate.SafeSqlDateTimeOrNow()).Date.AddDays(formaPlatnosci.termin);

					    obiectIO.SetField("terminPlatnosci", dataTermin.ToString("yyyy-MM-dd"));
					    // The whole currency block runs only when `Currency` is set. Without it,
					    // none of `kurs`, `kursDoch` or `waluta` is written.
					    if (!string.IsNullOrEmpty(document.Currency))
					    {
						    var waluta = container.Resolve<CWaluty>().Give(document.Currency.SafeNull());
						    if (waluta == null)
						    {
							    NotFound("Currency", document.Currency);
							    throw new ModelStateIsInvalidException(ModelState);
						    }

						    var kursy = container.Resolve<CKursy>();

						    // The exchange-rate date is the sale date when the first document type
						    // of this character has `DefaultDateRegister` equal to 1. Otherwise it
						    // is the issue date.
						    var documentTypes = _documentTypeDataAdapter.Value
							    .GetListByDocumentCharacter(saleDocumentType.Character);

						    DateTime? kursDate =
							    documentTypes.FirstOrDefault().DefaultDateRegister == 1 ? document.SaleDate : document.IssueDate;

						    kursDate = kursDate.SafeSqlDateTimeOrNow();

							// When the work parameter says LastWorkingDayBefore, the rate date
							// moves to the last working day before it, through `DateTimeHelper`.
							if (_workParameterRepository.RetrieveCurrencyWork(Module.Common.Repositories.enumWayOfSuggestingCurrencyWorkParameter.ExchangeRateDate) == enumWayOfSuggestingCurrencyWorkParameter.LastWorkingDayBefore)
							{
								kursDate = DateTimeHelper.SetLastWorkingDayBefore(kursDate.Value);
							}

                            // The stored kkVatEU rate for that date and currency is fetched first.
                            // Both branches below depend on whether it exists.
                            var kurs = kursy.Give(kursDate.Value, document.Currency, CXKursParams._xTypyKursu.kkVatEU);

						    var xkurs = 0.0;

						    // A positive `CurrencyRate` from the request is used as given. If no
						    // stored rate exists for the date, it is also stored through
						    // `UstawKurs`.
						    if (document.CurrencyRate > 0)
						    {
							    if (kurs == null)
							    {
								    kursy.UstawKurs(kursDate.Value, document.Currency, CXKursParams._xTypyKursu.kkVatEU,
									    Convert.ToDouble(document.CurrencyRate));
							    }

							    xkurs = Convert.ToDouble(document.CurrencyRate);
							    obiectIO.SetField("kurs", document.CurrencyRate.ToString());
						    }
						    else
						    {
							    // Without a request rate, a stored rate is required. For example,
							    // CurrencyRate 0 with a stored rate of 4.3 writes 4.3 to `kurs`.
							    if (kurs == null)
							    {
								    CustomError(nameof(document.CurrencyRate),
									    $"Nie odnaleziono kursu waluty [{document.Currency}] na dzień {(document.SaleDate ?? DateTime.Now):yyyy-MM-dd}.");
								    throw new ModelStateIsInvalidException(ModelState);
							    }

							    xkurs = kurs.kurs;
							    obiectIO.SetField("kurs", kurs.kurs.ToString());
						    }

						    // `kursDoch` takes `CurrencyRateCIT` when it is positive. Otherwise it
						    // repeats the rate chosen for `kurs`, held in `xkurs`.
						    if (document.CurrencyRateCIT > 0)
						    {
							    obiectIO.SetField("kursDoch", document.CurrencyRateCIT.ToString());
						    }
						    else
						    {
							    obiectIO.SetField("kursDoch", xkurs.ToString());
						    }

						    obiectIO.SetField("waluta", document.Currency);
					    }

					    obiectIO.SetField("typCeny", $"{(int)document.SalePriceType}");
					    obiectIO.SetField("rodzajCeny", $"{(int)document.PriceKind}");

					    // The payment registry is resolved in order: by Id, then by Code, then by
					    // bank account number. A resolved object with `id` 0 counts as not found
					    // and moves on to the next step.
					    CRejestr rejestr = null;
					    if (document.PaymentRegistry.Id > 0)
					    {
						    rejestr = container.Resolve<CRejestr>(new ParameterOverride("id", document.PaymentRegistry.Id));
					    }
					    if (rejestr == null || rejestr.id == 0)
					    {
						    if (!string.IsNullOrEmpty(document.PaymentRegistry.Code))
						    {
							    rejestr = container.Resolve<CRejestr>(new ParameterOverride("code", document.PaymentRegistry.Code));
						    }
					    }
					    if (rejestr == null || rejestr.id == 0)
					    {
						    if (!string.IsNullOrEmpty(document.PaymentRegistry.AccountNumber))
						    {
							    var paymentRegistries =
								    _paymentRegistryDataAdapter.Value
									    .GetListByAccountNumber(document.PaymentRegistry.AccountNumber);

							    // An account number shared by more than one registry throws
							    // instead of picking one of them.
							    if (paymentRegistries != null && paymentRegistries.Count > 1)
							    {
								    throw new AmbigousPaymentRegistryBankAccountException();
							    }

							    var paymentRegistryModel = paymentRegistries?.FirstOrDefault();

							    if (paymentRegistryModel != null)
							    {
								    rejestr = container.Resolve<CRejestr>(
									    new ParameterOverride("id", paymentRegistryModel.Oid));
							    }
						    }
					    }
					    if (rejestr == null || rejestr.id == 0)
					    {
						    NotFound("PaymentRegistry", document.PaymentRegistry.Id, document.PaymentRegistry.Code);
						    throw new ModelStateIsInvalidException(ModelState);
					    }

					    obiectIO.BeginSection("Rejestr");
					    obiectIO.SetField("kod", rejestr.kod);
					    obiectIO.EndSection();

					    obiectIO.BeginSection("formaPl");
					    // `termin` is written into the `formaPl` section only when it is positive.
					    // The form's name is always written.
					    if (formaPlatnosci.termin > 0)
					    {
						    obiectIO.SetField("nazwa", formaPlatnosci.nazwa);
						    obiectIO.SetField("termin", formaPlatnosci.termin.ToString());
					    }
					    else
					    {
						    obiectIO.SetField("nazwa", formaPlatnosci.nazwa);
					    }

					    obiectIO.EndSection();

					    // The catalog and kind sections are optional. `AddIfNotExist` is written
					    // as "1" or "0".
					    if (document.Catalog != null)
					    {
						    obiectIO.BeginSection("katalog");
						    obiectIO.SetField("nazwa", document.Catalog.FullPath.SafeNull());
						    obiectIO.SetField("dodajJesliNowy", document.Catalog.AddIfNotExist ? "1" : "0");
						    obiectIO.EndSection();
					    }

					    if (document.Kind != null)
					    {
						    obiectIO.BeginSection("rodzaj");
						    obiectIO.SetField("kod", document.Kind.Code.SafeNull());
						    obiectIO.SetField("dodajJesliNowy", document.Kind.AddIfNotExist ? "1" : "0");
						    obiectIO.EndSection();
					    }

					    obiectIO.SetField("znacznik", $"{document.Marker}");
					    obiectIO.SetField("SplitPayment", $"{(document.SplitPayment ? "1" : "0")}");

					    // The flags value is split into its single flags, the zero flag is
					    // dropped, and the names are joined with commas. For example, two set
					    // flags A and B give "A,B".
					    if (document.JPK_V7Attributes != null)
					    {
						    var val = string.Empty;
						    foreach (var enumV in Enum<enumJPK_V7DocumentAttribute>.GetFlags(document.JPK_V7Attributes.Value).Where(x => (int) (object) x != 0))
						    {
								val += $"{enumV.ToString()},";
						    }
						    val = val.TrimEnd(',');
							obiectIO.SetField("JPK_V7", val);
					    }

						// `procedura_OSS` is written whenever `OssProcedure` has a value. The two
						// country fields are written only when it is true and a country is given.
						// Each country must resolve to a non-zero id.
						if(document.OssProcedure != null)
						{
							obiectIO.SetField("procedura_OSS", document.OssProcedure.Value ? "1" : "0");

							if (!string.IsNullOrEmpty(document.OssShippingCountry) && document.OssProcedure != null && document.OssProcedure.Value)
							{
								var krajId = _isExistDataAdapter.Value.IsCountryExist(document.OssShippingCountry);
								if (krajId == null || krajId == 0)
								{
									NotFound(nameof(document.OssShippingCountry), document.OssShippingCountry);
									throw new ModelStateIsInvalidException(ModelState);
								}

								obiectIO.SetField("krajWysylki_OSS", krajId.ToString());
							}
							if (!string.IsNullOrEmpty(document.OssDeliveryCountry) && document.OssProcedure != null && document.OssProcedure.Value)
							{
								var krajId = _isExistDataAdapter.Value.IsCountryExist(document.OssDeliveryCountry);
								if (krajId == null || krajId == 0)
								{
									NotFound(nameof(document.OssDeliveryCountry), document.OssDeliveryCountry);
									throw new ModelStateIsInvalidException(ModelState);
								}

								obiectIO.SetField("krajDostawy_OSS", krajId.ToString());
							}
						}

						// A buyer code resolved from a positive Id takes precedence over
						// `Buyer.Code`. Only when both yield nothing is the inline `Data` sent.
						// With none of the three, both the buyer and its Data are reported.
						if (document.Buyer != null)
						{
							var codeBuyer = string.Empty;
							if (document.Buyer.Id != null && document.Buyer.Id > 0)
							{
								codeBuyer = _isExistDataAdapter.Value.GetContractorCode(document.Buyer.Id.Value);
							}

							if (string.IsNullOrEmpty(codeBuyer) && !string.IsNullOrEmpty(document.Buyer.Code))
							{
								codeBuyer = document.Buyer.Code;
							}

							if (!string.IsNullOrEmpty(codeBuyer))
							{
							    obiectIO.BeginSection("DaneKh");
								obiectIO.SetField("przeliczajCeny", document.Buyer.RecalculatePrices ? "1" : "0");
							    obiectIO.SetField("KhKod", codeBuyer);
							    obiectIO.EndSection();
							}
							else if (document.Buyer.Data != null)
							{
								obiectIO.BeginSection("DaneKh");
								obiectIO.SetField("przeliczajCeny", document.Buyer.RecalculatePrices ? "1" : "0");
								obiectIO.SetField("KhNazwa", document.Buyer.Data.Name.SafeNull());
								obiectIO.SetField("KhUlica", document.Buyer.Data.Street.SafeNull());
							    obiectIO.SetField("KhDomu", document.Buyer.Data.HouseNo.SafeNull());
								obiectIO.SetField("KhLokal", document.Buyer.Data.ApartmentNo.SafeNull());
								obiectIO.SetField("KhNIP", document.Buyer.Data.NIP.SafeNull());
								obiectIO.SetField("KhKodPocz", document.Buyer.Data.PostCode.SafeNull());
								obiectIO.SetField("KhMiasto", document.Buyer.Data.City.SafeNull());
								obiectIO.BeginSection("kraj");
								obiectIO.SetField("symbol", document.Buyer.Data.Country.SafeNull());
							    obiectIO.EndSection();
							    obiectIO.EndSection();
							}
							else
							{
								NotFound("Buyer", document.Buyer.Id, document.Buyer.Code);
								Required(FullKey("Buyer", "Data"));
								throw new ModelStateIsInvalidException(ModelState);
							}
						}
						else if (document.Buyer == null && !System.Enum.IsDefined(typeof(enumDocumentCharacterWithoutContractor), saleDocumentType.Character))
						{
							Required(nameof(document.Buyer));
							throw new ModelStateIsInvalidException(ModelState);
						}

						// The recipient follows the buyer rules. With a code, an optional
						// `DeliveryAddressCode` is sent as `nazwaAdresu`. The inline recipient
						// data has no NIP field.
						if (document.Recipient != null)
						{
							var codeOd = string.Empty;
							if (document.Recipient.Id != null && document.Recipient.Id > 0)
							{
								codeOd = _isExistDataAdapter.Value.GetContractorCode(document.Recipient.Id.Value);
							}

							if (string.IsNullOrEmpty(codeOd) && !string.IsNullOrEmpty(document.Recipient.Code))
							{
								codeOd = document.Recipient.Code;
							}
							
							if (!string.IsNullOrEmpty(codeOd))
							{
								obiectIO.BeginSection("DaneOd");
								obiectIO.SetField("przeliczajCeny", document.Recipient.RecalculatePrices ? "1" : "0");
								obiectIO.SetField("KhKod", codeOd);
								if (!string.IsNullOrEmpty(document.Recipient.DeliveryAddressCode))
								{
									obiectIO.SetField("nazwaAdresu", document.Recipient.DeliveryAddressCode);
								}

								obiectIO.EndSection();
							}
							else if (document.Recipient.Data != null)
							{
								obiectIO.BeginSection("DaneOd");
								obiectIO.SetField("przeliczajCeny", document.Recipient.RecalculatePrices ? "1" : "0");
								obiectIO.SetField("KhNazwa", document.Recipient.Data.Name.SafeNull());
								obiectIO.SetField("KhUlica", document.Recipient.Data.Street.SafeNull());
								obiectIO.SetField("KhDomu", document.Recipient.Data.HouseNo.SafeNull());
								obiectIO.SetField("KhLokal", document.Recipient.Data.ApartmentNo.SafeNull());
								obiectIO.SetField("KhKodPocz", document.Recipient.Data.PostCode.SafeNull());
								obiectIO.SetField("KhMiasto", document.Recipient.Data.City.SafeNull());
								obiectIO.BeginSection("kraj");
								obiectIO.SetField("symbol", document.Recipient.Data.Country.SafeNull());
								obiectIO.EndSection();
								obiectIO.EndSection();
							}
							else
							{
								NotFound("Recipient", document.Recipient.Id, document.Recipient.Code);
								Required(FullKey("Recipient", "Data"));
								throw new ModelStateIsInvalidException(ModelState);
							}
						}
						else if (document.Recipient == null && !System.Enum.IsDefined(typeof(enumDocumentCharacterWithoutContractor), saleDocumentType.Character))
						{
							Required(nameof(document.Recipient));
							throw new ModelStateIsInvalidException(ModelState);
						}

						// A missing third-party contractor is not an error here, because
						// `ValidateThirdPartyContractor` has already decided whether it is
						// required. When present, it resolves Id, then Code, then Data, like the
						// buyer.
						if(document.ThirdPartyContractor != null)
						{
							var codeBuyer = string.Empty;
							if (document.ThirdPartyContractor.Id != null && document.ThirdPartyContractor.Id > 0)
							{
								codeBuyer = _isExistDataAdapter.Value.GetContractorCode(document.ThirdPartyContractor.Id.Value);
							}

							if (string.IsNullOrEmpty(codeBuyer) && !string.IsNullOrEmpty(document.ThirdPartyContractor.Code))
							{
								codeBuyer = document.ThirdPartyContractor.Code;
							}

							if (!string.IsNullOrEmpty(codeBuyer))
							{
								obiectIO.BeginSection("Dane kontrahenta innego niz platnik");
								obiectIO.SetField("KhKod", codeBuyer);
								obiectIO.EndSection();
							}
							else if (document.ThirdPartyContractor.Data != null)
							{
								obiectIO.BeginSection("Dane kontrahenta innego niz platnik");
								obiectIO.SetField("KhNazwa", document.ThirdPartyContractor.Data.Name.SafeNull());
								obiectIO.SetField("KhUlica", document.ThirdPartyContractor.Data.Street.SafeNull());
								obiectIO.SetField("KhDomu", document.ThirdPartyContractor.Data.HouseNo.SafeNull());
								obiectIO.SetField("KhLokal", document.ThirdPartyContractor.Data.ApartmentNo.SafeNull());
								obiectIO.SetField("KhNIP", document.ThirdPartyContractor.Data.NIP.SafeNull());
								obiectIO.SetField("KhKodPocz", document.ThirdPartyContractor.Data.PostCode.SafeNull());
								obiectIO.SetField("KhMiasto", document.ThirdPartyContractor.Data.City.SafeNull());
								obiectIO.BeginSection("kraj");
								obiectIO.SetField("symbol", document.ThirdPartyContractor.Data.Country.SafeNull());
								obiectIO.EndSection();
								obiectIO.EndSection();
							}
							else
							{
								NotFound("ThirdPartyContractor", document.ThirdPartyContractor.Id, document.ThirdPartyContractor.Code);
								Required(FullKey("ThirdPartyContractor", "Data"));
								throw new ModelStateIsInvalidException(ModelState);
							}
						}

						// Absent external identifiers default to 12 for `typeExternal` and 0 for
						// `idExternal`.
						obiectIO.SetField("typeExternal", $"{document.TypeExternal ?? 12}");
					    obiectIO.SetField("idExternal", $"{document.IdExternal ?? 0}");
					    obiectIO.SetField("id2External", document.Id2External.SafeNull());
					    obiectIO.SetField("procedura_SME", document.IsSmeProcedure ? "1" : "0");

					    var vatList = container.Resolve<CStawkiVAT>();
					    // A position with `Elements` is written as a header row (`header` true),
					    // followed by one row per element (`header` false). A position without
					    // elements is written as a plain row (`header` null).
					    foreach (var position in document.Positions)
					    {
						    if (position.Elements != null && position.Elements.Count > 0)
						    {
							    addPosition(ref obiectIO, position, vatList, document.ReservationType, true);
							    foreach (var element in position.Elements)
							    {
								    addPosition(ref obiectIO, element, vatList, document.ReservationType, false);
							    }
						    }
						    else
						    {
							    addPosition(ref obiectIO, position, vatList, document.ReservationType);
						    }
					    }

					    // `ValidateSave` returns the new buffered document's id on success.
					    // Issuing is attempted only when the import gave a positive id and `issue`
					    // was requested.
					    id = ValidateSave(xFunkcja.ImportSP, obiectIO);
					    if (id > 0 & issue)
					    {
							nErr = ValidateSave(xFunkcja.WystawDokument, id, 16, _debuggableManager.IsDebug, false, invoiceKind);
						    // When issuing fails, the already imported buffered document is
						    // deleted. A failed delete is reported as its own error, and `id`
						    // becomes -1.
						    if (nErr <= 0)
						    {
							    // On a successful issue, `id` keeps the imported id. The value
							    // returned by the issue call is not returned to the caller.
							    ValidateHMFErrors(chf);
							    
							    nErr = Validate(xFunkcja.UsunObiekt, "BDokumentSp", id, true);
							    if (nErr != 0)
							    {
								    CustomError(nameof(xFunkcja.UsunObiekt), $"Próba usunięcia z buforu dokumentu o id: [{id}], się niepowiodła. Proszę ręcznie usunąć dokument z systemu.");
							    }
							    
							    id = -1;
						    }
					    }
					    else if (id <= 0)
					    {
						    ValidateHMFErrors(chf);
					    }

					    // The last checkpoint inside the action. Import, issue or delete errors
					    // recorded above are thrown here, so the metadata below is never saved for
					    // a failed document.
					    if (!ModelState.IsValid)
					    {
						    throw new ModelStateIsInvalidException(ModelState);
					    }
						return;
                    }
                    finally
                    {
                        // Runs on every exit path, including thrown validation errors, so no
                        // messages stay on the factory for the next action.
                        if (chf != null)
                        {
							chf.ClearAndEmptyKomunikaty();
                        }
                    }
				}
			}
			, CancellationToken.None);

			// External metadata is saved only after the pooled action has finished with a positive
			// id, and only when metadata was sent. The repository call is outside the connection
			// action.
			if (id > 0 && !String.IsNullOrEmpty(document.DocumentExternalMetadata))
			{
				SaveExternalMetadata(id, 
									 (int)Lorvomex.WebApi.Domain.Enums.DocumentType.SaleDocument, 	
									 document.DocumentExternalMetadata);
			}

			return id;
		}

		/// <summary>
		/// An upsert. An existing row for the id and type gets its text replaced. Otherwise a new
		/// row is built, and either one goes to `SaveOrUpdateObject`.
		/// </summary>
		private void SaveExternalMetadata(int documentId, int documentType, string metadata)
		{
			var existingMetadataModel = _documentExternalMetadataRepository.GetDocumentExternalMetadataByDocumentIdAndDocumentType(documentId, documentType);
			
			if(existingMetadataModel != null)
			{
				existingMetadataModel.ExternalMetadata = metadata;
			}
			else
			{
				existingMetadataModel = new DocumentExternalMetadataModel
				{
					DocumentId = documentId,
					DocumentType = documentType,
					ExternalMetadata = metadata
				};
			}

			_documentExternalMetadataRepository.SaveOrUpdateObject(existingMetadataModel);
		}

        /// <summary>
        /// Writes one position section. `header` null means a plain position, true a set header,
        /// and false a set element. This choice decides which fields appear and the `dodajJako`
        /// value: "0", "2" or "1".
        /// </summary>
        private void addPosition(ref CIORec ioRec, SaleDocumentIssuePositionElement position, CStawkiVAT vatList, enumDocumentReservationType? reservationType, bool? header = null)
		{
			// A null record or position is skipped silently, with no error recorded.
			if (ioRec == null || position == null)
			{
				return;
			}

			ioRec.BeginSection("Pozycja dokumentu");

			// A position with a code sends `kod`, the name and `ilosc`. Without a code, only the
			// name and `ilosc_ewid` are sent.
			if (!string.IsNullOrEmpty(position.Code))
			{
				ioRec.SetField("kod", position.Code);
				ioRec.SetField("opis", position.Name.SafeNull());
				ioRec.SetField("ilosc", $"{position.Quantity}");
			}
			else
			{
				ioRec.SetField("opis", position.Name);
				ioRec.SetField("ilosc_ewid", $"{position.Quantity}");
			}

			// The OSS service flag is written only on plain and header rows, never on set
			// elements.
			if (position.OssService != null)
			{
				if ((header == null) || (bool)header)
				{
					ioRec.SetField("usluga_OSS", position.OssService.Value ? "1" : "0");
				}
			}

			if (!string.IsNullOrEmpty(position.UnitOfMeasurement))
			{
				ioRec.SetField("jednostkaMiary", position.UnitOfMeasurement);
			}

			// The VAT rate applies only to plain and header rows, and only when the object is a
			// `SaleDocumentIssuePosition` with a VatRate. It is looked up by positive Id first,
			// then by Code. No match throws at once.
			if ((header == null) || (bool)header)
			{
				if (position is SaleDocumentIssuePosition posWithVat && posWithVat.VatRate != null)
				{
					CStawkaVAT vat = null;
					if (posWithVat.VatRate.Id > 0)
					{
						vat = vatList.Give(posWithVat.VatRate.Id.Value);
					}

					if (vat == null && !string.IsNullOrEmpty(posWithVat.VatRate.Code))
					{
						vat = vatList.Give(posWithVat.VatRate.Code);
					}

					if (vat == null)
					{
						NotFound("VatRate", posWithVat.VatRate.Id, posWithVat.VatRate.Code);
						throw new ModelStateIsInvalidException(ModelState);
					}

					ioRec.BeginSection("stVAT");
						ioRec.SetField("typ", $"{(int) vat.typ}");
						ioRec.SetField("wartosc", $"{vat.wartosc}");
					ioRec.EndSection();
				}
			}

			if (header != null)
			{
				if ((bool)header)
				{
					ioRec.SetField("dodajJako", "2");
				}
				else
				{
					ioRec.SetField("dodajJako", "1");
				}
			}
			else
			{
				ioRec.SetField("dodajJako", "0");
			}

			ioRec.SetField("wartosc", $"{position.Value}");


			// Deliveries are written only on plain and element rows, and only for the
			// WarehouseDispositionPosition reservation type. `ilosc_ewid` is the sum of delivery
			// quantities. For example, deliveries of 2 and 3 give 5.
			if ((header == null) || !(bool)header)
			{
				if ((reservationType != null && reservationType.Value == enumDocumentReservationType.WarehouseDispositionPosition) && position.Deliveries != null)
				{
					var delivery = position.Deliveries.Sum(x => x.Quantity);

					ioRec.SetField("ilosc_ewid", $"{delivery}");

					foreach (var pDelivery in position.Deliveries)
					{
						ioRec.BeginSection("Dostawa");

						// Each delivery is identified by its id when given. Otherwise it is
						// identified by its code, sent as `nazwa_dostawy`.
						if (pDelivery.Id != null)
						{
							ioRec.SetField("id_dostawy", $"{pDelivery.Id}");
						}
						else
						{
							ioRec.SetField("nazwa_dostawy", pDelivery.Code);
						}

						ioRec.SetField("ilosc", $"{pDelivery.Quantity}");

						ioRec.EndSection();
					}
				}
			}

			ioRec.EndSection();
		}

		public SaleIssueModel Issue(int id, IssueInvoiceKind invoiceKind)
		{
			// Issuing needs the document to be in the buffer (`IsSaleDocumentExist(id, true)`). An
			// issued or unknown id throws `SaleDocumentNotFoundInBufferException`.
			if (_saleDocumentDataAdapter.Value.IsSaleDocumentExist(id, true) > 0)
			{
				return issue(id, invoiceKind);
			}

			throw new SaleDocumentNotFoundInBufferException(id);
		}

		public SaleIssueModel Issue(string number, IssueInvoiceKind invoiceKind)
		{
			var id = _saleDocumentDataAdapter.Value.IsSaleDocumentExist(number, true);
			if (id > 0)
			{
				return issue(id, invoiceKind);
			}

			throw new SaleDocumentNotFoundInBufferException(number);
		}

		/// <summary>
		/// Calls the issue operation on a buffered document. The result model carries the document
		/// id passed in, along with that document's character read after the action.
		/// </summary>
		private SaleIssueModel issue(int id, IssueInvoiceKind invoiceKind)
		{
			var model = new SaleIssueModel();

			var nErr = 0;

			_hmfConnectionPool.PerformAction((factory, container) =>
			{
				chf = container.Resolve<CHFactory>();
				chf.ClearAndEmptyKomunikaty();

				using (var xFunkcja = container.Resolve<CFunkcja>())
				{
					try
					{
						nErr = ValidateSave(xFunkcja.WystawDokument, id, 16, _debuggableManager.IsDebug, false, invoiceKind);
						// A non-positive result pulls in the collected messages and sets `id` to
						// -1. The character lookup after the action then uses that value.
						if (nErr <= 0)
						{
							ValidateHMFErrors(chf);
							id = -1;
						}

						if (!ModelState.IsValid)
						{
							throw new ModelStateIsInvalidException(ModelState);
						}

						return;
					}
					finally
					{
						if (chf != null)
						{
							chf.ClearAndEmptyKomunikaty();
						}
					}
				}
			}
			, CancellationToken.None);

			model.Character = _saleDocumentDataAdapter.Value.GetSaleDocumentCharacter(id);
			model.IssuedDocumentId = id;
			return model;
		}

		public List<SaleDocumentWZ> IssueWZ(int documentId, int? warehouseId = null, bool inBuffer = false)
		{
			// Warehouse documents are created only from issued documents, never from buffered
			// ones.
			if (_saleDocumentDataAdapter.Value.IsSaleDocumentExist(documentId, false) > 0)
			{
				return issueWZ(documentId, warehouseId, inBuffer);
			}

			throw new IssuedSaleDocumentNotFoundException(documentId);
		}

		public List<SaleDocumentWZ> IssueWZ(string documentNumber, int? warehouseId = null, bool inBuffer = false)
		{
			var id = _saleDocumentDataAdapter.Value.IsSaleDocumentExist(documentNumber, false);
			if (id > 0)
			{
				return issueWZ(id, warehouseId, inBuffer);
			}

			throw new IssuedSaleDocumentNotFoundException(documentNumber);
		}

		/// <summary>
		/// An optional warehouse id is turned into a code before any connection work. An unknown id
		/// throws `WarehouseNotFoundException`, and no call is made.
		/// </summary>
		private List<SaleDocumentWZ> issueWZ(int documentId, int? warehouseId = null, bool inBuffer = false)
		{
			var warehouseCode = string.Empty;
			if (warehouseId != null)
			{
				warehouseCode = _isExistDataAdapter.Value.GetWarehouseCode(warehouseId.Value);

				if (string.IsNullOrEmpty(warehouseCode))
				{
					throw new WarehouseNotFoundException(warehouseId);
				}
			}

			var nErr = -1;

			var listOfIds = new List<int>();

			_hmfConnectionPool.PerformAction((factory, container) =>
			{
				chf = container.Resolve<CHFactory>();
				chf.ClearAndEmptyKomunikaty();
				using (var xFunkcja = container.Resolve<CFunkcja>())
				{
					try
					{
						object dokumentMgOid;

						// Without a warehouse code the operation is called without one. With a
						// code, the overload taking the code is used. `!inBuffer` is passed
						// through in both cases.
						if (string.IsNullOrEmpty(warehouseCode))
						{
							nErr = xFunkcja.UtworzDokumentMg(documentId, 16, _debuggableManager.IsDebug, !inBuffer, false,
								out dokumentMgOid);
						}
						else
						{
							nErr = xFunkcja.UtworzDokumentMg(documentId, 16, _debuggableManager.IsDebug, !inBuffer, false,
								warehouseCode, out dokumentMgOid);
						}

						// Any non-zero result is recorded with its code, along with the collected
						// messages, and then thrown at the checkpoint.
						if (nErr != 0)
						{
							CustomError("UtworzDokumentMg", $"Metoda zwróciła błąd [{nErr}].");
							ValidateHMFErrors(chf);
						}

						if (!ModelState.IsValid)
						{
							throw new ModelStateIsInvalidException(ModelState);
						}

						if (nErr == 0)
						{
							// The returned collection is 1-based and is read through `dynamic`
							// `Count()` and `item(i)`. Each created document's `id` is collected,
							// and the ids are loaded from the adapter after the action.
							for (var i = 1; i <= ((dynamic) dokumentMgOid).Count(); i++)
							{
								listOfIds.Add(((dynamic) dokumentMgOid).item(i).id);
							}
						}

						return;
					}
					finally
					{
						if (chf != null)
						{
							chf.ClearAndEmptyKomunikaty();
						}
					}
				}
			}
			, CancellationToken.None);

			var list = _saleDocumentDataAdapter.Value.GetListWZByOidList(listOfIds);
			return _saleDocumentWZMapper.Map(list);
		}

		public List<SaleDocumentWZ> IssueWZCorrections(int documentId, bool issue)
		{
			if (_saleDocumentDataAdapter.Value.IsSaleDocumentExist(documentId, false) > 0)
			{
				return issueWZCorrections(documentId, issue);
			}

			throw new IssuedSaleDocumentNotFoundException(documentId);
		}

		public List<SaleDocumentWZ> IssueWZCorrections(string documentNumber, bool issue)
		{
			var id = _saleDocumentDataAdapter.Value.IsSaleDocumentExist(documentNumber, false);
			if (id > 0)
			{
				return issueWZCorrections(id, issue);
			}

			throw new IssuedSaleDocumentNotFoundException(documentNumber);
		}

		/// <summary>
		/// Creates warehouse corrections for an issued document. `issue` is passed straight to the
		/// operation. Ids are collected only when the result is 0.
		/// </summary>
		private List<SaleDocumentWZ> issueWZCorrections(int documentId, bool issue)
		{
			var corrections = new List<int>();

			_hmfConnectionPool.PerformAction((factory, container) =>
			{
				chf = container.Resolve<CHFactory>();
				chf.ClearAndEmptyKomunikaty();
				using (var xFunkcja = container.Resolve<CFunkcja>())
				{
					try
					{
						var result = (int)xFunkcja.UtworzKorektyMgDoHn(documentId, 16, _debuggableManager.IsDebug, issue, true, out object oid);

						if (result == 0)
						{
							for (var i = 1; i <= ((dynamic) oid).Count(); i++)
							{
								corrections.Add(((dynamic) oid).item(i).id);
							}

							return;
						}

						// A non-zero result is recorded together with the collected messages, and
						// the checkpoint then throws.
						CustomError("UtworzKorektyMgDoHn", $"Metoda zwróciła błąd [{result}].");
						ValidateHMFErrors(chf);
						if (!ModelState.IsValid)
						{
							throw new ModelStateIsInvalidException(ModelState);
						}

						return;
					}
					finally
					{
						if (chf != null)
						{
							chf.ClearAndEmptyKomunikaty();
						}
					}
				}
			}
			, CancellationToken.None);

			var list = _saleDocumentDataAdapter.Value.GetListWZCorrections(corrections);
			return _saleDocumentWZMapper.Map(list);
		}

		public int IssueAdvancePayment(int documentId, AdvancePaymentOptions options)
		{
			if (_saleDocumentDataAdapter.Value.IsSaleDocumentExist(documentId, false) > 0)
			{
				return issueAdvancePayment(documentId, options);
			}

			throw new IssuedSaleDocumentNotFoundException(documentId);
		}

		public int IssueAdvancePayment(string documentNumber, AdvancePaymentOptions options)
		{
			var id = _saleDocumentDataAdapter.Value.IsSaleDocumentExist(documentNumber, false);
			if (id > 0)
			{
				return issueAdvancePayment(id, options);
			}
			throw new IssuedSaleDocumentNotFoundException(documentNumber);
		}

		/// <summary>
		/// Returns the raw result of the `Zaliczka` call. The decimal `Value` is converted to
		/// double for that call. A non-positive result pulls in the collected messages before the
		/// checkpoint.
		/// </summary>
		private int issueAdvancePayment(int documentId, AdvancePaymentOptions options)
		{
			var nErr = 0;

			_hmfConnectionPool.PerformAction((factory, container) => 
				{
					chf = container.Resolve<CHFactory>();
					chf.ClearAndEmptyKomunikaty();
					using (var xFunkcja = container.Resolve<CFunkcja>())
					{
						try
						{
							nErr = ValidateSave(xFunkcja.Zaliczka, documentId, options.IsLast,
								Convert.ToDouble(options.Value), options.AutomaticFillPositions);
							if (nErr <= 0)
							{
								ValidateHMFErrors(chf);
							}

							if (!ModelState.IsValid)
							{
								throw new ModelStateIsInvalidException(ModelState);
							}

							return;
						}
						finally
						{
							if (chf != null)
							{
								chf.ClearAndEmptyKomunikaty();
							}
						}
					}
				}
				, CancellationToken.None);

			return nErr;
		}

		public List<Marker> GetMarkers()
		{
			var data = _saleDocumentDataAdapter.Value.GetMarkers();
			return _markerMapper.Map(data);
		}

		public List<Kind> GetKinds()
		{
			var data = _saleDocumentDataAdapter.Value.GetKinds();
			return _kindMapper.Map(data);
		}

		public List<Catalog> GetCatalogs()
		{
			var data = _saleDocumentDataAdapter.Value.GetCatalogs();
			return _catalogMapper.Map(data);
		}

		public void ChangeDocumentNumber(int id, string newNumber)
		{
			// A new number must be 1 to 40 characters long. Any non-zero lookup result for it
			// among issued documents rejects it as taken.
			if (string.IsNullOrEmpty(newNumber) || newNumber.Length > 40)
			{
				throw new InvalidDocumentNumberException();
			}
			if (_saleDocumentDataAdapter.Value.IsSaleDocumentExist(newNumber, false) != 0)
			{
				throw new InvalidDocumentNumberException(newNumber, id);
			}

			// The document being renamed must itself be an issued document. This check comes after
			// the number checks.
			if (_saleDocumentDataAdapter.Value.IsSaleDocumentExist(id, false) <= 0)
			{
				throw new SaleDocumentNotFoundException(id);
			}

			_hmfConnectionPool.PerformAction((factory, container) =>
			{
				chf = container.Resolve<CHFactory>();
				chf.ClearAndEmptyKomunikaty();

				var obiectIO = container.Resolve<CIORec>();
				using (var xFunkcja = container.Resolve<CFunkcja>())
				{
					try
					{
						obiectIO.Clear();
						// The edit record carries only the document `id` and the new number in
						// `kod`.
						obiectIO.SetField("id", id.ToString());
						obiectIO.SetField("kod", newNumber);
						if (Validate(xFunkcja.EditSP, obiectIO, false) != 0)
						{
							ValidateHMFErrors(chf);
						}
						if (!ModelState.IsValid)
						{
							throw new ModelStateIsInvalidException(ModelState);
						}
						return;
					}
					finally
					{
						if (chf != null)
						{
							chf.ClearAndEmptyKomunikaty();
						}
					}
				}
			}
			, CancellationToken.None);

		}

		public void ChangeFiscalStatus(int documentId, SaleDocumentFiscalData fiscalData)
		{
			// Works only on issued documents. A document already marked `dfFiscalized` throws. A
			// null device number is stored as an empty string.
			var documentOid = _saleDocumentDataAdapter.Value.IsSaleDocumentExist(documentId, false);
			if (documentOid <= 0)
			{
				throw new IssuedSaleDocumentNotFoundException(documentId);
			}

			var fiscalMetaData = _saleDocumentDataAdapter.Value.RetrieveFiscalStatusById(documentOid);

			if (fiscalMetaData.Fiscal == (int)enumDocFiscal.dfFiscalized)
			{
				throw new SaleDocumentAlreadyFiscalized(documentOid);
			}

			_saleDocumentDataAdapter.Value.ChangeFiscalStatusById(documentOid, fiscalData.ReceiptNumber, fiscalData.FiscalDeviceNo ?? string.Empty);
		}

		public void ChangeFiscalStatus(string documentNumber, SaleDocumentFiscalData fiscalData)
		{
			var documentOid = _saleDocumentDataAdapter.Value.IsSaleDocumentExist(documentNumber, false);
			if (documentOid <= 0)
			{
				throw new IssuedSaleDocumentNotFoundException(documentNumber);
			}

			var fiscalMetaData = _saleDocumentDataAdapter.Value.RetrieveFiscalStatusById(documentOid);
			if (fiscalMetaData.Fiscal == (int)enumDocFiscal.dfFiscalized)
			{
				throw new SaleDocumentAlreadyFiscalized(documentOid);
			}

			_saleDocumentDataAdapter.Value.ChangeFiscalStatusById(documentOid, fiscalData.ReceiptNumber, fiscalData.FiscalDeviceNo ?? string.Empty);
		}

		/// <summary>
		/// The count is the total number of sales documents and does not depend on the page. It is
		/// passed to the mapper so the page can report the total.
		/// </summary>
		public Page<SaleDocumentListElement> GetPagedDocument(int page, int limitPerPage, enumOrderByType orderByType)
		{
			var list = _saleDocumentDataAdapter.Value.GetPagedDocument(page, limitPerPage, orderByType);
			var count = _saleDocumentDataAdapter.Value.GetSalesCount();

			return _saleDocumentMapper.MapPagedDocument(page, limitPerPage, orderByType, list, count);
		}

        public int IssuePN(int documentId, DocumentIssueSettlement settlement)
        {
            // A settlement is created only for an issued document that is not yet settled.
            int oid = _saleDocumentDataAdapter.Value.IsSaleDocumentExist(documentId, false);
            if (oid > 0)
            {
                if (_saleDocumentDataAdapter.Value.IsSettledById(oid) == false)
                {
                    return issuePN(oid, settlement);
                }
                else
                {
                    throw new SaleDocumentAlreadySettledException(oid);
                }
            }
            else
            {
                throw new IssuedSaleDocumentNotFoundException(documentId);
            }
        }

        public int IssuePN(string documentNumber, DocumentIssueSettlement settlement)
        {
            int oid = _saleDocumentDataAdapter.Value.IsSaleDocumentExist(documentNumber, false);
            if (oid > 0)
            {
                if (_saleDocumentDataAdapter.Value.IsSettledById(oid) == false)
                {
                    return issuePN(oid, settlement);
                }
                else
                {
                    throw new SaleDocumentAlreadySettledException(oid);
                }
            }
            else
            {
                throw new IssuedSaleDocumentNotFoundException(documentNumber);
            }
        }

        /// <summary>
        /// Loads the document and takes its settlement object from `GetRozrachunek`. The
        /// `CDokumentPn` resolved just before is only checked for editability and is then replaced.
        /// Returns the settlement id, which is read even when `Save` reported errors.
        /// </summary>
        public int issuePN(int documentId, DocumentIssueSettlement settlement)
        {
            int nErr = -1;
            int pnId = -1;

            _hmfConnectionPool.PerformAction((factory, container) =>
            {
                chf = container.Resolve<CHFactory>();
                chf.ClearAndEmptyKomunikaty();

                using (var xFunkcja = container.Resolve<CFunkcja>())
                {
                    try
                    {
                        CDokumentSp dokumentSp = container.Resolve<CDokumentSp>();
                        nErr = dokumentSp.Load(documentId);
                        // A failed load throws `ModelStateIsInvalidException` straight away,
                        // without pulling in the collected messages first.
                        if(nErr != 0)
                        {
                            throw new ModelStateIsInvalidException(ModelState);
                        }

                        if(dokumentSp.Id == 0)
                        {
                            throw new SaleDocumentNotFoundException();
                        }

                        CDokumentPn dokumentPn = container.Resolve<CDokumentPn>();
                        nErr = Validate(dokumentPn.Edit, true);
                        if(nErr != 0)
                        {
                            throw new CannotEditObjectException();
                        }

                        dokumentPn = dokumentSp.GetRozrachunek();
                        if(dokumentPn == null)
                        {
                            throw new PaymentSettledOrCantCreateException();
                        }

                        // A positive settlement value must not exceed `Kwota`. The entry whose
                        // `idSecDkHandl` matches the document gets that value and date, with now
                        // as the default date, and `Kwota` becomes the value. For example, Kwota
                        // 100 with value 40 sets 40, while 120 throws.
                        if(settlement != null && settlement.Value > 0)
                        {
                            if (dokumentPn.Kwota < Convert.ToDouble(settlement.Value))
                            {
                                throw new SettlementValueBiggerThanPnValueException(settlement.Value, Convert.ToDecimal(dokumentPn.Kwota));
                            }

                            for (int i = 0; i < dokumentPn.RozliczeniaPn.Count; i++)
                            {
                                if (dokumentPn.RozliczeniaPn[i].idSecDkHandl == documentId)
                                {
                                    dokumentPn.RozliczeniaPn[i].wartosc = Convert.ToDouble(settlement.Value);
                                    dokumentPn.RozliczeniaPn[i].data = settlement.SettlementDate != null ? (DateTime)settlement.SettlementDate : DateTime.Now;
                                    break;
                                }
                            }
                            dokumentPn.Kwota = Convert.ToDouble(settlement.Value);
                        }
                        nErr = dokumentPn.Save();
                        // A failed `Save` only records the collected messages. Nothing here
                        // throws, so the method still returns `dokumentPn.id`.
                        if(nErr != 0)
                        {
                            ValidateHMFErrors(chf);
                        }

                        pnId = dokumentPn.id;

                        return;
                    }
                    finally
                    {
                        if (chf != null)
                        {
                            chf.ClearAndEmptyKomunikaty();
                        }
                    }
                }
            }
            , CancellationToken.None);

            return pnId;
        }

        public List<SaleDocumentListElement> RetrieveOrdersByTypesAndRange(FilterDocumentType filter, DateTime dateFrom, DateTime dateTo)
        {
            // Errors already recorded in ModelState stop the query before the document types are
            // checked.
            if (!ModelState.IsValid)
            {
                throw new ModelStateIsInvalidException(ModelState);
            }

            ValidateDocumentTypes(filter);

            var dataModel = _saleDocumentDataAdapter.Value.GetAllByDocumentTypeList(filter.DocumentTypes, dateFrom, dateTo);
            return _saleDocumentMapper.MapListElement(dataModel);
        }

        /// <summary>
        /// Each document type found for the given codes must have a character in the supported,
        /// advance payment or without-contractor sets. The first one that does not throws with its
        /// code.
        /// </summary>
        private void ValidateDocumentTypes(FilterDocumentType filter)
        {
            var documentTypes = _documentTypeDataAdapter.Value.GetListByCodeList(filter.DocumentTypes);
            foreach (var documentType in documentTypes)
            {
                if (!System.Enum.IsDefined(typeof(enumSupportedDocumentCharacters), documentType.Character)
                && !System.Enum.IsDefined(typeof(enumAdvancePaymentDocumentCharacters), documentType.Character)
                && !System.Enum.IsDefined(typeof(enumDocumentCharacterWithoutContractor), documentType.Character))
                {
                    throw new InvalidSaleDocumentTypeCodeException(documentType.Code);
                }
            }
        }

		/// <summary>
		/// When the type enables a third-party contractor, one is required. If it has neither a
		/// positive Id nor a Code, its Data and `Data.Name` are required. When the type does not
		/// enable it, sending one is an error. Errors are recorded only and are thrown by the
		/// caller.
		/// </summary>
		private void ValidateThirdPartyContractor(Interface.Sales.ViewModels.DocumentIssue.V2026_1.SaleDocumentIssue document)
		{
			var value = _documentTypeService.IsThirdPartyContractorEnabledForDocumentType(document.TypeCode);

			if (value && document.ThirdPartyContractor == null)
			{
				Required( "ThirdPartyContractor");
			}
			else if(value)
			{
				if (document.ThirdPartyContractor.Id.GetValueOrDefault() < 1 && string.IsNullOrEmpty(document.ThirdPartyContractor.Code))
				{
					if (document.ThirdPartyContractor.Data == null)
					{
						Required(FullKey("ThirdPartyContractor", "Data"));
					}
					else if (string.IsNullOrEmpty(document.ThirdPartyContractor.Data.Name))
					{
						Required(FullKey("ThirdPartyContractor", FullKey("Data", "Name")));
					}
				}
			}

			if (!value && document.ThirdPartyContractor != null)
			{
				CustomError("ThirdPartyContractor", ErrorMessages.ThirdpartyContractorDisabledError(document.TypeCode));
			}
		}

		/// <summary>
		/// The older request shape has no third-party contractor, so any document type that enables
		/// the feature is rejected under `TypeCode`.
		/// </summary>
		private void ValidateThirdPartyContractor(Interface.Sales.ViewModels.SaleDocumentIssue document)
		{
			if(_documentTypeService.IsThirdPartyContractorEnabledForDocumentType(document.TypeCode))
			{
				CustomError("TypeCode", "Typ dokumentu ma włączony trzeciego kontrahenta, który jest wspierany od api w wersji /v2026.1");
			}
		}
	}
}
