/*
 * Calculation result with the same five header fields as PriceCalculation, declared again here
 * instead of inherited, plus a list of PriceCalculationProductResult rows.
 */
using System;
using System.Collections.Generic;
using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Interface.Products.ViewModels.PriceCalculations
{
    /// <summary>
    /// Wynik wyliczenia cen.
    /// </summary>
    public class PriceCalculationResult
    {
        public enumSalePriceType PriceType { get; set; }
        public int ContractorId { get; set; }
        public int DepartmentId { get; set; }
        public DateTime Date { get; set; }
        public string Currency { get; set; }
        public List<PriceCalculationProductResult> Products { get; set; }
    }
}
