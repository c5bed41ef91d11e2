/*
 * Serves product (goods and services) operations over HTTP: lookups by id, code and classification
 * codes, full, filtered and paged lists, incremental sync, create and update, barcodes and
 * logistic fields. Each action gets its data from the injected product service and turns the
 * result or the service's exception into an HTTP result. Client-side outcomes such as not found,
 * conflict, forbidden or a bad parameter are mostly published as INFO messages on the message bus.
 * Invalid-model and sync-not-running cases are written to the error log instead. The paged actions
 * also validate their parameters and fill in next and previous page links before returning. The
 * controller keeps no state beyond its three injected dependencies.
 */
using Asp.Versioning;
using PrilaDex.WebAPI.Attributes;
using PrilaDex.WebAPI.Base.Exceptions;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Core.Base;
using PrilaDex.WebAPI.Core.Exceptions;
using PrilaDex.WebAPI.Interface.Attributes;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Interface.Products.Interfaces;
using PrilaDex.WebAPI.Interface.Products.ViewModels;
using PrilaDex.WebAPI.Interface.ViewModels;
using PrilaDex.WebAPI.Module.Common.Exceptions;
using PrilaDex.WebAPI.Module.Products.Exceptions;
using PrilaDex.WebAPI.Module.Products.Interfaces;
using Swashbuckle.Swagger.Annotations;
using System;
using System.Collections.Generic;
using static System.Environment;
using System.Net;
using System.Web.Http;

namespace PrilaDex.WebAPI.Module.Products.Controllers
{
    /// <summary>
    /// Kontroler odpowiedzialny za obsługę żądań dla towarów/usług.
    /// </summary>
    [AuthorizeSession]
    [ExceptionLogHandling]
    [ControllerName("Products")]
    [ApiVersion("2025.1")]
    [ApiVersion("2025.2")]
    [ApiVersion("2026.0")]
    public class ProductsController : AdvancedApiController, IProductsController
    {    
        /// <summary>
        /// Receives INFO notices for expected client outcomes. Each notice is the request URI, a
        /// newline, then the exception message.
        /// </summary>
        private readonly IMessageBus messageBus;
        /// <summary>
        /// Used only for invalid-model and sync-not-running cases, logged at error level. For model
        /// errors the text includes the model state, rendered by the base class ToString helper.
        /// </summary>
        private readonly ILogService logService;
        /// <summary>
        /// Does all data access for every action. The exception type it throws decides which HTTP
        /// status the action returns.
        /// </summary>
        private readonly IProductService productService;

        /// <summary>
        /// Constructor injection controllera.
        /// </summary>
        /// <param name="messageBus">interfejs MessageBusa</param>
        /// <param name="logService">interfejs LogService</param>
        /// <param name="productService">interfejs kontrolera usług</param>
        public ProductsController(
            IMessageBus messageBus,
            ILogService logService, 
            IProductService productService)
        {
            // The fields are readonly, so these assignments are the only place the dependencies
            // are set.
            this.messageBus = messageBus;
            this.logService = logService;
            this.productService = productService;
        }

        /// <inheritdoc/>
        [HttpGet]
        [WebApiRoute(hasDefault: false, isPublic: true)]
        [WebApiRoute(routeParameter: "{id:int}", isPublic: true)]
        [SwaggerResponse(HttpStatusCode.OK,
            Type = typeof(Interface.Products.ViewModels.Product))]
        [SwaggerResponse(HttpStatusCode.BadRequest,
            Description = "W przypadku gdy model jest niepoprawny.")]
        [SwaggerResponse(HttpStatusCode.NotFound,
            Description = "W przypadku gdy nie odnaleziono żądanego towaru.")]
        public IHttpActionResult Get(int id)
        {
            // Looks up one product by numeric id. The {id:int} route constraint keeps non-numeric
            // segments out of this overload, which separates it from the code-based Get. Success
            // gives 200 with the product. A ProductNotFoundException gives 404 with its message,
            // and a ModelStateIsInvalidException gives 400 with the model state attached.
            try
            {
                var product = this.productService.GetProduct(id);
                return this.Ok(product);
            }
            catch (ProductNotFoundException ex)
            {
                // Not-found is an expected outcome, so it goes to the message bus as INFO rather
                // than to the error log.
                this.messageBus.SendMessage(enumMessageType.INFO, $"{Request.RequestUri}{NewLine}{ex.Message}");
                return NotFound(ex.Message);
            }
            catch (ModelStateIsInvalidException ex)
            {
                // BadRequest receives both the message and the model state, so the response
                // carries the per-field errors as well as the summary text.
                this.logService.Error($"{Request.RequestUri}{NewLine}{ToString(ex.ModelState)}");
                return BadRequest(ex.Message, ex.ModelState);
            }
        }

        /// <inheritdoc/>
        [HttpGet]
        [WebApiRoute(hasDefault: false, isPublic: true)]
        [WebApiRoute(routeParameter: "{code}", isPublic: true)]
        [SwaggerResponse(HttpStatusCode.OK,
            Type = typeof(Interface.Products.ViewModels.Product))]
        [SwaggerResponse(HttpStatusCode.BadRequest,
            Description = "W przypadku gdy model jest niepoprawny.")]
        [SwaggerResponse(HttpStatusCode.NotFound,
            Description = "W przypadku gdy nie odnaleziono żądanego towaru.")]
        public IHttpActionResult Get(string code)
        {
            // Same flow and status mapping as the id lookup, but keyed by product code. The {code}
            // segment has no constraint, so the text is bound as given and passed to the service
            // unchanged.
            try
            {
                var product = this.productService.GetProduct(code);
                return this.Ok(product);
            }
            catch (ProductNotFoundException ex)
            {
                this.messageBus.SendMessage(enumMessageType.INFO, $"{Request.RequestUri}{NewLine}{ex.Message}");
                return NotFound(ex.Message);
            }
            catch (ModelStateIsInvalidException ex)
            {
                this.logService.Error($"{Request.RequestUri}{NewLine}{ToString(ex.ModelState)}");
                return BadRequest(ex.Message, ex.ModelState);
            }
        }

        /// <inheritdoc/>
        [HttpGet]
        [WebApiRoute(hasDefault: false, isPublic: true)]
        [WebApiRoute(isPublic: true)]
        [SwaggerResponse(HttpStatusCode.OK,
            Type = typeof(List<ProductListElement>))]
        public IHttpActionResult Get()
        {
            // Returns the whole list in one response with no paging or filtering. No exception is
            // caught here, so service failures are not mapped to a status by this action.
            List<ProductListElement> products = this.productService.GetProductList();
            return Ok(products);
        }

        /// <inheritdoc/>
        [HttpGet]
        [WebApiRoute(routeParameter: "IncrementalSync", hasDefault: false, isPublic: true)]
        [WebApiRoute(routeParameter: "IncrementalSync/{dateFrom:datetime}", isPublic: true)]
        [SwaggerResponse(HttpStatusCode.NotAcceptable,
       Description = "W przypadku gdy synchronizacja przyrostowa nie została uruchomiona.")]
        public IHttpActionResult IncrementalSync(DateTime dateFrom)
        {
            // Returns products changed since dateFrom. ValidateDate runs before the service call,
            // so a date it rejects never reaches the service. An ArgumentOutOfRangeException,
            // whether from the check or from the service, becomes 400. An
            // IncrementalSyncNotRunningException becomes 406.
            try
            {
                ValidateDate(dateFrom);
                var result = this.productService.GetIncrementalProductList(dateFrom);
                return Ok(result);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // A rejected date is only published as INFO. The client gets 400 with the
                // exception text.
                this.messageBus.SendMessage(enumMessageType.INFO, $"{Request.RequestUri}{NewLine}{ex.Message}");
                return BadRequest(ex.Message);
            }
            catch (IncrementalSyncNotRunningException ex)
            {
                // Unlike the date case, this one is logged as an error and answered with 406 Not
                // Acceptable, as the Swagger attribute on the action documents.
                this.logService.Error($"{Request.RequestUri}{NewLine}{ex.Message}");
                return NotAcceptable(ex.Message);
            }
        }

        /// <inheritdoc/>
        [HttpGet]
        [WebApiRoute(hasDefault: false, isPublic: true)]
        [WebApiRoute(routeParameter: "{salePrices:bool}", isPublic: true)]
        [SwaggerResponse(HttpStatusCode.OK,
            Type = typeof(List<ProductListElement>))]
        [Obsolete("Use GetWithSalePrices method instead")]
        public IHttpActionResult Get(bool salePrices)
        {
            // The method is marked obsolete in favour of GetWithSalePrices but is still routed.
            // The {salePrices:bool} constraint only matches true or false segments. With true, the
            // list comes from the sale-price query.
            if (salePrices)
            {
                var productsListElementWithSalePrices = this.productService.GetProductListWithSalePrices();
                return Ok(productsListElementWithSalePrices);
            }
            // With false, the result is the same list the parameterless Get returns.
            var productsListElement = this.productService.GetProductList();
            return Ok(productsListElement);
        }

        /// <inheritdoc/>
        [HttpGet]
        [WebApiRoute(routeParameter: "WithSalePrices", hasDefault: false, isPublic: true)]
        [WebApiRoute(routeParameter: "WithSalePrices", isPublic: true)]
        [SwaggerResponse(HttpStatusCode.OK,
            Type = typeof(List<ProductListElement>))]
        public IHttpActionResult GetWithSalePrices()
        {
            // Same product list, built by the service's sale-price variant. Nothing is caught, so
            // service errors are not turned into a specific status here.
            var products = this.productService.GetProductListWithSalePrices();
            return Ok(products);
        }


        /// <inheritdoc/>
        [HttpGet]
        [WebApiRoute(routeParameter: "WithDimensions", hasDefault: false, isPublic: true)]
        [WebApiRoute(routeParameter: "WithDimensions", isPublic: true)]
        [SwaggerResponse(HttpStatusCode.OK,
            Type = typeof(List<ProductListElement>))]
        public IHttpActionResult GetWithDimensions()
        {
            // Dimension variant of the list. Like the sale-price variant, it has no try block.
            var products = this.productService.GetProductListWithDimensions();
            return Ok(products);
        }

        /// <inheritdoc/>
        [HttpPatch]
        [WebApiRoute(routeParameter: "Filter", hasDefault: false, isPublic: true)]
        [WebApiRoute(routeParameter: "Filter/{salePrices:bool}", isPublic: true)]
        [ValidateModelState]
        [SwaggerResponse(HttpStatusCode.OK,
            Type = typeof(List<ProductListElement>))]
        [SwaggerResponse(HttpStatusCode.BadRequest,
            Description = "W przypadku gdy model jest niepoprawny.")]
        public IHttpActionResult Filter([FromBody] ProductFilterCriteria criteria, bool salePrices = false)
        {
            // Filters products by the criteria in the request body. The optional salePrices route
            // segment defaults to false, so the plain Filter route gives the basic list elements.
            try
            {
                // For example, PATCH Filter/true is handed to FilterWithSalePrices, and its result
                // is returned as-is. That method has its own catch for
                // ModelStateIsInvalidException, so the catch below only ever sees that exception
                // from GetFiltered.
                if (salePrices)
                {
                    return FilterWithSalePrices(criteria);
                }
                var products = this.productService.GetFiltered(criteria);
                return Ok(products);
            }
            catch (ModelStateIsInvalidException ex)
            {
                // Same logging and 400 mapping as the single-product lookups.
                this.logService.Error($"{Request.RequestUri}{NewLine}{ToString(ex.ModelState)}");
                return BadRequest(ex.Message, ex.ModelState);
            }

        }

        /// <inheritdoc/>
        [HttpPatch]
        [WebApiRoute(routeParameter: "Filter/WithSalePrices", hasDefault: false, isPublic: true)]
        [WebApiRoute(routeParameter: "Filter/WithSalePrices", isPublic: true)]
        [ValidateModelState]
        [SwaggerResponse(HttpStatusCode.OK,
            Type = typeof(List<ProductListElementWithSalePrices>))]
        [SwaggerResponse(HttpStatusCode.BadRequest,
            Description = "W przypadku gdy model jest niepoprawny.")]
        public IHttpActionResult FilterWithSalePrices([FromBody] ProductFilterCriteria criteria)
        {
            // Also reached from Filter when salePrices is true, so a change to this error handling
            // affects both routes.
            try
            {
                // The sale-price filter takes the same ProductFilterCriteria as the plain filter.
                // Only the service method and the element type differ.
                var products = this.productService.GetFilteredWithSalePrices(criteria);
                return Ok(products);
            }
            catch (ModelStateIsInvalidException ex)
            {
                this.logService.Error($"{Request.RequestUri}{NewLine}{ToString(ex.ModelState)}");
                return BadRequest(ex.Message, ex.ModelState);
            }
        }

        /// <inheritdoc/>
        [HttpPatch]
        [WebApiRoute(routeParameter: "Filter/WithDimensions", hasDefault: false, isPublic: true)]
        [WebApiRoute(routeParameter: "Filter/WithDimensions", isPublic: true)]
        [ValidateModelState]
        [SwaggerResponse(HttpStatusCode.OK,
            Type = typeof(List<ProductListElementWithSalePrices>))]
        [SwaggerResponse(HttpStatusCode.BadRequest,
            Description = "W przypadku gdy model jest niepoprawny.")]
        public IHttpActionResult FilterWithDimensions([FromBody] ProductFilterCriteria criteria)
        {
            // Same pattern as FilterWithSalePrices, but asks the service for the dimension
            // variant. Only model errors are caught and turned into 400.
            try
            {
                var products = this.productService.GetFilteredWithDimensions(criteria);
                return Ok(products);
            }
            catch (ModelStateIsInvalidException ex)
            {
                this.logService.Error($"{Request.RequestUri}{NewLine}{ToString(ex.ModelState)}");
                return BadRequest(ex.Message, ex.ModelState);
            }
        }

        /// <inheritdoc/>
        [HttpGet]
        [WebApiRoute(hasDefault: false, isPublic: true)]
        [WebApiRoute(routeParameter: "Pkwiu/{pkwiu}", isPublic: true)]
        [SwaggerResponse(HttpStatusCode.OK,
            Type = typeof(List<Interface.Products.ViewModels.Product>))]
        [SwaggerResponse(HttpStatusCode.BadRequest,
            Description = "W przypadku gdy model jest niepoprawny.")]
        [SwaggerResponse(HttpStatusCode.NotFound,
           Description = "W przypadku gdy nie odnaleziono żądanego towaru.")]
        public IHttpActionResult GetByPKWiU(string pkwiu)
        {
            // The result is a list, so one classification code may match several products. The
            // route value is passed to the service unchanged. A ProductNotFoundException maps to
            // 404 and a ModelStateIsInvalidException maps to 400.
            try
            {
                List<Interface.Products.ViewModels.Product> products = this.productService.GetProductsByPKWiU(pkwiu);
                return Ok(products);
            }
            catch (ProductNotFoundException ex)
            {
                this.messageBus.SendMessage(enumMessageType.INFO, $"{Request.RequestUri}{NewLine}{ex.Message}");
                return NotFound(ex.Message);
            }
            catch (ModelStateIsInvalidException ex)
            {
                this.logService.Error($"{Request.RequestUri}{NewLine}{ToString(ex.ModelState)}");
                return BadRequest(ex.Message, ex.ModelState);
            }
        }

        /// <inheritdoc/>
        [HttpGet]
        [WebApiRoute(hasDefault: false, isPublic: true)]
        [WebApiRoute(routeParameter: "Barcode/{barcode}", isPublic: true)]
        [SwaggerResponse(HttpStatusCode.OK,
            Type = typeof(List<Interface.Products.ViewModels.Product>))]
        [SwaggerResponse(HttpStatusCode.BadRequest,
            Description = "W przypadku gdy model jest niepoprawny.")]
        [SwaggerResponse(HttpStatusCode.NotFound,
           Description = "W przypadku gdy nie odnaleziono żądanego towaru.")]
        public IHttpActionResult GetByBarcode(string barcode)
        {
            // Same lookup and status mapping as the PKWiU search, keyed by the Barcode/{barcode}
            // route segment. The result is again a list of full products.
            try
            {
                List<Interface.Products.ViewModels.Product> products = this.productService.GetProductsByBarcode(barcode);
                return Ok(products);
            }
            catch (ProductNotFoundException ex)
            {
                this.messageBus.SendMessage(enumMessageType.INFO, $"{Request.RequestUri}{NewLine}{ex.Message}");
                return NotFound(ex.Message);
            }
            catch (ModelStateIsInvalidException ex)
            {
                this.logService.Error($"{Request.RequestUri}{NewLine}{ToString(ex.ModelState)}");
                return BadRequest(ex.Message, ex.ModelState);
            }
        }

        /// <inheritdoc/>
        [HttpGet]
        [WebApiRoute(hasDefault: false, isPublic: true)]
        [WebApiRoute(routeParameter: "FiscalName/{fiscalName}", isPublic: true)]
        [SwaggerResponse(HttpStatusCode.OK,
            Type = typeof(List<Interface.Products.ViewModels.Product>))]
        [SwaggerResponse(HttpStatusCode.BadRequest,
            Description = "W przypadku gdy model jest niepoprawny.")]
        [SwaggerResponse(HttpStatusCode.NotFound,
           Description = "W przypadku gdy nie odnaleziono żądanego towaru.")]
        public IHttpActionResult GetByFiscalName(string fiscalName)
        {
            // Same lookup and status mapping, keyed by the fiscal name segment.
            try
            {
                List<Interface.Products.ViewModels.Product> products = this.productService.GetProductsByFiscalName(fiscalName);
                return Ok(products);
            }
            catch (ProductNotFoundException ex)
            {
                this.messageBus.SendMessage(enumMessageType.INFO, $"{Request.RequestUri}{NewLine}{ex.Message}");
                return NotFound(ex.Message);
            }
            catch (ModelStateIsInvalidException ex)
            {
                this.logService.Error($"{Request.RequestUri}{NewLine}{ToString(ex.ModelState)}");
                return BadRequest(ex.Message, ex.ModelState);
            }
        }

        /// <inheritdoc/>
        [HttpGet]
        [WebApiRoute(hasDefault: false, isPublic: true)]
        [WebApiRoute(routeParameter: "Cn/{cn}", isPublic: true)]
        [SwaggerResponse(HttpStatusCode.OK,
            Type = typeof(List<Interface.Products.ViewModels.Product>))]
        [SwaggerResponse(HttpStatusCode.BadRequest,
            Description = "W przypadku gdy model jest niepoprawny.")]
        [SwaggerResponse(HttpStatusCode.NotFound,
           Description = "W przypadku gdy nie odnaleziono żądanego towaru.")]
        public IHttpActionResult GetByCN(string cn)
        {
            // Same lookup and status mapping, keyed by the CN segment.
            try
            {
                List<Interface.Products.ViewModels.Product> products = this.productService.GetProductsByCN(cn);
                return Ok(products);
            }
            catch (ProductNotFoundException ex)
            {
                this.messageBus.SendMessage(enumMessageType.INFO, $"{Request.RequestUri}{NewLine}{ex.Message}");
                return NotFound(ex.Message);
            }
            catch (ModelStateIsInvalidException ex)
            {
                this.logService.Error($"{Request.RequestUri}{NewLine}{ToString(ex.ModelState)}");
                return BadRequest(ex.Message, ex.ModelState);
            }
        }

        /// <inheritdoc/>
        [HttpPost]
        [WebApiRoute(routeParameter: "Create", hasDefault: false, isPublic: true)]
        [WebApiRoute(routeParameter: "Create", isPublic: true)]
        [ValidateModelState]
        [SwaggerResponse(HttpStatusCode.Created,
           Type = typeof(Interface.Products.ViewModels.Product))]
        [SwaggerResponse(HttpStatusCode.BadRequest,
          Description = "W przypadku gdy model jest niepoprawny.")]
        [SwaggerResponse(HttpStatusCode.Conflict,
         Description = "W przypadku gdy obiekt jest obecnie edytowany przez innego użytkownika systemu.")]
        public IHttpActionResult AddNew([FromBody] Interface.Products.ViewModels.Product product)
        {
            // Creation takes two service calls. SaveNew stores the posted product and returns its
            // new id. GetProduct then reads the product back, so the 201 body is the stored
            // version rather than the posted one.
            try
            {
                int id = this.productService.SaveNew(product);
                var model = this.productService.GetProduct(id);
                // The Location comes from the DefaultApi route with controller Products, action
                // Get and the new id. For example, an id of 42 yields a link to the Get action for
                // 42.
                return Created($"{this.Url.Link("DefaultApi", new
                {
                    controller = "Products",
                    action = "Get",
                    id,
                })}", model);
            }
            catch (CannotEditObjectException ex)
            {
                // The product cannot be edited at the moment, so the response is 409 with the
                // exception message, published as INFO.
                this.messageBus.SendMessage(enumMessageType.INFO, $"{Request.RequestUri}{NewLine}{ex.Message}");
                return Conflict(ex.Message);
            }
            catch (ModelStateIsInvalidException ex)
            {
                this.logService.Error($"{Request.RequestUri}{NewLine}{ToString(ex.ModelState)}");
                return BadRequest(ex.Message, ex.ModelState);
            }
        }

        /// <inheritdoc/>
        [HttpPut]
        [WebApiRoute(routeParameter: "Update", hasDefault: false, isPublic: true)]
        [WebApiRoute(routeParameter: "Update", isPublic: true)]
        [ValidateModelState]
        [SwaggerResponse(HttpStatusCode.Created,
           Type = typeof(Interface.Products.ViewModels.Product))]
        [SwaggerResponse(HttpStatusCode.BadRequest,
          Description = "W przypadku gdy model jest niepoprawny.")]
        [SwaggerResponse(HttpStatusCode.Conflict,
         Description = "W przypadku gdy obiekt jest obecnie edytowany przez innego użytkownika systemu.")]
        public IHttpActionResult Update([FromBody] Interface.Products.ViewModels.Product product)
        {
            // The service returns the id of the updated product. That id, not a value read from
            // the posted body, goes into the location link. Only the location is passed to
            // Created; the product is not read back as in AddNew.
            try
            {
                int id = this.productService.Update(product);
                return Created(new Uri(this.Url.Link("DefaultApi", new
                {
                    controller = "Products",
                    action = "Get",
                    id,
                })));
            }
            catch (CannotEditObjectException ex)
            {
                // Edit conflicts map to 409 here too, the same as in AddNew.
                this.messageBus.SendMessage(enumMessageType.INFO, $"{Request.RequestUri}{NewLine}{ex.Message}");
                return Conflict(ex.Message);
            }
            catch (ModelStateIsInvalidException ex)
            {
                this.logService.Error($"{Request.RequestUri}{NewLine}{ToString(ex.ModelState)}");
                return BadRequest(ex.Message, ex.ModelState);
            }
        }
        /// <inheritdoc/>
        [HttpGet]
        [WebApiRoute(routeParameter: "Markers", hasDefault: false, isPublic: true)]
        [WebApiRoute(routeParameter: "Markers", isPublic: true)]
        [SwaggerResponse(HttpStatusCode.OK,
        Type = typeof(List<Marker>))]
        public IHttpActionResult GetMarkers()
        {
            // Markers, kinds and catalogs are plain list reads with no catch clauses. Whatever the
            // service returns goes to Ok unchanged.
            List<Marker> markers = this.productService.GetMarkers();
            return Ok(markers);
        }

        /// <inheritdoc/>
        [HttpGet]
        [WebApiRoute(routeParameter: "Kinds", hasDefault: false, isPublic: true)]
        [WebApiRoute(routeParameter: "Kinds", isPublic: true)]
        [SwaggerResponse(HttpStatusCode.OK,
            Type = typeof(List<Kind>))]
        public IHttpActionResult GetKinds()
        {
            // Same plain read as GetMarkers, for kinds.
            List<Kind> kinds = this.productService.GetKinds();
            return Ok(kinds);
        }

        /// <inheritdoc/>
        [HttpGet]
        [WebApiRoute(routeParameter: "Catalogs", hasDefault: false, isPublic: true)]
        [WebApiRoute(routeParameter: "Catalogs", isPublic: true)]
        [SwaggerResponse(HttpStatusCode.OK,
            Type = typeof(List<Catalog>))]
        public IHttpActionResult GetCatalogs()
        {
            // Same plain read as GetMarkers, for catalogs.
            List<Catalog> catalogs = this.productService.GetCatalogs();
            return Ok(catalogs);
        }

        /// <inheritdoc/>
        [HttpGet]
        [WebApiRoute(routeParameter: "Barcodes", hasDefault: false, isPublic: true)]
        [WebApiRoute(routeParameter: "Barcodes/{productId:int}", isPublic: true)]
        [SwaggerResponse(HttpStatusCode.OK,
            Type = typeof(ProductBarcodes))]
        [SwaggerResponse(HttpStatusCode.Forbidden,
       Description = "W przypadku gdy funkcjonalność nie jest dostępna.")]
        [SwaggerResponse(HttpStatusCode.NotFound,
           Description = "W przypadku gdy nie odnaleziono żądanego towaru.")]
        public IHttpActionResult GetBarcodes(int productId)
        {
            // Reads the barcodes of a product by id. FunctionalityNotAvaiableException maps to 403
            // and ProductNotFoundException maps to 404. Both are published as INFO.
            try
            {
                var barcodes = this.productService.GetBarcodes(productId);
                return Ok(barcodes);
            }
            catch (FunctionalityNotAvaiableException ex)
            {
                this.messageBus.SendMessage(enumMessageType.INFO, $"{Request.RequestUri}{NewLine}{ex.Message}");
                return Forbidden(ex.Message);
            }
            catch (ProductNotFoundException ex)
            {
                this.messageBus.SendMessage(enumMessageType.INFO, $"{Request.RequestUri}{NewLine}{ex.Message}");
                return NotFound(ex.Message);
            }
        }

        /// <inheritdoc/>
        [HttpGet]
        [WebApiRoute(routeParameter: "Barcodes", hasDefault: false, isPublic: true)]
        [WebApiRoute(routeParameter: "Barcodes/{productCode}", isPublic: true)]
        [SwaggerResponse(HttpStatusCode.OK,
            Type = typeof(ProductBarcodes))]
        [SwaggerResponse(HttpStatusCode.Forbidden,
       Description = "W przypadku gdy funkcjonalność nie jest dostępna.")]
        [SwaggerResponse(HttpStatusCode.NotFound,
           Description = "W przypadku gdy nie odnaleziono żądanego towaru.")]
        public IHttpActionResult GetBarcodes(string productCode)
        {
            try
            {
                // Code-based overload. The {productId:int} constraint on the other overload keeps
                // non-numeric segments from reaching the id version.
                var barcodes = this.productService.GetBarcodes(productCode);
                return Ok(barcodes);
            }
            catch (FunctionalityNotAvaiableException ex)
            {
                return Forbidden(ex.Message);
            }
            catch (ProductNotFoundException ex)
            {
                this.messageBus.SendMessage(enumMessageType.INFO, $"{Request.RequestUri}{NewLine}{ex.Message}");
                return NotFound(ex.Message);
            }
        }

        /// <inheritdoc/>
        [HttpPut]
        [WebApiRoute(routeParameter: "UpdateBarcodes", hasDefault: false, isPublic: true)]
        [WebApiRoute(routeParameter: "UpdateBarcodes/{productId:int}", isPublic: true)]
        [SwaggerResponse(HttpStatusCode.Created,
            Type = typeof(ProductBarcodes))]
        [SwaggerResponse(HttpStatusCode.BadRequest,
            Description = "W przypadku gdy model jest niepoprawny.")]
        [SwaggerResponse(HttpStatusCode.Forbidden,
       Description = "W przypadku gdy funkcjonalność nie jest dostępna.")]
        [SwaggerResponse(HttpStatusCode.NotFound,
              Description = "W przypadku gdy nie odnaleziono żądanego towaru. " +
                            "W przypadku gdy nie odnaleziono jednostki miary o żądanym identyfikatorze.")]
        [SwaggerResponse(HttpStatusCode.Conflict,
              Description = "W przypadku gdy obiekt jest obecnie edytowany przez innego użytkownika systemu. " +
                            "W przypadku gdy lista zawiera więcej niż jedną jednostkę miary o tej samym identyfikatorze.")]
        public IHttpActionResult UpdateBarcodes(int productId, [FromBody] List<ProductBarcode> barcodes)
        {
            // Sends the barcode list for the product with this id to the service. On success the
            // response is 201 with a location at GetBarcodes for the same productId. Six exception
            // types are mapped to match the Swagger attributes: an edit conflict or a duplicated
            // barcode GUID gives 409, an invalid model gives 400, a missing product or barcode
            // GUID gives 404, and an unavailable feature gives 403.
            try
            {
                this.productService.UpdateBarcodes(productId, barcodes);
                // The service call's result is not used. The link is built from the productId
                // route value, so it names the product the request targeted.
                return Created(new Uri(this.Url.Link("DefaultApi", new
                {
                    controller = "Products",
                    action = "GetBarcodes",
                    productId,
                })));
            }
            catch (CannotEditObjectException ex)
            {
                this.messageBus.SendMessage(enumMessageType.INFO, $"{Request.RequestUri}{NewLine}{ex.Message}");
                return Conflict(ex.Message);
            }
            catch (ModelStateIsInvalidException ex)
            {
                this.logService.Error($"{Request.RequestUri}{NewLine}{ToString(ex.ModelState)}");
                return BadRequest(ex.Message, ex.ModelState);
            }
            catch (ProductNotFoundException ex)
            {
                this.messageBus.SendMessage(enumMessageType.INFO, $"{Request.RequestUri}{NewLine}{ex.Message}");
                return NotFound(ex.Message);
            }
            catch (FunctionalityNotAvaiableException ex)
            {
                this.messageBus.SendMessage(enumMessageType.INFO, $"{Request.RequestUri}{NewLine}{ex.Message}");
                return Forbidden(ex.Message);
            }
            catch (ProductBarcodeGuidNotFoundException ex)
            {
                // A barcode GUID that cannot be found gives 404, the same status as a missing
                // product, so clients tell the two apart only by the message.
                this.messageBus.SendMessage(enumMessageType.INFO, $"{Request.RequestUri}{NewLine}{ex.Message}");
                return NotFound(ex.Message);
            }
            catch (ProductBarcodeGuidDuplicatedException ex)
            {
                // The same GUID appearing more than once in the list gives 409, the same status as
                // the edit conflict.
                this.messageBus.SendMessage(enumMessageType.INFO, $"{Request.RequestUri}{NewLine}{ex.Message}");
                return Conflict(ex.Message);
            }

        }

        /// <inheritdoc/>
        [HttpPut]
        [WebApiRoute(routeParameter: "UpdateBarcodes", hasDefault: false, isPublic: true)]
        [WebApiRoute(routeParameter: "UpdateBarcodes/{productCode}", isPublic: true)]
        [SwaggerResponse(HttpStatusCode.Created,
            Type = typeof(ProductBarcodes))]
        [SwaggerResponse(HttpStatusCode.BadRequest,
           Description = "W przypadku gdy model jest niepoprawny.")]
        [SwaggerResponse(HttpStatusCode.Forbidden,
       Description = "W przypadku gdy funkcjonalność nie jest dostępna.")]
        [SwaggerResponse(HttpStatusCode.NotFound,
              Description = "W przypadku gdy nie odnaleziono żądanego towaru. " +
                            "W przypadku gdy nie odnaleziono jednostki miary o żądanym identyfikatorze.")]
        [SwaggerResponse(HttpStatusCode.Conflict,
              Description = "W przypadku gdy obiekt jest obecnie edytowany przez innego użytkownika systemu. " +
                            "W przypadku gdy lista zawiera więcej niż jedną jednostkę miary o tej samym identyfikatorze.")]
        public IHttpActionResult UpdateBarcodes(string productCode, [FromBody] List<ProductBarcode> barcodes)
        {
            // String overload with the same six-way mapping. The location's route values carry
            // productCode instead of productId.
            try
            {
                this.productService.UpdateBarcodes(productCode, barcodes);
                return Created(new Uri(this.Url.Link("DefaultApi", new
                {
                    controller = "Products",
                    action = "GetBarcodes",
                    productCode,
                })));
            }
            catch (CannotEditObjectException ex)
            {
                this.messageBus.SendMessage(enumMessageType.INFO, $"{Request.RequestUri}{NewLine}{ex.Message}");
                return Conflict(ex.Message);
            }
            catch (ModelStateIsInvalidException ex)
            {
                this.logService.Error($"{Request.RequestUri}{NewLine}{ToString(ex.ModelState)}");
                return BadRequest(ex.Message, ex.ModelState);
            }
            catch (ProductNotFoundException ex)
            {
                this.messageBus.SendMessage(enumMessageType.INFO, $"{Request.RequestUri}{NewLine}{ex.Message}");
                return NotFound(ex.Message);
            }
            catch (FunctionalityNotAvaiableException ex)
            {
                this.messageBus.SendMessage(enumMessageType.INFO, $"{Request.RequestUri}{NewLine}{ex.Message}");
                return Forbidden(ex.Message);
            }
            catch (ProductBarcodeGuidNotFoundException ex)
            {
                this.messageBus.SendMessage(enumMessageType.INFO, $"{Request.RequestUri}{NewLine}{ex.Message}");
                return NotFound(ex.Message);
            }
            catch (ProductBarcodeGuidDuplicatedException ex)
            {
                this.messageBus.SendMessage(enumMessageType.INFO, $"{Request.RequestUri}{NewLine}{ex.Message}");
                return Conflict(ex.Message);
            }

        }
        /// <inheritdoc/>
        [HttpPatch]
        [WebApiRoute(routeParameter: "FilterSql", hasDefault: false, isPublic: true)]
        [WebApiRoute(routeParameter: "FilterSql", isPublic: true)]
        [ValidateModelState]
        [SwaggerResponse(HttpStatusCode.OK,
            Type = typeof(List<ProductListElement>))]
        public IHttpActionResult FilterSql([FromBody] ProductCriteriaFilter criteriaFilter)
        {
            // Filters with a ProductCriteriaFilter body, a different criteria type than Filter
            // takes. No exceptions are caught here.
            List<ProductListElement> products = this.productService.GetFilteredProducts(criteriaFilter);
            return Ok(products);
        }

        /// <inheritdoc/>
        [HttpGet]
        [WebApiRoute(routeParameter: "Page",
            hasDefault: false,
            isPublic: true,
            Name = "ProductsPage")]
        [WebApiRoute(routeParameter: "Page/{page:int}/{size:int}/{orderBy:int}",
            isPublic: true,
            Name = "ProductsVersionedPage")]
        [SwaggerResponse(HttpStatusCode.OK,
            Type = typeof(Page<ProductListElement>))]
        [SwaggerResponse(HttpStatusCode.BadRequest,
        Description = "W przypadku gdy wartość parametru jest nieprawidłowa.")]
        public IHttpActionResult GetPagedDocument(int page, int size, enumOrderByType orderBy)
        {
            // Returns one page of the product list. The checks run in order: page and size first,
            // then orderBy, and only then the service query, so rejected parameters never reach
            // the service. Any InvalidParameterValueException becomes 400 and is published as
            // INFO.
            try
            {
                // ValidatePagination comes from the base class. Its failures turn into a 400 here
                // only when they are InvalidParameterValueException, the type the catch below
                // handles.
                ValidatePagination(page, size);
                // An integer from the {orderBy:int} segment binds to enumOrderByType even if no
                // member has that value. For example, Page/1/20/99 reaches this point, IsDefined
                // rejects 99, and the thrown exception carries the parameter name for the 400
                // message.
                if (!Enum.IsDefined(typeof(enumOrderByType), orderBy))
                {
                    throw new InvalidParameterValueException(nameof(orderBy), $"Wartość pola nie znajduje się w zakresie wyliczenia {nameof(enumOrderByType)}.");
                }
                Page<ProductListElement> requestedProducts = this.productService.GetPagedDocument(page, size, orderBy);

                // The links are built from the values on the returned page, not from the request
                // arguments. They therefore follow whatever page number, limit, ordering and total
                // the service reported. The enum is cast back to int to match the {orderBy:int}
                // route segment.
                requestedProducts.NextPage = GenerateNextPageLink(requestedProducts.TotalItems,
                    requestedProducts.LimitPerPage,
                    requestedProducts.PageNumber,
                    (int)requestedProducts.OrderBy);
                // The previous-page link takes no total count, only the limit, the current page
                // and the ordering.
                requestedProducts.PreviousPage = GeneratePreviousPageLink(requestedProducts.LimitPerPage,
                    requestedProducts.PageNumber,
                    (int)requestedProducts.OrderBy);

                return Ok(requestedProducts);
            }
            catch (InvalidParameterValueException ex)
            {
                this.messageBus.SendMessage(enumMessageType.INFO, $"{Request.RequestUri}{NewLine}{ex.Message}");
                return BadRequest(ex.Message);
            }
        }

        /// <inheritdoc/>
        [HttpGet]
        [WebApiRoute(routeParameter: "Page/WithSalePrices",
            hasDefault: false,
            isPublic: true,
            Name = "ProductsPageWithSalePrices")]
        [WebApiRoute(routeParameter: "Page/WithSalePrices/{page:int}/{size:int}/{orderBy:int}",
            isPublic: true,
            Name = "ProductsVersionedPageWithSalePrices")]
        [SwaggerResponse(HttpStatusCode.OK,
            Type = typeof(Page<ProductListElementWithSalePrices>))]
        [SwaggerResponse(HttpStatusCode.BadRequest,
        Description = "W przypadku gdy wartość parametru jest nieprawidłowa.")]
        public IHttpActionResult GetPageWithSalePrices(int page, int size, enumOrderByType orderBy)
        {
            // Same validation order, orderBy check and 400 mapping as GetPagedDocument. Only the
            // service call and the element type differ.
            try
            {
                ValidatePagination(page, size);
                if (!Enum.IsDefined(typeof(enumOrderByType), orderBy))
                {
                    throw new InvalidParameterValueException(nameof(orderBy), $"Wartość pola nie znajduje się w zakresie wyliczenia {nameof(enumOrderByType)}.");
                }
                Page<ProductListElementWithSalePrices> requestedProducts = this.productService.GetPagedDocumentWithSalePrices(page, size, orderBy);

                // Page<T> exposes the same paging fields for this element type, so the same
                // base-class link helpers fill in both links.
                requestedProducts.NextPage = GenerateNextPageLink(requestedProducts.TotalItems,
                    requestedProducts.LimitPerPage,
                    requestedProducts.PageNumber,
                    (int)requestedProducts.OrderBy);
                requestedProducts.PreviousPage = GeneratePreviousPageLink(requestedProducts.LimitPerPage,
                    requestedProducts.PageNumber,
                    (int)requestedProducts.OrderBy);

                return Ok(requestedProducts);
            }
            catch (InvalidParameterValueException ex)
            {
                this.messageBus.SendMessage(enumMessageType.INFO, $"{Request.RequestUri}{NewLine}{ex.Message}");
                return BadRequest(ex.Message);
            }
        }

        /// <inheritdoc/>
        [HttpGet]
        [WebApiRoute(routeParameter: "Page/WithDimensions",
            hasDefault: false,
            isPublic: true,
            Name = "ProductsPageWithDimensions")]
        [WebApiRoute(routeParameter: "Page/WithDimensions/{page:int}/{size:int}/{orderBy:int}",
            isPublic: true,
            Name = "ProductsVersionedPageWithDimensions")]
        [SwaggerResponse(HttpStatusCode.OK,
            Type = typeof(Page<ProductListElementWithDimensions>))]
        [SwaggerResponse(HttpStatusCode.BadRequest,
        Description = "W przypadku gdy wartość parametru jest nieprawidłowa.")]
        public IHttpActionResult GetPageWithDimensions(int page, int size, enumOrderByType orderBy)
        {
            // Third copy of the paged flow, for elements with dimensions. It uses the same
            // validation, link building and error mapping.
            try
            {
                ValidatePagination(page, size);
                if (!Enum.IsDefined(typeof(enumOrderByType), orderBy))
                {
                    throw new InvalidParameterValueException(nameof(orderBy), $"Wartość pola nie znajduje się w zakresie wyliczenia {nameof(enumOrderByType)}.");
                }
                Page<ProductListElementWithDimensions> requestedProducts = 
                    this.productService.GetPagedDocumentWithDimensions(page, size, orderBy);

                // As in the other paged actions, the next link uses the total item count from the
                // returned page and the previous link does not.
                requestedProducts.NextPage = GenerateNextPageLink(requestedProducts.TotalItems,
                    requestedProducts.LimitPerPage,
                    requestedProducts.PageNumber,
                    (int)requestedProducts.OrderBy);
                requestedProducts.PreviousPage = GeneratePreviousPageLink(requestedProducts.LimitPerPage,
                    requestedProducts.PageNumber,
                    (int)requestedProducts.OrderBy);

                return Ok(requestedProducts);
            }
            catch (InvalidParameterValueException ex)
            {
                this.messageBus.SendMessage(enumMessageType.INFO, $"{Request.RequestUri}{NewLine}{ex.Message}");
                return BadRequest(ex.Message);
            }
        }

        /// <inheritdoc/>
        [HttpPatch]
        [WebApiRoute(routeParameter: "FilterSql/WithSalePrices", hasDefault: false, isPublic: true)]
        [WebApiRoute(routeParameter: "FilterSql/WithSalePrices", isPublic: true)]
        [ValidateModelState]
        [SwaggerResponse(HttpStatusCode.OK,
            Type = typeof(Page<ProductListElementWithSalePrices>))]
        public IHttpActionResult FilterSqlWthSalePrices([FromBody] ProductCriteriaFilter criteriaFilter)
        {
            // Sale-price variant of FilterSql. The service result is passed to Ok unchanged, and
            // nothing is caught.
            var products = this.productService.GetFilteredProductsWithSalePrices(criteriaFilter);
            return Ok(products);
        }



        /// <inheritdoc/>
        [HttpPatch]
        [WebApiRoute(routeParameter: "FilterSql/WithDimensions", hasDefault: false, isPublic: true)]
        [WebApiRoute(routeParameter: "FilterSql/WithDimensions", isPublic: true)]
        [ValidateModelState]
        [SwaggerResponse(HttpStatusCode.OK,
            Type = typeof(Page<ProductListElementWithDimensions>))]
        public IHttpActionResult FilterSqlWthDimensions([FromBody] ProductCriteriaFilter criteriaFilter)
        {
            // Dimension variant of FilterSql, with the same uncaught, pass-through handling.
            var products = this.productService.GetFilteredProductsWithDimensions(criteriaFilter);
            return Ok(products);
        }


        /// <inheritdoc/>
        [HttpGet]
        [WebApiRoute(routeParameter: "LogisticFields/{productId:int}", hasDefault: false, isPublic: true)]
        [WebApiRoute(routeParameter: "LogisticFields/{productId:int}", isPublic: true)]
        [SwaggerResponse(HttpStatusCode.OK,
        Type = typeof(Page<ProductLogisticField>))]
        [SwaggerResponse(HttpStatusCode.Forbidden,
       Description = "W przypadku gdy funkcjonalność nie jest dostępna.")]
        [SwaggerResponse(HttpStatusCode.NotFound,
           Description = "W przypadku gdy nie odnaleziono żądanego towaru.")]
        public IHttpActionResult GetLogisticFields(int productId)
        {
            // Reads the logistic fields of a product by id. An unavailable feature gives 403 and a
            // missing product gives 404; both are published as INFO. Both route registrations use
            // the same template.
            try
            {
                var logisticFields = this.productService.GetLogisticFields(productId);
                return Ok(logisticFields);
            }
            catch (FunctionalityNotAvaiableException ex)
            {
                this.messageBus.SendMessage(enumMessageType.INFO, $"{Request.RequestUri}{NewLine}{ex.Message}");
                return Forbidden(ex.Message);
            }
            catch (ProductNotFoundException ex)
            {
                this.messageBus.SendMessage(enumMessageType.INFO, $"{Request.RequestUri}{NewLine}{ex.Message}");
                return NotFound(ex.Message);
            }
        }

        /// <inheritdoc/>
        [HttpGet]
        [WebApiRoute(routeParameter: "LogisticFields/{productCode}", hasDefault: false, isPublic: true)]
        [WebApiRoute(routeParameter: "LogisticFields/{productCode}", isPublic: true)]
        [SwaggerResponse(HttpStatusCode.OK,
        Type = typeof(Page<ProductLogisticField>))]
        [SwaggerResponse(HttpStatusCode.Forbidden,
       Description = "W przypadku gdy funkcjonalność nie jest dostępna.")]
        [SwaggerResponse(HttpStatusCode.NotFound,
           Description = "W przypadku gdy nie odnaleziono żądanego towaru.")]
        public IHttpActionResult GetLogisticFields(string productCode)
        {
            // Code-based overload. The {productId:int} constraint on the id version keeps
            // non-numeric segments away from it, and the error mapping is the same.
            try
            {
                var logisticFields = this.productService.GetLogisticFields(productCode);
                return Ok(logisticFields);
            }
            catch (FunctionalityNotAvaiableException ex)
            {
                this.messageBus.SendMessage(enumMessageType.INFO, $"{Request.RequestUri}{NewLine}{ex.Message}");
                return Forbidden(ex.Message);
            }
            catch (ProductNotFoundException ex)
            {
                this.messageBus.SendMessage(enumMessageType.INFO, $"{Request.RequestUri}{NewLine}{ex.Message}");
                return NotFound(ex.Message);
            }
        }
    }
}
