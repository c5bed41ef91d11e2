/*
 * Prints a sales document as an A4 DevExpress report assembled from subreports placed in the
 * report header, detail, page footer and report footer bands. The constructor builds the layout
 * and keeps a money helper and a settings provider. Initialize then stores the document view
 * model, which every BeforePrint handler reads, so it must be called before printing. During
 * printing, each subreport's handler casts its ReportSource to its concrete subreport type and
 * passes document data in. It sets Cancel to hide a section when its data is empty or a base-class
 * print parameter turns it off.
 */
using System.ComponentModel;
using DevExpress.XtraReports.UI;
using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Module.Sales.Reports
{
	public class XtraReportDocument : XtraReportBaseSale
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Null until Initialize runs; each handler dereferences it, so printing an uninitialised
        /// report throws NullReferenceException.
        /// </summary>
        private ViewModels.Document document;
        /// <summary>
        /// Converts the gross value to words, with or without an explicit currency code.
        /// </summary>
        private readonly Base.Interfaces.IMoneyHelper moneyHelper;
        /// <summary>
        /// Queried under the "RPX" section for the logo path, remarks and footer text each time the
        /// matching handler runs.
        /// </summary>
        private readonly Base.Interfaces.ISettingsProvider settingsProvider;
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
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportPositions;
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportSummary;
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportNote;
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportRemarks;
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportFooter;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportDimensions;
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportSettlements;
        private DevExpress.XtraReports.UI.XRSubreport xrSubreportSettlementSummary;
        private DevExpress.XtraReports.UI.SubBand SubBand1;
        /// <summary>
        /// Holds xrTable1; when PrintLeftToPay is off, cancelling this panel hides the whole paid
        /// and left-to-pay row.
        /// </summary>
        private XRPanel xrPanelForNotSettledDocument;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        /// <summary>
        /// Row order: settled marker, left-to-pay caption, left-to-pay amount, paid caption, paid
        /// amount; xrTable1_BeforePrint toggles their visibility.
        /// </summary>
        private XRTableCell xrTableCellIsSettled;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCellNotSettledLeftToPay;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCellNotSettledToPay;
        private XRSubreport xrSubreportReceiptNumber;
        private XRSubreport xrSubreportAdvancePositions;
        private XRSubreport xrSubreportLSettlementAdvances;

        /// <summary>
        /// Services are stored before InitializeComponent, although handlers use them only at print
        /// time.
        /// </summary>
        public XtraReportDocument(Base.Interfaces.IMoneyHelper moneyHelper, Base.Interfaces.ISettingsProvider settingsProvider)
        {
            this.moneyHelper = moneyHelper;
            this.settingsProvider = settingsProvider;
            InitializeComponent();
        }

        /// <summary>
        /// Returns this so creation and initialisation can be chained, e.g. new
        /// XtraReportDocument(m, s).Initialize(doc).
        /// </summary>
        internal XtraReportDocument Initialize(ViewModels.Document document)
        {
            this.document = document;
            return this;
        }

        /// <summary>
        /// Report-level handler that fills the recipient signature caption, the total and the total
        /// in words.
        /// </summary>
        private void xtraReportDocument_BeforePrint(object sender, CancelEventArgs e)
        {
            if (!string.IsNullOrEmpty(document.ReceivedBy))
            {
                // A non-empty ReceivedBy is printed after the prefix. Otherwise a placeholder
                // caption for the authorised recipient's name and signature is shown.
                xrLabelRecivedBy.Text = string.Format("Odebrał(a): {0}", document.ReceivedBy);
            }
            else
            {
                xrLabelRecivedBy.Text = "nazwisko i podpis osoby upoważnionej do odebrania dokumentu";
            }

            // "n2" follows the current culture. GrossValue 88 with an empty Currency gives "88,00
            // PLN" under a Polish culture and "88.00 PLN" under en-US.
            xrLabelSum.Text = string.Format("{0} {1}", document.GrossValue.ToString("n2"), string.IsNullOrEmpty(document.Currency) ? "PLN" : document.Currency);

            // An empty currency calls the one-argument overload, so the helper picks the wording's
            // currency itself rather than using the "PLN" fallback above.
            if (string.IsNullOrEmpty(document.Currency))
            {
                xrLabelSumInText.Text = moneyHelper.AmountToWords(document.GrossValue);
            }
            else
            {
                xrLabelSumInText.Text = moneyHelper.AmountToWords(document.GrossValue, document.Currency);
            }
        }

        private void xrSubreportHeader_BeforePrint(object sender, CancelEventArgs e)
        {
            string logoPath;
            // The TryGetString result is ignored, so a missing setting passes whatever the
            // provider left in logoPath.
            settingsProvider.TryGetString("RPX", "LogoPath", out logoPath);
            ((XtraReportHeader)((XRSubreport)sender).ReportSource).FillData(document, logoPath, OperationDateFormat, DocumentStatus, DocumentStatusText);
        }

        private void xrSubreportHeaderDetails_BeforePrint(object sender, CancelEventArgs e)
        {
            ((XtraReportHeaderDetails)((XRSubreport)sender).ReportSource).FillData(document, PrintExecutiveContractor);
        }

        private void xrSubreportPayment_BeforePrint(object sender, CancelEventArgs e)
        {
            ((XtraReportPayment)((XRSubreport)sender).ReportSource).FillData(document);
        }

        private void xrSubreportDescription_BeforePrint(object sender, CancelEventArgs e)
        {
            // Cancelling skips the subreport when there is no description text.
            if (string.IsNullOrEmpty(document.Description))
            {
                e.Cancel = true;
                return;
            }

            ((XtraReportDescription)((XRSubreport)sender).ReportSource).FillData(document.Description, true, false);
        }

        private void xrSubreportNote_BeforePrint(object sender, CancelEventArgs e)
        {
            // The note prints only when the base-class PrintNote flag is set and the note has
            // text.
            if (!PrintNote || string.IsNullOrEmpty(document.Note))
            {
                e.Cancel = true;
                return;
            }

            ((XtraReportDescription)((XRSubreport)sender).ReportSource).FillData(document.Note, true, false);
        }

        /// <summary>
        /// Positions and summary both receive the same PrintDiscountColumns value.
        /// </summary>
        private void xrSubreportPositions_BeforePrint(object sender, CancelEventArgs e)
        {
            ((XtraReportPositions)((XRSubreport)sender).ReportSource).FillData(document, PrintDiscountColumns);
        }

        private void xrSubreportSummary_BeforePrint(object sender, CancelEventArgs e)
        {
            ((XtraReportSummary)((XRSubreport)sender).ReportSource).FillData(document, PrintDiscountColumns);
        }

        private void xrSubreportRemarks_BeforePrint(object sender, CancelEventArgs e)
        {
            string remarks;
            // A missing key or an empty value both hide the remarks. Remarks use the description
            // subreport with flags false, false, while description and note use true, false.
            if (!settingsProvider.TryGetString("RPX", "Sale_Remarks", out remarks) || string.IsNullOrEmpty(remarks))
            {
                e.Cancel = true;
                return;
            }

            ((XtraReportDescription)((XRSubreport)sender).ReportSource).FillData(remarks, false, false);
        }

        private void xrSubreportFooter_BeforePrint(object sender, CancelEventArgs e)
        {
            string footer;
            // The footer subreport sits in PageFooter, so this lookup runs for every printed page.
            // It passes flags false, true.
            if (!settingsProvider.TryGetString("RPX", "Sale_Footer", out footer) || string.IsNullOrEmpty(footer))
            {
                e.Cancel = true;
                return;
            }

            ((XtraReportDescription)((XRSubreport)sender).ReportSource).FillData(footer, false, true);
        }

        private void xrSubreportDimensions_BeforePrint(object sender, CancelEventArgs e)
        {
            // Setting Cancel hides the subreport when there are no dimension entries.
            if (document.Dimensions == null || document.Dimensions.Count == 0)
            {
                e.Cancel = true;
            }

            ((Common.Reports.XtraReportDimensions)((XRSubreport)sender).ReportSource).FillData(document.Dimensions);
        }

        private void xrSubreportSettlements_BeforePrint(object sender, CancelEventArgs e)
        {
            // Shown only when the NotSettledDocuments parameter is not None and settlements exist.
            // The parameter value is also passed on to FillData.
            if (NotSettledDocuments == enumPrintParameterNotSettledDocuments.None || document.Settlements == null || document.Settlements.Count == 0)
            {
                e.Cancel = true;
            }

            ((XtraReportSettlements)((XRSubreport)sender).ReportSource).FillData(NotSettledDocuments, document, document.Settlements);
        }

        private void xrSubreportSettlementSummary_BeforePrint(object sender, CancelEventArgs e)
        {
            // Shares SubBand1 with the settlements list. KeepTogether on that sub-band asks the
            // engine to keep both on one page.
            if (NotSettledDocuments == enumPrintParameterNotSettledDocuments.None || document.SummarySettlement == null || document.SummarySettlement.Count == 0)
            {
                e.Cancel = true;
            }

            ((XtraReportSettlementSummary)((XRSubreport)sender).ReportSource).FillData(document.SummarySettlement);
        }

        private void xrTable1_BeforePrint(object sender, CancelEventArgs e)
        {
            // For these four type codes the whole table is hidden unless the document is a final
            // invoice.
            if ((document.Type == 134 || document.Type == 150 || document.Type == 136 || document.Type == 152) && !document.IsFinalInvoice)
            {
                e.Cancel = true;
                return;
            }

            // A settled document shows only the settled marker. An unsettled one hides that marker
            // and decides the remaining cells below.
            if (document.IsSettled)
            {
                xrTableCell1.Visible = false;
                xrTableCell2.Visible = false;
                xrTableCellNotSettledLeftToPay.Visible = false;
                xrTableCellNotSettledToPay.Visible = false;
            }
            else
            {
                xrTableCellIsSettled.Visible = false;
            }

            // Both amounts must be present on an unsettled document. For example, LeftToPay 50,
            // Paid 38 and Currency "EUR" print "50,00 EUR" and "38,00 EUR" under a Polish culture.
            if (document.LeftToPayValue.HasValue && document.PaidValue.HasValue && !document.IsSettled)
            {
                xrTableCellIsSettled.Visible = false;
                xrTableCellNotSettledLeftToPay.Text = string.Format("{0} {1}", document.LeftToPayValue.Value.ToString("n2"), string.IsNullOrEmpty(document.Currency) ? "PLN" : document.Currency);
                xrTableCellNotSettledToPay.Text = string.Format("{0} {1}", document.PaidValue.Value.ToString("n2"), string.IsNullOrEmpty(document.Currency) ? "PLN" : document.Currency);
                return;
            }

            // Reached when the document is settled or either amount is missing. With
            // ProcessHiddenCellMode.StretchPreviousCell, visible cells widen into the space of
            // hidden ones.
            xrTableCell1.Visible = false;
            xrTableCell2.Visible = false;
            xrTableCellNotSettledLeftToPay.Visible = false;
            xrTableCellNotSettledToPay.Visible = false;
        }

        private void xrLabelToPayLabel_BeforePrint(object sender, CancelEventArgs e)
        {
            // For two of the four type codes on a non-final document, the total's caption becomes
            // the same "paid" caption as xrTableCell1, right-aligned.
            if ((document.Type == 136 || document.Type == 152) && !document.IsFinalInvoice)
            {
                xrLabelToPayLabel.Text = "Zapłacono:";
                xrLabelToPayLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            }
        }

        private void xrPanelForNotSettledDocument_BeforePrint(object sender, CancelEventArgs e)
        {
            // Set through the panel's own BeforePrint, so the base-class PrintLeftToPay flag
            // overrides the table's visibility logic.
            if (!PrintLeftToPay)
            {
                e.Cancel = true;
            }
        }

        private void xrSubreportReceiptCode_BeforePrint(object sender, CancelEventArgs e)
        {
            // A receipt number of "0" counts as absent, the same as an empty one.
            // InitializeComponent wires this handler to xrSubreportReceiptNumber.
            if (!PrintReceiptNumber || string.IsNullOrEmpty(document.ReceiptNumber) || "0".Equals(document.ReceiptNumber))
            {
                e.Cancel = true;
            }

            ((XtraReportReceiptNumber)((XRSubreport)sender).ReportSource).FillData(document.ReceiptNumber);
        }

        private void xrSubreportAdvancePositions_BeforePrint(object sender, CancelEventArgs e)
        {
            // Prints only for a Type value that has a named member in
            // enumAdvancePaymentDocumentCharacters. Enum.IsDefined matches by numeric value
            // against the enum's underlying type.
            if (!System.Enum.IsDefined(typeof(Services.enumAdvancePaymentDocumentCharacters), document.Type))
            {
                e.Cancel = true;
                return;
            }

            ((XtraReportAdvancePositions)((XRSubreport)sender).ReportSource).FillData(document);
        }

        private void xrSubreportLSettlementAdvances_BeforePrint(object sender, CancelEventArgs e)
        {
            // Only null hides the section; a non-null empty LinkedAdvances still prints the
            // subreport.
            if (document.LinkedAdvances == null)
            {
                e.Cancel = true;
                return;
            }

            ((XtraReportPreviousAdvancesSettlement)((XRSubreport)sender).ReportSource).FillData(document);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on explicit disposal. The base class then
            // disposes the report in both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.Detail = new DevExpress.XtraReports.UI.DetailBand();
			this.xrSubreportLSettlementAdvances = new DevExpress.XtraReports.UI.XRSubreport();
			this.xrSubreportAdvancePositions = new DevExpress.XtraReports.UI.XRSubreport();
			this.xrSubreportReceiptNumber = new DevExpress.XtraReports.UI.XRSubreport();
			this.xrSubreportRemarks = new DevExpress.XtraReports.UI.XRSubreport();
			this.xrSubreportNote = new DevExpress.XtraReports.UI.XRSubreport();
			this.xrSubreportSummary = new DevExpress.XtraReports.UI.XRSubreport();
			this.xrSubreportPositions = new DevExpress.XtraReports.UI.XRSubreport();
			this.xrSubreportDescription = new DevExpress.XtraReports.UI.XRSubreport();
			this.xrSubreportPayment = new DevExpress.XtraReports.UI.XRSubreport();
			this.xrSubreportHeaderDetails = new DevExpress.XtraReports.UI.XRSubreport();
			this.xrPanel12 = new DevExpress.XtraReports.UI.XRPanel();
			this.xrLabel47 = new DevExpress.XtraReports.UI.XRLabel();
			this.xrPanel11 = new DevExpress.XtraReports.UI.XRPanel();
			this.xrLabelRecivedBy = new DevExpress.XtraReports.UI.XRLabel();
			this.xrPanel9 = new DevExpress.XtraReports.UI.XRPanel();
			this.xrPanelForNotSettledDocument = new DevExpress.XtraReports.UI.XRPanel();
			this.xrTable1 = new DevExpress.XtraReports.UI.XRTable();
			this.xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
			this.xrTableCellIsSettled = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCellNotSettledLeftToPay = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCellNotSettledToPay = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrLabelSumInText = new DevExpress.XtraReports.UI.XRLabel();
			this.xrLabel43 = new DevExpress.XtraReports.UI.XRLabel();
			this.xrLabelSum = new DevExpress.XtraReports.UI.XRLabel();
			this.xrLabelToPayLabel = new DevExpress.XtraReports.UI.XRLabel();
			this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
			this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
			this.ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
			this.xrSubreportHeader = new DevExpress.XtraReports.UI.XRSubreport();
			this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
			this.xrSubreportFooter = new DevExpress.XtraReports.UI.XRSubreport();
			this.xrPanel7 = new DevExpress.XtraReports.UI.XRPanel();
			this.xrLabel30 = new DevExpress.XtraReports.UI.XRLabel();
			this.xrPageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
			this.xrLabel29 = new DevExpress.XtraReports.UI.XRLabel();
			this.xrLine1 = new DevExpress.XtraReports.UI.XRLine();
			this.ReportFooter = new DevExpress.XtraReports.UI.ReportFooterBand();
			this.xrSubreportDimensions = new DevExpress.XtraReports.UI.XRSubreport();
			this.SubBand1 = new DevExpress.XtraReports.UI.SubBand();
			this.xrSubreportSettlementSummary = new DevExpress.XtraReports.UI.XRSubreport();
			this.xrSubreportSettlements = new DevExpress.XtraReports.UI.XRSubreport();
			((System.ComponentModel.ISupportInitialize)(this.xrTable1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			// 
			// Detail
			// 
			this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
			this.xrSubreportLSettlementAdvances,
			this.xrSubreportAdvancePositions,
			this.xrSubreportReceiptNumber,
			this.xrSubreportRemarks,
			this.xrSubreportNote,
			this.xrSubreportSummary,
			this.xrSubreportPositions,
			this.xrSubreportDescription,
			this.xrSubreportPayment,
			this.xrSubreportHeaderDetails,
			this.xrPanel12,
			this.xrPanel11,
			this.xrPanel9});
			this.Detail.HeightF = 438.5417F;
			this.Detail.Name = "Detail";
			this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
			this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// xrSubreportLSettlementAdvances
			// 
			this.xrSubreportLSettlementAdvances.CanShrink = true;
			this.xrSubreportLSettlementAdvances.LocationFloat = new DevExpress.Utils.PointFloat(0F, 215F);
			this.xrSubreportLSettlementAdvances.Name = "xrSubreportLSettlementAdvances";
			this.xrSubreportLSettlementAdvances.ReportSource = new XtraReportPreviousAdvancesSettlement();
			this.xrSubreportLSettlementAdvances.SizeF = new System.Drawing.SizeF(766.9994F, 23F);
			this.xrSubreportLSettlementAdvances.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportLSettlementAdvances_BeforePrint);
			// 
			// xrSubreportAdvancePositions
			// 
			this.xrSubreportAdvancePositions.CanShrink = true;
			this.xrSubreportAdvancePositions.LocationFloat = new DevExpress.Utils.PointFloat(0F, 100F);
			this.xrSubreportAdvancePositions.Name = "xrSubreportAdvancePositions";
			this.xrSubreportAdvancePositions.ReportSource = new XtraReportAdvancePositions();
			this.xrSubreportAdvancePositions.SizeF = new System.Drawing.SizeF(767F, 25F);
			this.xrSubreportAdvancePositions.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportAdvancePositions_BeforePrint);
			// 
			// xrSubreportReceiptNumber
			// 
			this.xrSubreportReceiptNumber.CanShrink = true;
			this.xrSubreportReceiptNumber.LocationFloat = new DevExpress.Utils.PointFloat(0F, 238F);
			this.xrSubreportReceiptNumber.Name = "xrSubreportReceiptNumber";
			this.xrSubreportReceiptNumber.ReportSource = new XtraReportReceiptNumber();
			this.xrSubreportReceiptNumber.SizeF = new System.Drawing.SizeF(766.9994F, 23F);
			this.xrSubreportReceiptNumber.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportReceiptCode_BeforePrint);
			// 
			// xrSubreportRemarks
			// 
			this.xrSubreportRemarks.CanShrink = true;
			this.xrSubreportRemarks.LocationFloat = new DevExpress.Utils.PointFloat(0F, 413.5417F);
			this.xrSubreportRemarks.Name = "xrSubreportRemarks";
			this.xrSubreportRemarks.ReportSource = new XtraReportDescription();
			this.xrSubreportRemarks.SizeF = new System.Drawing.SizeF(767.0001F, 25F);
			this.xrSubreportRemarks.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportRemarks_BeforePrint);
			// 
			// xrSubreportNote
			// 
			this.xrSubreportNote.CanShrink = true;
			this.xrSubreportNote.LocationFloat = new DevExpress.Utils.PointFloat(0F, 388.5417F);
			this.xrSubreportNote.Name = "xrSubreportNote";
			this.xrSubreportNote.ReportSource = new XtraReportDescription();
			this.xrSubreportNote.SizeF = new System.Drawing.SizeF(767.0001F, 25F);
			this.xrSubreportNote.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportNote_BeforePrint);
			// 
			// xrSubreportSummary
			// 
			this.xrSubreportSummary.LocationFloat = new DevExpress.Utils.PointFloat(0F, 125F);
			this.xrSubreportSummary.Name = "xrSubreportSummary";
			this.xrSubreportSummary.ReportSource = new XtraReportSummary();
			this.xrSubreportSummary.SizeF = new System.Drawing.SizeF(767F, 25F);
			this.xrSubreportSummary.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportSummary_BeforePrint);
			// 
			// xrSubreportPositions
			// 
			this.xrSubreportPositions.LocationFloat = new DevExpress.Utils.PointFloat(0F, 75F);
			this.xrSubreportPositions.Name = "xrSubreportPositions";
			this.xrSubreportPositions.ReportSource = new XtraReportPositions();
			this.xrSubreportPositions.SizeF = new System.Drawing.SizeF(767F, 25F);
			this.xrSubreportPositions.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportPositions_BeforePrint);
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
			// xrPanel12
			// 
			this.xrPanel12.Borders = DevExpress.XtraPrinting.BorderSide.All;
			this.xrPanel12.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
			this.xrLabel47});
			this.xrPanel12.LocationFloat = new DevExpress.Utils.PointFloat(417F, 278F);
			this.xrPanel12.Name = "xrPanel12";
			this.xrPanel12.SizeF = new System.Drawing.SizeF(300F, 100F);
			this.xrPanel12.StylePriority.UseBorders = false;
			// 
			// xrLabel47
			// 
			this.xrLabel47.Borders = DevExpress.XtraPrinting.BorderSide.None;
			this.xrLabel47.Font = new System.Drawing.Font("Arial", 8F);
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
			this.xrPanel11.LocationFloat = new DevExpress.Utils.PointFloat(50F, 276.4798F);
			this.xrPanel11.Name = "xrPanel11";
			this.xrPanel11.SizeF = new System.Drawing.SizeF(300F, 100F);
			this.xrPanel11.StylePriority.UseBorders = false;
			// 
			// xrLabelRecivedBy
			// 
			this.xrLabelRecivedBy.Borders = DevExpress.XtraPrinting.BorderSide.None;
			this.xrLabelRecivedBy.Font = new System.Drawing.Font("Arial", 8F);
			this.xrLabelRecivedBy.LocationFloat = new DevExpress.Utils.PointFloat(1.999998F, 60.4798F);
			this.xrLabelRecivedBy.Name = "xrLabelRecivedBy";
			this.xrLabelRecivedBy.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 4, 100F);
			this.xrLabelRecivedBy.SizeF = new System.Drawing.SizeF(295.9999F, 37.52021F);
			this.xrLabelRecivedBy.StylePriority.UseBorders = false;
			this.xrLabelRecivedBy.StylePriority.UseFont = false;
			this.xrLabelRecivedBy.StylePriority.UsePadding = false;
			this.xrLabelRecivedBy.StylePriority.UseTextAlignment = false;
			this.xrLabelRecivedBy.Text = "Odebrał(a): Adam Przykładowy";
			this.xrLabelRecivedBy.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomCenter;
			// 
			// xrPanel9
			// 
			this.xrPanel9.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
			this.xrPanelForNotSettledDocument,
			this.xrLabelSumInText,
			this.xrLabel43,
			this.xrLabelSum,
			this.xrLabelToPayLabel});
			this.xrPanel9.LocationFloat = new DevExpress.Utils.PointFloat(0F, 150F);
			this.xrPanel9.Name = "xrPanel9";
			this.xrPanel9.SizeF = new System.Drawing.SizeF(767F, 60F);
			// 
			// xrPanelForNotSettledDocument
			// 
			this.xrPanelForNotSettledDocument.Borders = DevExpress.XtraPrinting.BorderSide.None;
			this.xrPanelForNotSettledDocument.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
			    this.xrTable1});
			this.xrPanelForNotSettledDocument.LocationFloat = new DevExpress.Utils.PointFloat(317F, 0F);
			this.xrPanelForNotSettledDocument.Name = "xrPanelForNotSettledDocument";
			this.xrPanelForNotSettledDocument.SizeF = new System.Drawing.SizeF(449.9997F, 30.00002F);
			this.xrPanelForNotSettledDocument.StylePriority.UseBorders = false;
			this.xrPanelForNotSettledDocument.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrPanelForNotSettledDocument_BeforePrint);
			// 
			// xrTable1
			// 
			this.xrTable1.Borders = DevExpress.XtraPrinting.BorderSide.None;
			this.xrTable1.LocationFloat = new DevExpress.Utils.PointFloat(9.155273E-05F, 1.525879E-05F);
			this.xrTable1.Name = "xrTable1";
			this.xrTable1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
			this.xrTable1.ProcessHiddenCellMode = DevExpress.XtraReports.UI.ProcessHiddenCellMode.StretchPreviousCell;
			this.xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
			this.xrTableRow1});
			this.xrTable1.SizeF = new System.Drawing.SizeF(449.9995F, 29.99998F);
			this.xrTable1.StylePriority.UseBorders = false;
			this.xrTable1.StylePriority.UseTextAlignment = false;
			this.xrTable1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrTable1.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrTable1_BeforePrint);
			// 
			// xrTableRow1
			// 
			this.xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
			this.xrTableCellIsSettled,
			this.xrTableCell2,
			this.xrTableCellNotSettledLeftToPay,
			this.xrTableCell1,
			this.xrTableCellNotSettledToPay});
			this.xrTableRow1.Name = "xrTableRow1";
			this.xrTableRow1.Weight = 1D;
			// 
			// xrTableCellIsSettled
			// 
			this.xrTableCellIsSettled.CanShrink = true;
			this.xrTableCellIsSettled.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
			this.xrTableCellIsSettled.Multiline = true;
			this.xrTableCellIsSettled.Name = "xrTableCellIsSettled";
			this.xrTableCellIsSettled.Padding = new DevExpress.XtraPrinting.PaddingInfo(30, 2, 5, 0, 100F);
			this.xrTableCellIsSettled.StylePriority.UseFont = false;
			this.xrTableCellIsSettled.StylePriority.UsePadding = false;
			this.xrTableCellIsSettled.StylePriority.UseTextAlignment = false;
			this.xrTableCellIsSettled.Text = "ZAPŁACONO";
			this.xrTableCellIsSettled.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			this.xrTableCellIsSettled.Weight = 0.33089737793838475D;
			// 
			// xrTableCell2
			// 
			this.xrTableCell2.Font = new System.Drawing.Font("Arial", 10F);
			this.xrTableCell2.Multiline = true;
			this.xrTableCell2.Name = "xrTableCell2";
			this.xrTableCell2.StylePriority.UseFont = false;
			this.xrTableCell2.StylePriority.UseTextAlignment = false;
			this.xrTableCell2.Text = "Pozostało do zapłaty:";
			this.xrTableCell2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			this.xrTableCell2.Weight = 0.8283360869312479D;
			// 
			// xrTableCellNotSettledLeftToPay
			// 
			this.xrTableCellNotSettledLeftToPay.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
			this.xrTableCellNotSettledLeftToPay.Multiline = true;
			this.xrTableCellNotSettledLeftToPay.Name = "xrTableCellNotSettledLeftToPay";
			this.xrTableCellNotSettledLeftToPay.Padding = new DevExpress.XtraPrinting.PaddingInfo(1, 0, 0, 0, 100F);
			this.xrTableCellNotSettledLeftToPay.StylePriority.UseFont = false;
			this.xrTableCellNotSettledLeftToPay.StylePriority.UsePadding = false;
			this.xrTableCellNotSettledLeftToPay.StylePriority.UseTextAlignment = false;
			this.xrTableCellNotSettledLeftToPay.Text = "88,00 PLN";
			this.xrTableCellNotSettledLeftToPay.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			this.xrTableCellNotSettledLeftToPay.Weight = 0.7155227001667971D;
			// 
			// xrTableCell1
			// 
			this.xrTableCell1.Font = new System.Drawing.Font("Arial", 10F);
			this.xrTableCell1.Multiline = true;
			this.xrTableCell1.Name = "xrTableCell1";
			this.xrTableCell1.StylePriority.UseFont = false;
			this.xrTableCell1.StylePriority.UseTextAlignment = false;
			this.xrTableCell1.Text = "Zapłacono:";
			this.xrTableCell1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			this.xrTableCell1.Weight = 0.49317644353884216D;
			// 
			// xrTableCellNotSettledToPay
			// 
			this.xrTableCellNotSettledToPay.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
			this.xrTableCellNotSettledToPay.Multiline = true;
			this.xrTableCellNotSettledToPay.Name = "xrTableCellNotSettledToPay";
			this.xrTableCellNotSettledToPay.Padding = new DevExpress.XtraPrinting.PaddingInfo(1, 0, 0, 0, 100F);
			this.xrTableCellNotSettledToPay.StylePriority.UseFont = false;
			this.xrTableCellNotSettledToPay.StylePriority.UsePadding = false;
			this.xrTableCellNotSettledToPay.StylePriority.UseTextAlignment = false;
			this.xrTableCellNotSettledToPay.Text = "88,00 PLN";
			this.xrTableCellNotSettledToPay.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			this.xrTableCellNotSettledToPay.Weight = 0.6320673914247277D;
			// 
			// xrLabelSumInText
			// 
			this.xrLabelSumInText.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom));
			this.xrLabelSumInText.Font = new System.Drawing.Font("Arial", 9.75F);
			this.xrLabelSumInText.LocationFloat = new DevExpress.Utils.PointFloat(65.00001F, 35.00004F);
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
			this.xrLabel43.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Bottom));
			this.xrLabel43.Font = new System.Drawing.Font("Arial", 9.75F);
			this.xrLabel43.LocationFloat = new DevExpress.Utils.PointFloat(0F, 35.00002F);
			this.xrLabel43.Name = "xrLabel43";
			this.xrLabel43.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.xrLabel43.SizeF = new System.Drawing.SizeF(65F, 23F);
			this.xrLabel43.StylePriority.UseBorders = false;
			this.xrLabel43.StylePriority.UseFont = false;
			this.xrLabel43.StylePriority.UseTextAlignment = false;
			this.xrLabel43.Text = "Słownie:";
			this.xrLabel43.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// xrLabelSum
			// 
			this.xrLabelSum.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom));
			this.xrLabelSum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.xrLabelSum.LocationFloat = new DevExpress.Utils.PointFloat(145F, 0F);
			this.xrLabelSum.Name = "xrLabelSum";
			this.xrLabelSum.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.xrLabelSum.SizeF = new System.Drawing.SizeF(172F, 29.99999F);
			this.xrLabelSum.StylePriority.UseBorders = false;
			this.xrLabelSum.StylePriority.UseFont = false;
			this.xrLabelSum.StylePriority.UseTextAlignment = false;
			this.xrLabelSum.Text = "88,00 PLN";
			this.xrLabelSum.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// xrLabelToPayLabel
			// 
			this.xrLabelToPayLabel.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Bottom));
			this.xrLabelToPayLabel.Font = new System.Drawing.Font("Arial", 11F);
			this.xrLabelToPayLabel.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
			this.xrLabelToPayLabel.Name = "xrLabelToPayLabel";
			this.xrLabelToPayLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.xrLabelToPayLabel.SizeF = new System.Drawing.SizeF(145F, 30F);
			this.xrLabelToPayLabel.StylePriority.UseBorders = false;
			this.xrLabelToPayLabel.StylePriority.UseFont = false;
			this.xrLabelToPayLabel.StylePriority.UseTextAlignment = false;
			this.xrLabelToPayLabel.Text = "Razem do zapłaty:";
			this.xrLabelToPayLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			this.xrLabelToPayLabel.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrLabelToPayLabel_BeforePrint);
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
			this.xrSubreportHeader});
			this.ReportHeader.HeightF = 25F;
			this.ReportHeader.Name = "ReportHeader";
			this.ReportHeader.StylePriority.UseBorders = false;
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
			this.PageFooter.HeightF = 44.99998F;
			this.PageFooter.Name = "PageFooter";
			// 
			// xrSubreportFooter
			// 
			this.xrSubreportFooter.CanShrink = true;
			this.xrSubreportFooter.LocationFloat = new DevExpress.Utils.PointFloat(0F, 10F);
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
			this.xrPanel7.LocationFloat = new DevExpress.Utils.PointFloat(0.0002554485F, 34.99998F);
			this.xrPanel7.Name = "xrPanel7";
			this.xrPanel7.SizeF = new System.Drawing.SizeF(767F, 10F);
			// 
			// xrLabel30
			// 
			this.xrLabel30.Font = new System.Drawing.Font("Arial", 5.25F);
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
			this.xrPageInfo1.Font = new System.Drawing.Font("Arial", 5.25F);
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
			this.xrLabel29.Font = new System.Drawing.Font("Arial", 5.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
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
			this.xrSubreportDimensions});
			this.ReportFooter.HeightF = 25F;
			this.ReportFooter.Name = "ReportFooter";
			this.ReportFooter.SubBands.AddRange(new DevExpress.XtraReports.UI.SubBand[] {
			this.SubBand1});
			// 
			// xrSubreportDimensions
			// 
			this.xrSubreportDimensions.CanShrink = true;
			this.xrSubreportDimensions.LocationFloat = new DevExpress.Utils.PointFloat(0.0002543131F, 0F);
			this.xrSubreportDimensions.Name = "xrSubreportDimensions";
			this.xrSubreportDimensions.ReportSource = new Common.Reports.XtraReportDimensions();
			this.xrSubreportDimensions.SizeF = new System.Drawing.SizeF(767.0001F, 25F);
			this.xrSubreportDimensions.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportDimensions_BeforePrint);
			// 
			// SubBand1
			// 
			this.SubBand1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
			this.xrSubreportSettlementSummary,
			this.xrSubreportSettlements});
			this.SubBand1.HeightF = 50F;
			this.SubBand1.KeepTogether = true;
			this.SubBand1.Name = "SubBand1";
			// 
			// xrSubreportSettlementSummary
			// 
			this.xrSubreportSettlementSummary.CanShrink = true;
			this.xrSubreportSettlementSummary.LocationFloat = new DevExpress.Utils.PointFloat(0.0002543131F, 25F);
			this.xrSubreportSettlementSummary.Name = "xrSubreportSettlementSummary";
			this.xrSubreportSettlementSummary.ReportSource = new XtraReportSettlementSummary();
			this.xrSubreportSettlementSummary.SizeF = new System.Drawing.SizeF(767.0001F, 25F);
			this.xrSubreportSettlementSummary.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportSettlementSummary_BeforePrint);
			// 
			// xrSubreportSettlements
			// 
			this.xrSubreportSettlements.CanShrink = true;
			this.xrSubreportSettlements.LocationFloat = new DevExpress.Utils.PointFloat(0.0002543131F, 0F);
			this.xrSubreportSettlements.Name = "xrSubreportSettlements";
			this.xrSubreportSettlements.ReportSource = new XtraReportSettlements();
			this.xrSubreportSettlements.SizeF = new System.Drawing.SizeF(767.0001F, 25F);
			this.xrSubreportSettlements.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrSubreportSettlements_BeforePrint);
			// 
			// XtraReportDocument
			// 
			this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
			this.Detail,
			this.TopMargin,
			this.BottomMargin,
			this.ReportHeader,
			this.PageFooter,
			this.ReportFooter});
			this.Margins = new System.Drawing.Printing.Margins(30, 30, 35, 31);
			this.PageHeight = 1169;
			this.PageWidth = 827;
			this.PaperKind = System.Drawing.Printing.PaperKind.A4;
			this.Version = "22.2";
			this.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xtraReportDocument_BeforePrint);
			((System.ComponentModel.ISupportInitialize)(this.xrTable1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
