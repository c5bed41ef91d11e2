/*
 * Prints seller, buyer and recipient side by side in three equal columns of one 60-high detail
 * band. Both FillData overloads pass the three parties of a document or a correction to fill. fill
 * formats every label as multiline text and decides whether the recipient column shows.
 */
using DevExpress.XtraReports.UI;
using PrilaDex.WebAPI.Module.Sales.Reports.ViewModels;

namespace PrilaDex.WebAPI.Module.Sales.Reports
{
    /// <summary>
    /// Wydruk stron dokumentu: sprzedawca, nabywca, odbiorca (podmiot wykonawczy)
    /// </summary>
    public class XtraReportHeaderDetails : XtraReport
    {
        private DetailBand Detail;
        private XRLabel xrLabelSeller;
        private XRLabel xrLabelBuyer;
        private XRLabel xrLabelRecipient;

        public XtraReportHeaderDetails()
        {
            // 767 / 3 ≈ 255.67, so the labels start at 0, 255.67 and 511.33 and together cover the
            // full width.
            float width = SubReportLayout.Width / 3;
            xrLabelSeller = SubReportLayout.Label("xrLabelSeller", 0F, 0F, width, 60F);
            xrLabelBuyer = SubReportLayout.Label("xrLabelBuyer", width, 0F, width, 60F);
            xrLabelRecipient = SubReportLayout.Label("xrLabelRecipient", 2 * width, 0F, width, 60F);
            Detail = new DetailBand { Name = "Detail", HeightF = 60F };
            Detail.Controls.AddRange(new XRControl[] { xrLabelSeller, xrLabelBuyer, xrLabelRecipient });
            SubReportLayout.Page(this, Detail);
        }

        /// <summary>
        /// Uzupełnienie danymi źródłowymi raportu: strony dokumentu
        /// </summary>
        /// <param name="document">Dokument</param>
        /// <param name="printExecutiveContractor">Drukowanie odbiorcy (podmiotu wykonawczego)</param>
        public void FillData(Document document, bool printExecutiveContractor)
        {
            fill(document.Seller, document.Buyer, document.Recipient, printExecutiveContractor);
        }

        /// <summary>
        /// Uzupełnienie danymi źródłowymi raportu: strony korekty
        /// </summary>
        /// <param name="correction">Korekta</param>
        /// <param name="printExecutiveContractor">Drukowanie odbiorcy (podmiotu wykonawczego)</param>
        public void FillData(Correction correction, bool printExecutiveContractor)
        {
            fill(correction.Seller, correction.Buyer, correction.Recipient, printExecutiveContractor);
        }

        private void fill(DocumentSeller seller, DocumentBuyer buyer, DocumentRecipient recipient, bool printExecutiveContractor)
        {
            // The seller block is always written, so a null seller still prints its headings with
            // blank values; the buyer and recipient labels become empty when their party is null.
            xrLabelSeller.Text = $"Sprzedawca:\n{seller?.Name}\n{seller?.FullAddress}\nNIP: {seller?.NIP}";
            xrLabelBuyer.Text = buyer == null ? string.Empty : $"Nabywca:\n{buyer.Name}\n{buyer.FullAddress}\nNIP: {buyer.NIP}";
            xrLabelRecipient.Text = recipient == null ? string.Empty : $"Odbiorca:\n{recipient.Name}\n{recipient.FullAddress}";
            // The recipient shows only when it is requested and present. Because the labels have
            // fixed positions, a hidden recipient leaves the third column blank rather than
            // widening the other two.
            xrLabelRecipient.Visible = printExecutiveContractor && recipient != null;
        }
    }
}
