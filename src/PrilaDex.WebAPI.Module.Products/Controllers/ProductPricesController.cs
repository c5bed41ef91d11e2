/*
 * Serves product pricing over HTTP: sale prices, quantitative and individual discounts, price
 * factors, price and order-price calculations, and updating or recalculating a product's stored
 * prices. Each action passes its route value or request body to the injected product price service
 * and wraps what comes back in an OK or Created response. Failures come back from the service as
 * typed exceptions, and each action maps them to 404, 409, 400 or 422 after recording the request
 * URI and the error text. Missing products, kinds or contractors and edit conflicts are reported
 * to the message bus. Invalid models and missing currency rates or price orders go to the log
 * service.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Web.Http;
using Asp.Versioning;
using PrilaDex.WebAPI.Attributes;
using PrilaDex.WebAPI.Base.Exceptions;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Core.Base;
using PrilaDex.WebAPI.Core.Exceptions;
using PrilaDex.WebAPI.Interface.Attributes;
using PrilaDex.WebAPI.Interface.Products.Interfaces;
using PrilaDex.WebAPI.Interface.Products.ViewModels;
using PrilaDex.WebAPI.Interface.Products.ViewModels.Prices;
using PrilaDex.WebAPI.Interface.Products.ViewModels.PriceCalculations;
using PrilaDex.WebAPI.Module.Common.Exceptions;
using PrilaDex.WebAPI.Module.Products.Exceptions;
using PrilaDex.WebAPI.Module.Products.Interfaces;
using Swashbuckle.Swagger.Annotations;

namespace PrilaDex.WebAPI.Module.Products.Controllers
{
    /// <summary>
    /// The controller keeps no state apart from the three injected services, so each action depends
    /// only on its own arguments and on the service. One set of actions is declared for all three
    /// API versions, and the code never branches on version.
    /// </summary>
    [AuthorizeSessionAttribute]
    [ExceptionLogHandlingAttribute]
    [ControllerName("ProductPrices")]
    [ApiVersion(2025.1)]
    [ApiVersion(2025.2)]
    [ApiVersion(2026.0)]
    public class ProductPricesController : AdvancedApiController, IProductPricesController
    {
        // Magazyn wiadomości.
        private readonly IMessageBus messageBus = null;
        /// <summary>
        /// Gets error-level entries for invalid models, missing currency rates and missing price
        /// orders. The not-found and edit-conflict paths send to the message bus instead.
        /// </summary>
        private readonly ILogService logService = null;
        /// <summary>
        /// Holds all the pricing logic. Every action makes one call into it, and the exception type
        /// it throws decides which HTTP status the client gets.
        /// </summary>
        private readonly IProductPriceService productPriceService = null;

        /// <summary>
        /// Whatever builds the controller supplies the three services. They are not checked for
        /// null here, so a missing service shows up only when an action that uses it runs. The null
        /// initializers on the fields are always overwritten.
        /// </summary>
        public ProductPricesController(IMessageBus messageBus, ILogService logService, IProductPriceService productPriceService)
            : base()
        {
            this.messageBus = messageBus;
            this.logService = logService;
            this.productPriceService = productPriceService;
        }

        /// <summary>
        /// Metoda umożliwia ustawienie jako informacje zwrotną cen sprzedaży ze wskazanego cennika.
        /// </summary>
        /// <returns>Dane z żądanym cennikiem.</returns>
        [WebApiRoute("SalePrices", false, true)]
        [WebApiRoute("SalePrices", true, true)]
        [HttpGet]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<ProductPriceListElement>))]
        public IHttpActionResult GetSalePrices()
        {
            // Returns the whole sale price list with no filter and no try block. An empty list
            // still gives a 200 with an empty array, and any exception propagates out of the
            // action untranslated.
            List<ProductPriceListElement> result = this.productPriceService.GetSalePrices();

            return this.Ok(result);
        }

        /// <summary>
        /// Metoda umożliwia ustawienie jako informacje zwrotną ceny sprzedaży wskazanego towaru.
        /// </summary>
        /// <returns>Dane z żądanym cennikiem.</returns>
        [WebApiRoute("SalePrices", false, true)]
        [WebApiRoute("SalePrices/{productId:int}", true, true)]
        [HttpGet]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<ProductPriceListElement>))]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego towaru.")]
        public IHttpActionResult GetSalePricesByProduct(int productId)
        {
            // The {productId:int} template matches only numeric segments. SalePrices/42 binds
            // productId = 42 here, while a code such as SalePrices/AB-7 fails the int constraint
            // and is left to the string overload below.
            try
            {
                // The per-product lookup yields ProductSalePriceBase items, not the
                // ProductPriceListElement items of the unfiltered list. A client switching between
                // the two endpoints gets a different shape.
                List<ProductSalePriceBase> result = this.productPriceService.GetSalePricesByProduct(productId);

                return this.Ok(result);
            }
            catch (ProductNotFoundException ex)
            {
                // The bus message is the full request URI, a newline, then the exception text. For
                // a missing product 42, the message is the URI ending in SalePrices/42 followed by
                // the service's not-found text. The send happens before the response is built, so
                // if it throws, that exception replaces the 404.
                messageBus.SendMessage(enumMessageType.Azure, $"{Request.RequestUri}{Environment.NewLine}{ex.Message}");

                // The exception message becomes the 404 body, so whatever text the service puts
                // into ProductNotFoundException is shown to the client as is.
                return this.NotFound(ex.Message);
            }
        }

        /// <summary>
        /// Metoda umożliwia ustawienie jako informacje zwrotną ceny sprzedaży wskazanego towaru.
        /// </summary>
        /// <returns>Dane z żądanym cennikiem.</returns>
        [WebApiRoute("SalePrices", false, true)]
        [WebApiRoute("SalePrices/{productCode}", true, true)]
        [HttpGet]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<ProductPriceListElement>))]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego towaru.")]
        public IHttpActionResult GetSalePricesByProduct(string productCode)
        {
            // Same flow as the numeric overload, keyed by product code. The code reaches the
            // service exactly as bound from the route, with no trimming or case change here.
            try
            {
                List<ProductSalePriceBase> result = this.productPriceService.GetSalePricesByProduct(productCode);

                return this.Ok(result);
            }
            catch (ProductNotFoundException ex)
            {
                messageBus.SendMessage(enumMessageType.Azure, $"{Request.RequestUri}{Environment.NewLine}{ex.Message}");

                return this.NotFound(ex.Message);
            }
        }

        /// <summary>
        /// Metoda umożliwia pobranie cen sprzedaży towarów dla wskazanego rodzaju towaru.
        /// </summary>
        /// <returns>Dane z żądanym cennikiem.</returns>
        [WebApiRoute("SalePricesByProductKind", false, true)]
        [WebApiRoute("SalePricesByProductKind/{productKindId:int}", true, true)]
        [HttpGet]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<ProductPriceListElement>))]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego rodzaju towaru.")]
        public IHttpActionResult GetSalePricesByProductKind(int productKindId)
        {
            // Only ProductKindNotFoundException is turned into a 404 here. Any other exception
            // from the service passes through untouched.
            try
            {
                // Filtering by product kind returns list elements like the unfiltered sale price
                // list, not the per-product ProductSalePriceBase items.
                List<ProductPriceListElement> result = this.productPriceService.GetSalePricesByProductKind(productKindId);

                return this.Ok(result);
            }
            catch (ProductKindNotFoundException ex)
            {
                // A missing kind is reported to the bus in the same format as a missing product.
                // Only the URI and the message text tell the two apart there.
                messageBus.SendMessage(enumMessageType.Azure, $"{Request.RequestUri}{Environment.NewLine}{ex.Message}");

                return this.NotFound(ex.Message);
            }
        }

        /// <summary>
        /// Metoda umożliwia ustawienie jako informacje zwrotną rabaty ilościowe ze wskazanego cennika.
        /// </summary>
        /// <returns>Dane z żądanym cennikiem.</returns>
        [WebApiRoute("QuantitativeDiscounts", false, true)]
        [WebApiRoute("QuantitativeDiscounts", true, true)]
        [HttpGet]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<QuantitativeDiscount>))]
        public IHttpActionResult GetQuantitativeDiscounts()
        {
            // Returns every quantitative discount as list elements, with no filter and no
            // exception handling. An empty list is a normal 200.
            List<QuantitativeDiscountListElement> result = this.productPriceService.GetQuantitativeDiscounts();

            return this.Ok(result);
        }

        /// <summary>
        /// Metoda umożliwia ustawienie jako informacje zwrotną rabaty ilościowe wskazanego towaru.
        /// </summary>
        /// <returns>Dane z żądanym cennikiem.</returns>
        [WebApiRoute("QuantitativeDiscounts", false, true)]
        [WebApiRoute("QuantitativeDiscounts/{productId:int}", true, true)]
        [HttpGet]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<QuantitativeDiscount>))]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego towaru.")]
        public IHttpActionResult GetQuantitativeDiscountsByProduct(int productId)
        {
            try
            {
                // The per-product lookup returns QuantitativeDiscount items, a different type from
                // the list elements of the unfiltered and by-kind calls.
                List<QuantitativeDiscount> result = this.productPriceService.GetQuantitativeDiscountsByProduct(productId);

                return this.Ok(result);
            }
            catch (ProductNotFoundException ex)
            {
                messageBus.SendMessage(enumMessageType.Azure, $"{Request.RequestUri}{Environment.NewLine}{ex.Message}");

                return this.NotFound(ex.Message);
            }
        }

        /// <summary>
        /// Metoda umożliwia ustawienie jako informacje zwrotną rabaty ilościowe wskazanego towaru.
        /// </summary>
        /// <returns>Dane z żądanym cennikiem.</returns>
        [WebApiRoute("QuantitativeDiscounts", false, true)]
        [WebApiRoute("QuantitativeDiscounts/{productCode}", true, true)]
        [HttpGet]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<QuantitativeDiscount>))]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego towaru.")]
        public IHttpActionResult GetQuantitativeDiscountsByProduct(string productCode)
        {
            try
            {
                // String overload of the numeric lookup above. The code is passed unchanged, and a
                // missing product gives the same bus message and 404.
                List<QuantitativeDiscount> result = this.productPriceService.GetQuantitativeDiscountsByProduct(productCode);

                return this.Ok(result);
            }
            catch (ProductNotFoundException ex)
            {
                messageBus.SendMessage(enumMessageType.Azure, $"{Request.RequestUri}{Environment.NewLine}{ex.Message}");

                return this.NotFound(ex.Message);
            }
        }

        /// <summary>
        /// Metoda umożliwia ustawienie jako informacje zwrotną rabaty ilościowe dla wskazanego rodzaju towaru.
        /// </summary>
        /// <returns>Dane z żądanym cennikiem.</returns>
        [WebApiRoute("QuantitativeDiscountsByProductKind", false, true)]
        [WebApiRoute("QuantitativeDiscountsByProductKind/{productKindId:int}", true, true)]
        [HttpGet]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<QuantitativeDiscount>))]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego rodzaju towaru.")]
        public IHttpActionResult GetQuantitativeDiscountsByProductKind(int productKindId)
        {
            try
            {
                // A lookup by product kind returns list elements, matching the unfiltered discount
                // list. Only ProductKindNotFoundException is mapped to 404.
                List<QuantitativeDiscountListElement> result = this.productPriceService.GetQuantitativeDiscountsByProductKind(productKindId);

                return this.Ok(result);
            }
            catch (ProductKindNotFoundException ex)
            {
                messageBus.SendMessage(enumMessageType.Azure, $"{Request.RequestUri}{Environment.NewLine}{ex.Message}");

                return this.NotFound(ex.Message);
            }
        }

        /// <summary>
        /// Metoda umożliwia ustawienie jako informacje zwrotną rabaty indywyduliane ze wskazanego cennika.
        /// </summary>
        /// <returns>Dane z żądanym cennikiem.</returns>
        [WebApiRoute("IndividualDiscounts", false, true)]
        [WebApiRoute("IndividualDiscounts", true, true)]
        [HttpGet]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<IndividualDiscount>))]
        public IHttpActionResult GetIndividualDiscounts()
        {
            // Returns all individual discounts as list elements, with no filter and no exception
            // handling.
            List<IndividualDiscountListElement> result = this.productPriceService.GetIndividualDiscounts();

            return this.Ok(result);
        }

        /// <summary>
        /// Metoda umożliwia ustawienie jako informacje zwrotną rabaty indywyduliane dla wskazanego kontrahenta.
        /// </summary>
        /// <returns>Dane z żądanym cennikiem.</returns>
        [WebApiRoute("IndividualDiscounts", false, true)]
        [WebApiRoute("IndividualDiscounts/{contractorId:int}", true, true)]
        [HttpGet]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<IndividualDiscount>))]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku braku wymaganego kontrahenta")]
        public IHttpActionResult GetIndividualDiscountsByContractor(int contractorId)
        {
            // Only ContractorNotFoundException is translated. The {contractorId:int} constraint
            // keeps non-numeric codes away from this overload.
            try
            {
                // Per-contractor results are IndividualDiscount items rather than the list
                // elements of the unfiltered call.
                List<IndividualDiscount> result = this.productPriceService.GetIndividualDiscountsByContractor(contractorId);

                return this.Ok(result);
            }
            catch (ContractorNotFoundException ex)
            {
                messageBus.SendMessage(enumMessageType.Azure, $"{Request.RequestUri}{Environment.NewLine}{ex.Message}");

                return this.NotFound(ex.Message);
            }
        }

        /// <summary>
        /// Metoda umożliwia ustawienie jako informacje zwrotną rabaty indywyduliane dla wskazanego kontrahenta.
        /// </summary>
        /// <returns>Dane z żądanym cennikiem.</returns>
        [WebApiRoute("IndividualDiscounts", false, true)]
        [WebApiRoute("IndividualDiscounts/{contractorCode}", true, true)]
        [HttpGet]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<IndividualDiscount>))]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku braku wymaganego kontrahenta")]
        public IHttpActionResult GetIndividualDiscountsByContractor(string contractorCode)
        {
            try
            {
                // Same as the numeric contractor lookup, but keyed by contractor code passed
                // through unchanged.
                List<IndividualDiscount> result = this.productPriceService.GetIndividualDiscountsByContractor(contractorCode);

                return this.Ok(result);
            }
            catch (ContractorNotFoundException ex)
            {
                messageBus.SendMessage(enumMessageType.Azure, $"{Request.RequestUri}{Environment.NewLine}{ex.Message}");

                return this.NotFound(ex.Message);
            }
        }

        /// <summary>
        /// Metoda umożliwia pobranie rabatów indywidualnych dla wskazanego rodzaju kontrahenta.
        /// </summary>
        /// <returns>Dane z żądanym cennikiem.</returns>
        [WebApiRoute("IndividualDiscountsByContractorKind/{contractorKindId:int}", false, true)]
        [WebApiRoute("IndividualDiscountsByContractorKind/{contractorKindId:int}", true, true)]
        [HttpGet]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<IndividualDiscount>))]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego rodzaju kontrahenta.")]
        public IHttpActionResult GetIndividualDiscountsByContractorKind(int contractorKindId)
        {
            // Here both route entries include the {contractorKindId:int} segment. The other
            // lookups pair a bare prefix with a parameterised template instead.
            try
            {
                List<IndividualDiscount> result = this.productPriceService.GetIndividualDiscountsByContractorKind(contractorKindId);

                return this.Ok(result);
            }
            catch (ContractorKindNotFoundException ex)
            {
                // An unknown contractor kind is reported to the bus and returned as 404, the same
                // way as an unknown contractor.
                messageBus.SendMessage(enumMessageType.Azure, $"{Request.RequestUri}{Environment.NewLine}{ex.Message}");

                return this.NotFound(ex.Message);
            }
        }

        /// <summary>
        /// Metoda umożliwia pobranie współczynników cen.
        /// </summary>
        /// <returns>Dane z żądanym cennikiem.</returns>
        [WebApiRoute("PriceFactors", false, true)]
        [WebApiRoute("PriceFactors", true, true)]
        [HttpPatch]
        [ValidateModelState]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(List<PriceFactor>))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku gdy model jest niepoprawny.")]
        public IHttpActionResult GetPriceFactors([FromBody] PriceFactorCriteria criteria)
        {
            // The criteria are read from the JSON body of a PATCH request. Besides the
            // ValidateModelState attribute, the service itself can still reject them by throwing
            // ModelStateIsInvalidException.
            try
            {
                List<PriceFactor> result = this.productPriceService.GetPriceFactors(criteria);

                return this.Ok(result);
            }
            catch (ModelStateIsInvalidException ex)
            {
                // The log line is the request URI, a newline, then the model state formatted by
                // this.ToString. The log gets the detailed state, not just the exception message.
                logService.Error($"{Request.RequestUri}{Environment.NewLine}{this.ToString(ex.ModelState)}");

                // This BadRequest overload takes both the exception message and the model state,
                // so the client receives the same detail that was logged.
                return this.BadRequest(ex.Message, ex.ModelState);
            }
        }

        /// <summary>
        /// Metoda umożliwia wyliczenie cen.
        /// </summary>
        /// <returns>Dane z żądanym cennikiem.</returns>
        [WebApiRoute("CalculatePrices", false, true)]
        [WebApiRoute("CalculatePrices", true, true)]
        [HttpPatch]
        [ValidateModelState]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(PriceCalculationResult))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku gdy model jest niepoprawny.")]
        [SwaggerResponse((HttpStatusCode)422, Description = "W przypadku gdy nie odnaleziono żądanej waluty.")]
        public IHttpActionResult CalculatePrices([FromBody] PriceCalculationCriteria criteria)
        {
            try
            {
                // The service validates and computes in one call. The outcomes are 200 with a
                // PriceCalculationResult, 400 for an invalid model, or 422 when a needed currency
                // rate is missing.
                PriceCalculationResult result = this.productPriceService.CalculatePrices(criteria);

                return this.Ok(result);
            }
            catch (ModelStateIsInvalidException ex)
            {
                logService.Error($"{Request.RequestUri}{Environment.NewLine}{this.ToString(ex.ModelState)}");

                return this.BadRequest(ex.Message, ex.ModelState);
            }
            catch (CurrencyRateNotFoundException ex)
            {
                // A missing currency rate counts as a well-formed request that cannot be
                // processed. It is logged at error level and returned as status 422 with the
                // message, and unlike the not-found lookups it goes to the log service rather than
                // the bus.
                logService.Error($"{Request.RequestUri}{Environment.NewLine}{ex.Message}");

                return this.UnprocessableEntity(ex.Message);
            }
        }

        /// <summary>
        /// Metoda umożliwia wyliczenie cen zakupu.
        /// </summary>
        /// <returns>Dane z żądanym cennikiem.</returns>
        [WebApiRoute("OrderPrices", false, true)]
        [WebApiRoute("OrderPrices", true, true)]
        [HttpPatch]
        [ValidateModelState]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(PriceOrderResult))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku gdy model jest niepoprawny.")]
        [SwaggerResponse((HttpStatusCode)422, Description = "W przypadku gdy nie odnaleziono żądanej waluty.")]
        public IHttpActionResult OrderPrices([FromBody] PriceOrderCriteria criteria)
        {
            try
            {
                // Order prices can fail in three translated ways: invalid model (400), missing
                // currency rate (422) or missing price order (422). Any other exception
                // propagates.
                PriceOrderResult result = this.productPriceService.OrderPrices(criteria);

                return this.Ok(result);
            }
            catch (ModelStateIsInvalidException ex)
            {
                logService.Error($"{Request.RequestUri}{Environment.NewLine}{this.ToString(ex.ModelState)}");

                return this.BadRequest(ex.Message, ex.ModelState);
            }
            catch (CurrencyRateNotFoundException ex)
            {
                // A missing currency rate here is handled exactly as in CalculatePrices: it is
                // logged, then answered with 422.
                logService.Error($"{Request.RequestUri}{Environment.NewLine}{ex.Message}");

                return this.UnprocessableEntity(ex.Message);
            }
            catch (PriceOrderNotFoundException ex)
            {
                // A missing price order also maps to 422. Since the status matches the currency
                // case, a client can tell the two apart only by the message text.
                logService.Error($"{Request.RequestUri}{Environment.NewLine}{ex.Message}");

                return this.UnprocessableEntity(ex.Message);
            }
        }

        /// <summary>
        /// Metoda umożliwia na uzupełnienie danych o ceny dla towaru.
        /// </summary>
        /// <param name="productId">Identyfikator towaru do rozszerzenia.</param>
        /// <param name="prices">Dane do uzupełnienie.</param>
        /// <returns>Obiekt http z linkiem do pobrania zasobów.</returns>
        [WebApiRoute("Update", false, true)]
        [WebApiRoute("Update/{productId:int}", true, true)]
        [HttpPut]
        [ValidateModelState]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(Product))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku gdy model jest niepoprawny.")]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego towaru.")]
        [SwaggerResponse(HttpStatusCode.Conflict, Description = "W przypadku gdy obiekt jest obecnie edytowany przez innego użytkownika systemu.")]
        public IHttpActionResult Update(int productId, [FromBody] ProductPricesEdit prices)
        {
            // The service writes the prices first, and only then is the response link built. A
            // failure while building the link therefore comes after the prices are already saved.
            // On success the body carries no product data, only a link to the product.
            try
            {
                // Aktualizacja danych.
                this.productPriceService.UpdatePrices(productId, prices);

                // Powrót do poprzedniej ścieżki - tworzymy obiekt ze ścieżką.
                return Created(new Uri(Url.Link("DefaultApi", new { controller = "Products", action = "Get", id = productId })));
            }
            catch (ProductNotFoundException ex)
            {
                // A missing product is reported to the bus and returned as 404 with the service's
                // message.
                messageBus.SendMessage(enumMessageType.Azure, $"{Request.RequestUri}{Environment.NewLine}{ex.Message}");

                return NotFound(ex.Message);
            }
            catch (CannotEditObjectException ex)
            {
                // CannotEditObjectException signals that the product is being edited elsewhere. It
                // is reported to the bus and returned as 409 Conflict with its message.
                messageBus.SendMessage(enumMessageType.Azure, $"{Request.RequestUri}{Environment.NewLine}{ex.Message}");

                return Conflict(ex.Message);
            }
            catch (ModelStateIsInvalidException ex)
            {
                // Invalid price data found by the service is logged with the formatted model state
                // and returned as 400 with both message and state.
                logService.Error($"{Request.RequestUri}{Environment.NewLine}{this.ToString(ex.ModelState)}");

                return this.BadRequest(ex.Message, ex.ModelState);
            }
        }

        /// <summary>
        /// Metoda umożliwia na uzupełnienie danych o ceny dla towaru.
        /// </summary>
        /// <param name="productCode">Identyfikator towaru do rozszerzenia.</param>
        /// <param name="prices">Dane do uzupełnienie.</param>
        /// <returns>Obiekt http z linkiem do pobrania zasobów.</returns>
        [WebApiRoute("Update", false, true)]
        [WebApiRoute("Update/{productCode}", true, true)]
        [HttpPut]
        [ValidateModelState]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(Product))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku gdy model jest niepoprawny.")]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego towaru.")]
        [SwaggerResponse(HttpStatusCode.Conflict, Description = "W przypadku gdy obiekt jest obecnie edytowany przez innego użytkownika systemu.")]
        public IHttpActionResult Update(string productCode, [FromBody] ProductPricesEdit prices)
        {
            // The string variant calls the code-keyed UpdatePrices. Its link passes the code under
            // the route value name code rather than id, so for code AB-7 the link is built from
            // controller Products, action Get and code AB-7.
            try
            {
                // Aktualizacja danych.
                this.productPriceService.UpdatePrices(productCode, prices);

                // Powrót do poprzedniej ścieżki - tworzymy obiekt ze ścieżką.
                return Created(new Uri(Url.Link("DefaultApi", new { controller = "Products", action = "Get", code = productCode })));
            }
            catch (ProductNotFoundException ex)
            {
                // Same not-found handling as the numeric overload: a bus message, then 404.
                messageBus.SendMessage(enumMessageType.Azure, $"{Request.RequestUri}{Environment.NewLine}{ex.Message}");

                return NotFound(ex.Message);
            }
            catch (CannotEditObjectException ex)
            {
                // Same conflict handling as the numeric overload: a bus message, then 409.
                messageBus.SendMessage(enumMessageType.Azure, $"{Request.RequestUri}{Environment.NewLine}{ex.Message}");

                return Conflict(ex.Message);
            }
            catch (ModelStateIsInvalidException ex)
            {
                logService.Error($"{Request.RequestUri}{Environment.NewLine}{this.ToString(ex.ModelState)}");

                return this.BadRequest(ex.Message, ex.ModelState);
            }
        }

        /// <summary>
        /// Metoda umożliwia na przeliczenie cen dla towaru.
        /// </summary>
        /// <param name="productId">Identyfikator towaru do rozszerzenia.</param>
        /// <returns>Obiekt http z linkiem do pobrania zasobów.</returns>
        [WebApiRoute("Recalculate", false, true)]
        [WebApiRoute("Recalculate/{productId:int}", true, true)]
        [HttpPatch]
        [SwaggerResponse(HttpStatusCode.Created, Type = typeof(Product))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku gdy model jest niepoprawny.")]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego towaru.")]
        [SwaggerResponse(HttpStatusCode.Conflict, Description = "W przypadku gdy obiekt jest obecnie edytowany przez innego użytkownika systemu.")]
        public IHttpActionResult Recalculate(int productId)
        {
            // This action takes no body and has no model-state attribute, so the
            // ModelStateIsInvalidException caught below can only come from RecalculatePrices
            // itself. On success it returns the same Products Get link as Update, for productId 42
            // built with id 42.
            try
            {
                // Aktualizacja danych.
                this.productPriceService.RecalculatePrices(productId);

                // Powrót do poprzedniej ścieżki - tworzymy obiekt ze ścieżką.
                return Created(new Uri(Url.Link("DefaultApi", new { controller = "Products", action = "Get", id = productId })));
            }
            catch (ProductNotFoundException ex)
            {
                // A missing product stops the recalculation and is returned as 404 after the bus
                // message.
                messageBus.SendMessage(enumMessageType.Azure, $"{Request.RequestUri}{Environment.NewLine}{ex.Message}");

                return NotFound(ex.Message);
            }
            catch (CannotEditObjectException ex)
            {
                // Recalculation is refused with 409 when the product is being edited elsewhere,
                // reported to the bus first.
                messageBus.SendMessage(enumMessageType.Azure, $"{Request.RequestUri}{Environment.NewLine}{ex.Message}");

                return Conflict(ex.Message);
            }
            catch (ModelStateIsInvalidException ex)
            {
                // Any validation failure raised during recalculation is logged with its formatted
                // model state and returned as 400.
                logService.Error($"{Request.RequestUri}{Environment.NewLine}{this.ToString(ex.ModelState)}");

                return this.BadRequest(ex.Message, ex.ModelState);
            }
        }

        /// <summary>
        /// Metoda umożliwia na przeliczenie cen dla towaru.
        /// </summary>
        /// <param name="productCode">Identyfikator towaru do rozszerzenia.</param>
        /// <returns>Obiekt http z linkiem do pobrania zasobów.</returns>
        [WebApiRoute("Recalculate", false, true)]
        [WebApiRoute("Recalculate/{productCode}", true, true)]
        [HttpPatch]
        [SwaggerResponse(HttpStatusCode.Created, Type = typeof(Product))]
        [SwaggerResponse(HttpStatusCode.BadRequest, Description = "W przypadku gdy model jest niepoprawny.")]
        [SwaggerResponse(HttpStatusCode.NotFound, Description = "W przypadku gdy nie odnaleziono żądanego towaru.")]
        [SwaggerResponse(HttpStatusCode.Conflict, Description = "W przypadku gdy obiekt jest obecnie edytowany przez innego użytkownika systemu.")]
        public IHttpActionResult Recalculate(string productCode)
        {
            // Code-keyed recalculation. It follows the numeric flow, but the link passes the
            // product code under the route value name code.
            try
            {
                // Aktualizacja danych.
                this.productPriceService.RecalculatePrices(productCode);

                // Powrót do poprzedniej ścieżki - tworzymy obiekt ze ścieżką.
                return Created(new Uri(Url.Link("DefaultApi", new { controller = "Products", action = "Get", code = productCode })));
            }
            catch (ProductNotFoundException ex)
            {
                // A missing product code gives the bus message and a 404 with the service's text.
                messageBus.SendMessage(enumMessageType.Azure, $"{Request.RequestUri}{Environment.NewLine}{ex.Message}");

                return NotFound(ex.Message);
            }
            catch (CannotEditObjectException ex)
            {
                // An edit conflict on the product gives the bus message and a 409 with the
                // exception text.
                messageBus.SendMessage(enumMessageType.Azure, $"{Request.RequestUri}{Environment.NewLine}{ex.Message}");

                return Conflict(ex.Message);
            }
            catch (ModelStateIsInvalidException ex)
            {
                // The service's model-state failure is logged and returned as 400, matching the
                // other write actions.
                logService.Error($"{Request.RequestUri}{Environment.NewLine}{this.ToString(ex.ModelState)}");

                return this.BadRequest(ex.Message, ex.ModelState);
            }
        }
    }
}
