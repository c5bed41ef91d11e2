/*
 * Shared price calculation inputs: sale price type, contractor, department, date and currency
 * code; PriceCalculationCriteria extends it with a method and products.
 */
using System;
using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Interface.Products.ViewModels.PriceCalculations
{
    /// <summary>
    /// Parametry wyliczenia cen.
    /// </summary>
    public class PriceCalculation
    {
        public enumSalePriceType PriceType { get; set; }
        public int ContractorId { get; set; }
        public int DepartmentId { get; set; }
        public DateTime Date { get; set; }
        public string Currency { get; set; }
    }
}
