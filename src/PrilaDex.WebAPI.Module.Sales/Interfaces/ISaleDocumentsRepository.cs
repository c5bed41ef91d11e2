/*
 * Read-side contract for sale documents and corrections: lookups by integer id or document number,
 * and PDF generation for four printout families (document, correction, transaction, transaction
 * correction), each by id or by number, with or without PrintData. Most lookups come as a plain
 * overload plus one taking a CancellationToken. SalesIssueController calls GetByIdAsync or
 * GetCorrectionByIdAsync with the id returned by a save, then re-encodes DocumentExternalMetadata
 * to Base64 before responding.
 */
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Sales.ViewModels;
using Lorvomex.WebAPI.Interface.RepX.ViewModels;
using System.Threading.Tasks;

namespace PrilaDex.WebAPI.Module.Sales.Interfaces
{
    public interface ISaleDocumentsRepository
    {
        Task<Interface.Sales.ViewModels.SaleDocument> GetByIdAsync(int id);
        /// <summary>
        /// AddNew for sale documents uses this overload and dereferences the result at once, so an
        /// id just returned by ISalesService.SaveNewAsync is expected to resolve to a document.
        /// </summary>
        Task<Interface.Sales.ViewModels.SaleDocument> GetByIdAsync(int id, System.Threading.CancellationToken cancellationToken);
        Task<Interface.Sales.ViewModels.SaleDocument> GetByDocNumberAsync(string number);
        Task<Interface.Sales.ViewModels.SaleDocument> GetByDocNumberAsync(string number, System.Threading.CancellationToken cancellationToken);

        Task<Interface.Sales.ViewModels.SaleCorrection> GetCorrectionByIdAsync(int id);
        /// <summary>
        /// The correction counterpart, fed with the id returned by
        /// ISalesCorrectionService.SaveNewAsync.
        /// </summary>
        Task<Interface.Sales.ViewModels.SaleCorrection> GetCorrectionByIdAsync(int id, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Two overloads share this line, one without and one with a CancellationToken.
        /// </summary>
        Task<Interface.Sales.ViewModels.SaleCorrection> GetCorrectionByDocNumberAsync(string number); System.Threading.Tasks.Task<Interface.Sales.ViewModels.SaleCorrection> GetCorrectionByDocNumberAsync(string number, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Every PDF generator here takes the CancellationToken as its first parameter, unlike the
        /// lookups above, which take it last; keep that order when adding overloads.
        /// </summary>
        Task<PDF> GeneratePDFSaleDocumentByDocIdAsync(System.Threading.CancellationToken cancellationToken, int documentId);
        Task<PDF> GeneratePDFSaleDocumentByDocIdWithDataAsync(System.Threading.CancellationToken cancellationToken, int documentId, PrintData data);
        /// <summary>
        /// Number-based PDF variants add a buffer flag that defaults to false, so callers who omit
        /// it get the false case.
        /// </summary>
        Task<PDF> GeneratePDFSaleDocumentByDocNumberAsync(System.Threading.CancellationToken cancellationToken, string documentNumber, bool buffer = false);
        Task<PDF> GeneratePDFSaleDocumentByDocNumberWithDataAsync(System.Threading.CancellationToken cancellationToken, string documentNumber, PrintData data, bool buffer = false);
        /// <summary>
        /// Unlike GetByDocNumberAsync, these number lookups take a buffer flag; it is optional only
        /// in the overload without a token.
        /// </summary>
        Task<SaleDocument> GetByDocNumberWithBufferAsync(string number, bool buffer = false);
        Task<SaleDocument> GetByDocNumberWithBufferAsync(string number, bool buffer, System.Threading.CancellationToken cancellationToken);
        Task<SaleCorrection> GetCorrectionByDocNumberWithBufferAsync(string number, bool buffer = false);
        Task<SaleCorrection> GetCorrectionByDocNumberWithBufferAsync(string number, bool buffer, System.Threading.CancellationToken cancellationToken);
        Task<PDF> GeneratePDFSaleDocumentCorrectionByDocIdAsync(System.Threading.CancellationToken cancellationToken, int documentId);
        Task<PDF> GeneratePDFSaleDocumentCorrectionByDocIdWithDataAsync(System.Threading.CancellationToken cancellationToken, int documentId, PrintData data);
        Task<PDF> GeneratePDFSaleDocumentCorrectionByDocNumberAsync(System.Threading.CancellationToken cancellationToken, string documentNumber, bool buffer = false);
        Task<PDF> GeneratePDFSaleDocumentCorrectionByDocNumberWithDataAsync(System.Threading.CancellationToken cancellationToken, string documentNumber, PrintData data, bool buffer = false);
        /// <summary>
        /// Transaction and transaction-correction printouts follow the same id, number and WithData
        /// pattern as the document and correction printouts above.
        /// </summary>
        Task<PDF> GeneratePDFSaleDocumentTransactionByDocIdAsync(System.Threading.CancellationToken cancellationToken, int documentId);
        Task<PDF> GeneratePDFSaleDocumentTransactionByDocNumberAsync(System.Threading.CancellationToken cancellationToken, string documentNumber, bool buffer = false);
        Task<PDF> GeneratePDFSaleDocumentTransactionByDocIdWithDataAsync(System.Threading.CancellationToken cancellationToken, int documentId, PrintData data);
        Task<PDF> GeneratePDFSaleDocumentTransactionByDocNumberWithDataAsync(System.Threading.CancellationToken cancellationToken, string documentNumber, PrintData data, bool buffer = false);
        Task<PDF> GeneratePDFSaleDocumentTransactionCorrectionByDocIdAsync(System.Threading.CancellationToken cancellationToken, int documentId);
        Task<PDF> GeneratePDFSaleDocumentTransactionCorrectionByDocNumberAsync(System.Threading.CancellationToken cancellationToken, string documentNumber, bool buffer = false);
        Task<PDF> GeneratePDFSaleDocumentTransactionCorrectionByDocIdWithDataAsync(System.Threading.CancellationToken cancellationToken, int documentId, PrintData data);
        Task<PDF> GeneratePDFSaleDocumentTransactionCorrectionByDocNumberWithDataAsync(System.Threading.CancellationToken cancellationToken, string documentNumber, PrintData data, bool buffer = false);
    }
}
