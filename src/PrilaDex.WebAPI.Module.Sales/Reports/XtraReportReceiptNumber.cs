/*
 * Prints a single line with the document's receipt number, shown only when a number is given.
 */
using DevExpress.XtraReports.UI;

namespace PrilaDex.WebAPI.Module.Sales.Reports
{
    /// <summary>
    /// Wydruk numeru paragonu dokumentu
    /// </summary>
    public class XtraReportReceiptNumber : XtraReport
    {
        private DetailBand Detail;
        private XRLabel xrLabelReceiptNumber;

        public XtraReportReceiptNumber()
        {
            xrLabelReceiptNumber = SubReportLayout.Label("xrLabelReceiptNumber", 0F, 0F, SubReportLayout.Width, 15F);
            Detail = new DetailBand { Name = "Detail", HeightF = 15F };
            Detail.Controls.Add(xrLabelReceiptNumber);
            SubReportLayout.Page(this, Detail);
        }

        /// <summary>
        /// Uzupełnienie danymi źródłowymi raportu
        /// </summary>
        /// <param name="receiptNumber">Numer paragonu</param>
        public void FillData(string receiptNumber)
        {
            xrLabelReceiptNumber.Text = $"Numer paragonu: {receiptNumber}";
            // A null or empty number hides the band, so the prefix never prints without a number.
            Detail.Visible = !string.IsNullOrEmpty(receiptNumber);
        }
    }
}
