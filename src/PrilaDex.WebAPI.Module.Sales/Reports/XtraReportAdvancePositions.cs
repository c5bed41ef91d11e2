/*
 * Prints the positions of the order or contract tied to an advance invoice. The report header
 * holds a bold title and a heading row, and the detail band prints one row per position. The
 * heading and data tables pass identical weights in the same order, so their columns line up, and
 * a change to one must be copied to the other. Quantity, price and values print with two decimals.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using PrilaDex.WebAPI.Module.Sales.Reports.ViewModels;

namespace PrilaDex.WebAPI.Module.Sales.Reports
{
    /// <summary>
    /// Wydruk pozycji zamówienia (umowy), do którego wystawiono fakturę zaliczkową
    /// </summary>
    public class XtraReportAdvancePositions : XtraReport
    {
        private ReportHeaderBand ReportHeader;
        private DetailBand Detail;

        public XtraReportAdvancePositions()
        {
            var left = TextAlignment.MiddleLeft;
            var right = TextAlignment.MiddleRight;
            ReportHeader = new ReportHeaderBand { Name = "ReportHeader", HeightF = 30F };
            // The title text is set through Controls[0] just below, which works only while the
            // label stays first in this array.
            ReportHeader.Controls.AddRange(new XRControl[] { SubReportLayout.Label("xrLabelTitle", 0F, 0F, SubReportLayout.Width, 15F, true),
                SubReportLayout.Table("xrTableHeader", 15F, true, ("Lp.", 0.3, left, null), ("Nazwa", 2.5, left, null), ("Ilość", 0.6, right, null),
                ("J.m.", 0.4, left, null), ("Cena", 0.8, right, null), ("VAT", 0.5, left, null), ("Wartość netto", 0.9, right, null), ("Wartość brutto", 0.9, right, null)) });
            ((XRLabel)ReportHeader.Controls[0]).Text = "Pozycje zamówienia";
            Detail = new DetailBand { Name = "Detail", HeightF = 15F };
            Detail.Controls.Add(SubReportLayout.Table("xrTablePosition", 0F, false, ("[No]", 0.3, left, null), ("[Description]", 2.5, left, null),
                ("[Quantity]", 0.6, right, "{0:n2}"), ("[UnitOfMeasurement]", 0.4, left, null), ("[PriceValue]", 0.8, right, "{0:n2}"),
                ("[VatRate]", 0.5, left, null), ("[NetValue]", 0.9, right, "{0:n2}"), ("[GrossValue]", 0.9, right, "{0:n2}")));
            SubReportLayout.Page(this, ReportHeader, Detail);
        }

        /// <summary>
        /// Uzupełnienie danymi źródłowymi raportu
        /// </summary>
        /// <param name="document">Faktura zaliczkowa</param>
        public void FillData(Document document)
        {
            // If the document or its ContractPositions is null, the source is an empty list, so no
            // detail rows print.
            DataSource = document?.ContractPositions?.ToList() ?? new List<DocumentPosition>();
        }
    }
}
