/*
 * Builds the printed layout of a sales correction document and fills it from a Correction model at
 * print time. A caller constructs the report with a money helper and a settings provider, then
 * must call Initialize with the document before printing, because most BeforePrint handlers read
 * the stored document. The DevExpress engine raises BeforePrint on the report and on each
 * subreport, panel and table. Each handler either passes the document, one of its lists or a
 * settings string to the nested report's FillData, or sets e.Cancel to drop that part. Inherited
 * print options decide whether the note, discount columns, settlements and the paid/left-to-pay
 * row appear.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Module.Common.Reports;
using PrilaDex.WebAPI.Module.Sales.Reports.ViewModels;
using System;
using System.ComponentModel;
using System.Drawing.Printing;

namespace PrilaDex.WebAPI.Module.Sales.Reports
{
    /// <summary>
    /// Top-level correction report. The nested report instances it fills are created in
    /// InitializeComponent, so each handler's cast of ReportSource depends on the type assigned
    /// there.
    /// </summary>
    public class XtraReportCorrection : XtraReportBaseSale
    {
        /// <summary>
        /// Set only by Initialize and read by most print handlers; it stays null until Initialize
        /// runs.
        /// </summary>
        private Correction document;
        /// <summary>
        /// Converts the signed gross value into words for the amount-in-words line.
        /// </summary>
        private readonly IMoneyHelper moneyHelper;
        /// <summary>
        /// Supplies the logo path, remarks and footer text, all read from the "RPX" section.
        /// </summary>
        private readonly ISettingsProvider settingsProvider;

        /// <summary>
        /// Disposed in Dispose when set; InitializeComponent never assigns it, so it stays null
        /// here.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private DevExpress.XtraReports.UI.XRLine xrLine1;
        private DevExpress.XtraReports.UI.XRPanel xrPanel7;
        private DevExpress.XtraReports.UI.XRLabel xrLabel30;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel29;
        private DevExpress.XtraReports.UI.XRPanel xrPanel9;
        private DevExpress.XtraReports.UI.XRLabel xrLabelSumInText;
        private DevExpress.XtraReports.UI.XRLabel xrLabel43;
        private DevExpress.XtraReports.UI.XRLabel xrLabelSum;
        private DevExpress.XtraReports.UI.XRLabel xrLabelToPayLabel;
        private DevExpress.XtraReports.UI.XRPanel xrPanel12;
        private DevExpress.XtraReports.UI.XRPanel xrPanel11;
        private DevExpress.XtraReports.UI.XRLabel xrLabelRecivedBy;
        private DevExpress.XtraReports.UI.XRLabel xrLabel47;
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportHeader;
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportHeaderDetails;
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportPayment;
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportDescription;
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportPositionsBefore;
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportSummaryBefore;
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportNote;
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportCorrectionDetails;
        /// <summary>
        /// Sub-bands of Detail print in the order they are added in InitializeComponent: before,
        /// currency rate, VAT, quantity, price, after, then details.
        /// </summary>
        private DevExpress.XtraReports.UI.SubBand SubBandBefore;
        private DevExpress.XtraReports.UI.SubBand SubBandVat;
        private DevExpress.XtraReports.UI.SubBand SubBandQuantity;
        private DevExpress.XtraReports.UI.SubBand SubBandPrice;
        private DevExpress.XtraReports.UI.SubBand SubBandAfter;
        private DevExpress.XtraReports.UI.SubBand SubBandDetails;
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportPositionsVat;
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportPositionsQuantity;
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportPositionsPrice;
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportSummaryCorrection;
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportSummaryAfter;
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportPositionsAfter;
        /// <summary>
        /// Caption whose increase or decrease wording is chosen by the sign of VatValue in the
        /// report's BeforePrint.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel xrLabelVATLavel;
        private DevExpress.XtraReports.UI.XRLabel xrLabelVAT;
        /// <summary>
        /// Section-heading subreports, each shown only when the list of its matching section has
        /// items.
        /// </summary>
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportBeforeLabel;
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportVatLabel;
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportQuantityLabel;
        private DevExpress.XtraReports.UI.SubBand SubBandCurrencyRate;
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportPositionsCurrencyRate;
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportCurrencyRateLabel;
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportPriceLabel;
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportAfterLabel;
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportRemarks;
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportFooter;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportDimensions;
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportSettlement;
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportSettlementSummary;
        private DevExpress.XtraReports.UI.XRPanel xrPanel1;
        /// <summary>
        /// Holds the paid and left-to-pay table; the whole panel is cancelled when PrintLeftToPay
        /// is false.
        /// </summary>
        private DevExpress.XtraReports.UI.XRPanel xrPanelForNotSettledDocument;
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        /// <summary>
        /// Cells of the single settlement row. xrTable1_BeforePrint toggles their visibility, and
        /// the table's StretchPreviousCell mode gives a hidden cell's width to the cell before it.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellIsSettled;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellNotSettledPaidLabel;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellNotSettledPaid;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellNotSettledLeftToPayLabel;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellNotSettledLeftToPay;

        /// <summary>
        /// Dependencies are stored first. InitializeComponent then builds the bands and wires the
        /// handlers, none of which run until the report is printed.
        /// </summary>
        public XtraReportCorrection(IMoneyHelper moneyHelper, ISettingsProvider settingsProvider)
        {
            this.moneyHelper = moneyHelper;
            this.settingsProvider = settingsProvider;

            InitializeComponent();
        }

        /// <summary>
        /// Returns this so construction and initialization can be chained. Calling it again
        /// replaces the document that the handlers read on the next print run.
        /// </summary>
        internal XtraReportCorrection Initialize(Correction document)
        {
            this.document = document;

            return this;
        }

        /// <summary>
        /// Fills the totals block. Both amounts print as absolute values, and the sign is shown
        /// only through the caption wording. For example, a GrossValue of -88.5 with an empty
        /// Currency gives the refund caption and 88.50 PLN, using the current culture's separators.
        /// </summary>
        private void xtraReportCorrection_BeforePrint(object sender, CancelEventArgs e)
        {
            // An empty or null ReceivedBy prints the placeholder text for the signature instead of
            // a name.
            if (!string.IsNullOrEmpty(document.ReceivedBy))
            {
                xrLabelRecivedBy.Text = string.Format("Odebrał(a): {0}", document.ReceivedBy);
            }
            else
            {
                xrLabelRecivedBy.Text = "nazwisko i podpis osoby upoważnionej do odebrania dokumentu";
            }

            // A null or empty Currency falls back to PLN for the gross sum.
            xrLabelSum.Text = string.Format("{0} {1}", Math.Abs(document.GrossValue).ToString("n2"), string.IsNullOrEmpty(document.Currency) ? "PLN" : document.Currency);
            // VAT always prints from VatValuePLN and in PLN, whatever currency the document uses.
            xrLabelVAT.Text = string.Format("{0} {1}", Math.Abs(document.VatValuePLN).ToString("n2"), "PLN");

            // The currency overload is used only when a currency code is set. Otherwise the
            // single-argument overload receives the signed gross value.
            if (string.IsNullOrEmpty(document.Currency))
            {
                xrLabelSumInText.Text = moneyHelper.AmountToWords(document.GrossValue);
            }
            else
            {
                xrLabelSumInText.Text = moneyHelper.AmountToWords(document.GrossValue, document.Currency);
            }

            // Zero counts as payable, so only a strictly negative total gets the refund caption.
            if (document.GrossValue < 0)
            {
                xrLabelToPayLabel.Text = "Razem do zwrotu:";
            }
            else
            {
                xrLabelToPayLabel.Text = "Razem do zapłaty:";
            }

            // The caption follows the sign of VatValue, while the printed amount comes from
            // VatValuePLN. A zero VatValue takes the increase wording.
            if (document.VatValue < 0)
            {
                xrLabelVATLavel.Text = "w tym zmniejszenie podatku VAT:";
            }
            else
            {
                xrLabelVATLavel.Text = "w tym zwiększenie podatku VAT:";
            }
        }

        /// <summary>
        /// Each subreport handler takes the sender as the XRSubreport and its ReportSource as the
        /// nested report set in InitializeComponent. If the source type differed, the as-cast would
        /// yield null and the FillData call would throw.
        /// </summary>
        private void xrSubreportCorrectionDetails_BeforePrint(object sender, CancelEventArgs e)
        {
            (((XRSubreport)sender).ReportSource as XtraReportCorrectionDetails).FillData(document);
        }

        private void xrSubreportHeader_BeforePrint(object sender, CancelEventArgs e)
        {
            // The boolean result is ignored. Whatever logoPath holds after the call is passed on,
            // together with the inherited date format and status values.
            settingsProvider.TryGetString("RPX", "LogoPath", out string logoPath);
            (((XRSubreport)sender).ReportSource as XtraReportHeader).FillData(document, logoPath, OperationDateFormat, DocumentStatus, DocumentStatusText);
        }

        /// <summary>
        /// PrintExecutiveContractor is an inherited option forwarded unchanged.
        /// </summary>
        private void xrSubreportHeaderDetails_BeforePrint(object sender, CancelEventArgs e)
        {
            (((XRSubreport)sender).ReportSource as XtraReportHeaderDetails).FillData(document, PrintExecutiveContractor);
        }

        private void xrSubreportPayment_BeforePrint(object sender, CancelEventArgs e)
        {
            (((XRSubreport)sender).ReportSource as XtraReportPayment).FillData(document);
        }

        /// <summary>
        /// This subreport is never cancelled: a null Description still prints the prefix followed
        /// by an empty reason.
        /// </summary>
        private void xrSubreportDescription_BeforePrint(object sender, CancelEventArgs e)
        {
            string text = string.Format("Przyczyna korekty: {0}", document.Description ?? string.Empty);
            // The reason text is emphasized and does not use the footer layout.
            var emphasize = true;
            var footer = false;

            (((XRSubreport)sender).ReportSource as XtraReportDescription).FillData(text, emphasize, footer);
        }

        /// <summary>
        /// The note has two gates: the inherited PrintNote option, then a non-empty Note. Failing
        /// either cancels the subreport, and CanShrink lets its space collapse.
        /// </summary>
        private void xrSubreportNote_BeforePrint(object sender, CancelEventArgs e)
        {
            if (!PrintNote)
            {
                e.Cancel = true;
            }
            else
            {
                if (!string.IsNullOrEmpty(document.Note))
                {
                    string text = document.Note;
                    var emphasize = true;
                    var footer = false;

                    (((XRSubreport)sender).ReportSource as XtraReportDescription).FillData(text, emphasize, footer);
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// The before and after lists pass the inherited PrintDiscountColumns flag. The
        /// currency-rate, VAT, quantity and price lists always pass false.
        /// </summary>
        private void xrSubreportPositionsBefore_BeforePrint(object sender, CancelEventArgs e)
        {
            // A null or empty list cancels the subreport, so that section prints nothing.
            if (document.PositionsBefore != null && document.PositionsBefore.Count > 0)
            {
                (((XRSubreport)sender).ReportSource as XtraReportPositions).FillData(document, document.PositionsBefore, PrintDiscountColumns);
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Positions whose correction concerns the currency rate; they print without discount
        /// columns.
        /// </summary>
        private void xrSubreportPositionsCurrencyRate_BeforePrint(object sender, CancelEventArgs e)
        {
            if (document.PositionsCurrencyRate != null && document.PositionsCurrencyRate.Count > 0)
            {
                (((XRSubreport)sender).ReportSource as XtraReportPositions).FillData(document, document.PositionsCurrencyRate, false);
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void xrSubreportPositionsVat_BeforePrint(object sender, CancelEventArgs e)
        {
            if (document.PositionsVAT != null && document.PositionsVAT.Count > 0)
            {
                (((XRSubreport)sender).ReportSource as XtraReportPositions).FillData(document, document.PositionsVAT, false);

            }
            else
            {
                e.Cancel = true;
            }
        }

        private void xrSubreportPositionsQuantity_BeforePrint(object sender, CancelEventArgs e)
        {
            if (document.PositionsQuantity != null && document.PositionsQuantity.Count > 0)
            {
                (((XRSubreport)sender).ReportSource as XtraReportPositions).FillData(document, document.PositionsQuantity, false);
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void xrSubreportPositionsPrice_BeforePrint(object sender, CancelEventArgs e)
        {
            if (document.PositionsPrice != null && document.PositionsPrice.Count > 0)
            {
                (((XRSubreport)sender).ReportSource as XtraReportPositions).FillData(document, document.PositionsPrice, false);
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void xrSubreportPositionsAfter_BeforePrint(object sender, CancelEventArgs e)
        {
            if (document.PositionsAfter != null && document.PositionsAfter.Count > 0)
            {
                (((XRSubreport)sender).ReportSource as XtraReportPositions).FillData(document, document.PositionsAfter, PrintDiscountColumns);
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Summaries follow the same rule: before and after honour PrintDiscountColumns, and the
        /// correction summary always passes false.
        /// </summary>
        private void xrSubreportSummaryBefore_BeforePrint(object sender, CancelEventArgs e)
        {
            if (document.SummaryBefore != null && document.SummaryBefore.Count > 0)
            {
                (((XRSubreport)sender).ReportSource as XtraReportSummary).FillData(document, document.SummaryBefore, PrintDiscountColumns);
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void xrSubreportSummaryCorrection_BeforePrint(object sender, CancelEventArgs e)
        {
            if (document.SummaryCorrection != null && document.SummaryCorrection.Count > 0)
            {
                (((XRSubreport)sender).ReportSource as XtraReportSummary).FillData(document, document.SummaryCorrection, false);
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void xrSubreportSummaryAfter_BeforePrint(object sender, CancelEventArgs e)
        {
            if (document.SummaryAfter != null && document.SummaryAfter.Count > 0)
            {
                (((XRSubreport)sender).ReportSource as XtraReportSummary).FillData(document, document.SummaryAfter, PrintDiscountColumns);
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Each section heading tests the same list as its positions subreport, so a heading
        /// appears only together with its rows.
        /// </summary>
        private void xrSubreportBeforeLabel_BeforePrint(object sender, CancelEventArgs e)
        {
            if (document.PositionsBefore != null && document.PositionsBefore.Count > 0)
            {
                (((XRSubreport)sender).ReportSource as XtraReportCorrectionLabel).FillData("POZYCJE KORYGOWANE");
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void xrSubreportCurrencyRateLabel_BeforePrint(object sender, CancelEventArgs e)
        {
            if (document.PositionsCurrencyRate != null && document.PositionsCurrencyRate.Count > 0)
            {
                (((XRSubreport)sender).ReportSource as XtraReportCorrectionLabel).FillData("KOREKTA KURSU VAT");
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void xrSubreportVatLabel_BeforePrint(object sender, CancelEventArgs e)
        {
            if (document.PositionsVAT != null && document.PositionsVAT.Count > 0)
            {
                (((XRSubreport)sender).ReportSource as XtraReportCorrectionLabel).FillData("KOREKTA STAWKI VAT");
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void xrSubreportQuantityLabel_BeforePrint(object sender, CancelEventArgs e)
        {
            if (document.PositionsQuantity != null && document.PositionsQuantity.Count > 0)
            {
                (((XRSubreport)sender).ReportSource as XtraReportCorrectionLabel).FillData("KOREKTA ILOŚCI");
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void xrSubreportPriceLabel_BeforePrint(object sender, CancelEventArgs e)
        {
            if (document.PositionsPrice != null && document.PositionsPrice.Count > 0)
            {
                (((XRSubreport)sender).ReportSource as XtraReportCorrectionLabel).FillData("KOREKTA CENY");
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void xrSubreportAfterLabel_BeforePrint(object sender, CancelEventArgs e)
        {
            if (document.PositionsAfter != null && document.PositionsAfter.Count > 0)
            {
                (((XRSubreport)sender).ReportSource as XtraReportCorrectionLabel).FillData("POZYCJE PO KOREKCIE");
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Remarks and footer text come from settings, not from the document. A missing key or an
        /// empty value cancels the subreport.
        /// </summary>
        private void xrSubreportRemarks_BeforePrint(object sender, CancelEventArgs e)
        {
            if (settingsProvider.TryGetString("RPX", "Sale_Remarks", out string settingValue)
                && !string.IsNullOrEmpty(settingValue))
            {
                var emphasize = false;
                var footer = false;

                (((XRSubreport)sender).ReportSource as XtraReportDescription).FillData(settingValue, emphasize, footer);
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void xrSubreportFooter_BeforePrint(object sender, CancelEventArgs e)
        {
            if (settingsProvider.TryGetString("RPX", "Sale_Footer", out string settingValue)
                && !string.IsNullOrEmpty(settingValue))
            {
                var emphasize = false;
                // This is the only description fill in this report that passes footer as true.
                var footer = true;

                (((XRSubreport)sender).ReportSource as XtraReportDescription).FillData(settingValue, emphasize, footer);
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Dimensions are passed alone, without the document; a null or empty list cancels the
        /// subreport.
        /// </summary>
        private void xrSubreportDimensions_BeforePrint(object sender, CancelEventArgs e)
        {
            if (document.Dimensions != null && document.Dimensions.Count > 0)
            {
                (((XRSubreport)sender).ReportSource as XtraReportDimensions).FillData(document.Dimensions);
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Settlements print only when the inherited NotSettledDocuments option is not Empty and
        /// the list has items. The option is also forwarded to the settlements report.
        /// </summary>
        private void xrSubreportSettlement_BeforePrint(object sender, CancelEventArgs e)
        {
            if (NotSettledDocuments == enumPrintParameterNotSettledDocuments.Empty || document.Settlements == null || document.Settlements.Count == 0)
            {
                e.Cancel = true;
            }
            else
            {
                (((XRSubreport)sender).ReportSource as XtraReportSettlements).FillData(NotSettledDocuments, document, document.Settlements);
            }
        }

        /// <summary>
        /// Uses the same option gate as the settlement list but checks SummarySettlement instead.
        /// </summary>
        private void xrSubreportSettlementSummary_BeforePrint(object sender, CancelEventArgs e)
        {
            if (NotSettledDocuments == enumPrintParameterNotSettledDocuments.Empty || document.SummarySettlement == null || document.SummarySettlement.Count == 0)
            {
                e.Cancel = true;
            }
            else
            {
                (((XRSubreport)sender).ReportSource as XtraReportSettlementSummary).FillData(document.SummarySettlement);
            }
        }

        /// <summary>
        /// Chooses which of the five cells show. A settled document shows only the status cell,
        /// with refund wording when GrossValue is negative. An unsettled document with both
        /// LeftToPayValue and PaidValue shows the paid and left-to-pay pairs. An unsettled document
        /// missing either value shows none of the cells. Unlike the totals block, these amounts
        /// print with their sign.
        /// </summary>
        private void xrTable1_BeforePrint(object sender, CancelEventArgs e)
        {
            if (document.IsSettled)
            {
                xrTableCellNotSettledLeftToPay.Visible = false;
                xrTableCellNotSettledLeftToPayLabel.Visible = false;
                xrTableCellNotSettledPaid.Visible = false;
                xrTableCellNotSettledPaidLabel.Visible = false;

                // Only the status text changes here. A non-negative total keeps the designer text.
                if (document.GrossValue < 0)
                {
                    xrTableCellIsSettled.Text = "ZWRÓCONO";
                }
            }
            else
            {
                // An unsettled document never shows the status cell.
                xrTableCellIsSettled.Visible = false;
            }

            // LeftToPayValue alone is not enough; PaidValue must also be present, and the document
            // must be unsettled.
            if (document.LeftToPayValue.HasValue)
            {
                if (document.PaidValue.HasValue && !document.IsSettled)
                {
                    xrTableCellIsSettled.Visible = false;
                    // For a refund, both captions switch to return wording. For a payment, only
                    // the values are set and the labels keep their designer texts.
                    if (document.GrossValue < 0)
                    {
                        xrTableCellNotSettledLeftToPayLabel.Text = "Pozostało do zwrotu:";
                        xrTableCellNotSettledLeftToPay.Text = string.Format("{0} {1}", document.LeftToPayValue.Value.ToString("n2"), string.IsNullOrEmpty(document.Currency) ? "PLN" : document.Currency);

                        xrTableCellNotSettledPaidLabel.Text = "Zwrócono:";
                        xrTableCellNotSettledPaid.Text = string.Format("{0} {1}", document.PaidValue.Value.ToString("n2"), string.IsNullOrEmpty(document.Currency) ? "PLN" : document.Currency);
                    }
                    else
                    {
                        xrTableCellNotSettledLeftToPay.Text = string.Format("{0} {1}", document.LeftToPayValue.Value.ToString("n2"), string.IsNullOrEmpty(document.Currency) ? "PLN" : document.Currency);
                        xrTableCellNotSettledPaid.Text = string.Format("{0} {1}", document.PaidValue.Value.ToString("n2"), string.IsNullOrEmpty(document.Currency) ? "PLN" : document.Currency);
                    }
                }
                else
                {
                    // Reached by a settled document that has a LeftToPayValue, or by an unsettled
                    // one without PaidValue. The four cells are hidden in both cases.
                    xrTableCellNotSettledLeftToPay.Visible = false;
                    xrTableCellNotSettledLeftToPayLabel.Visible = false;
                    xrTableCellNotSettledPaid.Visible = false;
                    xrTableCellNotSettledPaidLabel.Visible = false;
                }
            }
            else
            {
                // With no LeftToPayValue the pairs are hidden. Together with the earlier step, an
                // unsettled document then leaves the row with no visible cells.
                xrTableCellNotSettledLeftToPay.Visible = false;
                xrTableCellNotSettledLeftToPayLabel.Visible = false;
                xrTableCellNotSettledPaid.Visible = false;
                xrTableCellNotSettledPaidLabel.Visible = false;
            }
        }

        /// <summary>
        /// Gated on the inherited PrintLeftToPay option; cancelling it drops the panel along with
        /// its table.
        /// </summary>
        private void xrPanelForNotSettledDocument_BeforePrint(object sender, CancelEventArgs e)
        {
            if (!PrintLeftToPay)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Disposes the container only when disposing and it exists, then lets the base report
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control, sets its position and size, adds it to its band, hooks its
        /// BeforePrint handler, and finally adds the bands to the report. BeginInit and EndInit on
        /// the table and on the report bracket these property changes. The page is A4, 827 by 1169,
        /// with margins of 30, 30, 35 and 31. The content width of 767 equals 827 minus the two 30
        /// side margins.
        /// </summary>
        private void InitializeComponent()
        {
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrSubreportDescription = new DevExpress.XtraReports.UI.XRSubreport();
            this.xrSubreportPayment = new DevExpress.XtraReports.UI.XRSubreport();
            this.xrSubreportHeaderDetails = new DevExpress.XtraReports.UI.XRSubreport();
            this.SubBandBefore = new DevExpress.XtraReports.UI.SubBand();
            this.xrSubreportBeforeLabel = new DevExpress.XtraReports.UI.XRSubreport();
            this.xrSubreportSummaryBefore = new DevExpress.XtraReports.UI.XRSubreport();
            this.xrSubreportPositionsBefore = new DevExpress.XtraReports.UI.XRSubreport();
            this.SubBandCurrencyRate = new DevExpress.XtraReports.UI.SubBand();
            this.xrSubreportPositionsCurrencyRate = new DevExpress.XtraReports.UI.XRSubreport();
            this.xrSubreportCurrencyRateLabel = new DevExpress.XtraReports.UI.XRSubreport();
            this.SubBandVat = new DevExpress.XtraReports.UI.SubBand();
            this.xrSubreportVatLabel = new DevExpress.XtraReports.UI.XRSubreport();
            this.xrSubreportPositionsVat = new DevExpress.XtraReports.UI.XRSubreport();
            this.SubBandQuantity = new DevExpress.XtraReports.UI.SubBand();
            this.xrSubreportQuantityLabel = new DevExpress.XtraReports.UI.XRSubreport();
            this.xrSubreportPositionsQuantity = new DevExpress.XtraReports.UI.XRSubreport();
            this.SubBandPrice = new DevExpress.XtraReports.UI.SubBand();
            this.xrSubreportPriceLabel = new DevExpress.XtraReports.UI.XRSubreport();
            this.xrSubreportPositionsPrice = new DevExpress.XtraReports.UI.XRSubreport();
            this.xrSubreportSummaryCorrection = new DevExpress.XtraReports.UI.XRSubreport();
            this.SubBandAfter = new DevExpress.XtraReports.UI.SubBand();
            this.xrSubreportAfterLabel = new DevExpress.XtraReports.UI.XRSubreport();
            this.xrSubreportSummaryAfter = new DevExpress.XtraReports.UI.XRSubreport();
            this.xrSubreportPositionsAfter = new DevExpress.XtraReports.UI.XRSubreport();
            this.SubBandDetails = new DevExpress.XtraReports.UI.SubBand();
            this.xrSubreportRemarks = new DevExpress.XtraReports.UI.XRSubreport();
            this.xrSubreportNote = new DevExpress.XtraReports.UI.XRSubreport();
            this.xrPanel12 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel47 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel11 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabelRecivedBy = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel9 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrPanel1 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrPanelForNotSettledDocument = new DevExpress.XtraReports.UI.XRPanel();
            this.xrTable1 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCellIsSettled = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellNotSettledPaidLabel = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellNotSettledPaid = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellNotSettledLeftToPayLabel = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellNotSettledLeftToPay = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrLabelToPayLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabelSum = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabelVATLavel = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabelVAT = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabelSumInText = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel43 = new DevExpress.XtraReports.UI.XRLabel();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.xrSubreportCorrectionDetails = new DevExpress.XtraReports.UI.XRSubreport();
            this.xrSubreportHeader = new DevExpress.XtraReports.UI.XRSubreport();
            this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            this.xrSubreportFooter = new DevExpress.XtraReports.UI.XRSubreport();
            this.xrPanel7 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel30 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.xrLabel29 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLine1 = new DevExpress.XtraReports.UI.XRLine();
            this.ReportFooter = new DevExpress.XtraReports.UI.ReportFooterBand();
            this.xrSubreportSettlementSummary = new DevExpress.XtraReports.UI.XRSubreport();
            this.xrSubreportSettlement = new DevExpress.XtraReports.UI.XRSubreport();
            this.xrSubreportDimensions = new DevExpress.XtraReports.UI.XRSubreport();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrSubreportDescription,
            this.xrSubreportPayment,
            this.xrSubreportHeaderDetails});
            this.Detail.HeightF = 75F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.SubBands.AddRange(new DevExpress.XtraReports.UI.SubBand[] {
            this.SubBandBefore,
            this.SubBandCurrencyRate,
            this.SubBandVat,
            this.SubBandQuantity,
            this.SubBandPrice,
            this.SubBandAfter,
            this.SubBandDetails});
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrSubreportDescription
            // 
            this.xrSubreportDescription.CanShrink = true;
            this.xrSubreportDescription.LocationFloat = new DevExpress.Utils.PointFloat(0.0001271566F, 50F);
            this.xrSubreportDescription.Name = "xrSubreportDescription";
            this.xrSubreportDescription.ReportSource = new XtraReportDescription();
            this.xrSubreportDescription.SizeF = new System.Drawing.SizeF(767.0001F, 25F);
            this.xrSubreportDescription.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportDescription_BeforePrint);
            // 
            // xrSubreportPayment
            // 
            this.xrSubreportPayment.LocationFloat = new DevExpress.Utils.PointFloat(0F, 25F);
            this.xrSubreportPayment.Name = "xrSubreportPayment";
            this.xrSubreportPayment.ReportSource = new XtraReportPayment();
            this.xrSubreportPayment.SizeF = new System.Drawing.SizeF(767.0002F, 25F);
            this.xrSubreportPayment.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportPayment_BeforePrint);
            // 
            // xrSubreportHeaderDetails
            // 
            this.xrSubreportHeaderDetails.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrSubreportHeaderDetails.Name = "xrSubreportHeaderDetails";
            this.xrSubreportHeaderDetails.ReportSource = new XtraReportHeaderDetails();
            this.xrSubreportHeaderDetails.SizeF = new System.Drawing.SizeF(767.0001F, 25F);
            this.xrSubreportHeaderDetails.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportHeaderDetails_BeforePrint);
            // 
            // SubBandBefore
            // 
            this.SubBandBefore.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrSubreportBeforeLabel,
            this.xrSubreportSummaryBefore,
            this.xrSubreportPositionsBefore});
            this.SubBandBefore.HeightF = 75F;
            this.SubBandBefore.Name = "SubBandBefore";
            // 
            // xrSubreportBeforeLabel
            // 
            this.xrSubreportBeforeLabel.CanShrink = true;
            this.xrSubreportBeforeLabel.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrSubreportBeforeLabel.Name = "xrSubreportBeforeLabel";
            this.xrSubreportBeforeLabel.ReportSource = new XtraReportCorrectionLabel();
            this.xrSubreportBeforeLabel.SizeF = new System.Drawing.SizeF(767F, 25F);
            this.xrSubreportBeforeLabel.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportBeforeLabel_BeforePrint);
            // 
            // xrSubreportSummaryBefore
            // 
            this.xrSubreportSummaryBefore.CanShrink = true;
            this.xrSubreportSummaryBefore.LocationFloat = new DevExpress.Utils.PointFloat(0.0003814697F, 50F);
            this.xrSubreportSummaryBefore.Name = "xrSubreportSummaryBefore";
            this.xrSubreportSummaryBefore.ReportSource = new XtraReportSummary();
            this.xrSubreportSummaryBefore.SizeF = new System.Drawing.SizeF(767F, 25F);
            this.xrSubreportSummaryBefore.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportSummaryBefore_BeforePrint);
            // 
            // xrSubreportPositionsBefore
            // 
            this.xrSubreportPositionsBefore.CanShrink = true;
            this.xrSubreportPositionsBefore.LocationFloat = new DevExpress.Utils.PointFloat(0.0003814697F, 25F);
            this.xrSubreportPositionsBefore.Name = "xrSubreportPositionsBefore";
            this.xrSubreportPositionsBefore.ReportSource = new XtraReportPositions();
            this.xrSubreportPositionsBefore.SizeF = new System.Drawing.SizeF(767F, 25F);
            this.xrSubreportPositionsBefore.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportPositionsBefore_BeforePrint);
            // 
            // SubBandCurrencyRate
            // 
            this.SubBandCurrencyRate.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrSubreportPositionsCurrencyRate,
            this.xrSubreportCurrencyRateLabel});
            this.SubBandCurrencyRate.HeightF = 50F;
            this.SubBandCurrencyRate.Name = "SubBandCurrencyRate";
            // 
            // xrSubreportPositionsCurrencyRate
            // 
            this.xrSubreportPositionsCurrencyRate.CanShrink = true;
            this.xrSubreportPositionsCurrencyRate.LocationFloat = new DevExpress.Utils.PointFloat(0F, 25F);
            this.xrSubreportPositionsCurrencyRate.Name = "xrSubreportPositionsCurrencyRate";
            this.xrSubreportPositionsCurrencyRate.ReportSource = new XtraReportPositions();
            this.xrSubreportPositionsCurrencyRate.SizeF = new System.Drawing.SizeF(767F, 25F);
            this.xrSubreportPositionsCurrencyRate.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportPositionsCurrencyRate_BeforePrint);
            // 
            // xrSubreportCurrencyRateLabel
            // 
            this.xrSubreportCurrencyRateLabel.CanShrink = true;
            this.xrSubreportCurrencyRateLabel.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrSubreportCurrencyRateLabel.Name = "xrSubreportCurrencyRateLabel";
            this.xrSubreportCurrencyRateLabel.ReportSource = new XtraReportCorrectionLabel();
            this.xrSubreportCurrencyRateLabel.SizeF = new System.Drawing.SizeF(767F, 25F);
            this.xrSubreportCurrencyRateLabel.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportCurrencyRateLabel_BeforePrint);
            // 
            // SubBandVat
            // 
            this.SubBandVat.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrSubreportVatLabel,
            this.xrSubreportPositionsVat});
            this.SubBandVat.HeightF = 50F;
            this.SubBandVat.Name = "SubBandVat";
            // 
            // xrSubreportVatLabel
            // 
            this.xrSubreportVatLabel.CanShrink = true;
            this.xrSubreportVatLabel.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrSubreportVatLabel.Name = "xrSubreportVatLabel";
            this.xrSubreportVatLabel.ReportSource = new XtraReportCorrectionLabel();
            this.xrSubreportVatLabel.SizeF = new System.Drawing.SizeF(767F, 25F);
            this.xrSubreportVatLabel.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportVatLabel_BeforePrint);
            // 
            // xrSubreportPositionsVat
            // 
            this.xrSubreportPositionsVat.CanShrink = true;
            this.xrSubreportPositionsVat.LocationFloat = new DevExpress.Utils.PointFloat(0F, 25F);
            this.xrSubreportPositionsVat.Name = "xrSubreportPositionsVat";
            this.xrSubreportPositionsVat.ReportSource = new XtraReportPositions();
            this.xrSubreportPositionsVat.SizeF = new System.Drawing.SizeF(767F, 25F);
            this.xrSubreportPositionsVat.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportPositionsVat_BeforePrint);
            // 
            // SubBandQuantity
            // 
            this.SubBandQuantity.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrSubreportQuantityLabel,
            this.xrSubreportPositionsQuantity});
            this.SubBandQuantity.HeightF = 50F;
            this.SubBandQuantity.Name = "SubBandQuantity";
            // 
            // xrSubreportQuantityLabel
            // 
            this.xrSubreportQuantityLabel.CanShrink = true;
            this.xrSubreportQuantityLabel.LocationFloat = new DevExpress.Utils.PointFloat(0.0003814697F, 0F);
            this.xrSubreportQuantityLabel.Name = "xrSubreportQuantityLabel";
            this.xrSubreportQuantityLabel.ReportSource = new XtraReportCorrectionLabel();
            this.xrSubreportQuantityLabel.SizeF = new System.Drawing.SizeF(767F, 25F);
            this.xrSubreportQuantityLabel.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportQuantityLabel_BeforePrint);
            // 
            // xrSubreportPositionsQuantity
            // 
            this.xrSubreportPositionsQuantity.CanShrink = true;
            this.xrSubreportPositionsQuantity.LocationFloat = new DevExpress.Utils.PointFloat(0F, 25F);
            this.xrSubreportPositionsQuantity.Name = "xrSubreportPositionsQuantity";
            this.xrSubreportPositionsQuantity.ReportSource = new XtraReportPositions();
            this.xrSubreportPositionsQuantity.SizeF = new System.Drawing.SizeF(767F, 25F);
            this.xrSubreportPositionsQuantity.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportPositionsQuantity_BeforePrint);
            // 
            // SubBandPrice
            // 
            this.SubBandPrice.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrSubreportPriceLabel,
            this.xrSubreportPositionsPrice,
            this.xrSubreportSummaryCorrection});
            this.SubBandPrice.HeightF = 75F;
            this.SubBandPrice.Name = "SubBandPrice";
            // 
            // xrSubreportPriceLabel
            // 
            this.xrSubreportPriceLabel.CanShrink = true;
            this.xrSubreportPriceLabel.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrSubreportPriceLabel.Name = "xrSubreportPriceLabel";
            this.xrSubreportPriceLabel.ReportSource = new XtraReportCorrectionLabel();
            this.xrSubreportPriceLabel.SizeF = new System.Drawing.SizeF(767F, 25F);
            this.xrSubreportPriceLabel.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportPriceLabel_BeforePrint);
            // 
            // xrSubreportPositionsPrice
            // 
            this.xrSubreportPositionsPrice.CanShrink = true;
            this.xrSubreportPositionsPrice.LocationFloat = new DevExpress.Utils.PointFloat(0F, 25F);
            this.xrSubreportPositionsPrice.Name = "xrSubreportPositionsPrice";
            this.xrSubreportPositionsPrice.ReportSource = new XtraReportPositions();
            this.xrSubreportPositionsPrice.SizeF = new System.Drawing.SizeF(767F, 25F);
            this.xrSubreportPositionsPrice.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportPositionsPrice_BeforePrint);
            // 
            // xrSubreportSummaryCorrection
            // 
            this.xrSubreportSummaryCorrection.CanShrink = true;
            this.xrSubreportSummaryCorrection.LocationFloat = new DevExpress.Utils.PointFloat(0F, 50F);
            this.xrSubreportSummaryCorrection.Name = "xrSubreportSummaryCorrection";
            this.xrSubreportSummaryCorrection.ReportSource = new XtraReportSummary();
            this.xrSubreportSummaryCorrection.SizeF = new System.Drawing.SizeF(767F, 25F);
            this.xrSubreportSummaryCorrection.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportSummaryCorrection_BeforePrint);
            // 
            // SubBandAfter
            // 
            this.SubBandAfter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrSubreportAfterLabel,
            this.xrSubreportSummaryAfter,
            this.xrSubreportPositionsAfter});
            this.SubBandAfter.HeightF = 75F;
            this.SubBandAfter.Name = "SubBandAfter";
            // 
            // xrSubreportAfterLabel
            // 
            this.xrSubreportAfterLabel.CanShrink = true;
            this.xrSubreportAfterLabel.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrSubreportAfterLabel.Name = "xrSubreportAfterLabel";
            this.xrSubreportAfterLabel.ReportSource = new XtraReportCorrectionLabel();
            this.xrSubreportAfterLabel.SizeF = new System.Drawing.SizeF(767F, 25F);
            this.xrSubreportAfterLabel.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportAfterLabel_BeforePrint);
            // 
            // xrSubreportSummaryAfter
            // 
            this.xrSubreportSummaryAfter.CanShrink = true;
            this.xrSubreportSummaryAfter.LocationFloat = new DevExpress.Utils.PointFloat(0F, 50F);
            this.xrSubreportSummaryAfter.Name = "xrSubreportSummaryAfter";
            this.xrSubreportSummaryAfter.ReportSource = new XtraReportSummary();
            this.xrSubreportSummaryAfter.SizeF = new System.Drawing.SizeF(767F, 25F);
            this.xrSubreportSummaryAfter.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportSummaryAfter_BeforePrint);
            // 
            // xrSubreportPositionsAfter
            // 
            this.xrSubreportPositionsAfter.CanShrink = true;
            this.xrSubreportPositionsAfter.LocationFloat = new DevExpress.Utils.PointFloat(0F, 25F);
            this.xrSubreportPositionsAfter.Name = "xrSubreportPositionsAfter";
            this.xrSubreportPositionsAfter.ReportSource = new XtraReportPositions();
            this.xrSubreportPositionsAfter.SizeF = new System.Drawing.SizeF(767F, 25F);
            this.xrSubreportPositionsAfter.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportPositionsAfter_BeforePrint);
            // 
            // SubBandDetails
            // 
            this.SubBandDetails.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrSubreportRemarks,
            this.xrSubreportNote,
            this.xrPanel12,
            this.xrPanel11,
            this.xrPanel9});
            this.SubBandDetails.HeightF = 320F;
            this.SubBandDetails.Name = "SubBandDetails";
            // 
            // xrSubreportRemarks
            // 
            this.xrSubreportRemarks.CanShrink = true;
            this.xrSubreportRemarks.LocationFloat = new DevExpress.Utils.PointFloat(0F, 295F);
            this.xrSubreportRemarks.Name = "xrSubreportRemarks";
            this.xrSubreportRemarks.ReportSource = new XtraReportDescription();
            this.xrSubreportRemarks.SizeF = new System.Drawing.SizeF(767.0001F, 25F);
            this.xrSubreportRemarks.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportRemarks_BeforePrint);
            // 
            // xrSubreportNote
            // 
            this.xrSubreportNote.CanShrink = true;
            this.xrSubreportNote.LocationFloat = new DevExpress.Utils.PointFloat(0F, 270F);
            this.xrSubreportNote.Name = "xrSubreportNote";
            this.xrSubreportNote.ReportSource = new XtraReportDescription();
            this.xrSubreportNote.SizeF = new System.Drawing.SizeF(767.0001F, 25F);
            this.xrSubreportNote.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportNote_BeforePrint);
            // 
            // xrPanel12
            // 
            this.xrPanel12.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrPanel12.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel47});
            this.xrPanel12.LocationFloat = new DevExpress.Utils.PointFloat(417F, 140F);
            this.xrPanel12.Name = "xrPanel12";
            this.xrPanel12.SizeF = new System.Drawing.SizeF(300F, 100F);
            this.xrPanel12.StylePriority.UseBorders = false;
            // 
            // xrLabel47
            // 
            this.xrLabel47.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel47.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrLabel47.LocationFloat = new DevExpress.Utils.PointFloat(2.000019F, 60.47979F);
            this.xrLabel47.Name = "xrLabel47";
            this.xrLabel47.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 4, 100F);
            this.xrLabel47.SizeF = new System.Drawing.SizeF(296F, 38F);
            this.xrLabel47.StylePriority.UseBorders = false;
            this.xrLabel47.StylePriority.UseFont = false;
            this.xrLabel47.StylePriority.UsePadding = false;
            this.xrLabel47.StylePriority.UseTextAlignment = false;
            this.xrLabel47.Text = "nazwisko i podpis osoby upoważnionej do wystawienia dokumentu";
            this.xrLabel47.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomCenter;
            // 
            // xrPanel11
            // 
            this.xrPanel11.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrPanel11.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabelRecivedBy});
            this.xrPanel11.LocationFloat = new DevExpress.Utils.PointFloat(50F, 140F);
            this.xrPanel11.Name = "xrPanel11";
            this.xrPanel11.SizeF = new System.Drawing.SizeF(300F, 100F);
            this.xrPanel11.StylePriority.UseBorders = false;
            // 
            // xrLabelRecivedBy
            // 
            this.xrLabelRecivedBy.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabelRecivedBy.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.xrLabelRecivedBy.LocationFloat = new DevExpress.Utils.PointFloat(1.999998F, 60.95958F);
            this.xrLabelRecivedBy.Name = "xrLabelRecivedBy";
            this.xrLabelRecivedBy.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 4, 100F);
            this.xrLabelRecivedBy.SizeF = new System.Drawing.SizeF(295.9999F, 37.52021F);
            this.xrLabelRecivedBy.StylePriority.UseBorders = false;
            this.xrLabelRecivedBy.StylePriority.UseFont = false;
            this.xrLabelRecivedBy.StylePriority.UsePadding = false;
            this.xrLabelRecivedBy.StylePriority.UseTextAlignment = false;
            this.xrLabelRecivedBy.Text = "Odebrał(a): Anna Przykładowa";
            this.xrLabelRecivedBy.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomCenter;
            // 
            // xrPanel9
            // 
            this.xrPanel9.CanShrink = true;
            this.xrPanel9.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel1,
            this.xrLabelSumInText,
            this.xrLabel43});
            this.xrPanel9.LocationFloat = new DevExpress.Utils.PointFloat(0F, 9.999974F);
            this.xrPanel9.Name = "xrPanel9";
            this.xrPanel9.SizeF = new System.Drawing.SizeF(767F, 97.70832F);
            // 
            // xrPanel1
            // 
            this.xrPanel1.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrPanel1.CanShrink = true;
            this.xrPanel1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanelForNotSettledDocument,
            this.xrLabelToPayLabel,
            this.xrLabelSum,
            this.xrLabelVATLavel,
            this.xrLabelVAT});
            this.xrPanel1.LocationFloat = new DevExpress.Utils.PointFloat(0.0005086263F, 0F);
            this.xrPanel1.Name = "xrPanel1";
            this.xrPanel1.SizeF = new System.Drawing.SizeF(766.9F, 58.54168F);
            this.xrPanel1.StylePriority.UseBorders = false;
            // 
            // xrPanelForNotSettledDocument
            // 
            this.xrPanelForNotSettledDocument.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrPanelForNotSettledDocument.CanShrink = true;
            this.xrPanelForNotSettledDocument.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTable1});
            this.xrPanelForNotSettledDocument.LocationFloat = new DevExpress.Utils.PointFloat(1.999998F, 32.00003F);
            this.xrPanelForNotSettledDocument.Name = "xrPanelForNotSettledDocument";
            this.xrPanelForNotSettledDocument.SizeF = new System.Drawing.SizeF(762.9F, 25.24999F);
            this.xrPanelForNotSettledDocument.StylePriority.UseBorders = false;
            this.xrPanelForNotSettledDocument.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrPanelForNotSettledDocument_BeforePrint);
            // 
            // xrTable1
            // 
            this.xrTable1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrTable1.Name = "xrTable1";
            this.xrTable1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.xrTable1.ProcessHiddenCellMode = DevExpress.XtraReports.UI.ProcessHiddenCellMode.StretchPreviousCell;
            this.xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow1});
            this.xrTable1.SizeF = new System.Drawing.SizeF(762.8999F, 25F);
            this.xrTable1.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrTable1_BeforePrint);
            // 
            // xrTableRow1
            // 
            this.xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCellIsSettled,
            this.xrTableCellNotSettledPaidLabel,
            this.xrTableCellNotSettledPaid,
            this.xrTableCellNotSettledLeftToPayLabel,
            this.xrTableCellNotSettledLeftToPay});
            this.xrTableRow1.Name = "xrTableRow1";
            this.xrTableRow1.Weight = 1D;
            // 
            // xrTableCellIsSettled
            // 
            this.xrTableCellIsSettled.Font = new DevExpress.Drawing.DXFont("Arial", 12F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCellIsSettled.Multiline = true;
            this.xrTableCellIsSettled.Name = "xrTableCellIsSettled";
            this.xrTableCellIsSettled.StylePriority.UseFont = false;
            this.xrTableCellIsSettled.Text = "ZAPŁACONO";
            this.xrTableCellIsSettled.Weight = 0.42243405898161757D;
            // 
            // xrTableCellNotSettledPaidLabel
            // 
            this.xrTableCellNotSettledPaidLabel.Font = new DevExpress.Drawing.DXFont("Arial", 11F);
            this.xrTableCellNotSettledPaidLabel.Multiline = true;
            this.xrTableCellNotSettledPaidLabel.Name = "xrTableCellNotSettledPaidLabel";
            this.xrTableCellNotSettledPaidLabel.StylePriority.UseFont = false;
            this.xrTableCellNotSettledPaidLabel.Text = "Zapłacono:";
            this.xrTableCellNotSettledPaidLabel.Weight = 0.31183644560134005D;
            // 
            // xrTableCellNotSettledPaid
            // 
            this.xrTableCellNotSettledPaid.Font = new DevExpress.Drawing.DXFont("Arial", 12F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCellNotSettledPaid.Multiline = true;
            this.xrTableCellNotSettledPaid.Name = "xrTableCellNotSettledPaid";
            this.xrTableCellNotSettledPaid.StylePriority.UseFont = false;
            this.xrTableCellNotSettledPaid.Text = "88,00 PLN";
            this.xrTableCellNotSettledPaid.Weight = 0.4467497595075327D;
            // 
            // xrTableCellNotSettledLeftToPayLabel
            // 
            this.xrTableCellNotSettledLeftToPayLabel.Font = new DevExpress.Drawing.DXFont("Arial", 11F);
            this.xrTableCellNotSettledLeftToPayLabel.Multiline = true;
            this.xrTableCellNotSettledLeftToPayLabel.Name = "xrTableCellNotSettledLeftToPayLabel";
            this.xrTableCellNotSettledLeftToPayLabel.StylePriority.UseFont = false;
            this.xrTableCellNotSettledLeftToPayLabel.Text = "Pozostało do zapłaty:";
            this.xrTableCellNotSettledLeftToPayLabel.Weight = 0.5899850048226501D;
            // 
            // xrTableCellNotSettledLeftToPay
            // 
            this.xrTableCellNotSettledLeftToPay.Font = new DevExpress.Drawing.DXFont("Arial", 12F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableCellNotSettledLeftToPay.Multiline = true;
            this.xrTableCellNotSettledLeftToPay.Name = "xrTableCellNotSettledLeftToPay";
            this.xrTableCellNotSettledLeftToPay.StylePriority.UseFont = false;
            this.xrTableCellNotSettledLeftToPay.Text = "88,00 PLN";
            this.xrTableCellNotSettledLeftToPay.Weight = 1.2289947310868596D;
            // 
            // xrLabelToPayLabel
            // 
            this.xrLabelToPayLabel.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabelToPayLabel.Font = new DevExpress.Drawing.DXFont("Arial", 11F);
            this.xrLabelToPayLabel.LocationFloat = new DevExpress.Utils.PointFloat(2F, 2F);
            this.xrLabelToPayLabel.Name = "xrLabelToPayLabel";
            this.xrLabelToPayLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelToPayLabel.SizeF = new System.Drawing.SizeF(145F, 30F);
            this.xrLabelToPayLabel.StylePriority.UseBorders = false;
            this.xrLabelToPayLabel.StylePriority.UseFont = false;
            this.xrLabelToPayLabel.StylePriority.UseTextAlignment = false;
            this.xrLabelToPayLabel.Text = "Razem do zapłaty:";
            this.xrLabelToPayLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabelSum
            // 
            this.xrLabelSum.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabelSum.Font = new DevExpress.Drawing.DXFont("Arial", 12F, DevExpress.Drawing.DXFontStyle.Bold, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] {
            new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(238)))});
            this.xrLabelSum.LocationFloat = new DevExpress.Utils.PointFloat(146.9999F, 2.000013F);
            this.xrLabelSum.Name = "xrLabelSum";
            this.xrLabelSum.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelSum.SizeF = new System.Drawing.SizeF(155.3335F, 29.99999F);
            this.xrLabelSum.StylePriority.UseBorders = false;
            this.xrLabelSum.StylePriority.UseFont = false;
            this.xrLabelSum.StylePriority.UseTextAlignment = false;
            this.xrLabelSum.Text = "88,00 PLN";
            this.xrLabelSum.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabelVATLavel
            // 
            this.xrLabelVATLavel.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabelVATLavel.Font = new DevExpress.Drawing.DXFont("Arial", 11F);
            this.xrLabelVATLavel.LocationFloat = new DevExpress.Utils.PointFloat(302.3333F, 2F);
            this.xrLabelVATLavel.Name = "xrLabelVATLavel";
            this.xrLabelVATLavel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelVATLavel.SizeF = new System.Drawing.SizeF(240F, 30F);
            this.xrLabelVATLavel.StylePriority.UseBorders = false;
            this.xrLabelVATLavel.StylePriority.UseFont = false;
            this.xrLabelVATLavel.StylePriority.UseTextAlignment = false;
            this.xrLabelVATLavel.Text = "w tym zwiększenie podatku VAT:";
            this.xrLabelVATLavel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabelVAT
            // 
            this.xrLabelVAT.AutoWidth = true;
            this.xrLabelVAT.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabelVAT.Font = new DevExpress.Drawing.DXFont("Arial", 12F, DevExpress.Drawing.DXFontStyle.Bold, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] {
            new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(238)))});
            this.xrLabelVAT.LocationFloat = new DevExpress.Utils.PointFloat(542.3333F, 2.000013F);
            this.xrLabelVAT.Name = "xrLabelVAT";
            this.xrLabelVAT.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelVAT.SizeF = new System.Drawing.SizeF(195.4834F, 30F);
            this.xrLabelVAT.StylePriority.UseBorders = false;
            this.xrLabelVAT.StylePriority.UseFont = false;
            this.xrLabelVAT.StylePriority.UseTextAlignment = false;
            this.xrLabelVAT.Text = "88,00 PLN";
            this.xrLabelVAT.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabelSumInText
            // 
            this.xrLabelSumInText.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrLabelSumInText.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            this.xrLabelSumInText.LocationFloat = new DevExpress.Utils.PointFloat(64.99999F, 72.08334F);
            this.xrLabelSumInText.Name = "xrLabelSumInText";
            this.xrLabelSumInText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelSumInText.SizeF = new System.Drawing.SizeF(702.0001F, 23F);
            this.xrLabelSumInText.StylePriority.UseBorders = false;
            this.xrLabelSumInText.StylePriority.UseFont = false;
            this.xrLabelSumInText.StylePriority.UseTextAlignment = false;
            this.xrLabelSumInText.Text = "osiemdziesiąt osiem złotych 00/100";
            this.xrLabelSumInText.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel43
            // 
            this.xrLabel43.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrLabel43.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            this.xrLabel43.LocationFloat = new DevExpress.Utils.PointFloat(0F, 72.08334F);
            this.xrLabel43.Name = "xrLabel43";
            this.xrLabel43.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel43.SizeF = new System.Drawing.SizeF(65F, 23F);
            this.xrLabel43.StylePriority.UseBorders = false;
            this.xrLabel43.StylePriority.UseFont = false;
            this.xrLabel43.StylePriority.UseTextAlignment = false;
            this.xrLabel43.Text = "Słownie:";
            this.xrLabel43.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // TopMargin
            // 
            this.TopMargin.HeightF = 35F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 31F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // ReportHeader
            // 
            this.ReportHeader.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.ReportHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrSubreportCorrectionDetails,
            this.xrSubreportHeader});
            this.ReportHeader.HeightF = 50F;
            this.ReportHeader.Name = "ReportHeader";
            this.ReportHeader.StylePriority.UseBorders = false;
            // 
            // xrSubreportCorrectionDetails
            // 
            this.xrSubreportCorrectionDetails.CanShrink = true;
            this.xrSubreportCorrectionDetails.LocationFloat = new DevExpress.Utils.PointFloat(0F, 25F);
            this.xrSubreportCorrectionDetails.Name = "xrSubreportCorrectionDetails";
            this.xrSubreportCorrectionDetails.ReportSource = new XtraReportCorrectionDetails();
            this.xrSubreportCorrectionDetails.SizeF = new System.Drawing.SizeF(767.0001F, 25F);
            this.xrSubreportCorrectionDetails.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportCorrectionDetails_BeforePrint);
            // 
            // xrSubreportHeader
            // 
            this.xrSubreportHeader.LocationFloat = new DevExpress.Utils.PointFloat(6.357829E-05F, 0F);
            this.xrSubreportHeader.Name = "xrSubreportHeader";
            this.xrSubreportHeader.ReportSource = new XtraReportHeader();
            this.xrSubreportHeader.SizeF = new System.Drawing.SizeF(767F, 25F);
            this.xrSubreportHeader.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportHeader_BeforePrint);
            // 
            // PageFooter
            // 
            this.PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrSubreportFooter,
            this.xrPanel7,
            this.xrLine1});
            this.PageFooter.HeightF = 45.00001F;
            this.PageFooter.Name = "PageFooter";
            // 
            // xrSubreportFooter
            // 
            this.xrSubreportFooter.CanShrink = true;
            this.xrSubreportFooter.LocationFloat = new DevExpress.Utils.PointFloat(0.0003814697F, 10.00002F);
            this.xrSubreportFooter.Name = "xrSubreportFooter";
            this.xrSubreportFooter.ReportSource = new XtraReportDescription();
            this.xrSubreportFooter.SizeF = new System.Drawing.SizeF(767.0001F, 25F);
            this.xrSubreportFooter.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportFooter_BeforePrint);
            // 
            // xrPanel7
            // 
            this.xrPanel7.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel30,
            this.xrPageInfo1,
            this.xrLabel29});
            this.xrPanel7.LocationFloat = new DevExpress.Utils.PointFloat(0.0004874335F, 35.00001F);
            this.xrPanel7.Name = "xrPanel7";
            this.xrPanel7.SizeF = new System.Drawing.SizeF(767F, 10F);
            // 
            // xrLabel30
            // 
            this.xrLabel30.Font = new DevExpress.Drawing.DXFont("Arial", 5.25F);
            this.xrLabel30.LocationFloat = new DevExpress.Utils.PointFloat(661.6237F, 0F);
            this.xrLabel30.Name = "xrLabel30";
            this.xrLabel30.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel30.SizeF = new System.Drawing.SizeF(55F, 10F);
            this.xrLabel30.StylePriority.UseFont = false;
            this.xrLabel30.StylePriority.UsePadding = false;
            this.xrLabel30.StylePriority.UseTextAlignment = false;
            this.xrLabel30.Text = "Strona";
            this.xrLabel30.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrPageInfo1
            // 
            this.xrPageInfo1.Font = new DevExpress.Drawing.DXFont("Arial", 5.25F);
            this.xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(717.0001F, 0F);
            this.xrPageInfo1.Name = "xrPageInfo1";
            this.xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPageInfo1.SizeF = new System.Drawing.SizeF(50F, 10F);
            this.xrPageInfo1.StylePriority.UseFont = false;
            this.xrPageInfo1.StylePriority.UsePadding = false;
            this.xrPageInfo1.StylePriority.UseTextAlignment = false;
            this.xrPageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel29
            // 
            this.xrLabel29.Font = new DevExpress.Drawing.DXFont("Arial", 5.25F, DevExpress.Drawing.DXFontStyle.Regular, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] {
            new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(238)))});
            this.xrLabel29.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel29.Name = "xrLabel29";
            this.xrLabel29.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel29.SizeF = new System.Drawing.SizeF(120F, 10F);
            this.xrLabel29.StylePriority.UseFont = false;
            this.xrLabel29.StylePriority.UseTextAlignment = false;
            this.xrLabel29.Text = "Druk: Lorvomex WebAPI";
            this.xrLabel29.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLine1
            // 
            this.xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(7.064254E-05F, 5.000022F);
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.SizeF = new System.Drawing.SizeF(767F, 5F);
            // 
            // ReportFooter
            // 
            this.ReportFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrSubreportSettlementSummary,
            this.xrSubreportSettlement,
            this.xrSubreportDimensions});
            this.ReportFooter.HeightF = 75F;
            this.ReportFooter.Name = "ReportFooter";
            // 
            // xrSubreportSettlementSummary
            // 
            this.xrSubreportSettlementSummary.CanShrink = true;
            this.xrSubreportSettlementSummary.LocationFloat = new DevExpress.Utils.PointFloat(0F, 50F);
            this.xrSubreportSettlementSummary.Name = "xrSubreportSettlementSummary";
            this.xrSubreportSettlementSummary.ReportSource = new XtraReportSettlementSummary();
            this.xrSubreportSettlementSummary.SizeF = new System.Drawing.SizeF(767.0001F, 25F);
            this.xrSubreportSettlementSummary.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportSettlementSummary_BeforePrint);
            // 
            // xrSubreportSettlement
            // 
            this.xrSubreportSettlement.CanShrink = true;
            this.xrSubreportSettlement.LocationFloat = new DevExpress.Utils.PointFloat(0F, 25F);
            this.xrSubreportSettlement.Name = "xrSubreportSettlement";
            this.xrSubreportSettlement.ReportSource = new XtraReportSettlements();
            this.xrSubreportSettlement.SizeF = new System.Drawing.SizeF(767.0001F, 25F);
            this.xrSubreportSettlement.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportSettlement_BeforePrint);
            // 
            // xrSubreportDimensions
            // 
            this.xrSubreportDimensions.CanShrink = true;
            this.xrSubreportDimensions.LocationFloat = new DevExpress.Utils.PointFloat(0.0004847845F, 0F);
            this.xrSubreportDimensions.Name = "xrSubreportDimensions";
            this.xrSubreportDimensions.ReportSource = new XtraReportDimensions();
            this.xrSubreportDimensions.SizeF = new System.Drawing.SizeF(767.0001F, 25F);
            this.xrSubreportDimensions.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportDimensions_BeforePrint);
            // 
            // XtraReportCorrection
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.ReportHeader,
            this.PageFooter,
            this.ReportFooter});
            this.Margins = new DevExpress.Drawing.DXMargins(30F, 30F, 35F, 31F);
            this.PageHeight = 1169;
            this.PageWidth = 827;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.Version = "22.2";
            this.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xtraReportCorrection_BeforePrint);
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
