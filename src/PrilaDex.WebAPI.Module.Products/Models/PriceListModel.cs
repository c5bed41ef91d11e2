/*
 * Extends the price list element with a description, the contractor scope flag, Priority,
 * MinimalPriority, ConnectionType and Type values, and a SpecificWeekdays flag beside one
 * availability flag per weekday. Its ClassDefinition attribute binds it to the WS_PriceLists table
 * name.
 */
using PrilaDex.WebAPI.DAL.Attributes;

namespace PrilaDex.WebAPI.Module.Products.Models
{
    [ClassDefinition(TableName = "WS_PriceLists")]
    public class PriceListModel : PriceListListElementModel
    {
        public string Description { get; set; }
        public bool ForAllContractors { get; set; }
        public int Priority { get; set; }
        public int MinimalPriority { get; set; }
        public int ConnectionType { get; set; }
        public int Type { get; set; }
        public bool SpecificWeekdays { get; set; }
        public bool AvailableOnMonday { get; set; }
        public bool AvailableOnTuesday { get; set; }
        public bool AvailableOnWednesday { get; set; }
        public bool AvailableOnThursday { get; set; }
        public bool AvailableOnFriday { get; set; }
        public bool AvailableOnSaturday { get; set; }
        public bool AvailableOnSunday { get; set; }
    }
}
