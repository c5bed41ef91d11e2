/*
 * Order-based pricing result with the same fields as PriceOrderCriteria except TypeCode and
 * Series, and with result rows in place of the ordered items.
 */
using System;
using System.Collections.Generic;
using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Interface.Products.ViewModels.PriceCalculations
{
    /// <summary>
    /// Ceny wyliczone przez zamówienie odbiorcy.
    /// </summary>
    public class PriceOrderResult
    {
        public string Department { get; set; }
        public DateTime Date { get; set; }
        public string Currency { get; set; }
        public enumSalePriceType SalePriceType { get; set; }
        public PriceOrderContractor Contractor { get; set; }
        public List<PriceOrderProductResult> Products { get; set; }
    }
}
