/*
 * Full sale document entity for the WS_Sales table, mapped with EF Core. It combines header flags,
 * dates, party data, totals, currency, KSeF data and external identifiers. OnModelCreating
 * receives the ModelBuilder, declares Oid as the key and overrides the column types where the
 * database type differs from the CLR type. Properties not named there keep EF Core's default
 * mapping by convention. So the short status flags map directly, while Marker, eInvoice and the
 * decimal values go through converters.
 */
using Microsoft.EntityFrameworkCore;
using PrilaDex.WebAPI.DAL;
using PrilaDex.WebAPI.DAL.Attributes;
using Lorvomex.WebApi.Infrastructure.Interfaces;
using Lorvomex.WebApi.Infrastructure.Services;
using System;

namespace PrilaDex.WebAPI.Module.Sales.Models
{
	[ClassDefinition(TableName = "WS_Sales")]
	public class SaleDocumentModel : IReadModel, IWebApiDbContextModelCreating
	{
		public int Oid { get; set; }

		public string DocumentNumber { get; set; }

		public bool Active { get; set; }

		/// <summary>
		/// Canceled, Buffer, Settled and Fiscal are already short, so they need no converter,
		/// unlike Marker and eInvoice.
		/// </summary>
		public short Canceled { get; set; }

		public short Buffer { get; set; }

		public short Settled { get; set; }

		public short Fiscal { get; set; }

		/// <summary>
		/// This is stored in a smallint column. OnModelCreating attaches the bool-to-smallint
		/// converter so that the model can keep a bool.
		/// </summary>
		public bool eInvoice { get; set; }

		public bool SplitPayment { get; set; }

		public string JPK_V7Attributes { get; set; }

		public DateTime? IssueDate { get; set; }

		public DateTime? SaleDate { get; set; }

		public DateTime? MaturityDate { get; set; }

		public string TypeCode { get; set; }

		public string Series { get; set; }

		public int NumberInSeries { get; set; }

		public int IssuerOid { get; set; }

		public int? BuyerOid { get; set; }

		public int? BuyerAddressOid { get; set; }

		public int? RecipientOid { get; set; }

		public int? RecipientAddressOid { get; set; }

		public int? ThirdPartyContractorId { get; set; }

		public int? ThirdPartyContractorAddressId { get; set; }

		public string ReceivedBy { get; set; }

		public int DepartmentOid { get; set; }

		public int PriceKind { get; set; }

		public int SalePriceType { get; set; }

		public decimal NetValuePLN { get; set; }

		public decimal VatValuePLN { get; set; }

		public decimal NetValue { get; set; }

		public decimal GrossValue { get; set; }

		public string Currency { get; set; }

		public decimal CurrencyRate { get; set; }

		public decimal CurrencyRateCIT { get; set; }

		public int PaymentRegistryOid { get; set; }

		public int PaymentFormOid { get; set; }

		public string Description { get; set; }

		/// <summary>
		/// This is an int in the model but a smallint column in the database, so the configured
		/// conversion applies and values have to fit the smallint range of -32768 to 32767.
		/// </summary>
		public int Marker { get; set; }

		public int KindOid { get; set; }

		public int CatalogOid { get; set; }

		public string Note { get; set; }

		public int? StatusKSeF { get; set; }

		public string NumberKSeF { get; set; }

		public DateTime? IssueDateKSeF { get; set; }

		public Guid? eArchiveId { get; set; }

		/// <summary>
		/// Buyer, recipient and third party each get the same set of name, NIP and address columns
		/// on this row, besides their Oid and address Oid fields above.
		/// </summary>
		public string BuyerName { get; set; }

		public string BuyerNIP { get; set; }

		public string BuyerCity { get; set; }

		public string BuyerPostCode { get; set; }

		public string BuyerStreet { get; set; }

		public string BuyerHouseNo { get; set; }

		public string BuyerApartmentNo { get; set; }

		public int? BuyerCountryId { get; set; }

		public string RecipientName { get; set; }

		public string RecipientNIP { get; set; }

		public string RecipientCity { get; set; }

		public string RecipientPostCode { get; set; }

		public string RecipientStreet { get; set; }

		public string RecipientHouseNo { get; set; }

		public string RecipientApartmentNo { get; set; }

		public int? RecipientCountryId { get; set; }

		public string ThirdPartyContractorName { get; set; }

		public string ThirdPartyContractorNIP { get; set; }

		public string ThirdPartyContractorCity { get; set; }

		public string ThirdPartyContractorPostCode { get; set; }

		public string ThirdPartyContractorStreet { get; set; }

		public string ThirdPartyContractorHouseNo { get; set; }

		public string ThirdPartyContractorApartmentNo { get; set; }

		public int? ThirdPartyContractorCountryId { get; set; }

		public int TypeExternal { get; set; }

		public int? IdExternal { get; set; }

		public string Id2External { get; set; }

		public bool IsSmeProcedure { get; set; }

		/// <summary>
		/// Each call to modelBuilder.Entity&lt;SaleDocumentModel&gt;() returns the builder for the
		/// same entity type, so the separate chains add up to one configuration. Their order does
		/// not matter because each one touches a different property.
		/// </summary>
		public void OnModelCreating(ModelBuilder modelBuilder)
		{
			// Oid does not match EF Core's Id naming convention, so the key has to be declared
			// here.
			modelBuilder.Entity<SaleDocumentModel>()
				.HasKey(m => m.Oid);

			modelBuilder.Entity<SaleDocumentModel>()
				.Property(m => m.Marker)
				.HasColumnType("smallint")
				.HasConversion(CommonEntityValueConverters.IntToSmallintConverter);

			// Each money and rate value is a decimal in the model but a float column, so each of
			// the six such properties needs its own HasColumnType and converter pair.
			modelBuilder.Entity<SaleDocumentModel>()
				.Property(m => m.NetValuePLN)
				.HasColumnType("float")
				.HasConversion(CommonEntityValueConverters.DecimalToFloatConverter);

			modelBuilder.Entity<SaleDocumentModel>()
				.Property(m => m.VatValuePLN)
				.HasColumnType("float")
				.HasConversion(CommonEntityValueConverters.DecimalToFloatConverter);

			modelBuilder.Entity<SaleDocumentModel>()
				.Property(m => m.NetValue)
				.HasColumnType("float")
				.HasConversion(CommonEntityValueConverters.DecimalToFloatConverter);

			modelBuilder.Entity<SaleDocumentModel>()
				.Property(m => m.GrossValue)
				.HasColumnType("float")
				.HasConversion(CommonEntityValueConverters.DecimalToFloatConverter);

			modelBuilder.Entity<SaleDocumentModel>()
				.Property(m => m.CurrencyRate)
				.HasColumnType("float")
				.HasConversion(CommonEntityValueConverters.DecimalToFloatConverter);

			modelBuilder.Entity<SaleDocumentModel>()
				.Property(m => m.CurrencyRateCIT)
				.HasColumnType("float")
				.HasConversion(CommonEntityValueConverters.DecimalToFloatConverter);

			modelBuilder.Entity<SaleDocumentModel>()
				.Property(m => m.eInvoice)
				.HasColumnType("smallint")
				.HasConversion(CommonEntityValueConverters.BoolToSmallintConverter);
		}
	}
}
