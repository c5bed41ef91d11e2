/*
 * Builds a summary of tax-rate rows for a sale document or a correction. FillData binds the report
 * to summary rows, writes net, VAT and gross totals into the fixed "RAZEM" row, and shows or hides
 * the advance-payment labels by checking whether the document's Type is defined in the matching
 * advance-payment enum. The report's BeforePrint handler later reads PrintDiscountColumns, which
 * FillData sets, so FillData must run before the report is printed.
 */
using PrilaDex.WebAPI.Module.Sales.Reports.ViewModels;
using PrilaDex.WebAPI.Module.Sales.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace PrilaDex.WebAPI.Module.Sales.Reports
{
    public partial class XtraReportSummary : XtraReportBaseSale
    {
        public XtraReportSummary()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Binds the report to document.Summary; when Currency is null or empty the advance text
        /// falls back to "PLN", and the date part is dropped when SaleDate has no value.
        /// </summary>
        public void FillData(Document document, bool printDiscountColumns)
        {
            PrintDiscountColumns = printDiscountColumns;

            if (!Enum.IsDefined(typeof(enumAdvancePaymentDocumentCharacters), document.Type))
            {
                xrLabelAdvanceValue.Visible = false;
                xrLabelAdvance.Visible = false;
            }
            else
            {
                if (document.SaleDate.HasValue)
                    xrLabelAdvanceValue.Text = string.Format(@"Zaliczkę otrzymano dnia {0:yyyy-MM-dd} w wysokości {1:n2} {2}", document.SaleDate.Value, document.GrossValue, (!string.IsNullOrEmpty(document.Currency)) ? document.Currency : "PLN");
                else
                    xrLabelAdvanceValue.Text = string.Format(@"Zaliczkę otrzymano w wysokości {0:n2} {1}", document.GrossValue, (!string.IsNullOrEmpty(document.Currency)) ? document.Currency : "PLN");
            }

            DataSource = document.Summary;
            xrTableCellNetSum.Text = document.NetValue.ToString("n2");
            // The VAT total comes from VatValuePLN, while the net and gross totals use the
            // document's own values.
            xrTableCellVatSum.Text = document.VatValuePLN.ToString("n2");
            xrTableCellGrossSum.Text = document.GrossValue.ToString("n2");

            // Runs after the advance text has been set, so for an advance document marked
            // IsFinalInvoice both labels end up hidden again.
            if (Enum.IsDefined(typeof(enumAdvancePaymentDocumentCharacters), document.Type))
            {
                xrLabelAdvanceValue.Visible = !document.IsFinalInvoice;
                xrLabelAdvance.Visible = !document.IsFinalInvoice;
            }
        }

        /// <summary>
        /// Totals are summed from the passed summaries rather than read from the correction, so an
        /// empty list prints 0 formatted with n2. There is no final-invoice check, so every
        /// advance-type correction shows both labels.
        /// </summary>
        public void FillData(Correction document, List<DocumentSummary> summaries, bool printDiscountColumns)
        {
            PrintDiscountColumns = printDiscountColumns;

            if (!Enum.IsDefined(typeof(enumAdvancePaymentCorrectionCharacters), document.Type))
            {
                xrLabelAdvanceValue.Visible = false;
                xrLabelAdvance.Visible = false;
            }
            else
            {
                if (document.SaleDate.HasValue)
                    xrLabelAdvanceValue.Text = string.Format(@"Zaliczkę otrzymano dnia {0:yyyy-MM-dd} w wysokości {1:n2} {2}", document.SaleDate.Value, document.GrossValue, (!string.IsNullOrEmpty(document.Currency)) ? document.Currency : "PLN");
                else
                    xrLabelAdvanceValue.Text = string.Format(@"Zaliczkę otrzymano w wysokości {0:n2} {1}", document.GrossValue, (!string.IsNullOrEmpty(document.Currency)) ? document.Currency : "PLN");
            }

            DataSource = summaries;
            xrTableCellNetSum.Text = summaries.Sum(x => x.NetValue).ToString("n2");
            xrTableCellVatSum.Text = summaries.Sum(x => x.VatValue).ToString("n2");
            xrTableCellGrossSum.Text = summaries.Sum(x => x.GrossValue).ToString("n2");
        }

        private void xrTableCell24_BeforePrint(object sender, CancelEventArgs e)
        {
            // Adds a bottom border to the grey cell when the current row equals the next row.
            if (GetCurrentRow().Equals(GetNextRow()))
                xrTableCell24.Borders |= DevExpress.XtraPrinting.BorderSide.Bottom;
        }

        private void XtraReportSummary_BeforePrint(object sender, CancelEventArgs e)
        {
            // Both tables use StretchPreviousCell, so a hidden discount cell's width goes to the
            // cell before it.
            if (PrintDiscountColumns)
            {
                xrTableCellDiscountFooter.Visible = true;
                xrTableCellDiscountFooter2.Visible = true;
            }
            else
            {
                xrTableCellDiscountFooter.Visible = false;
                xrTableCellDiscountFooter2.Visible = false;
            }
        }
    }
}
