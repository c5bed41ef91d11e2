/*
 * Builds a printable settlement summary: a header row labelled RAZEM that shows one currency,
 * total and amount left to pay, above a detail band that prints one table row per
 * DocumentSettlementSummary item. Callers construct the report, then pass the list to FillData.
 * FillData sets the list as the data source for the detail bindings and writes the first item's
 * values straight into the header cells. A BeforePrint handler on the detail currency cell closes
 * the table with a bottom border under the last row.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using PrilaDex.WebAPI.Module.Sales.Reports.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;

namespace PrilaDex.WebAPI.Module.Sales.Reports
{
    /// <summary>
    /// Wydruk podsumowania rozliczania
    /// </summary>
    public class XtraReportSettlementSummary : XtraReport
    {

        /// <summary>
        /// Constructor
        /// </summary>
        public XtraReportSettlementSummary()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Uzupełnienie danymi źródłowymi raportu
        /// </summary>
        /// <param name="summary">Lista [List] rozliczeń danego dokumentu [DocumentSettlementSummary]</param>
        public void FillData(List<DocumentSettlementSummary> summary)
        {
            // A null or empty list clears the data source, so no detail rows print and the header
            // cells keep the text set in InitializeComponent.
            if (summary != null && summary.Count > 0)
            {
                // lista do dataSource
                DataSource = summary.ToList();

                // Header values come only from the first item, and later items appear only in the
                // detail rows; n2 follows the current culture, so 1234.5 prints as 1,234.50 under
                // en-US.
                xrTableCellCurrency1.Text = summary[0].Currency;
                xrTableCellTotalValue1.Text = summary[0].TotalValue.ToString("n2");
                xrTableCellLeftToPay1.Text = summary[0].LeftToPay.ToString("n2");

            }
            else
            {
                DataSource = null;
            }
        }


        /// <summary>
        /// Only the currency cell lacks a bottom border. Matching the current and next rows marks
        /// the final detail row, and only then is the bottom edge added so that column closes the
        /// table.
        /// </summary>
        private void xrTableCell24_BeforePrint(object sender, CancelEventArgs e)
        {
            // if this handler is assigned to last group band, end of the detail
            if (GetCurrentRow().Equals(GetNextRow()))
            {
                xrTableCellCurrency.Borders |= BorderSide.Bottom;
            }
        }


        #region Designer
        /// <summary>
        /// Detail holds xrTableSummary with the bound per-row cells, and ReportHeader holds
        /// xrTable3 with the cells FillData writes.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.XRTable xrTable3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellCurrency1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTotalValue1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLeftToPay1;
        private DevExpress.XtraReports.UI.XRTable xrTableSummary;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellCurrency;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellTotalValue;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLeftToPay;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container owns objectDataSource1, so disposing it releases that
            // source before the base report cleans up.
            if (disposing && (components != null))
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
            components = new System.ComponentModel.Container();
            Detail = new DevExpress.XtraReports.UI.DetailBand();
            xrTableSummary = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow4 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCellCurrency = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCellTotalValue = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCellLeftToPay = new DevExpress.XtraReports.UI.XRTableCell();
            xrTable3 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow3 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCellCurrency1 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCellTotalValue1 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCellLeftToPay1 = new DevExpress.XtraReports.UI.XRTableCell();
            TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(components);
            ((System.ComponentModel.ISupportInitialize)xrTableSummary).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrTable3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)objectDataSource1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrTableSummary });
            Detail.HeightF = 25F;
            Detail.KeepTogether = true;
            Detail.KeepTogetherWithDetailReports = true;
            Detail.Name = "Detail";
            Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrTableSummary
            // 
            xrTableSummary.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F);
            xrTableSummary.LocationFloat = new DevExpress.Utils.PointFloat(335F, 0F);
            xrTableSummary.Name = "xrTableSummary";
            xrTableSummary.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableSummary.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow4 });
            xrTableSummary.SizeF = new System.Drawing.SizeF(210F, 25F);
            xrTableSummary.StylePriority.UseBorders = false;
            xrTableSummary.StylePriority.UseFont = false;
            xrTableSummary.StylePriority.UsePadding = false;
            // 
            // xrTableRow4
            // 
            xrTableRow4.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCellCurrency, xrTableCellTotalValue, xrTableCellLeftToPay });
            xrTableRow4.Name = "xrTableRow4";
            xrTableRow4.Weight = 1D;
            // 
            // xrTableCellCurrency
            // 
            xrTableCellCurrency.BackColor = Color.Silver;
            xrTableCellCurrency.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCellCurrency.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Currency]") });
            xrTableCellCurrency.Name = "xrTableCellCurrency";
            xrTableCellCurrency.StylePriority.UseBackColor = false;
            xrTableCellCurrency.StylePriority.UseBorders = false;
            xrTableCellCurrency.StylePriority.UseTextAlignment = false;
            xrTableCellCurrency.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCellCurrency.Weight = 0.4999999618531874D;
            xrTableCellCurrency.BeforePrint += xrTableCell24_BeforePrint;
            // 
            // xrTableCellTotalValue
            // 
            xrTableCellTotalValue.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCellTotalValue.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TotalValue]") });
            xrTableCellTotalValue.Name = "xrTableCellTotalValue";
            xrTableCellTotalValue.StylePriority.UseBorders = false;
            xrTableCellTotalValue.StylePriority.UseTextAlignment = false;
            xrTableCellTotalValue.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCellTotalValue.TextFormatString = "{0:n2}";
            xrTableCellTotalValue.Weight = 0.7999999237059868D;
            // 
            // xrTableCellLeftToPay
            // 
            xrTableCellLeftToPay.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCellLeftToPay.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[LeftToPay]") });
            xrTableCellLeftToPay.Name = "xrTableCellLeftToPay";
            xrTableCellLeftToPay.StylePriority.UseBorders = false;
            xrTableCellLeftToPay.StylePriority.UseTextAlignment = false;
            xrTableCellLeftToPay.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCellLeftToPay.TextFormatString = "{0:n2}";
            xrTableCellLeftToPay.Weight = 0.7999998474120511D;
            // 
            // xrTable3
            // 
            xrTable3.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F);
            xrTable3.LocationFloat = new DevExpress.Utils.PointFloat(285F, 0F);
            xrTable3.Name = "xrTable3";
            xrTable3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTable3.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow3 });
            xrTable3.SizeF = new System.Drawing.SizeF(260F, 25F);
            xrTable3.StylePriority.UseFont = false;
            xrTable3.StylePriority.UsePadding = false;
            // 
            // xrTableRow3
            // 
            xrTableRow3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell1, xrTableCellCurrency1, xrTableCellTotalValue1, xrTableCellLeftToPay1 });
            xrTableRow3.Name = "xrTableRow3";
            xrTableRow3.Weight = 1D;
            // 
            // xrTableCell1
            // 
            xrTableCell1.BackColor = Color.Silver;
            xrTableCell1.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell1.Multiline = true;
            xrTableCell1.Name = "xrTableCell1";
            xrTableCell1.StylePriority.UseBackColor = false;
            xrTableCell1.StylePriority.UseBorders = false;
            xrTableCell1.StylePriority.UseTextAlignment = false;
            xrTableCell1.Text = "RAZEM";
            xrTableCell1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell1.Weight = 0.5000000953673661D;
            // 
            // xrTableCellCurrency1
            // 
            xrTableCellCurrency1.BackColor = Color.Silver;
            xrTableCellCurrency1.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCellCurrency1.Name = "xrTableCellCurrency1";
            xrTableCellCurrency1.StylePriority.UseBackColor = false;
            xrTableCellCurrency1.StylePriority.UseBorders = false;
            xrTableCellCurrency1.StylePriority.UseTextAlignment = false;
            xrTableCellCurrency1.Text = "PLN";
            xrTableCellCurrency1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCellCurrency1.Weight = 0.5000000953673662D;
            // 
            // xrTableCellTotalValue1
            // 
            xrTableCellTotalValue1.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCellTotalValue1.Name = "xrTableCellTotalValue1";
            xrTableCellTotalValue1.StylePriority.UseBorders = false;
            xrTableCellTotalValue1.StylePriority.UseTextAlignment = false;
            xrTableCellTotalValue1.Text = "88,00";
            xrTableCellTotalValue1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCellTotalValue1.Weight = 0.800000152588036D;
            // 
            // xrTableCellLeftToPay1
            // 
            xrTableCellLeftToPay1.Borders = DevExpress.XtraPrinting.BorderSide.All;
            xrTableCellLeftToPay1.Name = "xrTableCellLeftToPay1";
            xrTableCellLeftToPay1.StylePriority.UseBorders = false;
            xrTableCellLeftToPay1.StylePriority.UseTextAlignment = false;
            xrTableCellLeftToPay1.Text = "108,24";
            xrTableCellLeftToPay1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTableCellLeftToPay1.Weight = 0.8000001525876868D;
            // 
            // TopMargin
            // 
            TopMargin.HeightF = 0F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.HeightF = 0F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // ReportHeader
            // 
            ReportHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrTable3 });
            ReportHeader.HeightF = 25F;
            ReportHeader.KeepTogether = true;
            ReportHeader.Name = "ReportHeader";
            // 
            // objectDataSource1
            // 
            objectDataSource1.DataSource = typeof(PrilaDex.WebAPI.Module.Sales.Reports.ViewModels.DocumentSettlementSummary);
            objectDataSource1.Name = "objectDataSource1";
            // 
            // XtraReportSettlementSummary
            // 
            Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail, TopMargin, BottomMargin, ReportHeader });
            ComponentStorage.AddRange(new System.ComponentModel.IComponent[] { objectDataSource1 });
            DataSource = objectDataSource1;
            Margins = new DevExpress.Drawing.DXMargins(30, 30, 0, 0);
            PageHeight = 1169;
            PageWidth = 827;
            PaperKind = PaperKind.A4;
            Version = "22.2";
            ((System.ComponentModel.ISupportInitialize)xrTableSummary).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrTable3).EndInit();
            ((System.ComponentModel.ISupportInitialize)objectDataSource1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();

        }

        #endregion
        #endregion
    }
}
