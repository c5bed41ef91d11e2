/*
 * Prints one bold full-width line naming the documents a correction refers to, and hides it when
 * there are none.
 */
using DevExpress.XtraReports.UI;
using PrilaDex.WebAPI.Module.Sales.Reports.ViewModels;

namespace PrilaDex.WebAPI.Module.Sales.Reports
{
    /// <summary>
    /// Wydruk danych korekty: dokumenty korygowane
    /// </summary>
    public class XtraReportCorrectionDetails : XtraReport
    {
        private DetailBand Detail;
        private XRLabel xrLabelPreviousDocuments;

        public XtraReportCorrectionDetails()
        {
            xrLabelPreviousDocuments = SubReportLayout.Label("xrLabelPreviousDocuments", 0F, 0F, SubReportLayout.Width, 15F, true);
            Detail = new DetailBand { Name = "Detail", HeightF = 15F };
            Detail.Controls.Add(xrLabelPreviousDocuments);
            SubReportLayout.Page(this, Detail);
        }

        /// <summary>
        /// Uzupełnienie danymi źródłowymi raportu
        /// </summary>
        /// <param name="correction">Korekta</param>
        public void FillData(Correction correction)
        {
            // The text is always set, and visibility below decides whether it prints. For example,
            // a null correction gives "Dotyczy dokumentów: " with an empty value and a hidden
            // band, so nothing appears.
            xrLabelPreviousDocuments.Text = $"Dotyczy dokumentów: {correction?.PreviousDocuments}";
            Detail.Visible = !string.IsNullOrEmpty(correction?.PreviousDocuments);
        }
    }
}
