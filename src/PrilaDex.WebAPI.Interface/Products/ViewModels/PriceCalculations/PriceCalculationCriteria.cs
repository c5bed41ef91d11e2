/*
 * Calculation request adding a method and a product list to the inherited PriceCalculation fields;
 * Products stays null unless it is set.
 */
using System.Collections.Generic;
using PrilaDex.WebAPI.Interface.Products.Enums;

namespace PrilaDex.WebAPI.Interface.Products.ViewModels.PriceCalculations
{
    /// <summary>
    /// Kryteria wyliczenia cen towarów.
    /// </summary>
    public class PriceCalculationCriteria : PriceCalculation
    {
        public enumPriceCalculationMethod CalculationMethod { get; set; }
        public List<PriceCalculationProduct> Products { get; set; }
    }
}
