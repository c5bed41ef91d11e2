/*
 * Full read model of a sales document: header flags and states, dates, numbering, contractor and
 * address ids with their address objects, price settings, amounts in document currency and PLN,
 * payment, KSeF and external identifiers, and the list of positions.
 */
using System;
using System.Collections.Generic;
using PrilaDex.WebAPI.Base.Enums;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Interface.Sales.ViewModels
{
    /// <summary>
    /// Dokument sprzedaży
    /// </summary>
    public class SaleDocument
    {
        /// <summary>
        /// Creates the three address objects up front so they are not null on a new instance;
        /// Positions gets no such default and stays null until assigned.
        /// </summary>
        public SaleDocument()
        {
            BuyerAddress = new DocumentAddress();
            RecipientAddress = new DocumentAddress();
            ThirdPartyContractorAddress = new DocumentAddress();
        }
        public int Id { get; set; }
        public string DocumentNumber { get; set; }
        public bool Active { get; set; }
        public enumCancelationType Canceled { get; set; }
        public bool Buffer { get; set; }
        public bool Settled { get; set; }
        public enumFiscalizationStatus Fisacal { get; set; }
        public bool eInvoice { get; set; }
        public bool SplitPayment { get; set; }
        public DateTime? IssueDate { get; set; }
        public DateTime? SaleDate { get; set; }
        public DateTime? MaturityDate { get; set; }
        public string TypeCode { get; set; }
        public string Series { get; set; }
        /// <summary>
        /// NumberInSeries is a plain int here, whereas the issue models make it nullable.
        /// </summary>
        public int NumberInSeries { get; set; }
        public int IssuerId { get; set; }
        /// <summary>
        /// Contractor and address ids are nullable, while the matching DocumentAddress objects
        /// below are created by the constructor whether or not an id is set.
        /// </summary>
        public int? BuyerId { get; set; }
        public int? BuyerAddressId { get; set; }
        public int? RecipientId { get; set; }
        public int? RecipientAddressId { get; set; }
        public int? ThirdPartyContractorId { get; set; }
        public int? ThirdPartyContractorAddressId { get; set; }
        public string ReceivedBy { get; set; }
        public int DepartmentId { get; set; }
        public enumPriceKind PriceKind { get; set; }
        public enumSalePriceType SalePriceType { get; set; }
        public decimal NetValue { get; set; }
        /// <summary>
        /// Net and VAT amounts exist in PLN next to the document-currency NetValue and GrossValue;
        /// Currency and CurrencyRate describe that currency.
        /// </summary>
        public decimal NetValuePLN { get; set; }
        public decimal VatValuePLN { get; set; }
        public decimal GrossValue { get; set; }
        public string Currency { get; set; }
        public decimal CurrencyRate { get; set; }
        public decimal CurrencyRateCIT { get; set; }
        public int PaymentRegistryId { get; set; }
        public int PaymentFormId { get; set; }
        public string Description { get; set; }
        public int Marker { get; set; }
        public int CatalogId { get; set; }
        public int KindId { get; set; }
        public string Note { get; set; }
        public enumJPK_V7DocumentAttribute? JPK_V7Attributes { get; set; }
        /// <summary>
        /// KSeF status, number and date are all optional, so a document without them carries nulls.
        /// </summary>
        public int? StatusKSeF { get; set; }
        public string NumberKSeF { get; set; }
        public DateTime? IssueDateKSeF { get; set; }
        public Guid? eArchiveId { get; set; }
        public DocumentAddress BuyerAddress { get; set; }
        public DocumentAddress RecipientAddress { get; set; }
        public DocumentAddress ThirdPartyContractorAddress { get; set; }
        /// <summary>
        /// TypeExternal is a non-nullable int, IdExternal is nullable and Id2External is a string;
        /// in SaleDocumentIssue, TypeExternal is nullable instead.
        /// </summary>
        public int TypeExternal { get; set; }
        public int? IdExternal { get; set; }
        public string Id2External { get; set; }
        public bool IsSmeProcedure { get; set; }
        public StatusInvoiceKind InvoiceKind { get; set; }
        public List<SaleDocumentPosition> Positions { get; set; }
        public string DocumentExternalMetadata { get; set; }
    }
}
