/*
 * Holds one summary row of a document, labelled by Text and VatRate; GrossValue is stored as
 * given, not derived from NetValue and VatValue.
 */
namespace PrilaDex.WebAPI.Module.Sales.Reports.ViewModels
{
    public class DocumentSummary
    {
        public string Text { get; set; }
        public string VatRate { get; set; }
        public decimal NetValue { get; set; }
        public decimal VatValue { get; set; }
        public decimal GrossValue { get; set; }
    }
}
