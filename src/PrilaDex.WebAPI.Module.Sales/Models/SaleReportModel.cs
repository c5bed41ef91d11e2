/*
 * Holds one sale document as a flat read model for reporting, tied to the WS_SaleReports table
 * through ClassDefinition. Seller, buyer and recipient data sit in prefixed fields that correspond
 * to the unprefixed properties of DocumentSeller, DocumentBuyer and DocumentRecipient, which add a
 * FullAddress that this model lacks. The class has no OnModelCreating, so none of the column
 * conversions used by the correction models is declared here.
 */
using PrilaDex.WebAPI.DAL.Attributes;
using PrilaDex.WebAPI.DAL;
using System;

namespace PrilaDex.WebAPI.Module.Sales.Models
{
	/// <summary>
    /// Model SaleReport (Document) WS_SaleReports
    /// </summary>
    [ClassDefinition(TableName = "WS_SaleReports")] // =V= DTO_Name_For_Model_SaleReport =V=
    public class SaleReportModel:IReadModel
	{
		public int Oid { get; set; }
		public string DocumentNumber { get; set; }
		public string DocumentTypeName { get; set; }
		public DateTime? IssueDate { get; set; }
		public DateTime? SaleDate { get; set; }
		public DateTime? MaturityDate { get; set; }
		/// <summary>
		/// A bool here, while SaleCorrectionModel keeps Buffer as short.
		/// </summary>
		public bool Buffer { get; set; }
		/// <summary>
		/// Type, PaymentRegistryType and PriceKind are plain ints here; the Document view model
		/// types the last two as enumPaymentRegistryType and enumPriceKind, so copying across needs
		/// a cast.
		/// </summary>
		public int Type { get; set; }
		public string IssueCity { get; set; }
		public string SellerName { get; set; }
		public string SellerNIP { get; set; }
		public string SellerBDO { get; set; }
		public string SellerCity { get; set; }
		public string SellerStreet { get; set; }
		public string SellerHouseNo { get; set; }
		public string SellerApartmentNo { get; set; }
		public string SellerPostCode { get; set; }
		public string SellerPhone { get; set; }
		public string SellerFax { get; set; }
		public string SellerEmail { get; set; }
		/// <summary>
		/// Nullable, matching the nullable Id of DocumentBuyer; RecipientOid does the same for
		/// DocumentRecipient.
		/// </summary>
		public int? BuyerOid { get; set; }
		public string BuyerCode { get; set; }
        public string BuyerName { get; set; }
		public string BuyerNIP { get; set; }
		public string BuyerCity { get; set; }
		public string BuyerPostCode { get; set; }
		public string BuyerStreet { get; set; }
		public string BuyerHouseNo { get; set; }
		public string BuyerApartmentNo { get; set; }
		public string BuyerCountryCode { get; set; }
		public string BuyerPhone { get; set; }
		public string BuyerFax { get; set; }
		public string BuyerEmail { get; set; }
		public int? RecipientOid { get; set; }
        public string RecipientCode { get; set; }
        public string RecipientName { get; set; }
		public string RecipientNIP { get; set; }
		public string RecipientCity { get; set; }
		public string RecipientPostCode { get; set; }
		public string RecipientStreet { get; set; }
		public string RecipientHouseNo { get; set; }
		public string RecipientApartmentNo { get; set; }
		public string RecipientCountryCode { get; set; }		
		public string BankName { get; set; }
		public string AccountNumber { get; set; }
		public string PaymentFormName { get; set; }
		public int PaymentRegistryType { get; set; }
		public int PriceKind { get; set; }
		public string Currency { get; set; }
		public decimal CurrencyRate { get; set; }
		public decimal NetValuePLN { get; set; }
		public decimal VatValuePLN { get; set; }
		public decimal NetValue { get; set; }
		public decimal GrossValue { get; set; }
		public string ReceivedBy { get; set; }
		public string Description { get; set; }
		public string Note { get; set; }
		public bool IsSettled { get; set; }
		/// <summary>
		/// Nullable, so an absent paid or remaining amount can be told apart from zero.
		/// </summary>
		public decimal? PaidValue { get; set; }
		public decimal? LeftToPayValue { get; set; }
		public string ReceiptNumber { get; set; }
        public string SellerNIPEX { get; set; }
		public bool IsSmeProcedure { get; set; }
    }
}
