namespace PrilaDex.WebAPI.Interface.Products.Filters
{
    /// <summary>
    /// Kryterium filtra po znaczniku (zakres).
    /// </summary>
    public class ProductMarkerFilter
    {
        public short? Value_From { get; set; }
        public short? Value_To { get; set; }
        public short? Mode { get; set; }
    }
}
