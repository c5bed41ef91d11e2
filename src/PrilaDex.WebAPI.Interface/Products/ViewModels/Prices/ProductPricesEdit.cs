/*
 * Carries the price-related part of a product for saving: purchase, calculation, currency, base
 * and sale prices. Every property here also appears on Product with the same name and type, so
 * values can be moved between the two by name. Product adds CurrencyConversion, which has no
 * counterpart here.
 */
using System;
using System.Collections.Generic;
using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Interface.Products.ViewModels.Prices
{
    /// <summary>
    /// Ceny towaru do zapisu.
    /// </summary>
    public class ProductPricesEdit
    {
        public enumPriceRecalculateType? PriceRecalculateType { get; set; }
        public enumPriceParameter? PriceParameter { get; set; }
        public ProductPrice CalcOther { get; set; }
        public ProductPrice CalcDuty { get; set; }
        public ProductPrice CalcExcise { get; set; }
        public ProductPrice PurchasePriceInCurrency { get; set; }
        public ProductPrice PurchasePrice { get; set; }
        public decimal CurrencyRateWithoutConversion { get; set; }
        public decimal CurrencyRate { get; set; }
        public DateTime CurrencyRateDate { get; set; }
        public ProductBasePrice BasePrice { get; set; }
        public List<ProductSalePrice> SalePrices { get; set; }
        public bool SalePriceRecalculate { get; set; }
    }
}
