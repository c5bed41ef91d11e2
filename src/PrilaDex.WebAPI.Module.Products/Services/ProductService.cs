/*
 * Exposes product reads and writes for the web API. Some paths query data adapters directly;
 * others edit HMF business objects obtained from a pooled connection. List and dictionary reads
 * map adapter models straight to view models. A single product is instead loaded as a CTowar
 * inside hmfConnectionPool.PerformAction and then given dimensions, a catalog, sale prices, an RTF
 * note, and feature-gated barcodes and logistic fields. Writes load or create a CTowar, apply
 * fields in a fixed order, validate and save it, and call Undo on any exception; errors gathered
 * in ModelState surface as ModelStateIsInvalidException. Every pooled action reassigns the shared
 * chf property and clears its messages in a finally block, and barcodes of a saved product are
 * written in a second pooled action after the main save yields an id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrilaDex.HMF.Objects;
using PrilaDex.WebAPI.Base.Exceptions;
using PrilaDex.WebAPI.Base.Extensions;
using PrilaDex.WebAPI.Base.ExtensionMethods;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Core.Exceptions;
using PrilaDex.WebAPI.HMFConnection.Interfaces;
using PrilaDex.WebAPI.Interface.Common.Interfaces;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Interface.Products.ViewModels;
using PrilaDex.WebAPI.Interface.ViewModels;
using PrilaDex.WebAPI.Module.Common.DataAdapters;
using PrilaDex.WebAPI.Module.Common.Exceptions;
using PrilaDex.WebAPI.Module.Common.Interfaces;
using PrilaDex.WebAPI.Module.Common.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Common.Models;
using PrilaDex.WebAPI.Module.Products.DataAdapters;
using PrilaDex.WebAPI.Module.Products.Exceptions;
using PrilaDex.WebAPI.Module.Products.Interfaces;
using PrilaDex.WebAPI.Module.Products.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Products.Models;
using Lorvomex.WebApi.Infrastructure.Repositories;
using Unity;
using Unity.Resolution;
using static PrilaDex.HMF.Objects.CHandelForte;

namespace PrilaDex.WebAPI.Module.Products.Services
{
    /// <summary>
    /// Validate, ValidateHMFErrors, NotFound, ValidateSave, the price helpers called in save and
    /// the ModelState field come from the base chain. Every method here records errors in
    /// ModelState first and then decides whether to throw.
    /// </summary>
    public class ProductService : ProductPriceManipulationService, IProductService
    {
        #region Zmienne
        /// <summary>
        /// Root container, used only to build CIntegracjaFK with a parameter override during save;
        /// every other HMF object comes from the container handed to each pooled action.
        /// </summary>
        private readonly IUnityContainer unityContainer;
        /// <summary>
        /// Every HMF call in this class runs inside PerformAction on this pool, which supplies a
        /// factory and a container for that one action.
        /// </summary>
        private readonly IHmfConnectionPool hmfConnectionPool;
        private readonly ILogService logService;
        /// <summary>
        /// The adapters are wrapped in Lazy, so each is built on its first .Value access and a
        /// method that never touches one never creates it.
        /// </summary>
        private readonly Lazy<ProductDataAdapter> productDataAdapter;
        private readonly Lazy<PriceTypeDataAdapter> priceTypeDataAdapter;
        private readonly Lazy<IsExistDataAdapter> isExistDataAdapter;
        /// <summary>
        /// Hides the base member of the same name and reads and writes the inherited _chf field. It
        /// is reassigned at the start of each pooled action, so a method that runs two actions in a
        /// row, as save does before updateBarcodes, replaces it in between.
        /// </summary>
        private new CHFactory chf
        {
            get { return _chf; }
            set { _chf = value; }
        }
        /// <summary>
        /// Injected under the named registration "Products". Used for filter dimensions in
        /// getFiltered and for dimension updates, always before any HMF object is edited.
        /// </summary>
        private readonly IClassificationValidator classificationValidator;
        private readonly IProductMapper productMapper;
        private readonly IProductPriceMapper productPriceMapper;
        private readonly IKindMapper kindMapper;
        private readonly IMarkerMapper markerMapper;
        private readonly ICatalogMapper catalogMapper;
        private readonly IDimensionMapper dimensionMapper;
        private readonly IDimensionClassificationMapper dimensionClassificationMapper;
        /// <summary>
        /// Gates GetIncrementalProductList: when ProductIncrementalSyncStatus is false that method
        /// throws instead of querying.
        /// </summary>
        private readonly IIncrementalSyncSettingsProvider incrementalSyncSettingsProvider;
        /// <summary>
        /// Consulted when reading barcodes and logistic fields; save and UpdateBarcodes use the
        /// adapter's own CheckProductBarcodesAvailabilty instead.
        /// </summary>
        private readonly IFeatureAvailabilityService featureAvailabilityService;
        /// <summary>
        /// Source of the base64-encoded RTF note that getProduct attaches to the view model.
        /// </summary>
        private readonly IRtfNotesRepository _rtfNotesRepository;

        #endregion Zmienne

        #region Konstruktor

        /// <summary>
        /// Only stores dependencies: no adapter is built and no connection is opened here. The
        /// Unity Dependency attribute makes the container inject the IClassificationValidator
        /// registered under the name "Products".
        /// </summary>
        public ProductService(
            IUnityContainer unityContainer,
            IHmfConnectionPool hmfConnectionPool,
            ILogService logService,
            Lazy<ProductDataAdapter> productDataAdapter,
            Lazy<PriceTypeDataAdapter> priceTypeDataAdapter,
            Lazy<IsExistDataAdapter> isExistDataAdapter,
            [Dependency("Products")] IClassificationValidator classificationValidator,
            IProductMapper productMapper,
            IProductPriceMapper productPriceMapper,
            IKindMapper kindMapper,
            IMarkerMapper markerMapper,
            ICatalogMapper catalogMapper,
            IDimensionMapper dimensionMapper,
            IDimensionClassificationMapper dimensionClassificationMapper,
            IIncrementalSyncSettingsProvider incrementalSyncSettingsProvider,
            IFeatureAvailabilityService featureAvailabilityService,
            IRtfNotesRepository rtfNotesRepository) : base()
        {
            this.unityContainer = unityContainer;
            this.hmfConnectionPool = hmfConnectionPool;
            this.logService = logService;
            this.productDataAdapter = productDataAdapter;
            this.priceTypeDataAdapter = priceTypeDataAdapter;
            this.isExistDataAdapter = isExistDataAdapter;
            this.classificationValidator = classificationValidator;
            this.productMapper = productMapper;
            this.productPriceMapper = productPriceMapper;
            this.kindMapper = kindMapper;
            this.markerMapper = markerMapper;
            this.catalogMapper = catalogMapper;
            this.dimensionMapper = dimensionMapper;
            this.dimensionClassificationMapper = dimensionClassificationMapper;
            this.incrementalSyncSettingsProvider = incrementalSyncSettingsProvider;
            this.featureAvailabilityService = featureAvailabilityService;
            _rtfNotesRepository = rtfNotesRepository;
        }


        #endregion Konstruktor

        #region Odczyt danych
        #region Metody pobierające dane pojedynczego towaru
        /// <summary>
        /// Both overloads funnel into getProduct; this one passes only the id, so the code branch
        /// there is never tried.
        /// </summary>
        public Product GetProduct(int id)
        {
            return getProduct(id: id);
        }

        /// <summary>
        /// Passes only the code; a null or empty code means nothing is loaded, and getProduct then
        /// reports not found when the object's id is zero.
        /// </summary>
        public Product GetProduct(string code)
        {
            return getProduct(code: code);
        }
        #endregion Metody pobierające dane pojedynczego towaru

        #region Metody pobierające listę towarów spełniających zadane kryteria
        /// <summary>
        /// Each matching id is loaded through getProduct on its own, so N matches cost N pooled
        /// actions plus the feature checks, and no match yields an empty list.
        /// </summary>
        public List<Product> GetProductsByBarcode(string barcode)
        {
            List<Product> productList = new List<Product>();
            List<int> idList = productDataAdapter.Value.GetProductsOidByBarcode(barcode);
            foreach (var id in idList)
            {
                productList.Add(getProduct(id));
            }
            return productList;
        }

        /// <summary>
        /// Same pattern as GetProductsByBarcode, keyed on the CN code.
        /// </summary>
        public List<Product> GetProductsByCN(string cn)
        {
            List<Product> productList = new List<Product>();
            List<int> idList = productDataAdapter.Value.GetProductsOidByCN(cn);
            foreach (var id in idList)
            {
                productList.Add(getProduct(id));
            }
            return productList;
        }

        /// <summary>
        /// Same pattern as GetProductsByBarcode, keyed on the fiscal name.
        /// </summary>
        public List<Product> GetProductsByFiscalName(string fiscalName)
        {
            List<Product> productList = new List<Product>();
            List<int> idList = productDataAdapter.Value.GetProductsOidByFiscalName(fiscalName);
            foreach (var id in idList)
            {
                productList.Add(getProduct(id));
            }
            return productList;
        }

        /// <summary>
        /// Same pattern as GetProductsByBarcode, keyed on PKWiU.
        /// </summary>
        public List<Product> GetProductsByPKWiU(string pkwiu)
        {
            List<Product> productList = new List<Product>();
            List<int> idList = productDataAdapter.Value.GetProductsOidByPKWiU(pkwiu);
            foreach (var id in idList)
            {
                productList.Add(getProduct(id));
            }
            return productList;
        }
        #endregion Metody pobierające listę towarów spełniających zadane kryteria

        #region Metoda pobierająca pojedynczy towar
        /// <summary>
        /// Loads one product and builds the full view model; when both are given, id wins over
        /// code. The CTowar lives only inside the using block of the pooled action, and HMF
        /// messages are cleared before the load and again in finally. Barcodes and logistic fields
        /// are read after the action returns, from the data adapter, and only for a positive Id
        /// with the matching features on.
        /// </summary>
        private Product getProduct(int? id = null, string code = null)
        {
            // Stays 0 when neither an id nor a non-empty code is supplied, because no Load is
            // attempted then.
            int nErr = 0;
            Product product = null;

            // Everything that touches the HMF object happens inside this action; product is
            // assigned here and read after the action returns.
            hmfConnectionPool.PerformAction((factory, container) =>
            {
                // Rebinds the shared chf to this action's container before any Validate call that
                // may produce HMF messages.
                chf = container.Resolve<CHFactory>();
                chf.ClearAndEmptyKomunikaty();
                using (var tw = container.Resolve<CTowar>())
                {
                    try
                    {
                        // Validate runs the Load delegate and returns its error code; a non-zero
                        // code means the load failed, and the details are in ModelState under the
                        // Load key.
                        if (id != null) { nErr = Validate(tw.Load, id.Value, true); }
                        else if (!string.IsNullOrEmpty(code)) { nErr = Validate(tw.Load, code, true); }
                        if (nErr != 0)
                        {
                            // A Load failure whose ModelState entry holds the object's not-exists
                            // message becomes ProductNotFoundException; any other Load failure is
                            // reported as invalid model state with all collected messages.
                            if (ModelState.ContainsKey("Load"))
                                if (ModelState["Load"].Errors.Any(x => x.ErrorMessage.Contains("Towar '' nie istnieje, prawdopodobnie został usunięty.")))
                                    throw new ProductNotFoundException(id, code);
                            throw new ModelStateIsInvalidException(ModelState);
                        }
                        // Catches a product that was not loaded even though no error code came
                        // back, for example when neither id nor code was given.
                        if (tw.id == 0)
                            throw new ProductNotFoundException(id, code);
                        product = productMapper.Map(tw: tw);
                        // Dimensions are read from the data adapter by the loaded object's id,
                        // always in the non-standardized format.
                        product.Dimensions = getDimensions(tw.id, false);
                        var catalogs = productDataAdapter.Value.GetCatalogs();
                        // The catalog mapper gets the full catalog list along with the object's
                        // own catalog, so it can resolve it against all entries.
                        product.Catalog = catalogMapper.Map(katalog: tw.katalog, all: catalogs);
                        var salePriceTypes = priceTypeDataAdapter.Value.GetListOfSalePriceTypes();
                        product.SalePrices = productPriceMapper.Map(tw: tw, types: salePriceTypes);
                        // The note is looked up by table id 22 and the product id; the
                        // null-conditional call leaves RtfNote null when no note is found.
                        product.RtfNote = _rtfNotesRepository.GetByTableIdAndElementId(22, tw.id)?.EncodeBase64();
                        // The mapping steps above may add errors to ModelState; those still fail
                        // the request even though Load succeeded.
                        if (!ModelState.IsValid)
                            throw new ModelStateIsInvalidException(ModelState);
                    }
                    finally
                    {
                        // Runs on success and on every exception, so the next user of the pooled
                        // factory starts with no leftover messages.
                        chf?.ClearAndEmptyKomunikaty();
                    }
                }
            });
            // product is non-null here, because every path inside the action either assigns it or
            // throws.
            if (product.Id.HasValue && product.Id.Value > 0)
            {
                // Barcodes need both the barcode feature and the additional-units feature; with
                // either one off, the property keeps whatever the mapper set.
                if (featureAvailabilityService.CheckProductBarcodesFeatureAvailability() && featureAvailabilityService.CheckProductAdditionalUnitsAvailability())
                {
                    var barcodes = productDataAdapter.Value.GetBarcodes(product.Id.Value);
                    product.Barcodes = productMapper.MapBarcodes(barcodes);
                }
                if (featureAvailabilityService.CheckProductLogisticFieldFeatureAvailability())
                {
                    var fields = productDataAdapter.Value.GetLogisticFields(product.Id.Value);
                    product.LogisticFields = productMapper.MapLogisticFields(fields);
                }
            }
            return product;
        }
        #endregion Metoda pobierająca pojedynczy towar

        #region Metody pobierające listę towarów
        /// <summary>
        /// Whole-table list read straight from the adapter; no HMF connection is opened.
        /// </summary>
        public List<ProductListElement> GetProductList()
        {
            List<ProductListElementModel> list = productDataAdapter.Value.GetListElems();
            return productMapper.MapListElement(list);
        }

        public List<ProductListElementWithSalePrices> GetProductListWithSalePrices()
        {
            List<ProductListElementWithSalePricesModel> list = productDataAdapter.Value.GetListElemsWithSalePrices();
            return productMapper.MapListElement(list);
        }

        /// <summary>
        /// The dimension-classification column names go to the mapper together with the rows so
        /// each dimension value can be labelled.
        /// </summary>
        public List<ProductListElementWithDimensions> GetProductListWithDimensions()
        {
            List<ProductListElementWithDimensionsModel> list = productDataAdapter.Value.GetListElemsWithDimensions();
            var dimColumnNames = productDataAdapter.Value.GetDimensionClassificationColumnNames();
            return productMapper.MapListElement(list, dimColumnNames);
        }

        /// <summary>
        /// Throws before querying when product incremental sync is not running; otherwise maps the
        /// adapter's incremental list for dateTime.
        /// </summary>
        public List<IncrementalSyncListElement<ProductListElement>> GetIncrementalProductList(DateTime dateTime)
        {
            if (!incrementalSyncSettingsProvider.ProductIncrementalSyncStatus)
                throw new IncrementalSyncNotRunningException();
            List<ProductIncrementalListElementModel> list = productDataAdapter.Value.GetIncrementalSyncListElems(dateTime);
            return productMapper.MapListElement(list);
        }
        #endregion Metody odczytujące listę towarów

        #region Metody pobierające przefiltrowaną listę towarów
        /// <summary>
        /// The filtered variants first resolve matching ids through HMF in getFiltered, then read
        /// display rows for just those ids from the adapter.
        /// </summary>
        public List<ProductListElement> GetFiltered(ProductFilterCriteria criteria)
        {
            var idList = getFiltered(criteria);
            var list = productDataAdapter.Value.GetListElems(idList);
            return productMapper.MapListElement(list);
        }

        public List<ProductListElementWithSalePrices> GetFilteredWithSalePrices(ProductFilterCriteria criteria)
        {
            var idList = getFiltered(criteria);
            var list = productDataAdapter.Value.GetListElemsWithSalePrices(idList);
            return productMapper.MapListElement(list);
        }

        public List<ProductListElementWithDimensions> GetFilteredWithDimensions(ProductFilterCriteria criteria)
        {
            var idList = getFiltered(criteria);
            var list = productDataAdapter.Value.GetListElemsWithDimensions(idList);
            var dimColumnNames = productDataAdapter.Value.GetDimensionClassificationColumnNames();
            return productMapper.MapListElement(list, dimColumnNames);
        }
        #endregion Metody pobierające przefiltrowaną listę towarów

        #region Metoda pobierająca listę towarów spełniających zadane kryteria
        /// <summary>
        /// Turns ProductFilterCriteria into a CKartParamsTw and lets the CTw collection load the
        /// matching products. For each criterion group, a non-null mode copies From/To and sets the
        /// range flag only when the mode is enumFilterCriteriaMode.range; any other mode leaves the
        /// flag false. Groups with a null mode keep the defaults of the parameter object.
        /// </summary>
        private List<int> getFiltered(ProductFilterCriteria criteria)
        {
            var idList = new List<int>();
            hmfConnectionPool.PerformAction((factory, container) =>
            {
                chf = container.Resolve<CHFactory>();
                try
                {
                    chf.ClearAndEmptyKomunikaty();
                    // This collection is filled by the Load call further down and is then
                    // enumerated for ids.
                    var tw = container.Resolve<CTw>();

                    var editParams = container.Resolve<CKartParamsTw>();
                    if (criteria.Code_Mode != null)
                    {
                        // SafeNull is applied to the text bounds before they reach HMF; the name,
                        // barcode and fiscal name groups do the same.
                        editParams.kodNa = criteria.Code_From.SafeNull();
                        editParams.kodDo = criteria.Code_To.SafeNull();
                        editParams.czyKodNa = criteria.Code_Mode == enumFilterCriteriaMode.range;
                    }

                    if (criteria.Name_Mode != null)
                    {
                        editParams.nazwa = criteria.Name_From.SafeNull();
                        editParams.nazwaDo = criteria.Name_To.SafeNull();
                        editParams.czyNazwaNa = criteria.Name_Mode == enumFilterCriteriaMode.range;
                    }

                    if (criteria.Barcode_Mode != null)
                    {
                        editParams.kodPaskowy = criteria.Barcode_From.SafeNull();
                        editParams.kodPaskowyDo = criteria.Barcode_To.SafeNull();
                        editParams.czyKodPaskowyNa = criteria.Barcode_Mode == enumFilterCriteriaMode.range;
                    }

                    if (criteria.CN_Mode != null)
                    {
                        editParams.PCN = criteria.CN_From.ToString();
                        editParams.PCNDo = criteria.CN_To.ToString();
                        editParams.czyPCNNa = criteria.CN_Mode == enumFilterCriteriaMode.range;
                    }

                    if (criteria.FiscalName_Mode != null)
                    {
                        editParams.nazwaFiskal = criteria.FiscalName_From.SafeNull();
                        editParams.nazwaFiskalDo = criteria.FiscalName_To.SafeNull();
                        editParams.czyNazwaFiskalNa = criteria.FiscalName_Mode == enumFilterCriteriaMode.range;
                    }

                    // Marker bounds are short values, and a negative bound is skipped, so -1 means
                    // no limit on that side. A bound that does not resolve goes to NotFound and is
                    // not set on the parameters.
                    if (criteria.Marker_Mode != null)
                    {
                        CZnacznik marker = null, markerTo = null;
                        var markers = container.Resolve<CZnacznikTw>();
                        if (criteria.Marker_From >= (short)0)
                        {
                            marker = markers.Give(criteria.Marker_From);
                            if (marker == null) NotFound(key: nameof(criteria.Marker_From), id: criteria.Marker_From);
                            else editParams.znacznik = marker;
                        }
                        if (criteria.Marker_To >= (short)0)
                        {
                            markerTo = markers.Give(criteria.Marker_To);
                            if (markerTo == null) NotFound(key: nameof(criteria.Marker_To), id: criteria.Marker_To);
                            else editParams.znacznikDo = markerTo;
                        }
                        editParams.czyZnacznikNa = criteria.Marker_Mode == enumFilterCriteriaMode.range;
                    }

                    // Active filters only when given; null leaves the parameter's default in
                    // place.
                    if (criteria.Active != null) editParams.aktywny = criteria.Active.Value;

                    // Dimension criteria are validated against the classification first, and any
                    // ModelState errors gathered up to this point stop the search before HMF is
                    // queried.
                    if (criteria.Dimensions != null)
                        classificationValidator.Validate(ref ModelState, criteria.Dimensions, "Dimensions");
                    if (!ModelState.IsValid)
                        throw new ModelStateIsInvalidException(ModelState);

                    if (criteria.Dimensions != null)
                    {
                        // Each dimension slot on the parameters is matched to the first criterion
                        // with the same definition id. Criteria with no matching slot are ignored,
                        // and slots without a criterion are not searched. Slots of typId 1 take
                        // DictionaryValue and all others take Value. Example: criteria ids 3 and 7
                        // against slots 3, 5 and 7 turn on search for slots 3 and 7 only.
                        foreach (CKartParamsWymiar wymiar in editParams.wartosciWymiarow)
                        {
                            FilterDimensionCriteria matchDim = criteria.Dimensions.FirstOrDefault(x => x.Id == wymiar.idDefinicji);
                            if (matchDim != null)
                            {
                                wymiar.czySzukac = true;
                                if (wymiar.typId == 1)
                                    wymiar.wartosc = matchDim.DictionaryValue;
                                else
                                    wymiar.wartosc = matchDim.Value;
                            }
                        }
                    }

                    // The return code is ignored here; failure is detected through ModelState
                    // instead.
                    Validate(tw.Load, editParams, true);
                    if (!ModelState.IsValid)
                        throw new ModelStateIsInvalidException(ModelState);

                    // Entries with a non-positive id are skipped, so the result holds only real
                    // product ids.
                    if (tw.Count > 0)
                        foreach (CTwSmall tws in tw)
                            if (tws.id > 0)
                                idList.Add(tws.id);
                }
                finally
                {
                    chf?.ClearAndEmptyKomunikaty();
                }
            });
            return idList;
        }
        #endregion Metoda pobierająca listę towarów spełniających zadane kryteria
        #endregion Odczyt danych

        #region Zapis danych
        /// <summary>
        /// Both entry points share save; Update may still create a product when no existing one is
        /// found.
        /// </summary>
        public int SaveNew(Product product)
        {
            return save(product: product, isNew: true);
        }

        public int Update(Product product)
        {
            return save(product: product, isNew: false);
        }


        #region Metoda zapisująca lub modyfikująca towary
        /// <summary>
        /// Creates or updates one product through CTowar and returns the saved id. It returns -1
        /// when Save fails without ValidateHMFErrors leaving ModelState invalid. Identity and type
        /// are applied first, because later sections branch on product.Type and the price section
        /// branches on tw.typ as just set. For new products many sections run only when the request
        /// carries a value, while updates always run them and reset missing values.
        /// </summary>
        private int save(Product product, bool isNew)
        {
            int nErr = -1, id = -1;
            // Barcodes are checked before the connection is used, so a duplicate or unknown unit
            // GUID fails the request without touching the product.
            if (productDataAdapter.Value.CheckProductBarcodesAvailabilty() &&
                product.Barcodes != null && product.Barcodes.Count > 0)
                validateBarcodes(product.Barcodes);
            hmfConnectionPool.PerformAction((factory, container) =>
            {
                chf = container.Resolve<CHFactory>();
                CTowar tw = null;
                try
                {
                    tw = container.Resolve<CTowar>();
                    List<PriceTypeModel> salePriceTypes;

                    // An update looks up by Id first, then by Code. If neither finds an object, a
                    // fresh CTowar replaces the one used for the lookup and isNew becomes true, so
                    // the rest of the method treats the request as a create.
                    if (!isNew)
                    {
                        if (product.Id != null && product.Id > 0)
                            tw.Load(product.Id.Value);
                        if (tw.id <= 0 && !string.IsNullOrEmpty(product.Code))
                            tw.Load(product.Code);
                        if (tw.id <= 0)
                        {
                            tw = container.Resolve<CTowar>();
                            isNew = true;
                        }
                    }
                    // Messages left by the lookup loads are cleared so a failed lookup by Id is
                    // not reported as a save error.
                    chf.ClearAndEmptyKomunikaty();

                    // Stworzenie/edycja z uwzględnienem domyślnych wartości:
                    nErr = Validate(tw.Edit, true);
                    // Edit must succeed before any property is set; a non-zero code aborts with
                    // CannotEditObjectException, and the catch below undoes the object.
                    if (nErr != 0) throw new CannotEditObjectException();

                    // Ustawianie wartości nie będących "domyślnymi":
                    if (!string.IsNullOrEmpty(product.Code) && !tw.kod.Equals(product.Code)) Validate(tw.UstawKod, product.Code, true);
                    tw.nazwa = product.Name;
                    Validate(tw.UstawAktywny, product.Active, true);
                    // The type changes only when it differs, compared as integers across the
                    // request and HMF enums. A failed change stops at once, after
                    // ValidateHMFErrors has processed the factory messages.
                    if ((int)tw.typ != (int)product.Type)
                    {
                        nErr = Validate(tw.UstawTyp, (_xTypTowaru)product.Type, true);
                        if (nErr != 0)
                        {
                            ValidateHMFErrors(chf);
                            throw new ModelStateIsInvalidException(ModelState);
                        }
                    }

                    // The three bundle flags are written only for variable-structure bundles.
                    if (product.Type == enumProductType.BundleWithVariableStructure)
                    {
                        tw.czyKomplStaly = product.StaticSet;
                        tw.czyKomplSuma = product.PriceSetMode;
                        tw.czyKomplSkladowe = product.CollationSetMode;
                    }
                    tw.kodPaskowy = product.Barcode.SafeNull();
                    // Fixed-structure bundles skip PKWiU, CN, fiscal name, JPK group, split
                    // payment, VAT flags, VAT rate and units throughout this method, so those
                    // values stay as loaded or defaulted.
                    if (product.Type != enumProductType.BundleWithFixedStructure)
                    {
                        tw.PKWiU = product.PKWiU.SafeNull();
                        tw.PCN = product.CN.SafeNull();
                        tw.nazwaFiskal = product.FiscalName.SafeNull();
                    }
                    // Delivery scheme and stock limits apply only to goods and packs.
                    if (product.Type == enumProductType.GoodsAndMaterials || product.Type == enumProductType.Pack)
                    {
                        tw.szablonDost = (int)product.DeliveryScheme;
                        tw.stanMin = product.MinState;
                        tw.stanMax = product.MaxState;
                    }
                    if (product.Type != enumProductType.BundleWithFixedStructure)
                    {
                        // A null group leaves jpk_v7 untouched, NoneOrInvalid clears it to an
                        // empty string, and any other value is stored as the enum member name.
                        if (product.JPK_V7ProductGroup != null)
                            if (product.JPK_V7ProductGroup == enumJPK_V7ProductGroup.NoneOrInvalid)
                                tw.jpk_v7 = string.Empty;
                            else
                                tw.jpk_v7 = product.JPK_V7ProductGroup.Value.ToString();
                    }
                    if (product.Type != enumProductType.BundleWithFixedStructure)
                    {
                        tw.mpp = product.SplitPayment;
                        // VAT50Minus wins over ReverseCharge except on variable bundles, where it
                        // is ignored, and the two flags never end up both true. Example: both set
                        // on a Pack gives vat50 true and odwrotneObciazenie false; on a variable
                        // bundle it gives vat50 false and odwrotneObciazenie true.
                        if (product.VAT50Minus && product.Type != enumProductType.BundleWithVariableStructure) { tw.odwrotneObciazenie = false; tw.vat50 = true; }
                        else if (product.ReverseCharge) { tw.vat50 = false; tw.odwrotneObciazenie = true; }
                        else
                        {
                            tw.vat50 = false;
                            tw.odwrotneObciazenie = false;
                        }
                    }
                    if (product.Type != enumProductType.BundleWithFixedStructure)
                    {
                        // The rate is resolved by Id, then by Code, and for an update with no
                        // VatRate at all it falls back to the rate with code "23%". An unresolved
                        // rate goes to NotFound and tw.stVAT keeps its value. Example: a new
                        // product with VatRate null ends with vatRate null and NotFound called
                        // with null id and code.
                        CStawkiVAT stawkiVAT = container.Resolve<CStawkiVAT>();
                        CStawkaVAT vatRate = null;
                        if (product.VatRate?.Id > 0) vatRate = stawkiVAT.Give(product.VatRate.Id.Value);
                        if (vatRate == null) if (!string.IsNullOrEmpty(product.VatRate?.Code)) vatRate = stawkiVAT.Give(product.VatRate.Code);
                        if (product.VatRate == null && !isNew) vatRate = stawkiVAT.Give("23%");
                        if (product.VatRate == null && !isNew && vatRate == null) NotFound(nameof(product.VatRate), "23%");
                        else if (vatRate == null) NotFound(nameof(product.VatRate), product.VatRate?.Id, product.VatRate?.Code);
                        if (vatRate != null) tw.stVAT = vatRate;
                    }
                    // Non-short-circuit & binds tighter than ||, so this reads (Catalog != null
                    // and isNew) or not isNew: new products set a catalog only when one is given,
                    // and updates always do.
                    if (product.Catalog != null & isNew || !isNew)
                    {
                        CatalogModel catalog = null;
                        var models = productDataAdapter.Value.GetCatalogs();
                        if (models != null)
                        {
                            // A positive Id must match an Oid in the adapter's list. An update
                            // without one falls back to the first catalog whose ParentOid matches
                            // no Oid in the list. Example: Oid 1 with parent 0 and Oid 2 with
                            // parent 1, and no Oid 0, selects Oid 1. A new product whose Catalog
                            // lacks a positive Id reaches NotFound.
                            if (product.Catalog?.Id > 0)
                                catalog = models.FirstOrDefault(x => x.Oid == product.Catalog.Id);
                            else if (!isNew)
                                catalog = models.FirstOrDefault(x => !models.Any(y => y.Oid == x.ParentOid));
                            if (catalog != null)
                                Validate(tw.UstawKatalog, catalog.Oid, true);
                            else
                                NotFound(nameof(product.Catalog), product.Catalog?.Id);
                        }
                    }
                    // Same precedence as the catalog test: new products set a marker only for a
                    // positive Marker, while updates always set one. An update with a negative
                    // Marker falls back to marker 0, and a marker that does not resolve goes to
                    // NotFound.
                    if (product.Marker > 0 & isNew || !isNew)
                    {
                        CZnacznik marker = null;
                        var markers = container.Resolve<CZnacznikTw>();
                        if (product.Marker >= 0) marker = markers.Give(product.Marker);
                        else if (!isNew) marker = markers.Give((short)0);
                        if (marker != null)
                            Validate(tw.UstawZnacznik, marker, true);
                        else NotFound(nameof(product.Marker), product.Marker);
                    }

                    // The record unit applies to every type except fixed bundles; the additional
                    // units and their ratios apply only to non-bundle types.
                    if (product.Type != enumProductType.BundleWithFixedStructure)
                        tw.jm = product.UnitsOfMeasurement?.RecordUM.SafeNull();
                    if (product.Type != enumProductType.BundleWithFixedStructure && product.Type != enumProductType.BundleWithVariableStructure)
                    {
                        tw.jmDod1 = product.UnitsOfMeasurement?.AdditionalUM1.SafeNull();
                        tw.jmDod2 = product.UnitsOfMeasurement?.AdditionalUM2.SafeNull();
                        // A missing ratio or one below one is stored as zero. Example: 0.5 for the
                        // first additional unit becomes 0, while 1 and 12 are kept.
                        if (product.UnitsOfMeasurement?.RatioOfAdditionalUM1 != null && product.UnitsOfMeasurement.RatioOfAdditionalUM1 >= decimal.One)
                            Validate(tw.UstawPrzelJmDod1, product.UnitsOfMeasurement.RatioOfAdditionalUM1, true);
                        else
                            Validate(tw.UstawPrzelJmDod1, decimal.Zero, true);
                        if (product.UnitsOfMeasurement?.RatioOfAdditionalUM2 != null && product.UnitsOfMeasurement.RatioOfAdditionalUM2 >= decimal.One)
                            Validate(tw.UstawPrzelJmDod2, product.UnitsOfMeasurement.RatioOfAdditionalUM2, true);
                        else
                            Validate(tw.UstawPrzelJmDod2, decimal.Zero, true);
                        // Without a requested default unit kind, _xJednostkaDomyslna.ustawowa is
                        // set.
                        if (product.UnitsOfMeasurement?.DefaultUMKind != null)
                            tw.jmDomyslna = product.UnitsOfMeasurement.DefaultUMKind;
                        else
                            tw.jmDomyslna = _xJednostkaDomyslna.ustawowa;
                    }

                    // Sale price types are read once and passed to every sale-price step below.
                    salePriceTypes = priceTypeDataAdapter.Value.GetListOfSalePriceTypes();
                    // Branches on the HMF type as set above, not on the request; bundle types
                    // match neither case and get no price changes here. In the goods and pack
                    // case, parameters and methods are set first, the base, purchase and sale
                    // prices are reset, and new values follow. RecalculateSalePrices runs before
                    // SetSalePricesValue writes the requested sale price values.
                    switch (tw.typ)
                    {
                        case _xTypTowaru.Towar:
                        case _xTypTowaru.Paczka:
                            {
                                SetPriceNegotiation(tw, product.PriceNegotiation);
                                SetSettlementMethod(tw, product.SettlementMethod); //Ustawia parametry Elementu metody wyliczania
                                SetRecalcuteType(tw, product.PriceRecalculateType);
                                SetRounding(tw, product.PriceRounding);
                                SetPriceParameter(tw, product.PriceParameter);     //Ustawia wartości pól cen fakturowanych, zakupu i bazowej
                                ResetBasePrice(tw);                                //Ustawia parametry ceny bazowej
                                ResetPurchasePrice(tw);                            //Ustawia parametry ceny zakupu
                                ResetSalePrices(tw, salePriceTypes);               //Ustawia parametry cen sprzedaży
                                SetCalcOther(tw, product.CalcOther, isNew);
                                SetCalcDuty(tw, product.CalcDuty, isNew);
                                SetCalcExcise(tw, product.CalcExcise, isNew);
                                SetPurchasePriceInCurrency(tw, product.PurchasePriceInCurrency, isNew);
                                SetExchangeRate(tw, product.CurrencyRateWithoutConversion, product.CurrencyRate, product.CurrencyRateDate);
                                SetPurchasePrice(tw, product.PurchasePrice);
                                SetBasePrice(tw, product.BasePrice);
                                SetSalePricesParameters(tw, product.SalePrices, salePriceTypes);
                                RecalculateSalePrices(tw, product.SalePriceRecalculate);
                                SetSalePricesValue(tw, product.SalePrices, salePriceTypes);
                                break;
                            }
                        // Services and non-stock materials skip the settlement,
                        // recalculation-type, purchase-price, other-cost, duty, excise, currency
                        // and exchange-rate steps; only the base and sale price steps run.
                        case _xTypTowaru.Usługa:
                        case _xTypTowaru.MateriałyNieskł:
                            {
                                SetPriceNegotiation(tw, product.PriceNegotiation);
                                SetRounding(tw, product.PriceRounding);
                                SetPriceParameter(tw, product.PriceParameter);     //Ustawia wartości pól cen fakturowanych, zakupu i bazowej
                                ResetBasePrice(tw);                                //Ustawia parametry ceny bazowej
                                ResetSalePrices(tw, salePriceTypes);               //Ustawia parametry cen sprzedaży
                                SetBasePrice(tw, product.BasePrice);

                                SetSalePricesParameters(tw, product.SalePrices, salePriceTypes);
                                RecalculateSalePrices(tw, product.SalePriceRecalculate);
                                SetSalePricesValue(tw, product.SalePrices, salePriceTypes);
                                break;
                            }
                    }

                    #region Ustawienia FK
                    // The FK integration settings come from the factory; when they are missing,
                    // the FK fields are left as they are and only a warning is logged.
                    var xParamFK = chf.GetObject("BIntegracjaFK");
                    if (xParamFK != null)
                    {
                        // Built from the root container, with the factory object passed as the
                        // xObject constructor parameter.
                        var integracjaFK = unityContainer.Resolve<CIntegracjaFK>(new ParameterOverride("xObject", xParamFK));
                        // FK fields are written only when trybWspolpracy is neither 1 nor 4, the
                        // product is not a fixed bundle, and FK was supplied or this is an update;
                        // an update without FK passes null through SafeNull for both fields.
                        if (integracjaFK.trybWspolpracy != 1
                            && integracjaFK.trybWspolpracy != 4
                            && product.Type != enumProductType.BundleWithFixedStructure
                            && ((product.FK != null & isNew) || !isNew))
                        {
                            tw.idFK = product.FK?.IdFK.SafeNull();
                            tw.parametrFK = product.FK?.ParameterFK.SafeNull();
                        }
                    }
                    else
                    {
                        logService.Warn($"Nie można pobrać obiektu BIntegracjaFK podczas zapisu towaru [{product.Id}][{product.Code}].");
                    }
                    #endregion Ustawienia FK

                    #region Ustawienia Intrastat
                    // Intrastat settings apply only to goods and packs, and for new products only
                    // when the Intrastat section is supplied.
                    if (product.Type == enumProductType.GoodsAndMaterials || product.Type == enumProductType.Pack)
                    {
                        if ((product.Intrastat != null & isNew) || !isNew)
                        {
                            // For updates a missing ratio is reset to zero; for new products it is
                            // left unset.
                            if (product.Intrastat?.RatioOfWeight != null)
                                Validate(tw.UstawPrzelMasa, product.Intrastat.RatioOfWeight, true);
                            else if (!isNew)
                                Validate(tw.UstawPrzelMasa, decimal.Zero, true);
                            if (product.Intrastat?.RatioOfComplementaryUM != null)
                                Validate(tw.UstawPrzelJednUz, product.Intrastat.RatioOfComplementaryUM, true);
                            else if (!isNew)
                                Validate(tw.UstawPrzelJednUz, decimal.Zero, true);
                            tw.jmUzup = product.Intrastat?.ComplementaryUM.SafeNull();
                            // The conversion mode is checked in this order: dodatkowaJm when the
                            // complementary unit is requested with a positive ratio; masa when it
                            // is not requested and the weight ratio is positive; normalny when
                            // only the complementary ratio is positive; masa when it is requested
                            // without a ratio but with weight; normalny otherwise. Example:
                            // UseComplementaryUM true, complementary ratio 0 and weight ratio 2
                            // gives masa.
                            if (product.Intrastat != null)
                            {
                                if (product.Intrastat.UseComplementaryUM && product.Intrastat.RatioOfComplementaryUM > decimal.Zero)
                                    Validate(tw.UstawPrzelIt, _xPrzelItTryb.dodatkowaJm, true);
                                else if (!product.Intrastat.UseComplementaryUM && product.Intrastat.RatioOfWeight > decimal.Zero)
                                    Validate(tw.UstawPrzelIt, _xPrzelItTryb.masa, true);
                                else if (!product.Intrastat.UseComplementaryUM && product.Intrastat.RatioOfComplementaryUM > decimal.Zero)
                                    Validate(tw.UstawPrzelIt, _xPrzelItTryb.normalny, true);
                                else if (product.Intrastat.UseComplementaryUM && product.Intrastat.RatioOfWeight > decimal.Zero)
                                    Validate(tw.UstawPrzelIt, _xPrzelItTryb.masa, true);
                                else
                                    Validate(tw.UstawPrzelIt, _xPrzelItTryb.normalny, true);
                            }
                            else if (!isNew)
                                Validate(tw.UstawPrzelIt, _xPrzelItTryb.normalny, true);
                        }
                    }
                    #endregion Ustawienia Intrastat
                    #region Ustawienia Rodzaju
                    // Kind is resolved by Id, then by Code, and otherwise by GiveDefault, which
                    // also covers an unknown Id or Code; NotFound is reported only when there is
                    // no default either.
                    if ((product.Kind != null & isNew) || !isNew)
                    {
                        CRodzaje kind = null;
                        var kinds = container.Resolve<CRodzajeTw>();
                        if (product.Kind?.Id != null && product.Kind.Id > 0)
                            kind = kinds.Give(product.Kind.Id.Value);
                        else if (!string.IsNullOrEmpty(product.Kind?.Code))
                            kind = kinds.Give(product.Kind.Code);
                        if (kind == null)
                            kind = kinds.GiveDefault();
                        if (kind != null)
                            Validate(tw.UstawRodzaj, kind, true);
                        else
                            NotFound(nameof(product.Kind), product.Kind?.Id, product.Kind?.Code);
                    }
                    #endregion Ustawienia Rodzaju
                    #region Ustawienia AgriculturalPromotionFund
                    // For an update with no fund code, a freshly resolved CFunduszPR replaces the
                    // current fund; a code that does not resolve goes to NotFound.
                    if (!string.IsNullOrEmpty(product.AgriculturalPromotionFund) & isNew || !isNew)
                    {
                        CFunduszPR fund = null;
                        var funds = container.Resolve<CFunduszePR>();
                        if (!string.IsNullOrEmpty(product.AgriculturalPromotionFund))
                            fund = funds.Give(product.AgriculturalPromotionFund);
                        else if (!isNew)
                            fund = container.Resolve<CFunduszPR>();
                        if (fund != null)
                            tw.funduszPR = fund;
                        else
                            NotFound(nameof(product.AgriculturalPromotionFund), product.AgriculturalPromotionFund);
                    }
                    #endregion Ustawienia AgriculturalPromotionFund
                    #region Ustawienia SetElements
                    // Only bundle types carry set elements, and a null or empty list leaves the
                    // existing elements untouched, even on update.
                    if (product.Type == enumProductType.BundleWithVariableStructure || product.Type == enumProductType.BundleWithFixedStructure)
                    {
                        if (product.SetElements != null && product.SetElements.Count > 0)
                        {
                            // Elements are added by code when not already present; the quantity of
                            // an existing element is not changed.
                            foreach (var element in product.SetElements)
                                if (!string.IsNullOrEmpty(element.Code) && !tw.kompletTw.Exist(element.Code))
                                {
                                    var el = tw.kompletTw.AddNew();
                                    el.KodTowaru = element.Code;
                                    el.ilosc = element.Quantity;
                                }
                            // On update, elements whose code is not in the request are deleted.
                            // Example: stored A and B with a request of B and C adds C and deletes
                            // A.
                            if (!isNew)
                                foreach (CZestKompTw element in tw.kompletTw)
                                    if (!product.SetElements.Exists(x => x.Code.Equals(element.KodTowaru)))
                                        Validate(element.Delete, true);
                        }
                    }
                    #endregion Ustawienia SetElements
                    // The note is written here before validation, and again after a successful
                    // Save, when tw.id holds the saved id.
                    Validate(tw.ZapiszNotatke, product.Note.SafeNull(), true);

                    // Object-level validation produces HMF messages, which ValidateHMFErrors then
                    // processes; Save runs only while ModelState has no errors.
                    tw.Validate(true);
                    ValidateHMFErrors(chf);

                    if (ModelState.IsValid)
                    {
                        // A non-zero save code leaves id at -1. If ValidateHMFErrors records
                        // errors, the throw below fires; otherwise the method returns -1.
                        nErr = Validate(tw.Save);
                        if (nErr != 0)
                        {
                            ValidateHMFErrors(chf);
                        }
                        else
                        {
                            Validate(tw.ZapiszNotatke, product.Note.SafeNull(), true);
                            id = tw.id;
                        }
                    }

                    if (!ModelState.IsValid)
                        throw new ModelStateIsInvalidException(ModelState);
                }
                catch
                {
                    // Any exception, including the validation exceptions thrown above, undoes the
                    // pending edits on the object before it is rethrown.
                    if (tw != null)
                        tw.Undo();
                    throw;
                }
                finally
                {
                    chf?.ClearAndEmptyKomunikaty();
                }
            });
            // Barcodes are written in a second pooled action only after the product saved with a
            // positive id; a failure there does not reverse the product save already completed.
            if (id > 0 &&
                productDataAdapter.Value.CheckProductBarcodesAvailabilty() &&
                product.Barcodes != null && product.Barcodes.Count > 0)
            {
                updateBarcodes(id, product.Barcodes);
            }
            return id;
        }
        #endregion Metoda zapisująca lub modyfikująca towary

        #region Słowniki
        /// <summary>
        /// Dictionary reads go straight to the adapter and mapper, without an HMF connection.
        /// </summary>
        public List<Marker> GetMarkers()
        {
            var list = productDataAdapter.Value.GetMarkers();
            return markerMapper.Map(list);
        }

        public List<Kind> GetKinds()
        {
            var list = productDataAdapter.Value.GetKinds();
            return kindMapper.Map(list);
        }

        public List<Catalog> GetCatalogs()
        {
            var list = productDataAdapter.Value.GetCatalogs();
            return catalogMapper.Map(list);
        }

        public List<DimensionClassification> GetDimensionClassifications()
        {
            var list = productDataAdapter.Value.GetDimensionClassifications();
            return dimensionClassificationMapper.Map(list);
        }
        #endregion Słowniki
        #endregion Zapis danych

        #region Wymiary
        #region Odczyt
        /// <summary>
        /// The existence check returns the product's id or a non-positive value. This overload
        /// passes the caller's id on, while the code overload passes the resolved id.
        /// </summary>
        public List<Dimension> GetProductDimensions(int productId, bool standardizedFormat = false)
        {
            int id = isExistDataAdapter.Value.IsProductExist(productId);
            if (id > 0)
                return getDimensions(productId, standardizedFormat);
            throw new ProductNotFoundException(productId);
        }

        public List<Dimension> GetProductDimensions(string productCode, bool standardizedFormat = false)
        {
            int id = isExistDataAdapter.Value.IsProductExist(productCode);
            if (id > 0)
                return getDimensions(id, standardizedFormat);
            throw new ProductNotFoundException(productCode);
        }

        /// <summary>
        /// Shared with getProduct, which always asks for the non-standardized format.
        /// </summary>
        private List<Dimension> getDimensions(int productId, bool standardizedFormat)
        {
            var models = productDataAdapter.Value.GetDimensionsByProductOid(productId, standardizedFormat);
            return dimensionMapper.Map(models);
        }

        #endregion Odczyt

        #region Aktualizacja wymiaru towaru
        /// <summary>
        /// Existence is checked through the adapter before any validation or HMF work.
        /// </summary>
        public void UpdateDimension(int productId, Dimension productDimension)
        {
            if (isExistDataAdapter.Value.IsProductExist(productId) > 0)
                updateDimension(productId, productDimension);
            else
                throw new ProductNotFoundException(productId);
        }

        public void UpdateDimension(string productCode, Dimension productDimension)
        {
            int id = isExistDataAdapter.Value.IsProductExist(productCode);
            if (id > 0)
                updateDimension(id, productDimension);
            else
                throw new ProductNotFoundException(productCode);
        }

        /// <summary>
        /// Validates the dimension against the classification before opening a connection. It then
        /// loads the product, puts it into Edit, writes the dimension through the adapter and saves
        /// the product, all in one pooled action.
        /// </summary>
        private void updateDimension(int productId, Dimension productDimension)
        {
            int nErr = 0;
            classificationValidator.Validate(ref ModelState, productDimension);
            if (!ModelState.IsValid)
                throw new ModelStateIsInvalidException(ModelState);
            hmfConnectionPool.PerformAction((factory, container) =>
            {
                chf = container.Resolve<CHFactory>();
                chf.ClearAndEmptyKomunikaty();
                using (var towar = container.Resolve<CTowar>())
                {
                    try
                    {
                        // A non-zero return means the load errors are already in ModelState.
                        nErr = Validate(towar.Load, productId, true);
                        if (nErr != 0)
                            throw new ModelStateIsInvalidException(ModelState);
                        if (towar.id == 0)
                            throw new ProductNotFoundException(productId);
                        nErr = Validate(towar.Edit);
                        if (nErr != 0)
                            throw new CannotEditObjectException();

                        productDataAdapter.Value.UpdateDimension(productId, dimensionMapper.Map(productDimension));

                        // A non-zero save code throws only when ValidateHMFErrors leaves
                        // ModelState invalid; otherwise the method returns normally.
                        nErr = Validate(towar.Save);
                        if (nErr != 0)
                        {
                            ValidateHMFErrors(chf);
                            if (!ModelState.IsValid)
                                throw new ModelStateIsInvalidException(ModelState);
                        }
                    }
                    catch
                    {
                        if (towar != null)
                            towar.Undo();
                        throw;
                    }
                    finally
                    {
                        chf?.ClearAndEmptyKomunikaty();
                    }
                }
            });
        }
        #endregion Aktualizacja wymiaru towaru

        #region Aktualizacja wymiarów towaru
        /// <summary>
        /// A null list returns without checking that the product exists, while an empty list goes
        /// through the full load, edit and save cycle.
        /// </summary>
        public void UpdateDimensions(int productId, List<Dimension> productDimensions)
        {
            if (productDimensions == null) return;
            if (isExistDataAdapter.Value.IsProductExist(productId) > 0)
                updateDimensions(productId, productDimensions);
            else
                throw new ProductNotFoundException(productId);
        }

        public void UpdateDimensions(string productCode, List<Dimension> productDimensions)
        {
            if (productDimensions == null) return;
            int id = isExistDataAdapter.Value.IsProductExist(productCode);
            if (id > 0)
                updateDimensions(id, productDimensions);
            else
                throw new ProductNotFoundException(productCode);
        }

        /// <summary>
        /// Same load, edit, adapter write and save sequence as updateDimension, for a whole list
        /// validated in one call.
        /// </summary>
        private void updateDimensions(int productId, List<Dimension> productDimensions)
        {
            int nErr = 0;
            if (productDimensions != null)
                classificationValidator.Validate(ref ModelState, productDimensions);
            if (!ModelState.IsValid)
                throw new ModelStateIsInvalidException(ModelState);
            hmfConnectionPool.PerformAction((factory, container) =>
            {
                chf = container.Resolve<CHFactory>();
                chf.ClearAndEmptyKomunikaty();
                using (var towar = container.Resolve<CTowar>())
                {
                    try
                    {
                        nErr = Validate(towar.Load, productId, true);
                        if (nErr != 0)
                            throw new ModelStateIsInvalidException(ModelState);
                        if (towar.id == 0)
                            throw new ProductNotFoundException(productId);
                        nErr = Validate(towar.Edit);
                        if (nErr != 0)
                            throw new CannotEditObjectException();

                        // ValidateSave wraps the adapter call; its result stops the method only
                        // when it is zero or negative and ModelState holds errors.
                        nErr = ValidateSave(productDataAdapter.Value.UpdateDimensions, productId, dimensionMapper.Map(productDimensions));
                        if (nErr <= 0 && !ModelState.IsValid)
                            throw new ModelStateIsInvalidException(ModelState);
                        nErr = Validate(towar.Save);
                        if (nErr != 0)
                        {
                            ValidateHMFErrors(chf);
                            if (!ModelState.IsValid)
                                throw new ModelStateIsInvalidException(ModelState);
                        }
                    }
                    catch
                    {
                        if (towar != null)
                            towar.Undo();
                        throw;
                    }
                    finally
                    {
                        chf?.ClearAndEmptyKomunikaty();
                    }
                }
            });
        }
        #endregion Aktualizacja wymiarów towaru
        #endregion Wymiary

        #region Kody kreskowe
        #region Odczyt
        /// <summary>
        /// The product is looked up before the features are checked, so a missing product reports
        /// not found even when the barcode feature is off.
        /// </summary>
        public ProductBarcodes GetBarcodes(int productId)
        {
            int id = isExistDataAdapter.Value.IsProductExist(productId);
            if (id > 0)
                return getBarcodes(id);
            throw new ProductNotFoundException(productId);
        }

        public ProductBarcodes GetBarcodes(string productCode)
        {
            int id = isExistDataAdapter.Value.IsProductExist(productCode);
            if (id > 0)
                return getBarcodes(id);
            throw new ProductNotFoundException(productCode);
        }

        /// <summary>
        /// Reading needs both the barcode and the additional-units features; otherwise
        /// FunctionalityNotAvaiableException is thrown.
        /// </summary>
        private ProductBarcodes getBarcodes(int productId)
        {
            if (featureAvailabilityService.CheckProductBarcodesFeatureAvailability() && featureAvailabilityService.CheckProductAdditionalUnitsAvailability())
            {
                var models = productDataAdapter.Value.GetBarcodes(productId);
                return productMapper.MapBarcodesList(models);
            }
            throw new FunctionalityNotAvaiableException();
        }
        #endregion Odczyt
        #region Aktualizacja
        /// <summary>
        /// A null list returns at once. The adapter's CheckProductBarcodesAvailabilty is checked
        /// before existence, and every entry is validated before anything is written.
        /// </summary>
        public void UpdateBarcodes(int productId, List<ProductBarcode> barcodes)
        {
            if (barcodes == null) return;
            if (!productDataAdapter.Value.CheckProductBarcodesAvailabilty()) throw new FunctionalityNotAvaiableException();
            int id = isExistDataAdapter.Value.IsProductExist(productId);
            if (id <= 0) throw new ProductNotFoundException(productId);
            validateBarcodes(barcodes);
            updateBarcodes(id, barcodes);
        }

        public void UpdateBarcodes(string productCode, List<ProductBarcode> barcodes)
        {
            if (barcodes == null) return;
            if (!productDataAdapter.Value.CheckProductBarcodesAvailabilty()) throw new FunctionalityNotAvaiableException();
            int id = isExistDataAdapter.Value.IsProductExist(productCode);
            if (id <= 0) throw new ProductNotFoundException(productCode);
            validateBarcodes(barcodes);
            updateBarcodes(id, barcodes);
        }

        /// <summary>
        /// Rejects the whole list when two entries share a unit GUID, then requires each GUID to
        /// exist as a unit of measurement. Example: two entries for the same unit fail with
        /// ProductBarcodeGuidDuplicatedException before any existence lookup.
        /// </summary>
        private void validateBarcodes(List<ProductBarcode> barcodes)
        {
            if (barcodes.GroupBy(x => x.UnitOfMeasurementGuid).Any(g => g.Count() > 1)) throw new ProductBarcodeGuidDuplicatedException();
            foreach (var barcode in barcodes)
            {
                if (!isExistDataAdapter.Value.IsUnitOfMeasurementExist(barcode.UnitOfMeasurementGuid.Value)) throw new ProductBarcodeGuidNotFoundException(barcode.UnitOfMeasurementGuid.Value);
            }
        }

        /// <summary>
        /// Maps all barcodes first, then for each model reloads, edits and saves the product within
        /// one pooled action. Example: three models produce three load, edit and save cycles. An
        /// error in the second leaves the first saved, while the catch undoes only the current
        /// edit.
        /// </summary>
        private void updateBarcodes(int productId, List<ProductBarcode> barcodes)
        {
            int nErr = 0;
            var models = productMapper.MapBarcode(barcodes, productId);
            hmfConnectionPool.PerformAction((factory, container) =>
            {
                chf = container.Resolve<CHFactory>();
                chf.ClearAndEmptyKomunikaty();
                using (var towar = container.Resolve<CTowar>())
                {
                    try
                    {
                        foreach (var model in models)
                        {
                            nErr = Validate(towar.Load, productId, true);
                            if (nErr != 0)
                                throw new ModelStateIsInvalidException(ModelState);
                            if (towar.id == 0)
                                throw new ProductNotFoundException(productId);
                            nErr = Validate(towar.Edit);
                            if (nErr != 0)
                                throw new CannotEditObjectException();
                            // A model with Guid.Empty as its unit writes the product's own main
                            // barcode field; every other model goes through the adapter.
                            if (model.UnitGuid == Guid.Empty)
                            {
                                towar.kodPaskowy = model.Barcode.SafeNull();
                            }
                            else
                            {
                                productDataAdapter.Value.UpdateBarcodes(model);
                            }
                            nErr = Validate(towar.Save);
                            if (nErr != 0)
                            {
                                ValidateHMFErrors(chf);
                                if (!ModelState.IsValid)
                                    throw new ModelStateIsInvalidException(ModelState);
                            }
                        }
                    }
                    catch
                    {
                        if (towar != null)
                            towar.Undo();
                        throw;
                    }
                    finally
                    {
                        chf?.ClearAndEmptyKomunikaty();
                    }
                }
            });
        }
        #endregion Aktualizacja
        #endregion Kody kreskowe
        /// <summary>
        /// Filtering by ProductCriteriaFilter runs entirely in the adapter, unlike GetFiltered,
        /// which resolves ids through HMF.
        /// </summary>
        public List<ProductListElement> GetFilteredProducts(ProductCriteriaFilter filter)
        {
            List<ProductListElementModel> list = productDataAdapter.Value.GetFilteredProducts(filter);
            return productMapper.MapListElement(list);
        }


        #region Paginacja

        /// <summary>
        /// The value passed to the mapper as pageCount comes from GetProductsCount; the mapper
        /// builds the Page from it together with page, limitPerPage and the ordering.
        /// </summary>
        public Page<ProductListElement> GetPagedDocument(
            int page,
            int limitPerPage,
            enumOrderByType orderByType)
        {
            var documents = productDataAdapter.Value.GetPagedDocument(page, limitPerPage, orderByType);
            int pageCount = productDataAdapter.Value.GetProductsCount();
            return productMapper.MapPagedDocument(page, limitPerPage, orderByType, documents, pageCount);
        }

        public Page<ProductListElementWithSalePrices> GetPagedDocumentWithSalePrices(
            int page,
            int limitPerPage, 
            enumOrderByType orderBy)
        {
            var productsData = productDataAdapter.Value.GetPagedDocumentWithSalePrices(page, limitPerPage, orderBy);
            // The sale-price variant takes its count from GetProductsWithSalePricesCount rather
            // than the plain product count.
            int pageCount = productDataAdapter.Value.GetProductsWithSalePricesCount();
            return productMapper.MapPagedDocument(page, limitPerPage, orderBy, productsData, pageCount);
        }

        /// <summary>
        /// The dimension variant also loads the classification column names for the mapper and
        /// takes its count from GetProductsWithDimensionsCount.
        /// </summary>
        public Page<ProductListElementWithDimensions> GetPagedDocumentWithDimensions(
            int page,
            int limitPerPage, 
            enumOrderByType orderBy)
        {
            var productsData = productDataAdapter.Value.GetPagedDocumentWithDimensions(page, limitPerPage, orderBy);
            var dimColumnNames = productDataAdapter.Value.GetDimensionClassificationColumnNames();
            int pageCount = productDataAdapter.Value.GetProductsWithDimensionsCount();
            return productMapper.MapPagedDocument(page, limitPerPage, orderBy, productsData, pageCount, dimColumnNames);
        }

        #endregion Paginacja

        #region Filtrowanie

        public List<ProductListElementWithSalePrices> GetFilteredProductsWithSalePrices(
            ProductCriteriaFilter filter)
        {
            List<ProductListElementWithSalePricesModel> list = productDataAdapter.Value.GetFilteredProductsWithSalePrices(filter);
            return productMapper.MapListElement(list);
        }

        /// <summary>
        /// Like the sale-price variant, but the mapper also receives the dimension-classification
        /// column names.
        /// </summary>
        public List<ProductListElementWithDimensions> GetFilteredProductsWithDimensions(
            ProductCriteriaFilter filter)
        {
            List<ProductListElementWithDimensionsModel> list = productDataAdapter.Value.GetFilteredProductsWithDimensions(filter);
            var dimColumnNames = productDataAdapter.Value.GetDimensionClassificationColumnNames();
            return productMapper.MapListElement(list, dimColumnNames);
        }
        #endregion Filtrowanie
        #region LogisticField
        #region Odczyt
        /// <summary>
        /// Existence is checked before the feature, so an unknown product reports not found even
        /// when logistic fields are off.
        /// </summary>
        public List<ProductLogisticField> GetLogisticFields(int productId)
        {
            var id = isExistDataAdapter.Value.IsProductExist(productId);
            if (id > 0) return getLogisticFields(id);
            throw new ProductNotFoundException(productId);
        }

        public List<ProductLogisticField> GetLogisticFields(string productCode)
        {
            var id = isExistDataAdapter.Value.IsProductExist(productCode);
            if (id > 0) return getLogisticFields(id);
            throw new ProductNotFoundException(productCode);
        }

        /// <summary>
        /// Throws FunctionalityNotAvaiableException when the logistic-field feature is off, whereas
        /// getProduct simply skips the fields in that case.
        /// </summary>
        private List<ProductLogisticField> getLogisticFields(int productId)
        {
            if (featureAvailabilityService.CheckProductLogisticFieldFeatureAvailability())
            {
                var models = productDataAdapter.Value.GetLogisticFields(productId);
                return productMapper.MapLogisticFields(models);
            }
            throw new FunctionalityNotAvaiableException();
        }
        #endregion Odczyt
        #endregion LogisticField
    }
}
