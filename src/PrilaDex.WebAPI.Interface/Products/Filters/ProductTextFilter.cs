namespace PrilaDex.WebAPI.Interface.Products.Filters
{
    /// <summary>
    /// Kryterium filtra po wartości tekstowej.
    /// </summary>
    public class ProductTextFilter
    {
        public string Value { get; set; }
        public int? Mode { get; set; }
    }
}
