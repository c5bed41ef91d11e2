/*
 * Service for sale corrections that fetches one by id or by number, lists the corrections tied to
 * a document, and saves a new correction, optionally issuing it, returning its new integer id.
 */
using PrilaDex.WebAPI.Base.Enums;
using PrilaDex.WebAPI.Interface.Sales.ViewModels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PrilaDex.WebAPI.Module.Sales.Interfaces
{
    public interface ISalesCorrectionService
    {
        SaleCorrection GetSaleCorrection(int id);
        SaleCorrection GetSaleCorrection(string number, bool buffer);
        List<SaleDocumentCorrection> GetSaleCorrectionSequence(int documentId);
        List<SaleDocumentCorrection> GetSaleCorrectionSequence(string documentNumber, bool buffer);
        int SaveNew(SaleCorrectionIssue correction, bool issue, IssueInvoiceKind invoiceKind);
        /// <summary>
        /// SalesIssueController calls this overload, which takes no token, then reads the saved
        /// correction back by the returned id.
        /// </summary>
        Task<int> SaveNewAsync(SaleCorrectionIssue corr, bool issue, IssueInvoiceKind invoiceKind);
        Task<int> SaveNewAsync(SaleCorrectionIssue corr, bool issue, IssueInvoiceKind invoiceKind, System.Threading.CancellationToken cancellationToken);
    }
}
