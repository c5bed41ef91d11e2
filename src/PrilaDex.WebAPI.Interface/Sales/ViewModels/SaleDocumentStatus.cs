/*
 * Status snapshot of a sales document: buffer flag, payment and warehouse settlement, RDF status,
 * manual settlement state, and the document status with its text.
 */
using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Interface.Sales.ViewModels
{
    /// <summary>
    /// Status dokumentu sprzedaży
    /// </summary>
    public class SaleDocumentStatus
    {
        public int Id { get; set; }
        public string DocumentNumber { get; set; }
        public bool Buffer { get; set; }
        /// <summary>
        /// The two settlement fields are ints, not bools.
        /// </summary>
        public int PaymentSettled { get; set; }
        public int WarehouseSettled { get; set; }
        public enumRDFStatus RDFStatus { get; set; }
        public enumManualSettledState ManualSettled { get; set; }
        public enumDocumentStatus DocumentStatus { get; set; }
        public string DocumentStatusText { get; set; }
    }
}
