namespace PrilaDex.WebAPI.Interface.Products.ViewModels.Prices
{
    /// <summary>
    /// Cena sprzedaży towaru (edycja).
    /// </summary>
    public class ProductSalePrice : ProductSalePriceBase
    {
        public bool AutomaticValue { get; set; }
    }
}
