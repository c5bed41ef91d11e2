/*
 * Input for looking up price factors: a required sale price type, optional product, kind,
 * contractor, contractor kind and department ids, a quantity, a period-pricing flag and an
 * optional price date.
 */
using System;
using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Interface.Products.ViewModels.Prices
{
    /// <summary>
    /// Kryteria pobrania czynników cenotwórczych.
    /// </summary>
    public class PriceFactorCriteria
    {
        public enumSalePriceType PriceType { get; set; }
        public int? ProductId { get; set; }
        public int? ProductKindId { get; set; }
        public int? ContractorId { get; set; }
        public int? ContractorKindId { get; set; }
        public int? DepartmentId { get; set; }
        /// <summary>
        /// Non-nullable, so an unset quantity reads as 0.
        /// </summary>
        public decimal Quantity { get; set; }
        public bool PeriodPricing { get; set; }
        public DateTime? DatePrice { get; set; }
    }
}
