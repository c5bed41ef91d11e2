/*
 * Line data shared by new-document positions and their set elements: code, name, quantity, unit,
 * optional value, an optional OssService flag, and Deliveries, each naming a delivery by Id or
 * Code with a quantity.
 */
using System.Collections.Generic;

namespace PrilaDex.WebAPI.Interface.Sales.ViewModels
{
    /// <summary>
    /// Pozycja (element kompletu) nowego dokumentu sprzedaży
    /// </summary>
    public class SaleDocumentIssuePositionElement
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public decimal Quantity { get; set; }
        public string UnitOfMeasurement { get; set; }
        public decimal? Value { get; set; }
        public bool? OssService { get; set; }
        public List<SaleDocumentIssuePositionDelivery> Deliveries { get; set; }
    }
}
