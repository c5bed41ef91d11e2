/*
 * Read model holding a price list's identifier, code, active flag, optional DateFrom/DateTo range,
 * optional department and currency settings; PriceListModel inherits every property declared here.
 */
using System;
using PrilaDex.WebAPI.DAL;

namespace PrilaDex.WebAPI.Module.Products.Models
{
    public class PriceListListElementModel : IReadModel
    {
        public int Oid { get; set; }
        public string Code { get; set; }
        public bool Active { get; set; }
        public DateTime? DateFrom { get; set; }
        public DateTime? DateTo { get; set; }
        public int? DepartmentOid { get; set; }
        public bool IsPriceListHistoryEnabled { get; set; }
        public bool IsCurrencyPriceList { get; set; }
        public string PriceListCurrency { get; set; }
    }
}
