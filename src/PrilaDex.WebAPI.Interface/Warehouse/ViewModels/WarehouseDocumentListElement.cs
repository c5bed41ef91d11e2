/*
 * Row of the warehouse-document list: status flags, dates, numbering, issuer, contractor and
 * warehouse ids, and net, document, income and outcome values.
 */
using System;
using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Interface.Warehouse.ViewModels
{
    /// <summary>
    /// Element listy dokumentów magazynowych (HM.MG)
    /// </summary>
    public class WarehouseDocumentListElement
    {
        public int Id { get; set; }
        public string DocumentNumber { get; set; }
        public bool Active { get; set; }
        public enumCancelationType Canceled { get; set; }
        public bool Buffer { get; set; }
        public bool Settled { get; set; }
        public DateTime? IssueDate { get; set; }
        /// <summary>
        /// OperationDate takes the place that SaleDate has in sales rows.
        /// </summary>
        public DateTime? OperationDate { get; set; }
        public DateTime? MaturityDate { get; set; }
        public string TypeCode { get; set; }
        public string Series { get; set; }
        public int NumberInSeries { get; set; }
        /// <summary>
        /// IssuerId is nullable here, unlike in SaleDocumentListElement, and a single ContractorId
        /// replaces the buyer and recipient ids.
        /// </summary>
        public int? IssuerId { get; set; }
        public int? ContractorId { get; set; }
        /// <summary>
        /// Two warehouse ids are kept, ReceivingWarehouseId and WarehouseId, and both are optional.
        /// </summary>
        public int? ReceivingWarehouseId { get; set; }
        public int? WarehouseId { get; set; }
        public decimal NetValue { get; set; }
        public decimal DocumentValue { get; set; }
        public decimal IncomeValue { get; set; }
        public decimal OutcomeValue { get; set; }
        public string Description { get; set; }
    }
}
