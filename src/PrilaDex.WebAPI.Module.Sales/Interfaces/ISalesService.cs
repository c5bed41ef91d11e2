/*
 * Declares the sales operations a caller can invoke on sale documents: reading one document, its
 * lists, linked WZ and ZMO lists and status; saving and issuing documents; and changing a
 * document's number or fiscal data. Most operations come in pairs. One form is keyed by the
 * integer id. The other takes the document number, and the read operations add a buffer flag to
 * it, so a caller holding either key reaches the same operation.
 */
using PrilaDex.WebAPI.Base.Enums;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Interface.Sales.ViewModels;
using PrilaDex.WebAPI.Interface.ViewModels;
using PrilaDex.WebAPI.Module.Sales.Models;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PrilaDex.WebAPI.Module.Sales.Interfaces
{
	public interface ISalesService
	{
		SaleDocument GetSaleDocument(int id);

		SaleDocument GetSaleDocument(string number, bool buffer);

		List<SaleDocumentListElement> GetSaleDocumentList();

		/// <summary>
		/// The dated overloads take both bounds, as do the ByBuyer and ByRecipient forms, so a
		/// caller must always supply a dateFrom and dateTo pair.
		/// </summary>
		List<SaleDocumentListElement> GetSaleDocumentList(DateTime dateFrom, DateTime dateTo);

		List<SaleDocumentListElement> GetSaleDocumentListByBuyer(int buyerId, DateTime dateFrom, DateTime dateTo);

		List<SaleDocumentListElement> GetSaleDocumentListByBuyer(string buyerCode, DateTime dateFrom, DateTime dateTo);

		List<SaleDocumentListElement> GetSaleDocumentListByRecipient(int recipientId, DateTime dateFrom, DateTime dateTo);

		List<SaleDocumentListElement> GetSaleDocumentListByRecipient(string recipientCode, DateTime dateFrom, DateTime dateTo);

		List<SaleDocumentListElement> GetSaleDocumentListByDimension(string code, string value, string dictionaryValue);

		List<SaleDocumentWZ> GetSaleDocumentWZList(int documentId);

		List<SaleDocumentWZ> GetSaleDocumentWZList(string documentNumber, bool buffer);

		List<SaleDocumentZMO> GetSaleDocumentZMOList(int documentId);

		List<SaleDocumentZMO> GetSaleDocumentZMOList(string documentNumber, bool buffer);

		SaleDocumentStatus GetSaleDocumentStatus(int documentId);

		SaleDocumentStatus GetSaleDocumentStatus(string documentNumber, bool buffer);

		int SaveNew(SaleDocumentIssue document, bool issue, IssueInvoiceKind invoiceKind);

		/// <summary>
		/// Takes the same inputs as SaveNew and adds a cancellation token that defaults to none, so
		/// callers may omit it.
		/// </summary>
		Task<int> SaveNewAsync(SaleDocumentIssue doc, bool issue, IssueInvoiceKind invoiceKind, CancellationToken cancellationToken = default(CancellationToken));

		int IssueAdvancePayment(int documentId, AdvancePaymentOptions options);

		int IssueAdvancePayment(string documentNumber, AdvancePaymentOptions options);

		List<Marker> GetMarkers();

		List<Kind> GetKinds();

		List<Catalog> GetCatalogs();

		List<SaleDocumentWZ> IssueWZCorrections(int documentId, bool issue);

		List<SaleDocumentWZ> IssueWZCorrections(string documentNumber, bool issue);

		void ChangeDocumentNumber(int id, string newNumber);

		void ChangeFiscalStatus(int documentId, SaleDocumentFiscalData fiscalData);

		void ChangeFiscalStatus(string documentNumber, SaleDocumentFiscalData fiscalData);

		/// <summary>
		/// Takes one timestamp rather than a range, and wraps each element in
		/// IncrementalSyncListElement, the same shape the mapper's incremental overload returns.
		/// </summary>
		List<IncrementalSyncListElement<SaleDocumentListElement>> GetIncrementalSaleDocumentList(DateTime dateTime);

		/// <summary>
		/// The same page, limit and order values are what ISaleDocumentMapper.MapPagedDocument
		/// receives alongside the data and a total count.
		/// </summary>
		Page<SaleDocumentListElement> GetPagedDocument(int page, int limitPerPage, enumOrderByType orderByType);

		/// <summary>
		/// Both extra parameters are optional, so a call with only the id passes a null warehouseId
		/// and a false inBuffer.
		/// </summary>
		List<SaleDocumentWZ> IssueWZ(int documentId, int? warehouseId = null, bool inBuffer = false);

		List<SaleDocumentWZ> IssueWZ(string documentNumber, int? warehouseId = null, bool inBuffer = false);

		int IssuePN(int documentId, PrilaDex.WebAPI.Interface.Sales.ViewModels.DocumentIssue.DocumentIssueSettlement settlement);

		int IssuePN(string documentNumber, PrilaDex.WebAPI.Interface.Sales.ViewModels.DocumentIssue.DocumentIssueSettlement settlement);

		SaleIssueModel Issue(string number, IssueInvoiceKind invoiceKind);

		SaleIssueModel Issue(int id, IssueInvoiceKind invoiceKind);

		List<SaleDocumentListElement> RetrieveOrdersByTypesAndRange(FilterDocumentType filter, DateTime dateFrom, DateTime dateTo);
	}
}
