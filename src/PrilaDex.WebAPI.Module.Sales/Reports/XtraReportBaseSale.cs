/*
 * Extends the DevExpress XtraReport base with print options for sales reports, held as plain
 * auto-properties with no logic of their own.
 */
using DevExpress.XtraReports.UI;
using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Module.Sales.Reports
{
    public class XtraReportBaseSale : XtraReport
    {
        public bool PrintNote { get; set; }
        public bool PrintExecutiveContractor { get; set; }

        public enumPrintParameterOperationDateFormat OperationDateFormat { get; set; }
        public enumPrintParameterDocumentStatus DocumentStatus { get; set; }
        public enumPrintParameterNotSettledDocuments NotSettledDocuments { get; set; }

        /// <summary>
        /// Free text that this class never ties to DocumentStatus.
        /// </summary>
        public string DocumentStatusText { get; set; }

        public bool PrintLeftToPay { get; set; }
        public bool PrintReceiptNumber { get; set; }

        public bool PrintDiscountColumns { get; set; }

        /// <summary>
        /// Does nothing beyond the base constructor, so every flag starts false, each enum at its
        /// zero value and the text null.
        /// </summary>
        public XtraReportBaseSale()
        {
        }
    }
}
