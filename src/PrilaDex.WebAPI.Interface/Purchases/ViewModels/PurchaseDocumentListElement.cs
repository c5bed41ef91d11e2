/*
 * Summary row of a purchase document. It holds the number and series, status flags and dates, and
 * the issuer, seller, deliverer and department by id. Amounts come both in PLN and in document
 * currency, followed by a description.
 */
using System;
using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Interface.Purchases.ViewModels
{
    /// <summary>
    /// Element listy dokumentów zakupu (HM.DK)
    /// </summary>
    public class PurchaseDocumentListElement
    {
        public int Id { get; set; }
        public string DocumentNumber { get; set; }
        public bool Active { get; set; }
        public enumCancelationType Canceled { get; set; }
        public bool Buffer { get; set; }
        public bool Settled { get; set; }
        /// <summary>
        /// All five dates are nullable and may be absent.
        /// </summary>
        public DateTime? IssueDate { get; set; }
        public DateTime? PurchaseDate { get; set; }
        public DateTime? ReceiveDate { get; set; }
        public DateTime? MaturityDate { get; set; }
        public DateTime? ForeignDocumentDate { get; set; }
        public string TypeCode { get; set; }
        public string Series { get; set; }
        public int NumberInSeries { get; set; }
        /// <summary>
        /// IssuerId and DepartmentId are required ints, while SellerId and DelivererId may be null.
        /// </summary>
        public int IssuerId { get; set; }
        public int? SellerId { get; set; }
        public int? DelivererId { get; set; }
        public int DepartmentId { get; set; }
        /// <summary>
        /// NetValuePLN and VatValuePLN are kept separately from NetValue and GrossValue, which go
        /// with Currency.
        /// </summary>
        public decimal NetValuePLN { get; set; }
        public decimal VatValuePLN { get; set; }
        public decimal NetValue { get; set; }
        public decimal GrossValue { get; set; }
        public string Currency { get; set; }
        public string Description { get; set; }
        public bool IsIssuedByBuyer { get; set; }
    }
}
