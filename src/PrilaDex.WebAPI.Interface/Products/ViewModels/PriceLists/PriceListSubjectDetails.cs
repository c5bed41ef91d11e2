using System.Collections.Generic;

namespace PrilaDex.WebAPI.Interface.Products.ViewModels.PriceLists
{
    /// <summary>
    /// Towar lub rodzaj towaru cennika wraz z cenami.
    /// </summary>
    public class PriceListSubjectDetails : PriceListSubject
    {
        public List<PriceListDetails> Prices { get; set; }
    }
}
