using DevExpress.XtraReports.UI;

namespace PrilaDex.WebAPI.Module.Sales.Reports
{
    /// <summary>
    /// Wydruk tekstu dokumentu (opis, notatka, uwagi, stopka)
    /// </summary>
    public class XtraReportDescription : XtraReport
    {
        private DetailBand Detail;
        private XRLabel xrLabelText;

        public XtraReportDescription()
        {
            xrLabelText = SubReportLayout.Label("xrLabelText", 0F, 0F, SubReportLayout.Width, 15F);
            Detail = new DetailBand { Name = "Detail", HeightF = 15F };
            Detail.Controls.Add(xrLabelText);
            SubReportLayout.Page(this, Detail);
        }

        /// <summary>
        /// Uzupełnienie danymi źródłowymi raportu
        /// </summary>
        /// <param name="text">Tekst</param>
        /// <param name="emphasize">Pogrubienie tekstu</param>
        /// <param name="footer">Tekst stopki (mniejsza czcionka)</param>
        public void FillData(string text, bool emphasize, bool footer)
        {
            xrLabelText.Text = text ?? string.Empty;
            // The font is set on every fill so that bold or footer size from an earlier call never
            // carries over. Footer text uses 6 pt and other text 8.25 pt.
            xrLabelText.Font = new DevExpress.Drawing.DXFont("Arial", footer ? 6F : 8.25F, emphasize ? DevExpress.Drawing.DXFontStyle.Bold : DevExpress.Drawing.DXFontStyle.Regular);
            // Null or empty text hides the whole band instead of leaving a blank 15-unit line.
            Detail.Visible = !string.IsNullOrEmpty(text);
        }
    }
}
