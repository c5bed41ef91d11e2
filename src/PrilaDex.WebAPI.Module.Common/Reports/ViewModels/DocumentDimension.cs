namespace PrilaDex.WebAPI.Module.Common.Reports.ViewModels
{
    /// <summary>
    /// Wymiar dokumentu drukowany na wydruku.
    /// </summary>
    public class DocumentDimension
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
