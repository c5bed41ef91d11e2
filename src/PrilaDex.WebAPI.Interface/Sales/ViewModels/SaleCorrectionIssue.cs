/*
 * Input for issuing a correction of a sales document: it points at the corrected document by id or
 * number, and carries header data (type, series, dates, payment, currency rate, catalog, kind,
 * marker, flags), the buyer, the recipient and the correction positions.
 */
using System;
using System.Collections.Generic;
using PrilaDex.WebAPI.Interface.Common.ViewModels.DocumentIssue;
using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Interface.Sales.ViewModels
{
    /// <summary>
    /// Nowa korekta dokumentu sprzedaży (dane wejściowe)
    /// </summary>
    public class SaleCorrectionIssue
    {
        /// <summary>
        /// Both references to the corrected document are optional in this type, and nothing here
        /// requires either one to be set.
        /// </summary>
        public int? MasterDocumentId { get; set; }
        public string MasterDocumentNumber { get; set; }
        public string TypeCode { get; set; }
        public string Series { get; set; }
        public int? NumberInSeries { get; set; }
        public string ReceivedBy { get; set; }
        public string CorrectionReason { get; set; }
        public string Note { get; set; }
        public DateTime? SaleDate { get; set; }
        public DateTime? IssueDate { get; set; }
        public DateTime? MaturityDate { get; set; }
        public int? PaymentFormId { get; set; }
        public DocumentIssuePaymentRegistry PaymentRegistry { get; set; }
        /// <summary>
        /// CurrencyRate is a plain decimal, so a request that omits it yields 0 rather than null.
        /// </summary>
        public decimal CurrencyRate { get; set; }
        public DocumentIssueCatalog Catalog { get; set; }
        public DocumentIssueKind Kind { get; set; }
        public int Marker { get; set; }
        public bool SplitPayment { get; set; }
        public enumJPK_V7DocumentAttribute? JPK_V7Attributes { get; set; }
        public DocumentIssueContractor Buyer { get; set; }
        public DocumentIssueRecipient Recipient { get; set; }
        public List<SaleCorrectionIssuePosition> Positions { get; set; }
        public string DocumentExternalMetadata { get; set; }
    }
}
