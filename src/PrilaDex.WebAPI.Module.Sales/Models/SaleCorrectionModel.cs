/*
 * Describes one sale correction row of the WS_SaleCorrections table for Entity Framework Core and
 * tells the model builder how its columns are stored. The properties are plain read/write values
 * with no logic. The only behaviour is OnModelCreating, which sets Oid as the key and attaches
 * column types and value converters, so several properties differ from their database storage:
 * decimals sit in float columns, one int in a smallint column and one bool in a smallint column.
 * Party data appears twice, as nullable Oid/Id references and as name and address text fields on
 * the same row.
 */
using PrilaDex.WebAPI.DAL.Attributes;
using PrilaDex.WebAPI.DAL;
using System;
using Microsoft.EntityFrameworkCore;
using Lorvomex.WebApi.Infrastructure.Services;
using Lorvomex.WebApi.Infrastructure.Interfaces;

namespace PrilaDex.WebAPI.Module.Sales.Models
{
	/// <summary>
    /// Model SaleCorrection (Document) WS_SaleCorrections
    /// </summary>
    [ClassDefinition(TableName = "WS_SaleCorrections")] // =V= DTO_Name_For_Model_SaleCorrection =V=
    public class SaleCorrectionModel : IReadModel, IWebApiDbContextModelCreating // =V= Methods_For_Model_SaleCorrection =V=
	{
                /// <summary>
                /// Primary key of the row, declared as the entity key in OnModelCreating.
                /// </summary>
                public int Oid                { get; set; }
                public string DocumentNumber                { get; set; }
                /// <summary>
                /// Nullable, so a correction row can exist with no value here; nothing in this
                /// class fills or checks it.
                /// </summary>
                public System.Nullable<int> MasterDocumentOid                { get; set; }
                public bool Active                { get; set; }
                /// <summary>
                /// Canceled, Buffer, Settled and Fiscal are short rather than bool and get no
                /// configuration below, so Entity Framework Core maps them by its default for
                /// short, and any short value can be held, not only 0 and 1.
                /// </summary>
                public short Canceled                { get; set; }
                public short Buffer                { get; set; }
                public short Settled                { get; set; }
                public short Fiscal                { get; set; }
                /// <summary>
                /// Stored in a smallint column through BoolToSmallintConverter, unlike SplitPayment
                /// and IsSmeProcedure, which use bit.
                /// </summary>
                public bool eInvoice                { get; set; }
                public bool SplitPayment                { get; set; }
                public string JPK_V7Attributes                { get; set; }
                public System.Nullable<System.DateTime> IssueDate                { get; set; }
                public System.Nullable<System.DateTime> SaleDate                { get; set; }
                public System.Nullable<System.DateTime> MaturityDate                { get; set; }
                public string TypeCode                { get; set; }
                public string Series                { get; set; }
                public int NumberInSeries                { get; set; }
                public int IssuerOid                { get; set; }
                /// <summary>
                /// Buyer, recipient and third-party contractor each have a nullable reference plus
                /// separate name, NIP and address fields below; nothing in this class keeps the
                /// text in step with the referenced record.
                /// </summary>
                public System.Nullable<int> BuyerOid                { get; set; }
                public System.Nullable<int> BuyerAddressOid                { get; set; }
                public System.Nullable<int> RecipientOid                { get; set; }
                public System.Nullable<int> RecipientAddressOid                { get; set; }
                public System.Nullable<int> ThirdPartyContractorId                { get; set; }
                public System.Nullable<int> ThirdPartyContractorAddressId                { get; set; }
                public string ReceivedBy                { get; set; }
                public int DepartmentOid                { get; set; }
                public int PriceKind                { get; set; }
                public int SalePriceType                { get; set; }
                /// <summary>
                /// The four value fields and the two rate fields are decimal in code but configured
                /// below as float columns, so every read and write passes through
                /// DecimalToFloatConverter; no code here derives one value from another.
                /// </summary>
                public decimal NetValuePLN                { get; set; }
                public decimal VatValuePLN                { get; set; }
                public decimal NetValue                { get; set; }
                public decimal GrossValue                { get; set; }
                public string Currency                { get; set; }
                public decimal CurrencyRate                { get; set; }
                public decimal CurrencyRateCIT                { get; set; }
                public int PaymentRegistryOid                { get; set; }
                public int PaymentFormOid                { get; set; }
                public string CorrectionReason                { get; set; }
                /// <summary>
                /// Held in a smallint column via IntToSmallintConverter, so only -32768 to 32767
                /// fits in the database although the property is int.
                /// </summary>
                public int Marker                { get; set; }
                public int KindOid                { get; set; }
                public int CatalogOid                { get; set; }
                public string Note                { get; set; }
                public System.Nullable<int> StatusKSeF                { get; set; }
                public string NumberKSeF                { get; set; }
                public System.Nullable<System.DateTime> IssueDateKSeF                { get; set; }
				public System.Nullable<System.Guid> eArchiveId {get;set;}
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
				public bool IsSmeProcedure { get; set; }
				/// <summary>
				/// Receives the ModelBuilder and registers this entity's key, column types and
				/// converters; each statement starts again from
				/// modelBuilder.Entity&lt;SaleCorrectionModel&gt;() and touches a different
				/// property, so their order does not change the result.
				/// </summary>
				public void OnModelCreating(ModelBuilder modelBuilder)
				{
					modelBuilder.Entity<SaleCorrectionModel>().HasKey(m => m.Oid);
                modelBuilder.Entity<SaleCorrectionModel>().Property(m => m.Marker).HasColumnType("smallint").HasConversion(CommonEntityValueConverters.IntToSmallintConverter);
                // A SQL float column is binary floating point, so a decimal such as 0.1 comes back
                // as the nearest float value, not the exact decimal.
                modelBuilder.Entity<SaleCorrectionModel>().Property(m => m.NetValuePLN).HasColumnType("float").HasConversion(CommonEntityValueConverters.DecimalToFloatConverter);
                modelBuilder.Entity<SaleCorrectionModel>().Property(m => m.VatValuePLN).HasColumnType("float").HasConversion(CommonEntityValueConverters.DecimalToFloatConverter);
                modelBuilder.Entity<SaleCorrectionModel>().Property(m => m.NetValue).HasColumnType("float").HasConversion(CommonEntityValueConverters.DecimalToFloatConverter);
                modelBuilder.Entity<SaleCorrectionModel>().Property(m => m.GrossValue).HasColumnType("float").HasConversion(CommonEntityValueConverters.DecimalToFloatConverter);
                modelBuilder.Entity<SaleCorrectionModel>().Property(m => m.CurrencyRate).HasColumnType("float").HasConversion(CommonEntityValueConverters.DecimalToFloatConverter);
                modelBuilder.Entity<SaleCorrectionModel>().Property(m => m.CurrencyRateCIT).HasColumnType("float").HasConversion(CommonEntityValueConverters.DecimalToFloatConverter);
                modelBuilder.Entity<SaleCorrectionModel>().Property(m => m.eInvoice).HasColumnType("smallint").HasConversion(CommonEntityValueConverters.BoolToSmallintConverter);
                // bool maps to bit without a converter, so only the column type is set here and
                // for IsSmeProcedure.
                modelBuilder.Entity<SaleCorrectionModel>().Property(m => m.SplitPayment).HasColumnType("bit");
                modelBuilder.Entity<SaleCorrectionModel>().Property(m => m.IsSmeProcedure).HasColumnType("bit");
            } 
			// =^= Methods_For_Model_SaleCorrection =^=
	}
}
