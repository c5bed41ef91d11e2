/*
 * Order-based price request naming department, document type, series and currency by code strings,
 * plus a date, a sale price type, a contractor and the ordered items. Items are named by product
 * Code, not by id.
 */
using System;
using System.Collections.Generic;
using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Interface.Products.ViewModels.PriceCalculations
{
    /// <summary>
    /// Kryteria wyliczenia cen przez zamówienie odbiorcy.
    /// </summary>
    public class PriceOrderCriteria
    {
        public string Department { get; set; }
        public string TypeCode { get; set; }
        public string Series { get; set; }
        public string Currency { get; set; }
        public DateTime Date { get; set; }
        public enumSalePriceType SalePriceType { get; set; }
        public PriceOrderContractor Contractor { get; set; }
        public List<PriceOrderProduct> Products { get; set; }
    }
}
