namespace PrilaDex.WebAPI.Interface.Sales.ViewModels
{
    /// <summary>
    /// Dostawa wskazana dla pozycji nowego dokumentu
    /// </summary>
    public class SaleDocumentIssuePositionDelivery
    {
        public int? Id { get; set; }
        public string Code { get; set; }
        public decimal Quantity { get; set; }
    }
}
