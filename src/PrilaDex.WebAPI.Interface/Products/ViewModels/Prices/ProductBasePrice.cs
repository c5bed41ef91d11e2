using System;

namespace PrilaDex.WebAPI.Interface.Products.ViewModels.Prices
{
    /// <summary>
    /// Cena bazowa towaru.
    /// </summary>
    public class ProductBasePrice : ProductPrice
    {
        public DateTime Date { get; set; }
    }
}
