/*
 * Prints the advance invoices settled by a final invoice. The output has a title and heading row,
 * one row per advance with its number, date (dd.MM.yyyy) and value, and a bold right-aligned total
 * in the report footer. FillData fills the rows and the total from the same list, so the total
 * always matches the printed rows.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using PrilaDex.WebAPI.Module.Sales.Reports.ViewModels;

namespace PrilaDex.WebAPI.Module.Sales.Reports
{
    /// <summary>
    /// Wydruk rozliczenia wcześniejszych faktur zaliczkowych (na fakturze końcowej)
    /// </summary>
    public class XtraReportPreviousAdvancesSettlement : XtraReport
    {
        private ReportHeaderBand ReportHeader;
        private DetailBand Detail;
        private ReportFooterBand ReportFooter;
        private XRLabel xrLabelTotal;

        public XtraReportPreviousAdvancesSettlement()
        {
            var left = TextAlignment.MiddleLeft;
            var right = TextAlignment.MiddleRight;
            ReportHeader = new ReportHeaderBand { Name = "ReportHeader", HeightF = 30F };
            // The cast to XRLabel below reads Controls[0], so the title label must stay first in
            // this array.
            ReportHeader.Controls.AddRange(new XRControl[] { SubReportLayout.Label("xrLabelTitle", 0F, 0F, SubReportLayout.Width, 15F, true),
                SubReportLayout.Table("xrTableHeader", 15F, true, ("Lp.", 0.3, left, null), ("Faktura zaliczkowa", 2, left, null), ("Data", 1, left, null), ("Wartość", 1, right, null)) });
            ((XRLabel)ReportHeader.Controls[0]).Text = "Rozliczenie faktur zaliczkowych";
            Detail = new DetailBand { Name = "Detail", HeightF = 15F };
            Detail.Controls.Add(SubReportLayout.Table("xrTableAdvance", 0F, false, ("[No]", 0.3, left, null), ("[Code]", 2, left, null),
                ("[Date]", 1, left, "{0:dd.MM.yyyy}"), ("[Value]", 1, right, "{0:n2}")));
            xrLabelTotal = SubReportLayout.Label("xrLabelTotal", 0F, 0F, SubReportLayout.Width, 15F, true);
            xrLabelTotal.TextAlignment = right;
            ReportFooter = new ReportFooterBand { Name = "ReportFooter", HeightF = 15F };
            ReportFooter.Controls.Add(xrLabelTotal);
            SubReportLayout.Page(this, ReportHeader, Detail, ReportFooter);
        }

        /// <summary>
        /// Uzupełnienie danymi źródłowymi raportu
        /// </summary>
        /// <param name="document">Faktura końcowa</param>
        public void FillData(Document document)
        {
            var advances = document?.LinkedAdvances?.ToList() ?? new List<DocumentAdvance>();
            DataSource = advances;
            // The total is computed here rather than by a report summary. With no advances, the
            // footer shows a total of zero with two decimals.
            xrLabelTotal.Text = $"Razem zaliczki: {advances.Sum(x => x.Value):n2}";
        }
    }
}
