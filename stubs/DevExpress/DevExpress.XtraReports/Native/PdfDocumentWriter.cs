// Part of the DevExpress XtraReports stand-in (DevExpress, not served): writes the printed lines as a plain PDF through PdfSharpCore.
using System.IO;
using System.Linq;
using DevExpress.XtraReports.UI;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;

namespace DevExpress.XtraReports.Native
{
    internal static class PdfDocumentWriter
    {
        /// <summary>Report units are 1/100 inch; PDF points 1/72 inch.</summary>
        private const double Scale = 0.72;

        public static void Write(XtraReport report, PrintedDocument printed, Stream stream)
        {
            SystemFontResolver.Install();
            using (PdfDocument pdf = new PdfDocument())
            {
                pdf.Options.NoCompression = true;
                pdf.Options.CompressContentStreams = false;
                pdf.Info.Title = string.IsNullOrEmpty(report.DisplayName) ? report.Name ?? string.Empty : report.DisplayName;
                double pageWidth = (report.Landscape ? report.PageHeight : report.PageWidth) * Scale;
                double pageHeight = (report.Landscape ? report.PageWidth : report.PageHeight) * Scale;
                double left = (report.Margins?.Left ?? 0) * Scale;
                double top = System.Math.Max(20, (report.Margins?.Top ?? 0) * Scale);
                double bottom = pageHeight - System.Math.Max(20, (report.Margins?.Bottom ?? 0) * Scale);

                PdfPage page = null;
                XGraphics graphics = null;
                double y = 0;
                try
                {
                    // Lines are stacked top to bottom by their text height instead of being placed
                    // at each control's own position, as DevExpress's PDF export does, and only
                    // black text and rules are drawn, with no images, borders or colors.
                    foreach (PrintedLine line in printed.Lines)
                    {
                        if (!line.IsRule && line.Items.Count == 0)
                        {
                            continue;
                        }
                        double height = line.IsRule ? 4 : line.Items.Max(i => i.FontSize * 1.3 * (i.Text.Split((char)10).Length));
                        if (page == null || y + height > bottom)
                        {
                            graphics?.Dispose();
                            page = pdf.AddPage();
                            page.Width = XUnit.FromPoint(pageWidth);
                            page.Height = XUnit.FromPoint(pageHeight);
                            graphics = XGraphics.FromPdfPage(page);
                            y = top;
                        }
                        if (line.IsRule)
                        {
                            graphics.DrawLine(XPens.Black, left + line.X * Scale, y + 2, left + (line.X + line.Width) * Scale, y + 2);
                        }
                        foreach (PrintedItem item in line.Items)
                        {
                            DrawItem(graphics, item, left, y, height);
                        }
                        y += height;
                    }
                    if (page == null)
                    {
                        page = pdf.AddPage();
                        page.Width = XUnit.FromPoint(pageWidth);
                        page.Height = XUnit.FromPoint(pageHeight);
                    }
                }
                finally
                {
                    graphics?.Dispose();
                }
                pdf.Save(stream, false);
            }
        }

        private static void DrawItem(XGraphics graphics, PrintedItem item, double left, double y, double height)
        {
            XFontStyle style = item.Bold ? XFontStyle.Bold : XFontStyle.Regular;
            string[] texts = item.Text.Replace("\r\n", "\n").Split('\n');
            double lineHeight = item.FontSize * 1.3;
            for (int i = 0; i < texts.Length; i++)
            {
                string text = texts[i];
                // Latin-1 text is written as plain (WinAnsi) strings, other text (e.g. Polish letters) through a Unicode font.
                XPdfFontOptions options = new XPdfFontOptions(text.All(c => c < 0x80 || (c >= 0xA0 && c <= 0xFF)) ? PdfFontEncoding.WinAnsi : PdfFontEncoding.Unicode);
                // Every item uses the one font that SystemFontResolver installed, in regular or
                // bold, whatever family or italic style the control had in DevExpress.
                XFont font = new XFont("Report", item.FontSize, style, options);
                XRect rect = new XRect(left + item.X * Scale, y + i * lineHeight, System.Math.Max(1, item.Width * Scale), lineHeight);
                graphics.DrawString(text, font, XBrushes.Black, rect, Format(item.Alignment));
            }
        }

        private static XStringFormat Format(DevExpress.XtraPrinting.TextAlignment alignment)
        {
            string name = alignment.ToString();
            if (name.EndsWith("Right")) return XStringFormats.CenterRight;
            if (name.EndsWith("Center")) return XStringFormats.Center;
            return XStringFormats.CenterLeft;
        }
    }
}
