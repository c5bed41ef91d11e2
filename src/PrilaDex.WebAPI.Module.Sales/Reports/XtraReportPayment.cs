/*
 * Fills a payment-details block for a sales document: a two-column table whose rows hold the
 * payment form, maturity date, bank, account and currency. The designer method builds the layout
 * with sample texts. After construction, one of the FillData overloads replaces those texts with
 * values from a Document or a Correction and hides the rows that do not apply. Hidden rows would
 * leave the table without a closing line, so FillData moves the bottom border onto whichever
 * visible row ends up last.
 */
using System;
using DevExpress.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Module.Sales.Reports.ViewModels;

// ReSharper disable once CheckNamespace
namespace PrilaDex.WebAPI.Module.Sales.Reports
{
    public class XtraReportPayment : XtraReport
    {
        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        /// <summary>
        /// Rows run in this order: payment form, maturity date, bank, account, currency. Only the
        /// first row draws a top border, and only the currency row draws a bottom border at design
        /// time.
        /// </summary>
        private XRTable xrTable;
        private XRTableRow xrTableRowPaymentMethod;
        private XRTableCell xrTableCellPaymentFormText;
        private XRTableCell xrTableCellPaymentFormName;
        private XRTableRow xrTableRowBankName;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCellBankName;
        private XRTableRow xrTableRowAccountNumber;
        private XRTableCell xrTableCellAccountNumberText;
        private XRTableCell xrTableCellAccountNumber;
        private XRTableRow xrTableRowCurrency;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCellCurrency;
        /// <summary>
        /// This row holds the maturity date and sits second in the table, not last.
        /// </summary>
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCellMaturityDateText;
        private XRTableCell xrTableCellMaturityDate;

        public XtraReportPayment()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only ever hides rows and adds borders, never restores them, so each document needs a
        /// fresh report instance. For example, a non-bank document with no currency leaves just the
        /// payment-form and maturity rows, and the maturity row gets the bottom border.
        /// </summary>
        public void FillData(Document saleDocument)
        {
            xrTableCellPaymentFormName.Text = saleDocument.PaymentFormName;
            // A null maturity date gives an empty cell instead of leaving the sample date in
            // place.
            xrTableCellMaturityDate.Text = saleDocument.MaturityDate?.ToString("yyyy-MM-dd") ?? string.Empty;

            // Bank name and account are written only in this branch. Otherwise their rows are
            // hidden, so their sample texts never show.
            if (saleDocument.PaymentRegistryType == enumPaymentRegistryType.Bank)
            {
                xrTableCellBankName.Text = saleDocument.BankName;
                xrTableCellAccountNumber.Text = saleDocument.AccountNumber;
                if (string.IsNullOrEmpty(saleDocument.Currency))
                {
                    // With no currency row, the account row is last and must close the table's
                    // outline.
                    xrTableCellAccountNumberText.Borders = BorderSide.Left | BorderSide.Bottom;
                    xrTableCellAccountNumber.Borders = BorderSide.Right | BorderSide.Bottom;
                }
            }
            else
            {
                xrTableRowBankName.Visible = false;
                xrTableRowAccountNumber.Visible = false;
                if (string.IsNullOrEmpty(saleDocument.Currency))
                {
                    // With no bank, account or currency rows, the maturity row is the last visible
                    // row.
                    xrTableCellMaturityDateText.Borders = BorderSide.Left | BorderSide.Bottom;
                    xrTableCellMaturityDate.Borders = BorderSide.Right | BorderSide.Bottom;
                }
            }

            // Both null and empty currency hide the row, matching the border checks above.
            if (string.IsNullOrEmpty(saleDocument.Currency))
            {
                xrTableRowCurrency.Visible = false;
            }
            else
            {
                xrTableCellCurrency.Text = saleDocument.Currency;
            }
        }

        /// <summary>
        /// Runs the same steps as the Document overload, so a change to either overload belongs in
        /// both.
        /// </summary>
        public void FillData(Correction saleDocument)
        {
            xrTableCellPaymentFormName.Text = saleDocument.PaymentFormName;
            xrTableCellMaturityDate.Text = saleDocument.MaturityDate?.ToString("yyyy-MM-dd") ?? string.Empty;

            if (saleDocument.PaymentRegistryType == enumPaymentRegistryType.Bank)
            {
                xrTableCellBankName.Text = saleDocument.BankName;
                xrTableCellAccountNumber.Text = saleDocument.AccountNumber;
                if (string.IsNullOrEmpty(saleDocument.Currency))
                {
                    xrTableCellAccountNumberText.Borders = BorderSide.Left | BorderSide.Bottom;
                    xrTableCellAccountNumber.Borders = BorderSide.Right | BorderSide.Bottom;
                }
            }
            else
            {
                xrTableRowBankName.Visible = false;
                xrTableRowAccountNumber.Visible = false;
                if (string.IsNullOrEmpty(saleDocument.Currency))
                {
                    xrTableCellMaturityDateText.Borders = BorderSide.Left | BorderSide.Bottom;
                    xrTableCellMaturityDate.Borders = BorderSide.Right | BorderSide.Bottom;
                }
            }

            if (string.IsNullOrEmpty(saleDocument.Currency))
            {
                xrTableRowCurrency.Visible = false;
            }
            else
            {
                xrTableCellCurrency.Text = saleDocument.Currency;
            }
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrTable = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRowPaymentMethod = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCellPaymentFormText = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellPaymentFormName = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRowBankName = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellBankName = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRowAccountNumber = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCellAccountNumberText = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellAccountNumber = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRowCurrency = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell7 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellCurrency = new DevExpress.XtraReports.UI.XRTableCell();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCellMaturityDateText = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellMaturityDate = new DevExpress.XtraReports.UI.XRTableCell();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTable});
            this.Detail.HeightF = 75F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrTable
            // 
            this.xrTable.Font = new System.Drawing.Font("Arial", 8.5F);
            this.xrTable.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrTable.Name = "xrTable";
            this.xrTable.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTable.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRowPaymentMethod,
            this.xrTableRow1,
            this.xrTableRowBankName,
            this.xrTableRowAccountNumber,
            this.xrTableRowCurrency});
            this.xrTable.SizeF = new System.Drawing.SizeF(767F, 70F);
            this.xrTable.StylePriority.UseFont = false;
            this.xrTable.StylePriority.UsePadding = false;
            // 
            // xrTableRowPaymentMethod
            // 
            this.xrTableRowPaymentMethod.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCellPaymentFormText,
            this.xrTableCellPaymentFormName});
            this.xrTableRowPaymentMethod.Name = "xrTableRowPaymentMethod";
            this.xrTableRowPaymentMethod.Weight = 0.56D;
            // 
            // xrTableCellPaymentFormText
            // 
            this.xrTableCellPaymentFormText.Borders = BorderSide.Left | BorderSide.Top;
            this.xrTableCellPaymentFormText.Name = "xrTableCellPaymentFormText";
            this.xrTableCellPaymentFormText.StylePriority.UseBorders = false;
            this.xrTableCellPaymentFormText.Text = "Forma płatności:";
            this.xrTableCellPaymentFormText.Weight = 0.95D;
            // 
            // xrTableCellPaymentFormName
            // 
            this.xrTableCellPaymentFormName.Borders = BorderSide.Top | BorderSide.Right;
            this.xrTableCellPaymentFormName.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.xrTableCellPaymentFormName.Name = "xrTableCellPaymentFormName";
            this.xrTableCellPaymentFormName.StylePriority.UseBorders = false;
            this.xrTableCellPaymentFormName.StylePriority.UseFont = false;
            this.xrTableCellPaymentFormName.Text = "przelew";
            this.xrTableCellPaymentFormName.Weight = 6.72D;
            // 
            // xrTableRowBankName
            // 
            this.xrTableRowBankName.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell3,
            this.xrTableCellBankName});
            this.xrTableRowBankName.Name = "xrTableRowBankName";
            this.xrTableRowBankName.Weight = 0.5599999999999999D;
            // 
            // xrTableCell3
            // 
            this.xrTableCell3.Borders = BorderSide.Left;
            this.xrTableCell3.Name = "xrTableCell3";
            this.xrTableCell3.StylePriority.UseBorders = false;
            this.xrTableCell3.Text = "Bank:";
            this.xrTableCell3.Weight = 0.95D;
            // 
            // xrTableCellBankName
            // 
            this.xrTableCellBankName.Borders = BorderSide.Right;
            this.xrTableCellBankName.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.xrTableCellBankName.Name = "xrTableCellBankName";
            this.xrTableCellBankName.StylePriority.UseBorders = false;
            this.xrTableCellBankName.StylePriority.UseFont = false;
            this.xrTableCellBankName.Text = "Testowy";
            this.xrTableCellBankName.Weight = 6.72D;
            // 
            // xrTableRowAccountNumber
            // 
            this.xrTableRowAccountNumber.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCellAccountNumberText,
            this.xrTableCellAccountNumber});
            this.xrTableRowAccountNumber.Name = "xrTableRowAccountNumber";
            this.xrTableRowAccountNumber.Weight = 0.5599999999999998D;
            // 
            // xrTableCellAccountNumberText
            // 
            this.xrTableCellAccountNumberText.Borders = BorderSide.Left;
            this.xrTableCellAccountNumberText.Name = "xrTableCellAccountNumberText";
            this.xrTableCellAccountNumberText.StylePriority.UseBorders = false;
            this.xrTableCellAccountNumberText.Text = "Konto:";
            this.xrTableCellAccountNumberText.Weight = 0.95D;
            // 
            // xrTableCellAccountNumber
            // 
            this.xrTableCellAccountNumber.Borders = BorderSide.Right;
            this.xrTableCellAccountNumber.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.xrTableCellAccountNumber.Name = "xrTableCellAccountNumber";
            this.xrTableCellAccountNumber.StylePriority.UseBorders = false;
            this.xrTableCellAccountNumber.StylePriority.UseFont = false;
            this.xrTableCellAccountNumber.Text = "CCAAAAAAAABBBBBBBBBBBBBBBB";
            this.xrTableCellAccountNumber.Weight = 6.72D;
            // 
            // xrTableRowCurrency
            // 
            this.xrTableRowCurrency.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell7,
            this.xrTableCellCurrency});
            this.xrTableRowCurrency.Name = "xrTableRowCurrency";
            this.xrTableRowCurrency.Weight = 0.5599999999999998D;
            // 
            // xrTableCell7
            // 
            this.xrTableCell7.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrTableCell7.Name = "xrTableCell7";
            this.xrTableCell7.StylePriority.UseBorders = false;
            this.xrTableCell7.Text = "Waluta:";
            this.xrTableCell7.Weight = 0.95D;
            // 
            // xrTableCellCurrency
            // 
            this.xrTableCellCurrency.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrTableCellCurrency.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.xrTableCellCurrency.Name = "xrTableCellCurrency";
            this.xrTableCellCurrency.StylePriority.UseBorders = false;
            this.xrTableCellCurrency.StylePriority.UseFont = false;
            this.xrTableCellCurrency.Text = "EUR";
            this.xrTableCellCurrency.Weight = 6.72D;
            // 
            // TopMargin
            // 
            this.TopMargin.HeightF = 0F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 0F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrTableRow1
            // 
            this.xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCellMaturityDateText,
            this.xrTableCellMaturityDate});
            this.xrTableRow1.Name = "xrTableRow1";
            this.xrTableRow1.Weight = 0.5599999999999999D;
            // 
            // xrTableCellMaturityDateText
            // 
            this.xrTableCellMaturityDateText.Borders = BorderSide.Left;
            this.xrTableCellMaturityDateText.Name = "xrTableCellMaturityDateText";
            this.xrTableCellMaturityDateText.StylePriority.UseBorders = false;
            this.xrTableCellMaturityDateText.Text = "Termin płatności:";
            this.xrTableCellMaturityDateText.Weight = 0.95D;
            // 
            // xrTableCellMaturityDate
            // 
            this.xrTableCellMaturityDate.Borders = BorderSide.Right;
            this.xrTableCellMaturityDate.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.xrTableCellMaturityDate.Multiline = true;
            this.xrTableCellMaturityDate.Name = "xrTableCellMaturityDate";
            this.xrTableCellMaturityDate.StylePriority.UseBorders = false;
            this.xrTableCellMaturityDate.StylePriority.UseFont = false;
            this.xrTableCellMaturityDate.Text = "2020-08-31";
            this.xrTableCellMaturityDate.Weight = 6.72D;
            // 
            // XtraReportPayment
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin});
            this.Margins = new DevExpress.Drawing.DXMargins(30, 30, 0, 0);
            this.PageHeight = 1169;
            this.PageWidth = 827;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.Version = "18.2";
            ((System.ComponentModel.ISupportInitialize)(this.xrTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the container only on an explicit dispose, then defers to the base report.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
