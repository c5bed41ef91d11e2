/*
 * Declares product pricing operations: reading price factors, sale prices, quantitative and
 * individual discounts, recalculating and updating stored prices, and computing or ordering prices
 * from criteria objects. Most per-product and per-contractor calls come in pairs, one taking a
 * numeric id and one a code, so a record can be addressed either way.
 */
using PrilaDex.WebAPI.Interface.Enums;
using System.Collections.Generic;

namespace PrilaDex.WebAPI.Module.Products.Interfaces
{
    public interface IProductPriceService
    {
        /// <summary>
        /// Returns price factors selected by the given criteria object.
        /// </summary>
        List<Interface.Products.ViewModels.Prices.PriceFactor> GetPriceFactors(Interface.Products.ViewModels.Prices.PriceFactorCriteria criteria);

        List<Interface.Products.ViewModels.Prices.ProductSalePriceBase> GetSalePricesByProduct(int productId);
        List<Interface.Products.ViewModels.Prices.ProductSalePriceBase> GetSalePricesByProduct(string productCode);
        List<Interface.Products.ViewModels.Prices.ProductPriceListElement> GetSalePrices();

        /// <summary>
        /// Recalculation and update act on one product identified by id or code and return nothing.
        /// </summary>
        void RecalculatePrices(int productId);
        void RecalculatePrices(string productCode);
        void UpdatePrices(int productId, Interface.Products.ViewModels.Prices.ProductPricesEdit prices);
        void UpdatePrices(string productCode, Interface.Products.ViewModels.Prices.ProductPricesEdit prices);

        List<Interface.Products.ViewModels.Prices.ProductPriceListElement> GetSalePricesByProductKind(int productKindId);

        List<Interface.Products.ViewModels.Prices.QuantitativeDiscountListElement> GetQuantitativeDiscountsByProductKind(int productKindId);
        List<Interface.Products.ViewModels.Prices.QuantitativeDiscountListElement> GetQuantitativeDiscounts();
        List<Interface.Products.ViewModels.Prices.QuantitativeDiscount> GetQuantitativeDiscountsByProduct(int productId);
        List<Interface.Products.ViewModels.Prices.QuantitativeDiscount> GetQuantitativeDiscountsByProduct(string productCode);

        /// <summary>
        /// Individual discounts can be read for all contractors, one contractor by id or code, or
        /// one contractor kind.
        /// </summary>
        List<Interface.Products.ViewModels.Prices.IndividualDiscountListElement> GetIndividualDiscounts();
        List<Interface.Products.ViewModels.Prices.IndividualDiscount> GetIndividualDiscountsByContractor(int contractorId);
        List<Interface.Products.ViewModels.Prices.IndividualDiscount> GetIndividualDiscountsByContractor(string contractorCode);
        List<Interface.Products.ViewModels.Prices.IndividualDiscount> GetIndividualDiscountsByContractorKind(int contractorKindId);

        /// <summary>
        /// Both take criteria objects from the price-calculation view models and return a single
        /// result object, not a list.
        /// </summary>
        Interface.Products.ViewModels.PriceCalculations.PriceCalculationResult CalculatePrices(Interface.Products.ViewModels.PriceCalculations.PriceCalculationCriteria criteria);
        Interface.Products.ViewModels.PriceCalculations.PriceOrderResult OrderPrices(Interface.Products.ViewModels.PriceCalculations.PriceOrderCriteria criteria);
    }
}
