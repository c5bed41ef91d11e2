/*
 * Contract for document and certificate QR links and for rendering QR codes into a sized bitmap
 * file, either from a document id or from explicit URLs and labels.
 */
namespace Lorvomex.WebAPI.Module.RepX.Services;

public interface IKsefPrintService
{
	string GetDocumentQRLink(int documentId);
	string GetCertificateQRLink(int documentId);
	string CreateQrCodesBitmap(int documentId, string fileName, int width, int height, int qrSize = 0, bool labels = true, string fontName = null, int fontSize = 0);
	string CreateQrCodesBitmap(string qrDocumentUrl, string qrDocumentLabel, string qrCeryficateUrl, string qrCeryficateLabel, string fileName, int width, int height, int qrSize = 0, string fontName = null, int fontSize = 0);
}
