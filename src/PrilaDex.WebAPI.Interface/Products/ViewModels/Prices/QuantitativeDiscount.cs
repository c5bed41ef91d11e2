/*
 * One discount band: a typed value and currency for a quantity range.
 */
using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Interface.Products.ViewModels.Prices
{
    /// <summary>
    /// Rabat ilościowy.
    /// </summary>
    public class QuantitativeDiscount
    {
        public enumPriceFactorType Type { get; set; }
        public decimal Value { get; set; }
        public string Currency { get; set; }
        public decimal QuantityFrom { get; set; }
        /// <summary>
        /// Nullable, so a band may be left with no upper bound set.
        /// </summary>
        public decimal? QuantityTo { get; set; }
    }
}
