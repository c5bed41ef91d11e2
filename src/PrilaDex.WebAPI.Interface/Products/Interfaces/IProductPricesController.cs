/*
 * Contract for product price data: sale prices, quantitative discounts and individual discounts,
 * each readable in full or narrowed to one product, product kind, contractor or contractor kind.
 * It also defines price factor lookup by PriceFactorCriteria, price calculation from
 * PriceCalculationCriteria or PriceOrderCriteria, price updates through ProductPricesEdit and
 * recalculation of one product.
 */
using System.Web.Http;
using PrilaDex.WebAPI.Interface.Products.ViewModels.Prices;
using PrilaDex.WebAPI.Interface.Products.ViewModels.PriceCalculations;

namespace PrilaDex.WebAPI.Interface.Products.Interfaces
{
    /// <summary>
    /// Kontroler cen towarów.
    /// </summary>
    public interface IProductPricesController
    {
        IHttpActionResult GetSalePrices();
        IHttpActionResult GetSalePricesByProduct(int productId);
        IHttpActionResult GetSalePricesByProduct(string productCode);
        IHttpActionResult GetSalePricesByProductKind(int productKindId);
        IHttpActionResult GetQuantitativeDiscounts();
        IHttpActionResult GetQuantitativeDiscountsByProduct(int productId);
        IHttpActionResult GetQuantitativeDiscountsByProduct(string productCode);
        IHttpActionResult GetQuantitativeDiscountsByProductKind(int productKindId);
        /// <summary>
        /// Individual discounts are narrowed by contractor or contractor kind, not by product or
        /// product kind as the two groups above are.
        /// </summary>
        IHttpActionResult GetIndividualDiscounts();
        IHttpActionResult GetIndividualDiscountsByContractor(int contractorId);
        IHttpActionResult GetIndividualDiscountsByContractor(string contractorCode);
        IHttpActionResult GetIndividualDiscountsByContractorKind(int contractorKindId);
        IHttpActionResult GetPriceFactors(PriceFactorCriteria criteria);
        IHttpActionResult CalculatePrices(PriceCalculationCriteria criteria);
        IHttpActionResult OrderPrices(PriceOrderCriteria criteria);
        /// <summary>
        /// Update and Recalculate each pair an int id overload with a string code overload for the
        /// same product.
        /// </summary>
        IHttpActionResult Update(int productId, ProductPricesEdit prices);
        IHttpActionResult Update(string productCode, ProductPricesEdit prices);
        IHttpActionResult Recalculate(int productId);
        IHttpActionResult Recalculate(string productCode);
    }
}
