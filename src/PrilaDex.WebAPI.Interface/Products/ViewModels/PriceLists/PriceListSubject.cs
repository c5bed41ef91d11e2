namespace PrilaDex.WebAPI.Interface.Products.ViewModels.PriceLists
{
    /// <summary>
    /// Podmiot cennika (kontrahent, rodzaj kontrahenta).
    /// </summary>
    public class PriceListSubject
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
