/*
 * Serves product prices, discounts and price calculations for the Web API. The read methods check
 * that any referenced product, product kind, contractor or contractor kind exists, query
 * ProductPriceDataAdapter and map the rows through IProductPriceMapper. CalculatePrices validates
 * its input and then prices each product in memory from price factors: a base price, less
 * percentage discounts and a quantitative amount, with currency conversion through a rate
 * dictionary built once per call. Sets are priced as the sum of their elements. OrderPrices has
 * the HMF layer price a temporary order document, reads it back and deletes it. RecalculatePrices
 * and UpdatePrices load, edit and save or undo a product object inside the HMF connection pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using PrilaDex.WebAPI.Base.Exceptions;
using PrilaDex.WebAPI.Base.ExtensionMethods;
using PrilaDex.WebAPI.Base.Helpers;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Core.Exceptions;
using PrilaDex.WebAPI.HMFConnection;
using PrilaDex.WebAPI.HMFConnection.Interfaces;
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Interface.Products.Enums;
using PrilaDex.WebAPI.Interface.Products.ViewModels.Prices;
using PrilaDex.WebAPI.Interface.Products.ViewModels.PriceCalculations;
using PrilaDex.WebAPI.Module.Common.DataAdapters;
using PrilaDex.WebAPI.Module.Common.Exceptions;
using PrilaDex.WebAPI.Module.Common.Models;
using PrilaDex.WebAPI.Module.Common.Repositories;
using PrilaDex.WebAPI.Module.Products.Exceptions;
using PrilaDex.WebAPI.Module.Products.Interfaces;
using PrilaDex.WebAPI.Module.Products.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Products.Models;
using PrilaDex.WebAPI.Module.Products.ModelsTemp;
using PrilaDex.WebAPI.Module.Products.DataAdapters;
using Unity;
using ProductSet = PrilaDex.WebAPI.Module.Products.ModelsTemp.ProductSet;
using PrilaDex.HMF.Objects;
using PrilaDex.WebAPI.Module.Common.Repositories.Interfaces;


namespace PrilaDex.WebAPI.Module.Products.Services
{
    /// <summary>
    /// Public methods that take an id or a code check existence first and throw a not-found
    /// exception, then hand the resolved numeric id to a lower-case private worker. The calculation
    /// and editing paths report bad input through ModelState and throw ModelStateIsInvalidException
    /// when it is invalid.
    /// </summary>
    public class ProductPriceService : ProductPriceManipulationService, IProductPriceService
    {
        /// <summary>
        /// Every piece of HMF object work runs inside a PerformAction callback that receives a
        /// factory and a container, from which the objects are resolved. This covers currency
        /// rates, order import and delete, and product load and save.
        /// </summary>
        private readonly IHmfConnectionPool hmfConnectionPool;
        private readonly ILogService logService;
        /// <summary>
        /// Each adapter is created on the first read of .Value. A method that throws before
        /// touching an adapter therefore never creates it.
        /// </summary>
        private readonly Lazy<IsExistDataAdapter> isExistDataAdapter;
        private readonly Lazy<ProductDataAdapter> productDataAdapter;
        private readonly Lazy<PriceTypeDataAdapter> priceTypeDataAdapter;
        private readonly Lazy<ProductPriceDataAdapter> productPriceDataAdapter;
        private readonly IProductPriceMapper productPriceMapper;
        /// <summary>
        /// Read once for every product priced by calculatePrice_Handel or calculatePrice_Algorithm.
        /// The discount working mode it returns decides whether the wholesale discount is added.
        /// </summary>
        private readonly IWorkParameterRepository workParameterRepository;
        /// <summary>
        /// Reads and writes the _chf field. Each HMF operation below assigns it right after
        /// resolving CHFactory. Its finally block and its ValidateHMFErrors calls then use that
        /// same instance. Because this is instance state, it holds whichever factory the most
        /// recent operation resolved.
        /// </summary>
        private CHFactory chf
        {
            get { return _chf; }
            set { _chf = value; }
        }

        public ProductPriceService(IHmfConnectionPool hmfConnectionPool, ILogService logService, Lazy<IsExistDataAdapter> isExistDataAdapter, Lazy<ProductDataAdapter> productDataAdapter, Lazy<PriceTypeDataAdapter> priceTypeDataAdapter, Lazy<ProductPriceDataAdapter> productPriceDataAdapter, IProductPriceMapper productPriceMapper, IWorkParameterRepository workParameterRepository)
        {
            this.hmfConnectionPool = hmfConnectionPool;
            this.logService = logService;
            this.isExistDataAdapter = isExistDataAdapter;
            this.productDataAdapter = productDataAdapter;
            this.priceTypeDataAdapter = priceTypeDataAdapter;
            this.productPriceDataAdapter = productPriceDataAdapter;
            this.productPriceMapper = productPriceMapper;
            this.workParameterRepository = workParameterRepository;
        }

        /// <summary>
        ///     Pobiera listę wszystkich cen sprzedaży.
        /// </summary>
        /// <returns> Lista wszystkich cen sprzedaży.</returns>
        public List<ProductPriceListElement> GetSalePrices()
        {
            // Unfiltered, so there is no existence check. The adapter rows go straight to the
            // mapper.
            var productsSalePrices = productPriceDataAdapter.Value.GetProductsSalePrices();

            return productPriceMapper.Map(productsSalePrices);
        }

        /// <summary>
        ///     Pobiera listę cen sprzedaży towarów o wskazanym rodzaju towaru.
        /// </summary>
        /// <param name="productKindId">Id rodzaju towaru.</param>
        /// <returns> Lista cen sprzedaży towarów o wskazanym rodzaju towaru.</returns>
        public List<ProductPriceListElement> GetSalePricesByProductKind(int productKindId)
        {
            // The existence check returns an integer, and any value of zero or less counts as
            // missing. The exception is thrown before the price query runs.
            if (isExistDataAdapter.Value.IsProductKindExist(productKindId) <= 0)
            {
                throw new ProductKindNotFoundException(productKindId);
            }

            var productsSalePricesByProductKind = productPriceDataAdapter.Value.GetProductsSalePricesByProductKind(productKindId);

            return productPriceMapper.Map(productsSalePricesByProductKind);
        }

        /// <summary>
        ///     Pobiera listę wszystkich cen sprzedaży towaru o wskazanym Id.
        /// </summary>
        /// <param name="productId">Id towaru</param>
        /// <returns></returns>
        public List<ProductSalePriceBase> GetSalePricesByProduct(int productId)
        {
            // Both overloads end in getSalePricesByProduct with a numeric id. This one only needs
            // the existence check to be positive.
            if (isExistDataAdapter.Value.IsProductExist(productId) > 0) return getSalePricesByProduct(productId);
            else throw new ProductNotFoundException(productId);
        }

        /// <summary>
        ///     Pobiera listę wszystkich cen sprzedaży towaru o wskazanym kodzie.
        /// </summary>
        /// <param name="productCode">Kod towaru</param>
        /// <returns></returns>
        public List<ProductSalePriceBase> GetSalePricesByProduct(string productCode)
        {
            // For a code, the existence check returns the product id itself, positive when the
            // product was found. That value is then passed on as the id.
            var productId = isExistDataAdapter.Value.IsProductExist(productCode);

            if (productId > 0) return getSalePricesByProduct(productId);
            else throw new ProductNotFoundException(productCode);
        }

        /// <summary>
        /// Shared by both public overloads, after existence has been confirmed. It does no
        /// validation of its own.
        /// </summary>
        private List<ProductSalePriceBase> getSalePricesByProduct(int productId)
        {
            var model = productPriceDataAdapter.Value.GetProductSalePricesByProduct(productId);

            return productPriceMapper.Map(model);
        }

        /// <summary>
        ///     Pobiera listę rabatów ilościowych.
        /// </summary>
        /// <returns>Lista rabatów ilościowych.</returns>
        public List<QuantitativeDiscountListElement> GetQuantitativeDiscounts()
        {
            var quantitativeDiscounts = productPriceDataAdapter.Value.GetQuantitativeDiscounts();

            return productPriceMapper.Map(quantitativeDiscounts);
        }

        /// <summary>
        ///     Pobiera listę rabatów ilościowych przypisanych do rodzaju towaru.
        /// </summary>
        /// <param name="productKindId">Id rodzaju towaru.</param>
        /// <returns>Lista rabatów ilościowych przypisanych do rodzaju towaru.</returns>
        public List<QuantitativeDiscountListElement> GetQuantitativeDiscountsByProductKind(int productKindId)
        {
            if (isExistDataAdapter.Value.IsProductKindExist(productKindId) <= 0)
            {
                throw new ProductKindNotFoundException(productKindId);
            }

            var quantitativeDiscountsByProductKind = productPriceDataAdapter.Value.GetQuantitativeDiscountsByProductKind(productKindId);

            return productPriceMapper.Map(quantitativeDiscountsByProductKind);
        }

        /// <summary>
        ///     Pobiera listę rabatów ilościowych do żądanego towaru.
        /// </summary>
        /// <param name="productId">Id towaru.</param>
        /// <returns>Lista rabatów ilościowych do żądanego towaru.</returns>
        public List<QuantitativeDiscount> GetQuantitativeDiscountsByProduct(int productId)
        {
            // A missing product throws; there is no empty-list result for unknown ids.
            if (isExistDataAdapter.Value.IsProductExist(productId) > 0) return getQuantitativeDiscountsByProduct(productId);
            throw new ProductNotFoundException(productId);
        }

        /// <summary>
        ///     Pobiera listę rabatów ilościowych do żądanego towaru.
        /// </summary>
        /// <param name="productCode">Kod towaru.</param>
        /// <returns>Lista rabatów ilościowych do żądanego towaru.</returns>
        public List<QuantitativeDiscount> GetQuantitativeDiscountsByProduct(string productCode)
        {
            // As with sale prices, the positive value returned for the code is used as the product
            // id.
            var productId = isExistDataAdapter.Value.IsProductExist(productCode);
            if (productId > 0) return getQuantitativeDiscountsByProduct(productId);
            throw new ProductNotFoundException(productCode);
        }

        private List<QuantitativeDiscount> getQuantitativeDiscountsByProduct(int productId)
        {
            var model = productPriceDataAdapter.Value.GetQuantitativeDiscountsByProduct(productId);

            return productPriceMapper.Map(model);
        }

        /// <summary>
        ///     Pobiera listę rabatów indywidualnych.
        /// </summary>
        /// <returns>Lista rabatów indywidualnych.</returns>
        public List<IndividualDiscountListElement> GetIndividualDiscounts()
        {
            var individualDiscounts = productPriceDataAdapter.Value.GetIndividualDiscounts();

            return productPriceMapper.Map(individualDiscounts);
        }

        /// <summary>
        ///     Pobiera listę rabatów indywidualnych przypisanych do rodzaju kontrahenta.
        /// </summary>
        /// <param name="contractorKindId">Id rodzaju kontrahenta.</param>
        /// <returns>Lista rabatów indywidualnych przypisanych do rodzaju kontrahenta.</returns>
        public List<IndividualDiscount> GetIndividualDiscountsByContractorKind(int contractorKindId)
        {
            // Contractor kinds are checked the same way as product kinds: a result of zero or less
            // throws ContractorKindNotFoundException before the adapter is queried.
            if (isExistDataAdapter.Value.IsContractorKindExist(contractorKindId) <= 0)
            {
                throw new ContractorKindNotFoundException(contractorKindId);
            }

            var individualDiscountsByContractorKind = productPriceDataAdapter.Value.GetIndividualDiscountsByContractorKind(contractorKindId);

            return productPriceMapper.Map(individualDiscountsByContractorKind);
        }

        /// <summary>
        ///     Pobiera listę rabatów indywidualnych do żądanego kontrahenta.
        /// </summary>
        /// <param name="contractorId">Id kontrahenta.</param>
        /// <returns>Lista rabatów indywidualnych do żądanego kontrahenta.</returns>
        public List<IndividualDiscount> GetIndividualDiscountsByContractor(int contractorId)
        {
            if (isExistDataAdapter.Value.IsContractorExist(contractorId) > 0) return getIndividualDiscountsByContractor(contractorId);
            throw new ContractorNotFoundException(contractorId);
        }

        /// <summary>
        ///     Pobiera listę rabatów indywidualnych do żądanego kontrahenta.
        /// </summary>
        /// <param name="contractorCode">Kod kontrahenta.</param>
        /// <returns>Lista rabatów indywidualnych do żądanego kontrahenta.</returns>
        public List<IndividualDiscount> GetIndividualDiscountsByContractor(string contractorCode)
        {
            // The contractor code resolves to the contractor id through the existence check. Both
            // overloads then share getIndividualDiscountsByContractor.
            var contractorId = isExistDataAdapter.Value.IsContractorExist(contractorCode);
            if (contractorId > 0) return getIndividualDiscountsByContractor(contractorId);
            throw new ContractorNotFoundException(contractorCode);
        }

        private List<IndividualDiscount> getIndividualDiscountsByContractor(int contractorId)
        {
            var individualDiscountsByContractor = productPriceDataAdapter.Value.GetIndividualDiscountsByContractor(contractorId);

            return productPriceMapper.Map(individualDiscountsByContractor);
        }

        /// <summary>
        ///     Pobiera listę czynników cenotwórczych. Metoda daje wszystkie czynniki cenotwórcze dla parametrów wejściowych.
        ///     W pierwszej kolejności odnajduje wszystkie czynniki cenotwórcze pasujące do parametrów wejściowych
        ///     sprawdza czy jest towar więc bierze cenniki,rabaty,rabaty ilościowe,ceny w towarze na bazie jej strony
        ///     jak nie ma towaru to jeżeli jest rodzaj towaru to bierze (od razu nie sprawdzam czy podał) jak nie ma rodzaju towaru to wszystkie
        ///     potem sprawdzam czy jest kontrahent jest to sprawdzam w tym samym trybie co towar czyli kolejno indywidualną z towaru a potem rodzaj na dwóch stronach
        ///     jak nie to kontrahent
        ///     jak nie jest to od razu mogę wyciągnąć po artukulach i usługach i sprzedaż hurtowa
        ///     na końcu wpisuje dział jak nie ma to obojętnie na jakień stronie jak nie ma przeskakuje na cennikach na kolumnie aktywny ma zrobić > getdate>od i<=getdate<=do(dane muszą być wypełnione)
        /// </summary>
        /// <returns>Lista wszystkich czynników cenotwórczych dla parametrów wejściowych.</returns>
        public List<PriceFactor> GetPriceFactors(PriceFactorCriteria criteria)
        {
            // Each optional id is checked only when supplied. A failed check calls CustomError
            // keyed by the property name and does not stop. Several bad ids are therefore reported
            // together by the single ModelState check after all four checks.
            if (criteria.ProductId.HasValue)
            {
                if (isExistDataAdapter.Value.IsProductExist(criteria.ProductId.Value) <= 0)
                {
                    CustomError(nameof(criteria.ProductId), string.Format("Nie odnaleziono żądanego towaru o id: [{0}].", criteria.ProductId));
                }
            }
            if (criteria.ProductKindId.HasValue)
            {
                if (isExistDataAdapter.Value.IsProductKindExist(criteria.ProductKindId.Value) <= 0)
                {
                    CustomError(nameof(criteria.ProductKindId), string.Format("Nie odnaleziono żądanego rodzaju towaru o id: [{0}].", criteria.ProductKindId));
                }
            }
            if (criteria.ContractorId.HasValue)
            {
                if (isExistDataAdapter.Value.IsContractorExist(criteria.ContractorId.Value) <= 0)
                {
                    CustomError(nameof(criteria.ContractorId), string.Format("Nie odnaleziono żądanego kontrahenta o id: [{0}].", criteria.ContractorId));
                }
            }
            if (criteria.ContractorKindId.HasValue)
            {
                if (isExistDataAdapter.Value.IsContractorKindExist(criteria.ContractorKindId.Value) <= 0)
                {
                    CustomError(nameof(criteria.ContractorKindId), string.Format("Nie odnaleziono żądanego rodzaju kontrahenta o id: [{0}].", criteria.ContractorKindId));
                }
            }

            // Reached after every supplied id has been checked. It throws once for all recorded
            // errors, not once per error.
            if (!ModelState.IsValid)
            {
                throw new ModelStateIsInvalidException(ModelState);
            }

            // GetValueOrDefault passes 0 for any id that is not given, including DepartmentId,
            // which is never checked here. The price type is passed as its integer value, and
            // Quantity, PeriodPricing and DatePrice are forwarded unchanged.
            var priceFactors = productPriceDataAdapter.Value.GetPriceFactors((int)criteria.PriceType, criteria.Quantity, criteria.ProductId.GetValueOrDefault(),
                criteria.ProductKindId.GetValueOrDefault(), criteria.ContractorId.GetValueOrDefault(), criteria.ContractorKindId.GetValueOrDefault(),
                criteria.DepartmentId.GetValueOrDefault(), criteria.PeriodPricing, criteria.DatePrice);

            return productPriceMapper.Map(priceFactors);
        }

        /// <summary>
        /// Validates the department, contractor and every product id, and only then prices
        /// anything. A bad department or contractor calls NotFound and carries on, so all problems
        /// reach the single ModelState check before calculatePrices runs.
        /// </summary>
        public PriceCalculationResult CalculatePrices(PriceCalculationCriteria criteria)
        {
            if(isExistDataAdapter.Value.IsDepartmentExist(criteria.DepartmentId) <= 0)
                NotFound("DepartmentId", criteria.DepartmentId);
            if(isExistDataAdapter.Value.IsContractorExist(criteria.ContractorId) <= 0)
                NotFound("ContractorId", criteria.ContractorId);
            var productPosition = 0;
            // Caches one ProductInfo per distinct product id. calculatePrices reuses it to spot
            // sets without a second GetBasicInfo call.
            Dictionary<int, ProductInfo> productInfos = new Dictionary<int, ProductInfo>();
            foreach(var product in criteria.Products)
            {
                // Example: ids [5, 5, 9] with 5 missing. Position 0 loads and caches 5 and reports
                // NotFound under a key built from "Products[0]" and "Id". Position 1 reuses the
                // cached info and reports "Products[1]". Every occurrence is reported, but
                // GetBasicInfo runs once per id.
                if (productInfos.ContainsKey(product.Id))
                {
                    if (!productInfos[product.Id].Exist)
                        NotFound(FullKey($"{nameof(criteria.Products)}[{productPosition}]", nameof(product.Id)), product.Id);
                }
                else
                {
                    var productInfo = productDataAdapter.Value.GetBasicInfo(product.Id);
                    productInfos.Add(product.Id, new ProductInfo(productInfo));
                    if(!productInfos[product.Id].Exist)
                        NotFound(FullKey($"{nameof(criteria.Products)}[{productPosition}]", nameof(product.Id)), product.Id);
                }
                productPosition++;
            }
            if (!ModelState.IsValid)
            {
                throw new ModelStateIsInvalidException(ModelState);
            }

            // productInfos now holds an entry for every requested id, which calculatePrices
            // indexes without checking for the key.
            return calculatePrices(criteria, productInfos);
        }

        #region Calculate Manual

        /// <summary>
        /// Builds the currency-rate dictionary, separates out the products priced from their set
        /// elements, and then prices each requested product in request order. The rate dictionary
        /// is passed by reference to every per-product call. A foreign currency found on a price
        /// factor is therefore fetched at most once in one calculation.
        /// </summary>
        private PriceCalculationResult calculatePrices(PriceCalculationCriteria criteria, Dictionary<int, ProductInfo> productInfos)
        {
            //Słownik, w którym przechowywane będą kursy walut
            Dictionary<string, decimal> currencyRates = new Dictionary<string, decimal>();
            //Dodanie wartości domyślnej dla waluty PLN
            currencyRates.Add(string.Empty, 1m);

            //Sprawdzenie czy kurs wskazanej waluty istnieje, aby potem w liczeniu móc dowolnie sprawdzać waluty
            if (!string.IsNullOrEmpty(criteria.Currency))
            {
                // Only a non-empty requested currency is looked up up front. Without one, every
                // conversion uses the rate of 1 under the empty key.
                hmfConnectionPool.PerformAction((factory, container) =>
                {
                    var kursy = container.Resolve<CKursy>();

                    // A missing rate on the requested date falls back to the last working day
                    // before it. If both return null, CurrencyRateNotFoundException is thrown
                    // inside the action. The later per-factor lookups have no such fallback.
                    var kurs = kursy.Give(criteria.Date.SafeSqlDateTime(), criteria.Currency, CXKursParams._xTypyKursu.xKT_Sprzedazy) ??
                               kursy.Give(DateTimeHelper.SetLastWorkingDayBefore(criteria.Date), criteria.Currency, CXKursParams._xTypyKursu.xKT_Sprzedazy);

                    if (kurs != null)
                    {
                        currencyRates.Add(criteria.Currency, Convert.ToDecimal(kurs.kurs));
                    }
                    else
                    {
                        throw new CurrencyRateNotFoundException(criteria.Currency, criteria.Date.SafeSqlDateTime());
                    }
                });
            }

            //Tworzenie obiektu, który będzie w sobie przetrzymywał wszystkie wyliczone ceny         
            PriceCalculationResult result = productPriceMapper.Map(criteria);

            //Lista zestawów, których ceny wyliczane są z cen ich elementów
            List<ProductSet> productSet = new List<ProductSet>();

            //Wyodrębnienie zestawów spośród wszystkich towarów
            foreach (var product in criteria.Products)
            {
                // A product listed twice is checked only once, so its set elements are loaded a
                // single time. Both occurrences later find the same ProductSet entry.
                if (!productSet.Exists(x => x.ProductId == product.Id))
                {
                    ProductInfo productInfo = productInfos[product.Id];
                    // A product is priced from its elements only when BasicInfo.Type is 3 and
                    // PriceSetMode is true. Any other product, including one with Type 3 and
                    // PriceSetMode false, is priced directly.
                    if (productInfo.BasicInfo.Type == 3 && productInfo.BasicInfo.PriceSetMode)
                    {
                        ProductSet item = new ProductSet();
                        item.ProductId = product.Id;
                        item.Elements = productDataAdapter.Value.GetProductSetElements(product.Id);
                        productSet.Add(item);
                    }
                }
            }

            // The calculation method is fixed for the whole request. Handel and the algorithmic
            // path differ only in how the discount loop and the wholesale discount are handled.
            // Set elements are priced with the same method as the set itself.
            if (criteria.CalculationMethod == enumPriceCalculationMethod.Handel) //Jeżeli handel
            {
                //Przeliczenie towarów, które nie są zestawami
                foreach (var product in criteria.Products)
                {
                    var set = productSet.FirstOrDefault(x => x.ProductId == product.Id);
                    if (set == null)
                    {
                        result.Products.Add(calculatePrice_Handel(criteria, product, currencyRates));
                    }
                    //Jeżeli produkt toi zestaw, przeliczenie jego "podrzędnych" towarów i sumowanie
                    else
                    {
                        // The set result carries the set's own id and quantity. Its price is the
                        // sum of element prices for one set unit.
                        result.Products.Add(calculatePriceSet(criteria, product, currencyRates, set, criteria.CalculationMethod));
                    }
                }
            }
            else //Jeżeli algorytmiczna - bez priorytetu upuście
            {
                //Przeliczenie towarów, które nie są zestawami
                foreach (var product in criteria.Products)
                {
                    var set = productSet.FirstOrDefault(x => x.ProductId == product.Id);
                    if (set == null)
                    {
                        result.Products.Add(calculatePrice_Algorithm(criteria, product, currencyRates));
                    }
                    //Jeżeli produkt to zestaw, przeliczenie jego "podrzędnych" towarów i sumowanie
                    else
                    {
                        result.Products.Add(calculatePriceSet(criteria, product, currencyRates, set, criteria.CalculationMethod));
                    }
                }
            }

            // Products in the result keep the order of criteria.Products, duplicates included.
            return result;
        }

        /// <summary>
        /// Prices one product for the Handel method. It loads the price factors for the product,
        /// contractor, department, date and quantity, and picks the base price. It then adds up
        /// percentage discounts, subtracts the quantitative amount in the requested currency, and
        /// clamps the result to zero. The per-unit result is not multiplied by the quantity.
        /// </summary>
        private PriceCalculationProductResult calculatePrice_Handel(PriceCalculation criteria, PriceCalculationProduct product, Dictionary<string, decimal> currencyRates)
        {
            // Only the Sortuj_Cenniki_Rabaty_i_Wybierz_Najlepszy result matters below. It is one
            // of the conditions under which the wholesale discount is left out.
            enumDiscountWorkParameter calcType = workParameterRepository.RetrieveDiscountWork(enumDiscountWorkParameter.Jak_Sklep_Internetowy_Sortuj_Rabaty);
            //Do wyliczenia ceny podstawowej mamy trzy źródła:
            //1. Cennik aktywny w przedziale czasu, priorytet 5, typ = 0(sprzedaż detaliczna), dokładny kontrahent lub brak kontrahenta, stawki nie puste, 
            //   dokładny i pasujący zakres ilości, dokładny dział lub brak działu, jeżeli brak ilości to cena bazowa z jego stawki 0   
            //2. Rabat indywidualny aktywny w przedziale czasu, priorytet 5, 
            //   typ cennika = 1 (rabat indywidualny), dokładny kontrahent lub brak kontrahenta, jeżeli brak to od kodu kontrahenta czyli od typu, dokładny lub
            //   brak kodu towaru (towar) czy dokładny lub brak rodzaju towaru, jak nie ma to brak filtrów. Z niego bierzemy rabat procentowy z liczenia ceny.
            //3. Cena sprzedaży z towaru, cena odpowiednio wyliczona w zależności od kolumny
            int priority = 5;
            // Records where the base price came from. IndividualPrice exempts the discount loop
            // from its priority and connection stop rules, and PriceList lets the list override
            // priority and connection.
            enumBasePriceSource source = enumBasePriceSource.Undefined;
            enumPriceListConnectionType connection = enumPriceListConnectionType.AND;
            PriceFactor priceFactorPriceList = null;
            // Set by filterActivePriceLists when more than one price list ties after filtering. In
            // that case the base price can only come from the product price factor. List
            // discounts, individual discounts and the wholesale discount are all skipped, and only
            // quantitative factors still apply.
            bool multiplePriceLists = false;

            decimal basePrice = 0 ;
            decimal discountValue = 0 ;
            decimal productValue = 0;
            // The rate of the requested currency, or 1 when none is requested. Factor values in
            // the default currency are divided by it, and foreign ones are scaled by their own
            // rate over it.
            decimal request = 1;
            decimal priceFactor_currencyRate = 1;
            decimal quantitativeValue_currencyRate = 1;
            
            //Pobranie czynników cenotwórczych
            var priceFactors = productPriceDataAdapter.Value.GetPriceFactorsSpecific(
                (int)criteria.PriceType, product.Quantity, product.Id, criteria.ContractorId,
                criteria.DepartmentId, criteria.Date);

            //Mapowanie na odpowiednie warstwy
            var mappedPriceFactors = productPriceMapper.Map(priceFactors);

            //Sprawdzenie kursu towaru
            if (string.IsNullOrWhiteSpace(criteria.Currency))
            {
                // Whitespace-only currencies count as none here, so they read the default entry.
                request = currencyRates[string.Empty];
            }
            else
            {
                request = currencyRates[criteria.Currency];
            }

            //Sprawdzenie ceny z cenników
            //Filtrowanie na cenniku
            var priceLists = mappedPriceFactors.Where(x =>
                x.PriceListId.HasValue && x.Type == enumPriceFactorType.Value);
            // Only value-type factors that belong to a price list compete for the base price. A
            // null return means no such list exists.
            var activePriceLists = filterActivePriceLists(priceLists, out multiplePriceLists);

            if (!multiplePriceLists)
            {
                // A single surviving list sets the base price. An empty result leaves the source
                // undefined, so the next sources are tried.
                priceFactorPriceList = activePriceLists?.FirstOrDefault();
                if (priceFactorPriceList != null)
                {
                    source = enumBasePriceSource.PriceList;
                }
            }

            //Jeżeli nie znaleziono basePrice to szukam rabatu indywidualnego
            if (!multiplePriceLists && source == enumBasePriceSource.Undefined)
            {
                // The first individual-discount factor of value type is the second source of the
                // base price. It is skipped when price lists tied.
                priceFactorPriceList = mappedPriceFactors.FirstOrDefault(x => x.PriceType == enumPriceType.IndividualDiscount && x.Type == enumPriceFactorType.Value);
                if (priceFactorPriceList != null)
                {
                    source = enumBasePriceSource.IndividualPrice;
                }
            }

            //Jeżeli nie znaleziono basePrice, to cena z towaru
            if (source == enumBasePriceSource.Undefined)
            {
                // The last source is the factor whose Code equals "Cena towaru", ignoring case. It
                // is tried even after a tie between price lists.
                priceFactorPriceList = mappedPriceFactors.FirstOrDefault(x => "Cena towaru".Equals(x.Code, StringComparison.InvariantCultureIgnoreCase));
                if (priceFactorPriceList != null)
                {
                    source = enumBasePriceSource.ProductPrice;
                }
            }

            //brak ceny podstawowej, od razu uzyskaliśmy 0 jako wynik.
            if (source == enumBasePriceSource.Undefined)
            {
                // With no base price, the result can only be zero, because the clamp below stops
                // any negative value.
                basePrice = 0;
            }
            else
            {
                //Kurs waluty ceny podstawowej sprawdzamy w słowniku kursów, jeżeli nie ma danego kursu
                //wyszukujemy go, dodajemy do słownika i podmieniamy wartość priceFactor_currencyRate
                //Jeżeli wystąpił błąd wyszukiwania kursu, przerywamy liczenie
                if (string.IsNullOrWhiteSpace(priceFactorPriceList.Currency))
                {
                    // The rate of the base price's own currency. It is fetched and cached on first
                    // use, with no fallback date.
                    priceFactor_currencyRate = currencyRates[string.Empty];
                }
                else if (!currencyRates.ContainsKey(priceFactorPriceList.Currency))
                {
                    hmfConnectionPool.PerformAction((factory, container) =>
                    {
                        var kursy = container.Resolve<CKursy>();

                        // Uses SafeSqlDateTimeOrNow, not the SafeSqlDateTime used by
                        // calculatePrices, and has no previous-working-day retry. A missing rate
                        // throws inside the action.
                        var kurs = kursy.Give(criteria.Date.SafeSqlDateTimeOrNow(), priceFactorPriceList.Currency, CXKursParams._xTypyKursu.xKT_Sprzedazy);

                        if (kurs != null)
                        {
                            currencyRates.Add(priceFactorPriceList.Currency, Convert.ToDecimal(kurs.kurs));
                        }
                        else
                        {
                            throw new CurrencyRateNotFoundException(priceFactorPriceList.Currency, criteria.Date.SafeSqlDateTime());
                        }
                    });
                    priceFactor_currencyRate = currencyRates[priceFactorPriceList.Currency];
                }
                else
                {
                    priceFactor_currencyRate = currencyRates[priceFactorPriceList.Currency];
                }

                //Uwzględnienie kursu w towarze
                if (priceFactorPriceList.Currency.SafeNull().Equals(criteria.Currency.SafeNull()))
                {
                    // Four cases convert the factor value into the requested currency. Same
                    // currency (compared after SafeNull): the value is unchanged. Default to
                    // foreign: value / request. Foreign to default: value × factor rate. Two
                    // different foreign currencies: value × factor rate / request. Example: 10 in
                    // a currency with rate 4.5, requested currency rate 4.0, gives 10 × 4.5 / 4.0
                    // = 11.25.
                    basePrice = priceFactorPriceList.Value;
                }
                else if (string.IsNullOrWhiteSpace(priceFactorPriceList.Currency) && !string.IsNullOrWhiteSpace(criteria.Currency))
                {
                    basePrice = priceFactorPriceList.Value / request;
                }
                else if (!string.IsNullOrWhiteSpace(priceFactorPriceList.Currency) && string.IsNullOrWhiteSpace(criteria.Currency))
                {
                    basePrice = priceFactorPriceList.Value * priceFactor_currencyRate;
                }
                else
                {
                    basePrice = priceFactorPriceList.Value * (priceFactor_currencyRate / request);
                }

                //Jeżeli jest to cennik, zmieniam kilka rzeczy:
                //Priorytet znajdywany w cenniku co jest potrzebne później
                if (source == enumBasePriceSource.PriceList)
                {
                    // Only a price list passes its MinimalPriority and ConnectionType into the
                    // discount stage. The other sources reset to priority 5 and AND, the same as
                    // the initial values.
                    priority = priceFactorPriceList.MinimalPriority;
                    connection = priceFactorPriceList.ConnectionType;
                }
                else
                {
                    priority = 5;
                    connection = enumPriceListConnectionType.AND;
                }
            }

            // The whole discount stage is skipped after a tie between price lists, so
            // discountValue gets no list discounts then.
            if (!multiplePriceLists)
            {
                //Sprawdzenie rabatów
                var discounts = mappedPriceFactors.Where(x => x.PriceListId.HasValue && x.Type == enumPriceFactorType.Discount);
                // Groups come in descending numeric order of their combined hierarchy flags. The
                // order therefore depends on the values defined in enumPriceDiscountHierarchy.
                var activeDiscounts = groupActivePriceDiscounts(discounts).OrderByDescending(x => x.Key);

                // Despite its name, this is the total number of active discounts across all
                // groups, or 0 when there are none. Example: groups of 2 and 1 discounts give 3.
                var maxPriority = activeDiscounts.Select(x => x.Value.Count).DefaultIfEmpty().Sum();
                // A price list with a non-AND connection switches to OR as soon as any list
                // discount exists. No list discount is added, and the individual and wholesale
                // discounts below are skipped. The quantitative factors still apply.
                if (source == enumBasePriceSource.PriceList && connection != enumPriceListConnectionType.AND && maxPriority > 0)
                {
                    connection = enumPriceListConnectionType.OR;
                }
                else if (connection == enumPriceListConnectionType.AND)
                {
                    // A 1-based running position of the discount being processed across all
                    // groups. It is compared with the total count to tell whether the current
                    // discount is the last one.
                    var count = 1;
                    var flag = false;
                    foreach (var weight in activeDiscounts)
                    {
                        foreach (PriceFactor discount in weight.Value.OrderBy(x => x.Priority))
                        {
                            // Two discounts in the same group with equal priority end the loop as
                            // OR, before the current one is added.
                            if (weight.Value.Count(x => x.Priority == discount.Priority) > 1)
                            {
                                connection = enumPriceListConnectionType.OR;
                                flag = true;
                                break;
                            }
                            // Unless the base is an individual price, a discount whose priority
                            // number is above the current priority stops the loop as OR. Discounts
                            // added before it are kept.
                            if (source != enumBasePriceSource.IndividualPrice && priority < discount.Priority && count <= maxPriority)
                            {
                                connection = enumPriceListConnectionType.OR;
                                flag = true;
                                break;
                            }

                            // Example: a list with MinimalPriority 3 and discount D1 (priority 2,
                            // value 10, AND, MinimalPriority 2). D1 passes the check since 3 < 2
                            // is false, discountValue becomes 10 and priority becomes 2. A next D2
                            // with priority 4 then stops the loop as OR.
                            discountValue += discount.Value;
                            connection = discount.ConnectionType;
                            priority = Math.Min(priority, discount.MinimalPriority);

                            // A non-AND discount that is not the last one ends the loop as OR
                            // after being added. For the last one, the discount's own connection
                            // type stays and decides whether the individual and wholesale
                            // discounts are added.
                            if (source != enumBasePriceSource.IndividualPrice && connection != enumPriceListConnectionType.AND && count < maxPriority)
                            {
                                connection = enumPriceListConnectionType.OR;
                                flag = true;
                                break;
                            }

                            count++;
                        }

                        if (flag)
                            break;
                    }
                }
            }

            //Jeżeli lista nie pusta i zgadza się z CALCTYPE...
            if (!multiplePriceLists && connection != enumPriceListConnectionType.OR)
            {
                //...dodajemy rabat indywidualny ze stawek
                var discountPriceFactor = mappedPriceFactors.FirstOrDefault(x => x.PriceType == enumPriceType.IndividualDiscount && x.Type == enumPriceFactorType.Discount);
                // Only the first individual-discount factor of discount type adds its percentage,
                // and only when the connection did not end as OR.
                if (discountPriceFactor != null)
                {
                    discountValue += discountPriceFactor.Value;
                }

                //Dodanie działania rabatów w opcji IGNORUJ_CENNIK i CENNIK_UZUPELNIAJ_RABAT i (IGNORUJ_CAŁY_CENNIK)
                if (calcType != enumDiscountWorkParameter.Sortuj_Cenniki_Rabaty_i_Wybierz_Najlepszy || !mappedPriceFactors.All(x => !x.PriceListId.HasValue)
                    || !mappedPriceFactors.Any(x => x.PriceType == enumPriceType.IndividualDiscount)
                    || !mappedPriceFactors.Any(x => x.PriceType == enumPriceType.PriceListWholesale))
                {
                    // Skipped only when the mode is Sortuj_Cenniki_Rabaty_i_Wybierz_Najlepszy, no
                    // factor has a PriceListId, an individual discount exists and a wholesale
                    // factor exists. In every other case the first wholesale factor's value is
                    // added as a percentage.
                    var priceFactorWorkReb = mappedPriceFactors.FirstOrDefault(x => x.PriceType == enumPriceType.PriceListWholesale);
                    if (priceFactorWorkReb != null)
                    {
                        discountValue += priceFactorWorkReb.Value;
                    }
                }
            }

            //Dodanie rabatu ilościowego
            var productPriceFactor = mappedPriceFactors.FirstOrDefault(x => x.PriceType == enumPriceType.QuantitativeDiscount && x.Type == enumPriceFactorType.Discount);
            // The quantitative percentage is added whatever the connection or tie state. It is the
            // only list-independent discount that always applies.
            if (productPriceFactor != null)
            {
                discountValue += productPriceFactor.Value;
            }

            //Dla wartości ilościowej
            var quantitativeValue2 = mappedPriceFactors.FirstOrDefault(x => x.PriceType == enumPriceType.QuantitativeDiscount && x.Type == enumPriceFactorType.Value);
            // The first quantitative factor of value type is an amount, not a percentage. It is
            // converted like the base price and then subtracted after the discounts.
            if (quantitativeValue2 != null)
            {
                //Obsługa kursu na konkretnej wartości ilościowej
                if (string.IsNullOrWhiteSpace(quantitativeValue2.Currency))
                {
                    quantitativeValue_currencyRate = currencyRates[string.Empty];
                }
                else if (!currencyRates.ContainsKey(quantitativeValue2.Currency))
                {
                    hmfConnectionPool.PerformAction((factory, container) =>
                    {
                        var kursy = container.Resolve<CKursy>();

                        var kurs = kursy.Give(criteria.Date.SafeSqlDateTimeOrNow(), quantitativeValue2.Currency, CXKursParams._xTypyKursu.xKT_Sprzedazy);

                        if (kurs != null)
                        {
                            currencyRates.Add(quantitativeValue2.Currency, Convert.ToDecimal(kurs.kurs));
                        }
                        else
                        {
                            throw new CurrencyRateNotFoundException(quantitativeValue2.Currency, criteria.Date.SafeSqlDateTime());
                        }
                    });
                    quantitativeValue_currencyRate = currencyRates[quantitativeValue2.Currency];
                }
                else
                {
                    quantitativeValue_currencyRate = currencyRates[quantitativeValue2.Currency];
                }

                // Uses the same four-way conversion as the base price. productValue starts at 0
                // and gets at most this one value.
                if (quantitativeValue2.Currency.SafeNull().Equals(criteria.Currency.SafeNull()))
                {
                    productValue += quantitativeValue2.Value;
                }
                else if (string.IsNullOrWhiteSpace(quantitativeValue2.Currency) && !string.IsNullOrWhiteSpace(criteria.Currency))
                {
                    productValue += quantitativeValue2.Value / request;
                }
                else if (!string.IsNullOrWhiteSpace(quantitativeValue2.Currency) && string.IsNullOrWhiteSpace(criteria.Currency))
                {
                    productValue += quantitativeValue2.Value * quantitativeValue_currencyRate;
                }
                else
                {
                    productValue += quantitativeValue2.Value * (quantitativeValue_currencyRate / request);
                }
            }

            //Wyliczenie cen
            var price = basePrice * ((100 - discountValue) / 100) - productValue;
            // price = base × (100 − discounts) / 100 − amount. Example: base 200, discounts 10 + 5
            // and amount 20 give 200 × 0.85 − 20 = 150. Discounts over 100, or an amount larger
            // than the discounted price, would go negative and are clamped to 0.
            if (price < 0)
                price = 0;

            // Price is per unit. Quantity is echoed from the request so the caller can multiply.
            return new PriceCalculationProductResult() { Price = price, Id = product.Id, Quantity = product.Quantity };
        }

        /// <summary>
        /// Same base-price selection, currency handling, quantitative factors and final formula as
        /// calculatePrice_Handel. Two things differ. List discounts are read only while the
        /// connection is AND, and stop on the first blocking discount without forcing OR. The
        /// wholesale discount does not depend on whether price lists are present.
        /// </summary>
        private PriceCalculationProductResult calculatePrice_Algorithm(PriceCalculation criteria, PriceCalculationProduct product, Dictionary<string, decimal> currencyRates)
        {
            enumDiscountWorkParameter calcType = workParameterRepository.RetrieveDiscountWork(enumDiscountWorkParameter.Jak_Sklep_Internetowy_Sortuj_Rabaty);
            //Do wyliczenia ceny podstawowej mamy trzy źródła:
            //1. Cennik aktywny w przedziale czasu, priorytet 5, typ = 0(sprzedaż detaliczna), dokładny kontrahent lub brak kontrahenta, stawki nie puste, 
            //   dokładny i pasujący zakres ilości, dokładny dział lub brak działu, jeżeli brak ilości to cena bazowa z jego stawki 0   
            //2. Rabat indywidualny aktywny w przedziale czasu, priorytet 5, 
            //   typ cennika = 1 (rabat indywidualny), dokładny kontrahent lub brak kontrahenta, jeżeli brak to od kodu kontrahenta czyli od typu, dokładny lub
            //   brak kodu towaru (towar) czy dokładny lub brak rodzaju towaru, jak nie ma to brak filtrów. Z niego bierzemy rabat procentowy z liczenia ceny.
            //3. Cena sprzedaży z towaru, cena odpowiednio wyliczona w zależności od kolumny
            int priority = 5;
            enumBasePriceSource source = enumBasePriceSource.Undefined;
            enumPriceListConnectionType connection = enumPriceListConnectionType.AND;
            PriceFactor priceFactorPriceList = null;
            bool multiplePriceLists = false;

             decimal basePrice = 0;
            decimal discountValue = 0;
            decimal productValue = 0;
            decimal request = 1;
            decimal priceFactor_currencyRate = 1;
            decimal quantitativeValue_currencyRate = 1;

            //Pobranie czynników cenotwórczych
            var priceFactors = productPriceDataAdapter.Value.GetPriceFactorsSpecific(
                (int)criteria.PriceType, product.Quantity, product.Id, criteria.ContractorId,
                criteria.DepartmentId, criteria.Date);

            //Mapowanie na odpowiednie warstwy
            var mappedPriceFactors = productPriceMapper.Map(priceFactors);

            //Sprawdzenie kursu towaru
            if (string.IsNullOrWhiteSpace(criteria.Currency))
            {
                request = currencyRates[string.Empty];
            }
            else
            {
                request = currencyRates[criteria.Currency];
            }

            //Sprawdzenie ceny z cenników
            //Filtrowanie na cenniku
            var priceLists = mappedPriceFactors.Where(x => x.PriceListId.HasValue && x.Type == enumPriceFactorType.Value);
            var activePriceLists = filterActivePriceLists(priceLists, out multiplePriceLists);

            if (!multiplePriceLists)
            {
                priceFactorPriceList = activePriceLists?.FirstOrDefault();
                if (priceFactorPriceList != null)
                {
                    source = enumBasePriceSource.PriceList;
                }
            }

            //Jeżeli nie znaleziono basePrice to szukam rabatu indywidualnego
            if (!multiplePriceLists && source == enumBasePriceSource.Undefined)
            {
                priceFactorPriceList = mappedPriceFactors.FirstOrDefault(x => x.PriceType == enumPriceType.IndividualDiscount && x.Type == enumPriceFactorType.Value);
                if (priceFactorPriceList != null)
                {
                    source = enumBasePriceSource.IndividualPrice;
                }
            }

            //Jeżeli nie znaleziono basePrice, to cena z towaru
            if (source == enumBasePriceSource.Undefined)
            {
                priceFactorPriceList = mappedPriceFactors.FirstOrDefault(x => "Cena towaru".Equals(x.Code, StringComparison.InvariantCultureIgnoreCase));
                if (priceFactorPriceList != null)
                {
                    source = enumBasePriceSource.ProductPrice;
                }
            }

            //brak ceny podstawowej, od razu uzyskaliśmy 0 jako wynik.
            if (source == enumBasePriceSource.Undefined)
            {
                basePrice = 0;
            }
            else
            {
                //Kurs waluty ceny podstawowej sprawdzamy w słowniku kursów, jeżeli nie ma danego kursu
                //wyszukujemy go, dodajemy do słownika i podmieniamy wartość priceFactor_currencyRate
                //Jeżeli wystąpił błąd wyszukiwania kursu, przerywamy liczenie
                if (string.IsNullOrWhiteSpace(priceFactorPriceList.Currency))
                {
                    priceFactor_currencyRate = currencyRates[string.Empty];
                }
                else if (!currencyRates.ContainsKey(priceFactorPriceList.Currency))
                {
                    hmfConnectionPool.PerformAction((factory, container) =>
                    {
                        var kursy = container.Resolve<CKursy>();

                        var kurs = kursy.Give(criteria.Date.SafeSqlDateTimeOrNow(), priceFactorPriceList.Currency, CXKursParams._xTypyKursu.xKT_Sprzedazy);

                        if (kurs != null)
                        {
                            currencyRates.Add(priceFactorPriceList.Currency, Convert.ToDecimal(kurs.kurs));
                        }
                        else
                        {
                            throw new CurrencyRateNotFoundException(priceFactorPriceList.Currency, criteria.Date.SafeSqlDateTime());
                        }
                    });
                    priceFactor_currencyRate = currencyRates[priceFactorPriceList.Currency];
                }
                else
                {
                    priceFactor_currencyRate = currencyRates[priceFactorPriceList.Currency];
                }

                //Uwzględnienie kursu w towarze
                if (priceFactorPriceList.Currency.SafeNull().Equals(criteria.Currency.SafeNull()))
                {
                    basePrice = priceFactorPriceList.Value;
                }
                else if (string.IsNullOrWhiteSpace(priceFactorPriceList.Currency) && !string.IsNullOrWhiteSpace(criteria.Currency))
                {
                    basePrice = priceFactorPriceList.Value / request;
                }
                else if (!string.IsNullOrWhiteSpace(priceFactorPriceList.Currency) && string.IsNullOrWhiteSpace(criteria.Currency))
                {
                    basePrice = priceFactorPriceList.Value * priceFactor_currencyRate;
                }
                else
                {
                    basePrice = priceFactorPriceList.Value * (priceFactor_currencyRate / request);
                }

                //Jeżeli jest to cennik, zmieniam kilka rzeczy:
                //Priorytet znajdywany w cenniku co jest potrzebne później
                if (source == enumBasePriceSource.PriceList)
                {
                    priority = priceFactorPriceList.MinimalPriority;
                    connection = priceFactorPriceList.ConnectionType;
                }
                else
                {
                    priority = 5;
                    connection = enumPriceListConnectionType.AND;
                }
            }

            // With a price-list base whose connection is not AND, list discounts are skipped. That
            // list's own connection then decides whether the individual and wholesale discounts
            // are added.
            if (!multiplePriceLists && connection == enumPriceListConnectionType.AND)
            {
                //Sprawdzenie rabatów
                var discounts = mappedPriceFactors.Where(x => x.PriceListId.HasValue && x.Type == enumPriceFactorType.Discount);
                var activeDiscounts = groupActivePriceDiscounts(discounts).OrderByDescending(x => x.Key);

                var flag = false;
                foreach (var weight in activeDiscounts)
                {
                    foreach (PriceFactor discount in weight.Value.OrderBy(x => x.Priority))
                    {
                        // Equal priorities within one group are the only case here that forces OR.
                        // That also drops the individual and wholesale discounts.
                        if (weight.Value.Count(x => x.Priority == discount.Priority) > 1)
                        {
                            connection = enumPriceListConnectionType.OR;
                            flag = true;
                            break;
                        }
                        // The loop stops without changing the connection, whatever the source. The
                        // individual and wholesale discounts are therefore still added unless the
                        // connection is already OR.
                        if (priority < discount.Priority)
                        {
                            flag = true;
                            break;
                        }

                        discountValue += discount.Value;
                        connection = discount.ConnectionType;
                        priority = Math.Min(priority, discount.MinimalPriority);

                        // Any non-AND discount ends the loop right after being added, even when it
                        // is the last one and even for an individual-price base.
                        if (connection != enumPriceListConnectionType.AND)
                        {
                            flag = true;
                            break;
                        }
                    }

                    if (flag)
                        break;
                }
            }

            //Jeżeli lista nie pusta i zgadza się z CALCTYPE...
            if (!multiplePriceLists && connection != enumPriceListConnectionType.OR)
            {
                //...dodajemy rabat indywidualny ze stawek
                var discountPriceFactor = mappedPriceFactors.FirstOrDefault(x => x.PriceType == enumPriceType.IndividualDiscount && x.Type == enumPriceFactorType.Discount);
                // Same condition as the block below. The individual percentage comes first, and
                // the wholesale check follows separately.
                if (discountPriceFactor != null)
                {
                    discountValue += discountPriceFactor.Value;
                }
            }

            //Jeżeli lista nie pusta i zgadza się z CALCTYPE...
            if (!multiplePriceLists && connection != enumPriceListConnectionType.OR)
            {
                //Dodanie działania rabatów w opcji IGNORUJ_CENNIK i CENNIK_UZUPELNIAJ_RABAT i (IGNORUJ_CAŁY_CENNIK)
                if (calcType != enumDiscountWorkParameter.Sortuj_Cenniki_Rabaty_i_Wybierz_Najlepszy || !mappedPriceFactors.Any(x => x.PriceType == enumPriceType.IndividualDiscount)
                    || !mappedPriceFactors.Any(x => x.PriceType == enumPriceType.PriceListWholesale))
                {
                    // Unlike the Handel method, the presence of price lists plays no part. The
                    // wholesale value is skipped only when the mode is
                    // Sortuj_Cenniki_Rabaty_i_Wybierz_Najlepszy and both an individual and a
                    // wholesale factor exist.
                    var priceFactorWorkReb = mappedPriceFactors.FirstOrDefault(x => x.PriceType == enumPriceType.PriceListWholesale);
                    if (priceFactorWorkReb != null)
                    {
                        discountValue += priceFactorWorkReb.Value;
                    }
                }
            }

            //Dodanie rabatu ilościowego
            var productPriceFactor = mappedPriceFactors.FirstOrDefault(x => x.PriceType == enumPriceType.QuantitativeDiscount && x.Type == enumPriceFactorType.Discount);
            if (productPriceFactor != null)
            {
                discountValue += productPriceFactor.Value;
            }

            //Dla wartości ilościowej
            var quantitativeValue2 = mappedPriceFactors.FirstOrDefault(x => x.PriceType == enumPriceType.QuantitativeDiscount && x.Type == enumPriceFactorType.Value);
            if (quantitativeValue2 != null)
            {
                //Obsługa kursu na konkretnej wartości ilościowej
                if (string.IsNullOrWhiteSpace(quantitativeValue2.Currency))
                {
                    quantitativeValue_currencyRate = currencyRates[string.Empty];
                }
                else if (!currencyRates.ContainsKey(quantitativeValue2.Currency))
                {
                    hmfConnectionPool.PerformAction((factory, container) =>
                    {
                        var kursy = container.Resolve<CKursy>();

                        var kurs = kursy.Give(criteria.Date.SafeSqlDateTimeOrNow(), quantitativeValue2.Currency, CXKursParams._xTypyKursu.xKT_Sprzedazy);

                        if (kurs != null)
                        {
                            currencyRates.Add(quantitativeValue2.Currency, Convert.ToDecimal(kurs.kurs));
                        }
                        else
                        {
                            throw new CurrencyRateNotFoundException(quantitativeValue2.Currency, criteria.Date.SafeSqlDateTime());
                        }
                    });
                    quantitativeValue_currencyRate = currencyRates[quantitativeValue2.Currency];
                }
                else
                {
                    quantitativeValue_currencyRate = currencyRates[quantitativeValue2.Currency];
                }

                if (quantitativeValue2.Currency.SafeNull().Equals(criteria.Currency.SafeNull()))
                {
                    productValue += quantitativeValue2.Value;
                }
                else if (string.IsNullOrWhiteSpace(quantitativeValue2.Currency) && !string.IsNullOrWhiteSpace(criteria.Currency))
                {
                    productValue += quantitativeValue2.Value / request;
                }
                else if (!string.IsNullOrWhiteSpace(quantitativeValue2.Currency) && string.IsNullOrWhiteSpace(criteria.Currency))
                {
                    productValue += quantitativeValue2.Value * quantitativeValue_currencyRate;
                }
                else
                {
                    productValue += quantitativeValue2.Value * (quantitativeValue_currencyRate / request);
                }
            }

            //Wyliczenie cen
            var price = basePrice * ((100 - discountValue) / 100) - productValue;
            // The same zero clamp as the Handel method, so a set element can contribute 0 but
            // never reduce a set's total.
            if (price < 0)
                price = 0;

            return new PriceCalculationProductResult() { Price = price, Id = product.Id, Quantity = product.Quantity };
        }

        /// <summary>
        /// Prices a set as the sum of its elements. Each element is priced directly by the chosen
        /// method, with no check of whether the element is itself a set. The elements share the
        /// caller's rate dictionary.
        /// </summary>
        private PriceCalculationProductResult calculatePriceSet(PriceCalculation criteria, PriceCalculationProduct product, Dictionary<string, decimal> currencyRates, ProductSet set, enumPriceCalculationMethod method)
        {
            List<PriceCalculationProductResult> setPriceResults = new List<PriceCalculationProductResult>();

            // Grouping by Oid merges repeated element rows. Example: rows (X, 1) and (X, 2) become
            // one element X with 3 per set.
            foreach (var element in set.Elements.GroupBy(x => x.Oid))
            {
                PriceCalculationProduct setProduct = new PriceCalculationProduct();
                setProduct.Id = element.Key;
                // The element is priced at the total ordered quantity, so quantity-range factors
                // see it. Example: 3 sets × 3 of X gives a quantity of 9.
                setProduct.Quantity = element.Sum(x => x.Quantity) * product.Quantity;

                PriceCalculationProductResult setPriceResult = null;

                if (method == enumPriceCalculationMethod.Handel)
                    setPriceResult = calculatePrice_Handel(criteria, setProduct, currencyRates);
                else
                    setPriceResult = calculatePrice_Algorithm(criteria, setProduct, currencyRates);

                // The element's unit price is scaled to one set's worth. Example: unit 10 × 3 per
                // set = 30 added to the set price.
                setPriceResult.Price *= element.Sum(x => x.Quantity);

                setPriceResults.Add(setPriceResult);
            }

            // An empty element list sums to 0 through DefaultIfEmpty, so a set with no elements is
            // priced at zero.
            return new PriceCalculationProductResult()
            {
                Id = product.Id,
                Quantity = product.Quantity,
                Price = setPriceResults.Select(x => x.Price).DefaultIfEmpty().Sum()
            };
        }

        /// <summary>
        /// Narrows competing price lists to one winner through a chain of steps. First it keeps the
        /// most specific contractor and product match, then time-limited lists if any, then
        /// department lists if any, then the lowest priority number. The out flag is true when more
        /// than one list survives. Example: A (contractor+product, priority 2), B
        /// (contractor+product, priority 3) and C (product only, priority 1) leave A alone, since C
        /// drops out at the specificity step despite its lower number.
        /// </summary>
        private IEnumerable<PriceFactor> filterActivePriceLists(IEnumerable<PriceFactor> priceLists, out bool multiplePriceLists)
        {
            // The query is enumerated here and again at every Count call below, so each step
            // re-runs the filters over the source sequence.
            var totalPriceLists = priceLists.Count();
            // No lists returns null, not an empty sequence. Callers use ?. before FirstOrDefault.
            if (totalPriceLists <= 0)
            {
                multiplePriceLists = false;
                return null;
            }

            // A single list is returned without any filtering, even if it has no time limit or
            // department.
            if (totalPriceLists == 1)
            {
                multiplePriceLists = false;
                return priceLists;
            }

            var prevPriceLists = priceLists;

            IEnumerable<PriceFactor> filtered;

            // Specificity tiers in order: contractor and product, contractor and product kind,
            // contractor kind and product, contractor kind and product kind, product, product
            // kind, and finally any list. The first non-empty tier wins.
            filtered = from priceList in prevPriceLists
                       where priceList.ContractorId != null && priceList.ProductId != null
                       select priceList;

            if ((from priceList in filtered select priceList).Count() == 0)
            {
                filtered = from priceList in prevPriceLists
                           where priceList.ContractorId != null && priceList.ProductKindId != null
                           select priceList;
            }

            if ((from priceList in filtered select priceList).Count() == 0)
            {
                filtered = from priceList in prevPriceLists
                           where priceList.ContractorKindId != null && priceList.ProductId != null
                           select priceList;
            }

            if ((from priceList in filtered select priceList).Count() == 0)
            {
                filtered = from priceList in prevPriceLists
                           where priceList.ContractorKindId != null && priceList.ProductKindId != null
                           select priceList;
            }

            if ((from priceList in filtered select priceList).Count() == 0)
            {
                filtered = from priceList in prevPriceLists
                           where priceList.ProductId != null
                           select priceList;
            }

            if ((from priceList in filtered select priceList).Count() == 0)
            {
                filtered = from priceList in prevPriceLists
                           where priceList.ProductKindId != null
                           select priceList;
            }

            // The last tier keeps every list, so the sequence cannot be empty after this point.
            if ((from priceList in filtered select priceList).Count() == 0)
            {
                filtered = from priceList in prevPriceLists
                           select priceList;
            }

            // Time-limited lists replace the others only when at least one exists. Otherwise the
            // current set carries forward unchanged.
            prevPriceLists = from priceList in filtered select priceList;
            filtered = from priceList in prevPriceLists
                       where priceList.TimeLimited
                       select priceList;

            if ((from priceList in filtered select priceList).Count() == 0)
            {
                filtered = from priceList in prevPriceLists
                           select priceList;
            }

            prevPriceLists = from priceList in filtered select priceList;
            // Only a DepartmentId above zero counts as a department list. Null or zero are treated
            // as general.
            filtered = from priceList in prevPriceLists
                       where priceList.DepartmentId != null && priceList.DepartmentId > 0
                       select priceList;

            if ((from priceList in filtered select priceList).Count() == 0)
            {
                filtered = from priceList in prevPriceLists
                           select priceList;
            }

            prevPriceLists = from priceList in filtered select priceList;

            // Despite its name, this holds the lowest Priority value, and that value wins.
            // Example: priorities 2, 2 and 5 keep both 2s and report a tie.
            var maxPriority = (from priceList in prevPriceLists select priceList.Priority).Min();
            filtered = from p in prevPriceLists
                       where p.Priority == maxPriority
                       select p;

            // Counting the tied lists is the only way the flag becomes true. Callers then skip
            // price-list pricing entirely, even though the tied lists are still returned.
            if ((from p in filtered select p).Count() > 1)
            {
                multiplePriceLists = true;
            }
            else
            {
                multiplePriceLists = false;
            }

            // The tied or single winner is returned lazily as a query over the earlier filters.
            return filtered;
        }


        /// <summary>
        /// Groups discounts by a combination of hierarchy flags: one contractor level, at most one
        /// product level, plus time-limit and department markers. Discounts with the same
        /// combination share a list, in input order.
        /// </summary>
        private Dictionary<enumPriceDiscountHierarchy, List<PriceFactor>> groupActivePriceDiscounts(IEnumerable<PriceFactor> priceDiscounts)
        {
            Dictionary<enumPriceDiscountHierarchy, List<PriceFactor>> dictionary = new Dictionary<enumPriceDiscountHierarchy, List<PriceFactor>>();

            foreach (PriceFactor discount in priceDiscounts)
            {
                // Every key starts from Unidentify and then gains flags through bitwise OR.
                enumPriceDiscountHierarchy key = enumPriceDiscountHierarchy.Unidentify;

                // Contractor, contractor kind and all contractors are mutually exclusive. The most
                // specific one present wins, and AllContractors is the fallback.
                if (discount.ContractorId != null)
                    key |= enumPriceDiscountHierarchy.Contractor;

                if (!key.HasFlag(enumPriceDiscountHierarchy.Contractor) && (discount.ContractorKindId != null))
                    key |= enumPriceDiscountHierarchy.ContractorKind;

                if (!key.HasFlag(enumPriceDiscountHierarchy.Contractor) && !key.HasFlag(enumPriceDiscountHierarchy.ContractorKind))
                    key |= enumPriceDiscountHierarchy.AllContractors;

                // Product wins over product kind. With neither present, no product flag is set, so
                // the key has no catch-all product level.
                if (discount.ProductId != null)
                    key |= enumPriceDiscountHierarchy.Product;

                if (!key.HasFlag(enumPriceDiscountHierarchy.Product) && (discount.ProductKindId != null))
                    key |= enumPriceDiscountHierarchy.ProductKind;

                if (discount.TimeLimited)
                    key |= enumPriceDiscountHierarchy.TimeLimit;

                // As in filterActivePriceLists, only a department id above zero sets the
                // Department flag.
                if (discount.DepartmentId != null && discount.DepartmentId > 0)
                    key |= enumPriceDiscountHierarchy.Department;

                // Two discounts with identical flag combinations land in the same list. The
                // callers then compare their priorities within that list.
                if (dictionary.ContainsKey(key))
                {
                    dictionary[key].Add(discount);
                }
                else
                {
                    dictionary.Add(key, new List<PriceFactor>() { discount });
                }
            }
            return dictionary;
        }

        #endregion

        #region OrdersPriceCalculation

        /// <summary>
        /// Builds a temporary order document through HMF import, reads its computed line prices
        /// from the database, and maps them. The document is then deleted in a finally block, so it
        /// is removed even when no rows come back.
        /// </summary>
        public PriceOrderResult OrderPrices(PriceOrderCriteria criteria)
        {
            // Starts at -1 and is replaced by the import result inside the callback. The code
            // reads it after PerformAction returns.
            int idZo = -1;

            hmfConnectionPool.PerformAction((factory, container) =>
            {
                idZo = orderPrices(container, criteria);
            });

            PriceOrderResult result;
            try
            {
            var ordersPrice = productPriceDataAdapter.Value.GetPriceOrder(idZo);
            // Null or no rows throws PriceOrderNotFoundException. The finally block still deletes
            // the document first.
            if (ordersPrice == null || !ordersPrice.Any())
            {
                throw new PriceOrderNotFoundException();
            }

            result = productPriceMapper.Map(ordersPrice);
            }
            finally
            {
            // Deletion runs in a separate pooled action, after the read has finished.
            hmfConnectionPool.PerformAction((factory, container) =>
            {
                deleteOrder(container, idZo);
            });
            }

            return result;
        }

        /// <summary>
        /// Fills an import record for a document of the requested department, type and series. It
        /// includes currency, rate, contractor sections and one position per product, then imports
        /// it with ImportZO. The value from ValidateSave is returned and used by OrderPrices as the
        /// document id.
        /// </summary>
        private int orderPrices(IUnityContainer container, PriceOrderCriteria criteria)
        {
            var nErr = -1;

            // Resolving and clearing the factory first means the operation starts with an empty
            // message list. The finally block clears it again afterwards.
            this.chf = container.Resolve<CHFactory>();
            this.chf.ClearAndEmptyKomunikaty();
            var ioRec = container.Resolve<CIORec>();

            using (var xFunkcja = container.Resolve<CFunkcja>())
            {
                try
                {
                    // Clear empties the record before any field is written, so the record holds
                    // only fields set by this call.
                    ioRec.Clear();
                    ioRec.SetField("dzial", (criteria.Department).SafeNull());
                    ioRec.SetField("typDk", criteria.TypeCode.SafeNull());
                    ioRec.SetField("seria", criteria.Series.SafeNull());
                    ioRec.SetField("opis", "Dokument utworzony przez WebAPI do wyliczenia cen towaru.");
                    ioRec.SetField("rezerwacja", "0");
                    // Both the sale and the issue date come from the request date, formatted
                    // without a time.
                    ioRec.SetField("dataSprzedazy", criteria.Date.SafeSqlDateTime().ToString("yyyy-MM-dd"));
                    ioRec.SetField("dataWystawienia", criteria.Date.SafeSqlDateTime().ToString("yyyy-MM-dd"));

                    // An empty currency leaves both the rate and the currency fields unset on the
                    // document.
                    if (!string.IsNullOrEmpty(criteria.Currency))
                    {
                        CWaluty c = container.Resolve<CWaluty>();
                        // An unknown currency is reported through NotFound and thrown straight
                        // away, before any rate lookup.
                        if (c.Give(criteria.Currency.SafeNull()) == null)
                        {
                            NotFound("Currency", criteria.Currency);
                            throw new ModelStateIsInvalidException(ModelState);
                        }

                        // Unlike calculatePrices, there is no retry on the previous working day. A
                        // missing rate on the exact date throws.
                        var rateData = container.Resolve<CKursy>().Give(criteria.Date.SafeSqlDateTime(), criteria.Currency, CXKursParams._xTypyKursu.xKT_Sprzedazy);
                        if (rateData == null)
                        {
                            throw new CurrencyRateNotFoundException(criteria.Currency, criteria.Date.SafeSqlDateTime());
                        }

                        ioRec.SetField("kurs", rateData.kurs.ToString());
                        ioRec.SetField("waluta", criteria.Currency);
                    }
                    
                    ioRec.SetField("typCeny", ((int)criteria.SalePriceType).ToString());

                    string contractorCode = string.Empty;
                    // An id above zero is resolved to a code first. The supplied code is used only
                    // when that lookup yields nothing.
                    if (criteria.Contractor.Id != null && criteria.Contractor.Id > 0)
                    {
                        contractorCode = isExistDataAdapter.Value.GetContractorCode(criteria.Contractor.Id.Value);
                    }
                    if (string.IsNullOrEmpty(contractorCode) && !string.IsNullOrEmpty(criteria.Contractor.Code))
                    {
                        contractorCode = criteria.Contractor.Code;
                    }

                    // With neither a resolvable id nor a code, NotFound gets both values and the
                    // method throws. No document is imported in that case.
                    if (!string.IsNullOrEmpty(contractorCode))
                    {
                        ioRec.BeginSection("DaneKh");
                        ioRec.SetField("przeliczajCeny", "1");
                        ioRec.SetField("KhKod", contractorCode);
                        ioRec.EndSection();
                    }
                    else
                    {
                        NotFound(nameof(criteria.Contractor.Id), criteria.Contractor.Id, criteria.Contractor.Code);
                        throw new ModelStateIsInvalidException(ModelState);
                    }

                    // The same contractor code goes into both the DaneKh and the DaneOd sections,
                    // each with przeliczajCeny "1".
                    ioRec.BeginSection("DaneOd");
                    ioRec.SetField("przeliczajCeny", "1");
                    ioRec.SetField("KhKod", contractorCode);
                    ioRec.EndSection();
                    
                    // Positions are identified by product code, not by id. Every requested product
                    // becomes one position with its quantity and dodajJako "0".
                    foreach (var product in criteria.Products)
                    {
                        ioRec.BeginSection("Pozycja dokumentu");
                        ioRec.SetField("kod", product.Code);
                        ioRec.SetField("ilosc", product.Quantity.ToString());
                        ioRec.SetField("dodajJako", "0");
                        ioRec.EndSection();
                    }

                    // Any errors ValidateSave records fail the call through the ModelState check
                    // before the value is returned.
                    nErr = base.ValidateSave(xFunkcja.ImportZO, ioRec);
                    if (!ModelState.IsValid)
                    {
                        throw new ModelStateIsInvalidException(ModelState);
                    }
                    return nErr;
                }
                finally
                {
                    this.chf?.ClearAndEmptyKomunikaty();
                }
            }
        }

        /// <summary>
        /// Deletes the temporary document with the same factory setup. A nonzero result is logged
        /// as an error rather than thrown, so OrderPrices still returns its result.
        /// </summary>
        private void deleteOrder(IUnityContainer container, int idZo)
        {
            this.chf = container.Resolve<CHFactory>();
            this.chf.ClearAndEmptyKomunikaty();
            using (var xFunkcja = container.Resolve<CFunkcja>())
            {
                try
                {
                    // The id passed here is whatever orderPrices returned.
                    if (Validate(xFunkcja.UsunObiekt, "BDokumentZo", idZo, true) != 0)
                    {
                        logService.Error(string.Format("Próba usunięcia z buforu zamówienia wyliczenia cen o id: [{0}], się niepowiodła. Proszę ręcznie usunąć dokument z systemu.", idZo));
                    }
                    return;
                }
                finally
                {
                    this.chf?.ClearAndEmptyKomunikaty();
                }
            }
        }

        #endregion

        #region Przeliczanie cen dla towaru

        /// <summary>
        ///     Przelicza ceny nabycia i ceny sprzedaży do towaru o żądanym Id na podstawie informacji zawartych w nagłówku
        ///     towaru.
        /// </summary>
        /// <param name="productId">Id towaru na którym ma zostać przliczony ceny.</param>
        public void RecalculatePrices(int productId)
        {
            // Shares the id and code existence pattern. The private worker loads the product again
            // and throws ProductNotFoundException if the load yields id 0.
            if (isExistDataAdapter.Value.IsProductExist(productId) > 0) recalculatePrices(productId);
            else throw new ProductNotFoundException(productId);
        }

        /// <summary>
        ///     Przelicza ceny nabycia i ceny sprzedaży do towaru o żądanym Id na podstawie informacji zawartych w nagłówku
        ///     towaru.
        /// </summary>
        /// <param name="productCode">Kod towaru na którym ma zostać przliczony ceny.</param>
        public void RecalculatePrices(string productCode)
        {
            // The positive value returned for the code is the product id passed to
            // recalculatePrices.
            var productId = isExistDataAdapter.Value.IsProductExist(productCode);

            if (productId > 0) recalculatePrices(productId);
            else throw new ProductNotFoundException(productCode);
        }

        /// <summary>
        /// The sequence is: load, put into edit mode, recalculate prices from the purchase price
        /// type unless the object is a service, then save. Any exception, including those thrown
        /// here, triggers Undo and is rethrown. The factory messages are cleared in finally.
        /// </summary>
        private void recalculatePrices(int productId)
        {
            var nErr = -1;

            hmfConnectionPool.PerformAction((factory, container) =>
            {
                this.chf = container.Resolve<CHFactory>();
                this.chf.ClearAndEmptyKomunikaty();
                using (var t = container.Resolve<CTowar>())
                {
                    try
                    {
                        // A nonzero load result throws at once with the current ModelState.
                        nErr = Validate(t.Load, productId, true);
                        if (nErr != 0)
                        {
                            throw new ModelStateIsInvalidException(ModelState);
                        }

                        // A zero id after loading means the product was not found, even though the
                        // existence check passed earlier.
                        if (t.id == 0)
                        {
                            throw new ProductNotFoundException(productId);
                        }

                        nErr = Validate(t.Edit, true);
                        if (nErr != 0)
                        {
                            throw new CannotEditObjectException();
                        }

                        // Service-type objects skip recalculation, so nErr keeps the 0 from Edit,
                        // and the object is only saved.
                        if (t.typ != CHandelForte._xTypTowaru.xTT_Usluga)
                        {
                            nErr = Validate(t.PrzeliczCeny, CHandelForte._xTypCenySp.xTCS_Zakup, false);
                        }

                        // A nonzero recalculation result throws only if ValidateHMFErrors leaves
                        // ModelState invalid. Otherwise execution continues to Save.
                        if (nErr != 0)
                        {
                            ValidateHMFErrors(this.chf);
                            if (!ModelState.IsValid)
                            {
                                throw new ModelStateIsInvalidException(ModelState);
                            }
                        }

                        // Save failures follow the same rule: errors are read into ModelState, and
                        // the method throws only if they made it invalid.
                        nErr = Validate(t.Save, false);
                        if (nErr != 0)
                        {
                            ValidateHMFErrors(this.chf);
                            if (!ModelState.IsValid)
                            {
                                throw new ModelStateIsInvalidException(ModelState);
                            }
                        }
                    }
                    catch
                    {
                        // Undo runs for every failure after the object was resolved, including
                        // validation exceptions thrown inside the try. The original exception is
                        // then rethrown.
                        t?.Undo();
                        throw;
                    }
                    finally
                    {
                        this.chf?.ClearAndEmptyKomunikaty();
                    }
                }
            });
        }

        #endregion

        #region Aktualizacja cen dla towaru

        /// <summary>
        ///     Edytuj ceny towaru o żądanym Id (ceny nabycia i sprzedaży).
        /// </summary>
        /// <param name="productId">Id towaru</param>
        /// <param name="prices">
        ///     Z jakich cen chcielibyśmy skorzystać oraz jakie wartości mają być zapisane do żądanych cen. Ceny
        ///     nabycia (<see cref="ProductPricesEdit.PurchasePrice" />) i cena sprzedaży podstawowej w walucie (<see cref="ProductBaseSalePriceEdit.PriceInCurrency" />)
        ///     powinny być zapisywane do towaru dopiero po dokonaniu przeliczenia tych cen. Pozostałe ceny sprzedaży powinny
        ///     zostać przepisane bez zmian.
        /// </param>
        public void UpdatePrices(int productId, ProductPricesEdit prices)
        {
            // Same existence pattern as RecalculatePrices. The private worker repeats the load, id
            // and edit checks.
            if (isExistDataAdapter.Value.IsProductExist(productId) > 0) updatePrices(productId, prices);
            else throw new ProductNotFoundException(productId);
        }

        /// <summary>
        ///     Edytuj ceny towaru o żądanym Id (ceny nabycia i sprzedaży).
        /// </summary>
        /// <param name="productCode">Kod towaru</param>
        /// <param name="prices">
        ///     Z jakich cen chcielibyśmy skorzystać oraz jakie wartości mają być zapisane do żądanych cen. Ceny
        ///     nabycia (<see cref="ProductPricesEdit.PurchasePrice" />) i cena sprzedaży podstawowej w walucie (<see cref="ProductBaseSalePriceEdit.PriceInCurrency" />)
        ///     powinny być zapisywane do towaru dopiero po dokonaniu przeliczenia tych cen. Pozostałe ceny sprzedaży powinny
        ///     zostać przepisane bez zmian.
        /// </param>
        public void UpdatePrices(string productCode, ProductPricesEdit prices)
        {
            var productId = isExistDataAdapter.Value.IsProductExist(productCode);

            if (productId > 0) updatePrices(productId, prices);
            else throw new ProductNotFoundException(productCode);
        }

        /// <summary>
        /// Loads and edits the product, writes the requested price settings by object type,
        /// validates and saves. Any exception runs Undo before rethrowing.
        /// </summary>
        private void updatePrices(int productId, ProductPricesEdit prices)
        {
            var nErr = -1;

            hmfConnectionPool.PerformAction((factory, container) =>
            {
                this.chf = container.Resolve<CHFactory>();
                this.chf.ClearAndEmptyKomunikaty();
                using (var t = container.Resolve<CTowar>())
                {
                    try
                    {
                        nErr = Validate(t.Load, productId, true);
                        if (nErr != 0)
                        {
                            throw new ModelStateIsInvalidException(ModelState);
                        }

                        if (t.id == 0)
                        {
                            throw new ProductNotFoundException(productId);
                        }

                        nErr = Validate(t.Edit, true);
                        if (nErr != 0)
                        {
                            throw new CannotEditObjectException();
                        }

                        // Loaded once and passed to every sale-price helper, so all of them work
                        // from the same list of sale price types.
                        List<PriceTypeModel> salePriceTypesList = priceTypeDataAdapter.Value.GetListOfSalePriceTypes();

                        // Only the four listed types change any prices. Any other type, a service
                        // for example, goes straight to validation and save with no changes.
                        switch (t.typ)
                        {
                            case CHandelForte._xTypTowaru.xTT_Towar:
                            case CHandelForte._xTypTowaru.xTT_Koszt:

                                // For goods and cost items, recalculation type and parameter are
                                // set first. Base, purchase and sale prices are reset, and then
                                // purchase and sale values are written again from the request.
                                SetRecalcuteType(t, prices.PriceRecalculateType);
                                SetPriceParameter(t, prices.PriceParameter);
                                ResetBasePrice(t);
                                ResetPurchasePrice(t);
                                ResetSalePrices(t, salePriceTypesList);

                                //ceny zakupu
                                SetCalcOther(t, prices.CalcOther, false);
                                SetCalcDuty(t, prices.CalcDuty, false);
                                SetCalcExcise(t, prices.CalcExcise, false);
                                // Currency price and exchange rate are written before the purchase
                                // price. Each purchase helper is called with false as its last
                                // argument.
                                SetPurchasePriceInCurrency(t, prices.PurchasePriceInCurrency, false);
                                SetExchangeRate(t, prices.CurrencyRateWithoutConversion, prices.CurrencyRate, prices.CurrencyRateDate);
                                SetPurchasePrice(t, prices.PurchasePrice); //musi być po ustawieniu PurchasePriceInCurrency i kursu



                                //ceny sprzedaży
                                SetBasePrice(t, prices.BasePrice);
                                // Sale prices run in the order parameters, then recalculation,
                                // then explicit values. The recalculation therefore sees the
                                // parameters just set, and the explicit values are written after
                                // it.
                                SetSalePricesParameters(t, prices.SalePrices, salePriceTypesList);
                                RecalculateSalePrices(t, prices.SalePriceRecalculate);
                                SetSalePricesValue(t, prices.SalePrices, salePriceTypesList);

                                break;

                            // Materials and products get no recalculation type, no purchase prices
                            // and no purchase reset. Only the price parameter and the sale prices
                            // are set.
                            case CHandelForte._xTypTowaru.xTT_Material:
                            case CHandelForte._xTypTowaru.xTT_Produkt:

                                SetPriceParameter(t, prices.PriceParameter);
                                ResetBasePrice(t);
                                ResetSalePrices(t, salePriceTypesList);

                                //ceny sprzedaży
                                SetBasePrice(t, prices.BasePrice);
                                SetSalePricesParameters(t, prices.SalePrices, salePriceTypesList);
                                RecalculateSalePrices(t, prices.SalePriceRecalculate);
                                SetSalePricesValue(t, prices.SalePrices, salePriceTypesList);

                                break;
                        }

                        // The object is validated and its messages are read before any save. Save
                        // is attempted only while ModelState is still valid.
                        t.Validate(true);
                        ValidateHMFErrors(this.chf);

                        if (ModelState.IsValid)
                        {
                            nErr = Validate(t.Save, false);
                            if (nErr != 0)
                            {
                                ValidateHMFErrors(this.chf);
                            }
                        }

                        // This one check covers both validation errors and save errors, so either
                        // kind throws ModelStateIsInvalidException and then Undo.
                        if (!ModelState.IsValid)
                        {
                            throw new ModelStateIsInvalidException(ModelState);
                        }
                    }
                    catch
                    {
                        // Undo here also runs when the ModelState exception above is thrown. The
                        // edit is rolled back before the caller sees the error.
                        t?.Undo();
                        throw;
                    }
                    finally
                    {
                        this.chf?.ClearAndEmptyKomunikaty();
                    }
                }
            });
        }

        #endregion
    }
}
