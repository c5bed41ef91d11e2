using DevExpress.XtraReports.UI;

namespace PrilaDex.WebAPI.Module.Sales.Reports
{
    /// <summary>
    /// Wydruk nagłówka sekcji korekty (np. "POZYCJE PO KOREKCIE")
    /// </summary>
    public class XtraReportCorrectionLabel : XtraReport
    {
        private DetailBand Detail;
        private XRLabel xrLabelCorrection;

        public XtraReportCorrectionLabel()
        {
            // Label and band are both 18 high, taller than the 15 used by the other text
            // subreports, because this is a section heading.
            xrLabelCorrection = SubReportLayout.Label("xrLabelCorrection", 0F, 0F, SubReportLayout.Width, 18F, true, 9F);
            Detail = new DetailBand { Name = "Detail", HeightF = 18F };
            Detail.Controls.Add(xrLabelCorrection);
            SubReportLayout.Page(this, Detail);
        }

        /// <summary>
        /// Uzupełnienie danymi źródłowymi raportu
        /// </summary>
        /// <param name="text">Nazwa sekcji</param>
        public void FillData(string text)
        {
            // This band is never hidden, so null or empty text still leaves a blank 18-unit
            // heading.
            xrLabelCorrection.Text = text;
        }
    }
}
