/*
 * Builds the A4 page setup, labels and one-row tables from which each sale sub-report assembles
 * its layout in code. A report constructor creates its controls with Label and Table, places them
 * in bands, and then passes those bands to Page, which attaches them to the report together with
 * zero-height margin bands. Every table spans Width, so header and data tables built with the same
 * weights produce aligned columns.
 */
using System.Drawing;
using DevExpress.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace PrilaDex.WebAPI.Module.Sales.Reports
{
    /// <summary>
    /// Wspólny układ podraportów wydruku dokumentu sprzedaży (A4, marginesy 30, czcionka Arial)
    /// </summary>
    internal static class SubReportLayout
    {
        /// <summary>
        /// The 827 page width minus the 30 left and 30 right margins leaves 767, so full-width
        /// labels and tables fill the printable area exactly.
        /// </summary>
        public const float Width = 767F;

        public static void Page(XtraReport report, params Band[] bands)
        {
            report.Bands.AddRange(bands);
            // Zero-height margin bands, together with the zero top and bottom margins below, leave
            // no blank space above or below the sub-report content.
            report.Bands.AddRange(new Band[] { new TopMarginBand { Name = "TopMargin", HeightF = 0F }, new BottomMarginBand { Name = "BottomMargin", HeightF = 0F } });
            report.Margins = new DXMargins(30, 30, 0, 0);
            // 827 by 1169 is A4 in the report's default hundredths of an inch.
            report.PageHeight = 1169;
            report.PageWidth = 827;
            report.PaperKind = System.Drawing.Printing.PaperKind.A4;
            report.Version = "22.2";
        }

        /// <summary>
        /// Labels are multiline, so text containing \n, such as the party blocks in
        /// XtraReportHeaderDetails, prints on separate lines; the default size is 8.25 points and
        /// bold is optional.
        /// </summary>
        public static XRLabel Label(string name, float x, float y, float width, float height, bool bold = false, float size = 8.25F)
        {
            return new XRLabel
            {
                Name = name,
                LocationFloat = new PointFloat(x, y),
                SizeF = new SizeF(width, height),
                Font = new DXFont("Arial", size, bold ? DXFontStyle.Bold : DXFontStyle.Regular),
                Padding = new PaddingInfo(2, 2, 0, 0, 100F),
                TextAlignment = TextAlignment.MiddleLeft,
                Multiline = true
            };
        }

        /// <summary>Tabela jednowierszowa: komórki o podanych wagach, z tekstem (nagłówek) albo powiązaniem "[Pole]" (wiersz danych).</summary>
        public static XRTable Table(string name, float y, bool header, params (string Text, double Weight, TextAlignment Alignment, string Format)[] cells)
        {
            // Cell widths are relative weights shared out over Width. For example, weights 0.3,
            // 2.5, 0.6, 0.4, 0.8, 0.5, 0.9 and 0.9 sum to 6.9, so the 2.5 cell gets about 767 ×
            // 2.5 / 6.9 ≈ 278.
            var row = new XRTableRow { Name = name + "Row", Weight = 1D };
            foreach (var cell in cells)
            {
                // Each name uses the cell count before the add, giving name+"Cell0", name+"Cell1"
                // and so on. Header cells ignore the given alignment and are centred on a silver
                // background.
                var tableCell = new XRTableCell
                {
                    Name = name + "Cell" + row.Cells.Count,
                    Weight = cell.Weight,
                    TextAlignment = header ? TextAlignment.MiddleCenter : cell.Alignment,
                    Borders = BorderSide.All,
                    BackColor = header ? Color.Silver : Color.Transparent,
                    TextFormatString = cell.Format
                };
                // Header text is always literal. In a data row, text that starts with "[" becomes
                // an expression evaluated on BeforePrint for each record, and any other text stays
                // literal.
                if (header || !cell.Text.StartsWith("["))
                    tableCell.Text = cell.Text;
                else
                    tableCell.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", cell.Text));
                row.Cells.Add(tableCell);
            }
            var table = new XRTable
            {
                Name = name,
                LocationFloat = new PointFloat(0F, y),
                SizeF = new SizeF(Width, 15F),
                Font = new DXFont("Arial", 7F, header ? DXFontStyle.Bold : DXFontStyle.Regular),
                Padding = new PaddingInfo(2, 2, 0, 0, 100F)
            };
            table.Rows.Add(row);
            return table;
        }
    }
}
