/*
 * Declares conversions from HMF price objects and database query models into Web API price view
 * models. Overloads are chosen by argument type: single models map to one view model, sequences to
 * lists, and IGrouping<int, ...> groups, keyed by an int, collapse several rows into one list
 * element.
 */
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Module.Common.Models;
using PrilaDex.WebAPI.Module.Products.Models;
using System.Collections.Generic;
using System.Linq;
using VM = PrilaDex.WebAPI.Interface.Products.ViewModels;

namespace PrilaDex.WebAPI.Module.Products.Interfaces.Mappers
{
    public interface IProductPriceMapper
    {
        VM.Prices.ProductPrice Map(HMF.Objects.CCenaTowaru ctw);
        VM.Prices.ProductBasePrice MapBase(HMF.Objects.CCenaTowaru ctw);
        /// <summary>
        /// Maps one HMF price object to a sale price tagged with the given enumSalePriceType.
        /// </summary>
        VM.Prices.ProductSalePrice Map(HMF.Objects.CCenaTowaru ctw, enumSalePriceType type);
        /// <summary>
        /// Produces a list of sale prices for the product using the supplied price type models.
        /// </summary>
        List<VM.Prices.ProductSalePrice> Map(HMF.Objects.CTowar tw, IEnumerable<PriceTypeModel> types);
        List<VM.Prices.ProductSalePriceBase> Map(IEnumerable<ProductPriceModel> models);
        VM.Prices.ProductSalePriceBase Map(ProductPriceModel model);
        VM.Prices.ProductPriceListElement Map(IGrouping<int, ProductPriceExtModel> models);
        List<VM.Prices.ProductPriceListElement> Map(IEnumerable<ProductPriceExtModel> models);
        List<VM.Prices.PriceFactor> Map(IEnumerable<PriceFactorModel> models);
        VM.Prices.PriceFactor Map(PriceFactorModel model);
        List<VM.Prices.QuantitativeDiscountListElement> Map(IEnumerable<QuantitativeDiscountExtModel> models);
        VM.Prices.QuantitativeDiscountListElement Map(IGrouping<int, QuantitativeDiscountExtModel> models);
        List<VM.Prices.QuantitativeDiscount> Map(IEnumerable<QuantitativeDiscountModel> models);
        VM.Prices.IndividualDiscountListElement Map(IGrouping<int, IndividualDiscountExtModel> models);
        List<VM.Prices.IndividualDiscountListElement> Map(IEnumerable<IndividualDiscountExtModel> models);
        VM.Prices.IndividualDiscount Map(IndividualDiscountModel model);
        List<VM.Prices.IndividualDiscount> Map(IEnumerable<IndividualDiscountModel> models);
        /// <summary>
        /// Builds a calculation result from the criteria view model itself; no database model
        /// appears in this overload's signature.
        /// </summary>
        VM.PriceCalculations.PriceCalculationResult Map(VM.PriceCalculations.PriceCalculationCriteria criteria);
        VM.PriceCalculations.PriceOrderResult Map(IEnumerable<PriceOrderModel> models);
    }
}
