/*
 * Input for issuing a new sales document: header fields, buyer, recipient and positions, with
 * department, warehouse and catalog given by code or nested objects rather than by the numeric ids
 * that SaleDocument exposes.
 */
using System;
using System.Collections.Generic;
using PrilaDex.WebAPI.Interface.Common.ViewModels.DocumentIssue;
using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Interface.Sales.ViewModels
{
    /// <summary>
    /// Nowy dokument sprzedaży (dane wejściowe)
    /// </summary>
    public class SaleDocumentIssue
    {
        public string TypeCode { get; set; }
        /// <summary>
        /// Department and Warehouse are strings here, while SaleDocument holds DepartmentId as an
        /// int.
        /// </summary>
        public string Department { get; set; }
        public string Series { get; set; }
        /// <summary>
        /// NumberInSeries and ReservationType are nullable, so they may be omitted from the
        /// request.
        /// </summary>
        public int? NumberInSeries { get; set; }
        public string Warehouse { get; set; }
        public enumDocumentReservationType? ReservationType { get; set; }
        public string ReceivedBy { get; set; }
        public string Description { get; set; }
        public string Note { get; set; }
        public Guid? eArchiveId { get; set; }
        public string NumberKSeF { get; set; }
        public DateTime? IssueDateKSeF { get; set; }
        public DateTime? SaleDate { get; set; }
        public DateTime? IssueDate { get; set; }
        public DateTime? MaturityDate { get; set; }
        /// <summary>
        /// PaymentFormId, CurrencyRate and CurrencyRateCIT are non-nullable, so when omitted they
        /// arrive as 0; SaleCorrectionIssue makes PaymentFormId nullable instead.
        /// </summary>
        public int PaymentFormId { get; set; }
        public DocumentIssuePaymentRegistry PaymentRegistry { get; set; }
        public string Currency { get; set; }
        public decimal CurrencyRate { get; set; }
        public decimal CurrencyRateCIT { get; set; }
        public enumSalePriceType SalePriceType { get; set; }
        public enumPriceKind PriceKind { get; set; }
        public DocumentIssueCatalog Catalog { get; set; }
        public DocumentIssueKind Kind { get; set; }
        public int Marker { get; set; }
        public bool SplitPayment { get; set; }
        public enumJPK_V7DocumentAttribute? JPK_V7Attributes { get; set; }
        /// <summary>
        /// OssProcedure is a nullable bool, so unset, true and false are three distinct inputs; the
        /// two country fields are plain strings.
        /// </summary>
        public bool? OssProcedure { get; set; }
        public string OssShippingCountry { get; set; }
        public string OssDeliveryCountry { get; set; }
        public int? TypeExternal { get; set; }
        public int? IdExternal { get; set; }
        public string Id2External { get; set; }
        public bool IsSmeProcedure { get; set; }
        public DocumentIssueContractor Buyer { get; set; }
        public DocumentIssueRecipient Recipient { get; set; }
        public List<SaleDocumentIssuePosition> Positions { get; set; }
        public string DocumentExternalMetadata { get; set; }
    }
}
