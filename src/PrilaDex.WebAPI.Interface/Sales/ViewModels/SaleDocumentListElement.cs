/*
 * Row of the sales-document list: header fields of SaleDocument without addresses, positions,
 * payment, KSeF or currency-rate data, plus IncomeValue, which SaleDocument does not have.
 */
using System;
using PrilaDex.WebAPI.Base.Enums;
using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Interface.Sales.ViewModels
{
    /// <summary>
    /// Element listy dokumentów sprzedaży
    /// </summary>
    public class SaleDocumentListElement
    {
        public int Id { get; set; }
        public string DocumentNumber { get; set; }
        public bool Active { get; set; }
        public enumCancelationType Canceled { get; set; }
        public bool Buffer { get; set; }
        public bool Settled { get; set; }
        public DateTime? IssueDate { get; set; }
        public DateTime? SaleDate { get; set; }
        public DateTime? MaturityDate { get; set; }
        public string TypeCode { get; set; }
        public string Series { get; set; }
        public int NumberInSeries { get; set; }
        public int IssuerId { get; set; }
        /// <summary>
        /// Only contractor ids are given, as nullable ints; no address ids or address objects are
        /// included.
        /// </summary>
        public int? BuyerId { get; set; }
        public int? RecipientId { get; set; }
        public int DepartmentId { get; set; }
        public int? ThirdPartyContractorId { get; set; }
        /// <summary>
        /// Amounts follow SaleDocument: net and VAT in PLN, and net and gross in the document
        /// Currency.
        /// </summary>
        public decimal NetValuePLN { get; set; }
        public decimal VatValuePLN { get; set; }
        public decimal NetValue { get; set; }
        public decimal GrossValue { get; set; }
        /// <summary>
        /// IncomeValue has no counterpart in SaleDocument, so it cannot be copied from that model.
        /// </summary>
        public decimal IncomeValue { get; set; }
        public string Currency { get; set; }
        public string Description { get; set; }
        public bool IsSmeProcedure { get; set; }
        public int TypeExternal { get; set; }
        public int? IdExternal { get; set; }
        public string Id2External { get; set; }
        public StatusInvoiceKind InvoiceKind { get; set; }
    }
}
