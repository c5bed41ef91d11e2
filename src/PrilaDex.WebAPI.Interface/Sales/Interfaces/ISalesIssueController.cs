/*
 * Declares actions that create, renumber and issue sale documents and corrections. Further actions
 * act on an existing document: issuing WZ documents and WZ corrections, advance payments and PN
 * settlements, and changing fiscal status. Each of these comes in a numeric-id form and a
 * document-number form.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using PrilaDex.WebAPI.Base.Enums;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Common.ViewModels.Aspects;
using PrilaDex.WebAPI.Interface.Sales.ViewModels;
using PrilaDex.WebAPI.Interface.Sales.ViewModels.DocumentIssue;

namespace PrilaDex.WebAPI.Interface.Sales.Interfaces
{
    /// <summary>
    /// Akcje kontrolera SalesIssueController
    /// </summary>
    public interface ISalesIssueController
    {
        IHttpActionResult ChangeDocumentNumber(int id, string number);
        /// <summary>
        /// issue defaults to false and invoiceKind to IssueInvoiceKind.Receipt when called through
        /// this interface.
        /// </summary>
        IHttpActionResult AddNew(SaleDocumentIssue document, bool issue = false, IssueInvoiceKind invoiceKind = IssueInvoiceKind.Receipt);
        IHttpActionResult AddNew(SaleCorrectionIssue correction, bool issue = false, IssueInvoiceKind invoiceKind = IssueInvoiceKind.Receipt);
        IHttpActionResult Issue(int id, IssueInvoiceKind invoiceKind = IssueInvoiceKind.Receipt);
        IHttpActionResult Issue(string number, IssueInvoiceKind invoiceKind = IssueInvoiceKind.Receipt);
        /// <summary>
        /// warehouseId is optional and defaults to null; inBuffer defaults to false.
        /// </summary>
        IHttpActionResult IssueWZ(int documentId, int? warehouseId = null, bool inBuffer = false);
        IHttpActionResult IssueWZ(string documentNumber, int? warehouseId = null, bool inBuffer = false);
        IHttpActionResult IssueWZCorrection(int documentId, bool issue = false);
        IHttpActionResult IssueWZCorrection(string documentNumber, bool issue = false);
        /// <summary>
        /// The options supply the amount and the IsLast and AutomaticFillPositions flags.
        /// </summary>
        IHttpActionResult IssueAdvancePayment(int documentId, AdvancePaymentOptions options);
        IHttpActionResult IssueAdvancePayment(string documentNumber, AdvancePaymentOptions options);
        /// <summary>
        /// The settlement holds a Value and an optional SettlementDate.
        /// </summary>
        IHttpActionResult IssuePN(int documentId, DocumentIssueSettlement settlement);
        IHttpActionResult IssuePN(string documentNumber, DocumentIssueSettlement settlement);
        IHttpActionResult ChangeFiscalStatus(int documentId, SaleDocumentFiscalData fiscalData);
        IHttpActionResult ChangeFiscalStatus(string documentNumber, SaleDocumentFiscalData fiscalData);
    }
}
