/*
 * DevExpress subreport that prints a document's dimensions with one table row per item, the name
 * in bold on the left and the value on the right. The cell weights of 1 and 2 give the name a
 * third of the 767-unit width. The constructor builds the layout, and FillData then binds the list
 * whose Name and Value properties the cell expressions read.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using PrilaDex.WebAPI.Module.Common.Reports.ViewModels;

namespace PrilaDex.WebAPI.Module.Common.Reports
{
    /// <summary>
    /// Wydruk wymiarów dokumentu (nazwa: wartość), podraport wydruków dokumentów
    /// </summary>
    public class XtraReportDimensions : XtraReport
    {
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRTable xrTableDimensions;
        private XRTableRow xrTableRowDimension;
        private XRTableCell xrTableCellName;
        private XRTableCell xrTableCellValue;

        public XtraReportDimensions()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Uzupełnienie danymi źródłowymi raportu
        /// </summary>
        /// <param name="dimensions">Wymiary dokumentu</param>
        public void FillData(List<DocumentDimension> dimensions)
        {
            // A null or empty list gives a null data source and hides the detail band, so nothing
            // prints instead of one empty row; otherwise a new list built from the input is bound.
            DataSource = dimensions != null && dimensions.Count > 0 ? dimensions.ToList() : null;
            Detail.Visible = DataSource != null;
        }

        private void InitializeComponent()
        {
            Detail = new DetailBand();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            xrTableDimensions = new XRTable();
            xrTableRowDimension = new XRTableRow();
            xrTableCellName = new XRTableCell();
            xrTableCellValue = new XRTableCell();

            xrTableCellName.Name = "xrTableCellName";
            xrTableCellName.ExpressionBindings.AddRange(new[] { new ExpressionBinding("BeforePrint", "Text", "[Name]") });
            xrTableCellName.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCellName.TextAlignment = TextAlignment.MiddleLeft;
            xrTableCellName.Weight = 1D;
            xrTableCellValue.Name = "xrTableCellValue";
            xrTableCellValue.ExpressionBindings.AddRange(new[] { new ExpressionBinding("BeforePrint", "Text", "[Value]") });
            xrTableCellValue.TextAlignment = TextAlignment.MiddleLeft;
            xrTableCellValue.Weight = 2D;
            xrTableRowDimension.Name = "xrTableRowDimension";
            xrTableRowDimension.Cells.AddRange(new[] { xrTableCellName, xrTableCellValue });
            xrTableDimensions.Name = "xrTableDimensions";
            xrTableDimensions.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F);
            xrTableDimensions.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrTableDimensions.SizeF = new System.Drawing.SizeF(767F, 15F);
            xrTableDimensions.Rows.AddRange(new[] { xrTableRowDimension });
            Detail.Name = "Detail";
            Detail.HeightF = 15F;
            Detail.Controls.AddRange(new XRControl[] { xrTableDimensions });
            TopMargin.Name = "TopMargin";
            TopMargin.HeightF = 0F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.HeightF = 0F;
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin });
            Margins = new DevExpress.Drawing.DXMargins(30, 30, 0, 0);
            PageHeight = 1169;
            PageWidth = 827;
            PaperKind = System.Drawing.Printing.PaperKind.A4;
            Version = "22.2";
        }
    }
}
