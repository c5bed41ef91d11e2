/*
 * Renders a document's PDF by id or by number plus a buffer flag, with optional PDFSettings.
 */
using PrilaDex.WebAPI.Interface.Common.ViewModels;

namespace PrilaDex.WebAPI.Module.Sales.Interfaces
{
    public interface ISalesReportService
    {
        PDF GetPDF(int documentId, bool printNote, PDFSettings settings = null);
        PDF GetPDF(string documentNumber, bool buffer, bool printNote, PDFSettings settings = null);
    }
}
