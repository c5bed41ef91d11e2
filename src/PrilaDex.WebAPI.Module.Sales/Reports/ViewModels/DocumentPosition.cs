/*
 * Holds one printable line of a sale or correction document. Compared with SaleReportPositionModel
 * it adds VatValue, GrossValuePLN and DiscountPercentValue and drops Compensation and the Record
 * quantity fields; no value is computed here.
 */
namespace PrilaDex.WebAPI.Module.Sales.Reports.ViewModels
{
    public class DocumentPosition
    {
        public int Id { get; set; }
        public int No { get; set; }
        public int? ProductId { get; set; }
        public string Description { get; set; }
        public decimal Quantity { get; set; }
        public string UnitOfMeasurement { get; set; }
        public decimal PriceValuePLN { get; set; }
        public decimal PriceValue { get; set; }
        public decimal NetValuePLN { get; set; }
        public decimal NetValue { get; set; }
        public decimal VatValuePLN { get; set; }
        public decimal VatValue { get; set; }
        public decimal GrossValuePLN { get; set; }
        public decimal GrossValue { get; set; }
        public string VatRate { get; set; }
        public decimal VatRateValue { get; set; }
        public decimal BaseValue { get; set; }
        public decimal DiscountPercentValue { get; set; }
    }
}
