/*
 * Holds one open settlement row shown on a document: SaleReportSettlementModel without its Oid and
 * DocumentOid, with DaysAfter stored as given rather than computed from the dates.
 */
using System;

namespace PrilaDex.WebAPI.Module.Sales.Reports.ViewModels
{
    public class DocumentSettlement
    { 
        public string DocumentNumber { get; set; }
        public DateTime IssueDate { get; set; }
        public DateTime MaturityDate { get; set; }
        public int DaysAfter { get; set; }
        public string Currency { get; set; }
        public decimal TotalValue { get; set; }
        public decimal LeftToPay { get; set; }
    }
}
