/*
 * Product identity (Id, Code, Name, Active) with sale prices as ProductSalePriceBase items, which
 * lack the AutomaticValue flag that ProductSalePrice adds.
 */
using System.Collections.Generic;

namespace PrilaDex.WebAPI.Interface.Products.ViewModels.Prices
{
    /// <summary>
    /// Ceny sprzedaży towaru (element listy).
    /// </summary>
    public class ProductPriceListElement
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public bool Active { get; set; }
        public List<ProductSalePriceBase> SalePrices { get; set; }
    }
}
