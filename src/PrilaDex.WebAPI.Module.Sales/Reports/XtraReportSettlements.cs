/*
 * Prints a contractor's unsettled documents as a table below a title chosen by the print
 * parameter. Both FillData overloads pass the parameter and the settlement list to fill, which
 * sets the title and the data source. The heading and data tables use matching weights so columns
 * align, and the ReportHeader band holds the title above the heading row.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Module.Sales.Reports.ViewModels;

namespace PrilaDex.WebAPI.Module.Sales.Reports
{
    /// <summary>
    /// Wydruk nierozliczonych dokumentów kontrahenta
    /// </summary>
    public class XtraReportSettlements : XtraReport
    {
        private ReportHeaderBand ReportHeader;
        private DetailBand Detail;
        private XRLabel xrLabelTitle;

        public XtraReportSettlements()
        {
            var left = TextAlignment.MiddleLeft;
            var right = TextAlignment.MiddleRight;
            // Kept in a field, unlike the tables, because fill changes its text on each call.
            xrLabelTitle = SubReportLayout.Label("xrLabelTitle", 0F, 0F, SubReportLayout.Width, 15F, true);
            ReportHeader = new ReportHeaderBand { Name = "ReportHeader", HeightF = 30F };
            ReportHeader.Controls.AddRange(new XRControl[] { xrLabelTitle, SubReportLayout.Table("xrTableHeader", 15F, true,
                ("Dokument", 1.5, left, null), ("Data wystawienia", 1, left, null), ("Termin płatności", 1, left, null), ("Dni po terminie", 0.7, right, null),
                ("Waluta", 0.5, left, null), ("Wartość", 1, right, null), ("Pozostało do zapłaty", 1, right, null)) });
            Detail = new DetailBand { Name = "Detail", HeightF = 15F };
            // Both dates print as dd.MM.yyyy and both amounts with two decimals, while DaysAfter
            // and Currency print as they come.
            Detail.Controls.Add(SubReportLayout.Table("xrTableSettlement", 0F, false,
                ("[DocumentNumber]", 1.5, left, null), ("[IssueDate]", 1, left, "{0:dd.MM.yyyy}"), ("[MaturityDate]", 1, left, "{0:dd.MM.yyyy}"),
                ("[DaysAfter]", 0.7, right, null), ("[Currency]", 0.5, left, null), ("[TotalValue]", 1, right, "{0:n2}"), ("[LeftToPay]", 1, right, "{0:n2}")));
            SubReportLayout.Page(this, ReportHeader, Detail);
        }

        /// <summary>
        /// Uzupełnienie danymi źródłowymi raportu
        /// </summary>
        public void FillData(enumPrintParameterNotSettledDocuments notSettledDocuments, Document document, List<DocumentSettlement> settlements)
        {
            fill(notSettledDocuments, settlements);
        }

        /// <summary>
        /// Uzupełnienie danymi źródłowymi raportu
        /// </summary>
        public void FillData(enumPrintParameterNotSettledDocuments notSettledDocuments, Correction correction, List<DocumentSettlement> settlements)
        {
            fill(notSettledDocuments, settlements);
        }

        private void fill(enumPrintParameterNotSettledDocuments notSettledDocuments, List<DocumentSettlement> settlements)
        {
            // Only NotSettledForIssueDate selects the issue-date title, and every other value of
            // the parameter gives the print-date title.
            xrLabelTitle.Text = notSettledDocuments == enumPrintParameterNotSettledDocuments.NotSettledForIssueDate
                ? "Dokumenty nierozliczone na dzień wystawienia dokumentu"
                : "Dokumenty nierozliczone na dzień wydruku";
            // A null list gives an empty source, so only the title and column headings print.
            DataSource = settlements?.ToList() ?? new List<DocumentSettlement>();
        }
    }
}
