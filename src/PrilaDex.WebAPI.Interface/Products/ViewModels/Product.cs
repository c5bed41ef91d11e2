/*
 * Full product record: identity and classification fields, tax and fiscal flags, currency and
 * pricing data, stock limits, notes, and nested unit, Intrastat, FK, set-element, dimension,
 * barcode and logistic-field data. Its pricing properties repeat every member of ProductPricesEdit
 * with the same names and types, plus CurrencyConversion. Nested objects and lists have no
 * initializers, so each stays null until a caller assigns it.
 */
using System;
using System.Collections.Generic;
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Products.ViewModels.Prices;

namespace PrilaDex.WebAPI.Interface.Products.ViewModels
{
    /// <summary>
    /// Towar.
    /// </summary>
    public class Product
    {
        /// <summary>
        /// Nullable, unlike the int Id of ProductListElement, so the record can be sent with no Id
        /// at all.
        /// </summary>
        public int? Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public bool Active { get; set; }
        /// <summary>
        /// Type and DeliveryScheme are non-nullable enums, so an unset value becomes the enum value
        /// 0.
        /// </summary>
        public enumProductType Type { get; set; }
        public string Barcode { get; set; }
        public string PKWiU { get; set; }
        public string CN { get; set; }
        public string CNFull { get; set; }
        public enumDeliverSchema DeliveryScheme { get; set; }
        public string FiscalName { get; set; }
        public string AgriculturalPromotionFund { get; set; }
        public bool PriceNegotiation { get; set; }
        public bool VAT50Minus { get; set; }
        public bool ReverseCharge { get; set; }
        public bool SplitPayment { get; set; }
        /// <summary>
        /// The five enums from here to PriceParameter are nullable, so each can be left unset
        /// instead of falling back to value 0.
        /// </summary>
        public enumJPK_V7ProductGroup? JPK_V7ProductGroup { get; set; }
        public enumPriceRounding? PriceRounding { get; set; }
        public enumPriceRecalculateType? PriceRecalculateType { get; set; }
        public enumSettlementMethod? SettlementMethod { get; set; }
        public enumPriceParameter? PriceParameter { get; set; }
        public bool StaticSet { get; set; }
        public bool PriceSetMode { get; set; }
        public bool CollationSetMode { get; set; }
        public bool CurrencyMode { get; set; }
        /// <summary>
        /// Rate values and CurrencyConversion are plain decimals that read 0 when unset;
        /// CurrencyRateDate reads DateTime.MinValue.
        /// </summary>
        public decimal CurrencyRateWithoutConversion { get; set; }
        public decimal CurrencyRate { get; set; }
        public decimal CurrencyConversion { get; set; }
        public DateTime CurrencyRateDate { get; set; }
        public decimal MinState { get; set; }
        public decimal MaxState { get; set; }
        public string Note { get; set; }
        public string RtfNote { get; set; }
        public short Marker { get; set; }
        public ProductFK FK { get; set; }
        public ProductUnitsOfMeasurement UnitsOfMeasurement { get; set; }
        public ProductIntrastat Intrastat { get; set; }
        public ProductBasePrice BasePrice { get; set; }
        public ProductPrice PurchasePrice { get; set; }
        public ProductPrice PurchasePriceInCurrency { get; set; }
        public ProductPrice CalcOther { get; set; }
        public ProductPrice CalcExcise { get; set; }
        public ProductPrice CalcDuty { get; set; }
        public List<ProductSalePrice> SalePrices { get; set; }
        public bool SalePriceRecalculate { get; set; }
        public Kind Kind { get; set; }
        public VatRate VatRate { get; set; }
        public Catalog Catalog { get; set; }
        public List<ProductSetElement> SetElements { get; set; }
        public List<Dimension> Dimensions { get; set; }
        public List<ProductBarcode> Barcodes { get; set; }
        public List<ProductLogisticField> LogisticFields { get; set; }
    }
}
