/*
 * Prints document or correction positions as an eleven-column table: a heading row in the report
 * header and one data row per position in the detail band. Both FillData overloads end in fill,
 * which sets the data source and shows or hides the two discount columns in both tables together.
 * This keeps headings and values aligned, which is also why both tables are built with the same
 * weights in the same order.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using PrilaDex.WebAPI.Module.Sales.Reports.ViewModels;

namespace PrilaDex.WebAPI.Module.Sales.Reports
{
    /// <summary>
    /// Wydruk pozycji dokumentu (tabela: Lp., nazwa, ilość, ceny, rabat, VAT, wartości)
    /// </summary>
    public class XtraReportPositions : XtraReport
    {
        private ReportHeaderBand ReportHeader;
        private DetailBand Detail;
        private XRTable xrTableHeader;
        private XRTable xrTablePosition;

        public XtraReportPositions()
        {
            var left = TextAlignment.MiddleLeft;
            var right = TextAlignment.MiddleRight;
            xrTableHeader = SubReportLayout.Table("xrTableHeader", 0F, true,
                ("Lp.", 0.3, left, null), ("Nazwa", 2.2, left, null), ("Ilość", 0.6, right, null), ("J.m.", 0.4, left, null),
                ("Cena przed rabatem", 0.8, right, null), ("Rabat %", 0.5, right, null), ("Cena", 0.8, right, null),
                ("VAT", 0.5, left, null), ("Wartość netto", 0.9, right, null), ("Wartość VAT", 0.8, right, null), ("Wartość brutto", 0.9, right, null));
            xrTablePosition = SubReportLayout.Table("xrTablePosition", 0F, false,
                ("[No]", 0.3, left, null), ("[Description]", 2.2, left, null), ("[Quantity]", 0.6, right, "{0:n2}"), ("[UnitOfMeasurement]", 0.4, left, null),
                ("[BaseValue]", 0.8, right, "{0:n2}"), ("[DiscountPercentValue]", 0.5, right, "{0:n2}"), ("[PriceValue]", 0.8, right, "{0:n2}"),
                ("[VatRate]", 0.5, left, null), ("[NetValue]", 0.9, right, "{0:n2}"), ("[VatValue]", 0.8, right, "{0:n2}"), ("[GrossValue]", 0.9, right, "{0:n2}"));
            // A hidden cell's width goes to the previous cell instead of leaving a gap, and using
            // the same mode on both tables keeps their columns aligned.
            xrTablePosition.ProcessHiddenCellMode = ProcessHiddenCellMode.StretchPreviousCell;
            xrTableHeader.ProcessHiddenCellMode = ProcessHiddenCellMode.StretchPreviousCell;
            ReportHeader = new ReportHeaderBand { Name = "ReportHeader", HeightF = 15F };
            ReportHeader.Controls.Add(xrTableHeader);
            Detail = new DetailBand { Name = "Detail", HeightF = 15F };
            Detail.Controls.Add(xrTablePosition);
            SubReportLayout.Page(this, ReportHeader, Detail);
        }

        /// <summary>
        /// Uzupełnienie danymi źródłowymi raportu: pozycje dokumentu
        /// </summary>
        /// <param name="document">Dokument</param>
        /// <param name="printDiscount">Drukowanie kolumn rabatu</param>
        public void FillData(Document document, bool printDiscount)
        {
            fill(document?.Positions, printDiscount);
        }

        /// <summary>
        /// Uzupełnienie danymi źródłowymi raportu: pozycje korekty (przed, po lub korygowane)
        /// </summary>
        /// <param name="correction">Korekta</param>
        /// <param name="positions">Pozycje sekcji korekty</param>
        /// <param name="printDiscount">Drukowanie kolumn rabatu</param>
        public void FillData(Correction correction, List<DocumentPosition> positions, bool printDiscount)
        {
            fill(positions, printDiscount);
        }

        private void fill(List<DocumentPosition> positions, bool printDiscount)
        {
            // A null list becomes an empty one, so only the heading row prints.
            DataSource = positions?.ToList() ?? new List<DocumentPosition>();
            foreach (var table in new[] { xrTableHeader, xrTablePosition })
            {
                // Indexes 4 and 5 are the price before discount and the discount percent in both
                // tables, so reordering the columns means updating them. The weights sum to 8.7,
                // so hiding the 0.8 and 0.5 cells gives their share to J.m.: about 35 + 115 ≈ 150
                // of 767. Visibility is reset on every call, so a later call with true shows them
                // again.
                table.Rows[0].Cells[4].Visible = printDiscount;
                table.Rows[0].Cells[5].Visible = printDiscount;
            }
        }
    }
}
