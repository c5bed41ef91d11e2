/*
 * Short price list record serving as the base of PriceList: id, code, active flag, nullable date
 * range and department, history flag and currency settings.
 */
using System;

namespace PrilaDex.WebAPI.Interface.Products.ViewModels.PriceLists
{
    /// <summary>
    /// Cennik (element listy).
    /// </summary>
    public class PriceListListElement
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public bool Active { get; set; }
        public DateTime? DateFrom { get; set; }
        public DateTime? DateTo { get; set; }
        public int? DepartmentId { get; set; }
        public bool IsPriceListHistoryEnabled { get; set; }
        public bool IsCurrencyPriceList { get; set; }
        public string PriceListCurrency { get; set; }
    }
}
