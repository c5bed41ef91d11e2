/*
 * Full price list extending the list element with description, contractor scope, priority,
 * connection and factor types, weekday availability and four subject lists. Products and product
 * kinds carry their prices through PriceListSubjectDetails, while contractors and contractor kinds
 * are plain PriceListSubject entries with no prices.
 */
using System.Collections.Generic;
using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Interface.Products.ViewModels.PriceLists
{
    /// <summary>
    /// Cennik.
    /// </summary>
    public class PriceList : PriceListListElement
    {
        public string Description { get; set; }
        public bool ForAllContractors { get; set; }
        public int Priority { get; set; }
        public int MinimalPriority { get; set; }
        public enumPriceListConnectionType ConnectionType { get; set; }
        public enumPriceFactorType Type { get; set; }
        /// <summary>
        /// The seven AvailableOn flags below sit beside SpecificWeekdays, one flag per day from
        /// Monday to Sunday.
        /// </summary>
        public bool SpecificWeekdays { get; set; }
        public bool AvailableOnMonday { get; set; }
        public bool AvailableOnTuesday { get; set; }
        public bool AvailableOnWednesday { get; set; }
        public bool AvailableOnThursday { get; set; }
        public bool AvailableOnFriday { get; set; }
        public bool AvailableOnSaturday { get; set; }
        public bool AvailableOnSunday { get; set; }
        public List<PriceListSubjectDetails> Products { get; set; }
        public List<PriceListSubjectDetails> ProductKinds { get; set; }
        public List<PriceListSubject> Contractors { get; set; }
        public List<PriceListSubject> ContractorKinds { get; set; }
    }
}
