/*
 * Defines the two view models a sale printout is built from: Document for an ordinary sale
 * document and Correction for a correction document. Both are plain property bags that group
 * header data with the Seller, Buyer and Recipient blocks and with lists of positions, summaries,
 * settlements and dimensions. Correction splits its lines into before, after and per-kind lists
 * and has three summary lists, where Document has single Positions and Summary lists. Neither
 * class computes anything; totals and lists are set from outside.
 */
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Module.Common.Reports.ViewModels;
using PrilaDex.WebAPI.Module.Sales.Models;
using System;
using System.Collections.Generic;

namespace PrilaDex.WebAPI.Module.Sales.Reports.ViewModels
{
    /// <summary>
    /// No constructor, so every list property starts as null until assigned, and code reading a new
    /// Correction must check for null.
    /// </summary>
    public class Correction
    {
        public int Id { get; set; }
        public int Type { get; set; }
        /// <summary>
        /// A single string, not a list; no format for it is set in this code.
        /// </summary>
        public string PreviousDocuments { get; set; }
        public string DocumentNumber { get; set; }
        public string DocumentTypeName { get; set; }
        public DateTime? IssueDate { get; set; }
        public DateTime? SaleDate { get; set; }
        public DateTime? MaturityDate { get; set; }
        public bool Buffer { get; set; }
        public string IssueCity { get; set; }
        public string BankName { get; set; }
        public string AccountNumber { get; set; }
        public string PaymentFormName { get; set; }
        /// <summary>
        /// Typed as enums here, whereas SaleReportModel holds PaymentRegistryType and PriceKind as
        /// int.
        /// </summary>
        public enumPaymentRegistryType PaymentRegistryType { get; set; }
        public enumPriceKind PriceKind { get; set; }
        public decimal NetValuePLN { get; set; }
        public decimal VatValuePLN { get; set; }
        /// <summary>
        /// GrossValuePLN and VatValue have no matching field in SaleReportModel, and nothing in
        /// this class derives them.
        /// </summary>
        public decimal GrossValuePLN { get; set; }
        public decimal NetValue { get; set; }
        public decimal VatValue { get; set; }
        public decimal GrossValue { get; set; }
        public string Currency { get; set; }
        public string ReceivedBy { get; set; }
        public string Description { get; set; }
        public string Note { get; set; }
        public bool IsSettled { get; set; }
        public decimal? PaidValue { get; set; }
        public decimal? LeftToPayValue { get; set; }
        public DocumentSeller Seller { get; set; }
        public DocumentBuyer Buyer { get; set; }
        public DocumentRecipient Recipient { get; set; }
        
        /// <summary>
        /// Six position lists: lines before and after the correction and four lists named for VAT,
        /// currency rate, quantity and price; which line goes where is decided outside this class.
        /// </summary>
        public List<DocumentPosition> PositionsBefore { get; set; }
        public List<DocumentPosition> PositionsAfter { get; set; }
        public List<DocumentPosition> PositionsVAT { get; set; }
        public List<DocumentPosition> PositionsCurrencyRate { get; set; }
        public List<DocumentPosition> PositionsQuantity { get; set; }
        public List<DocumentPosition> PositionsPrice { get; set; }
        public List<DocumentDimension> Dimensions { get; set; }
        /// <summary>
        /// Three summaries, before, after and of the correction itself, each a list of
        /// DocumentSummary rows.
        /// </summary>
        public List<DocumentSummary> SummaryBefore { get; set; }
        public List<DocumentSummary> SummaryAfter { get; set; }
        public List<DocumentSummary> SummaryCorrection { get; set; }
        public List<DocumentSettlement> Settlements { get; set; }
        public List<DocumentSettlementSummary> SummarySettlement { get; set; }        
    }

    public class Document
    {
        /// <summary>
        /// Only Positions, ContractPositions and Summary start as empty lists; Dimensions,
        /// Settlements, SummarySettlement and LinkedAdvances stay null until set.
        /// </summary>
        public Document()
        {
            Positions= new List<DocumentPosition>();
            ContractPositions = new List<DocumentPosition>();
            Summary= new List<DocumentSummary>();
        }
        public int Id { get; set; }
        public int Type { get; set; }
        public string DocumentNumber { get; set; }
        public string DocumentTypeName { get; set; }
        public DateTime? IssueDate { get; set; }
        public DateTime? SaleDate { get; set; }
        public DateTime? MaturityDate { get; set; }
        public bool Buffer { get; set; }
        public string IssueCity { get; set; }
        public string BankName { get; set; }
        public string AccountNumber { get; set; }
        public string PaymentFormName { get; set; }
        public enumPaymentRegistryType PaymentRegistryType { get; set; }
        public enumPriceKind PriceKind { get; set; }
        public decimal NetValuePLN { get; set; }
        public decimal VatValuePLN { get; set; }
        public decimal GrossValuePLN { get; set; }
        public decimal NetValue { get; set; }
        public decimal VatValue { get; set; }
        public decimal GrossValue { get; set; }
        public string Currency { get; set; }
        public string ReceivedBy { get; set; }
        public string Description { get; set; }
        public string Note { get; set; }
        public bool IsSettled { get; set; }
        public decimal? PaidValue { get; set; }
        public decimal? LeftToPayValue { get; set; }
        /// <summary>
        /// IsFinalInvoice, ReceiptNumber, IsSmeProcedure and LinkedAdvances exist only on Document,
        /// not on Correction.
        /// </summary>
        public bool IsFinalInvoice { get; set; }
        public string ReceiptNumber { get; set; }
        public bool IsSmeProcedure { get; set; }
        public DocumentSeller Seller { get; set; }
        public DocumentBuyer Buyer { get; set; }
        public DocumentRecipient Recipient { get; set; }
        public List<DocumentPosition> Positions { get; set; }
        /// <summary>
        /// A second DocumentPosition list beside Positions; nothing here decides which lines go in
        /// which.
        /// </summary>
        public List<DocumentPosition> ContractPositions { get; set; }
        public List<DocumentSummary> Summary { get; set; }
        public List<DocumentDimension> Dimensions { get; set; }
        public List<DocumentSettlement> Settlements { get; set; }
        public List<DocumentSettlementSummary> SummarySettlement { get; set; }
        public List<DocumentAdvance> LinkedAdvances { get; set; }
    }
}
