namespace PrilaDex.WebAPI.Interface.Common.ViewModels
{
    /// <summary>
    /// Kryterium filtra po wymiarze.
    /// </summary>
    public class FilterDimensionCriteria
    {
        public int Id { get; set; }
        public string Value { get; set; }
        public string DictionaryValue { get; set; }
    }
}
