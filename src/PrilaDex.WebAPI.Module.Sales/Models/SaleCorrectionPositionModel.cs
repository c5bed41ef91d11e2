/*
 * Describes one position of a sale correction for Entity Framework Core as plain properties whose
 * only behaviour is OnModelCreating, which sets Oid as the key and declares how numeric columns
 * are stored. All eight decimal amounts are mapped to float columns through
 * DecimalToFloatConverter, and the int No through IntToSmallintConverter. Unlike
 * SaleCorrectionModel, the class carries no ClassDefinition attribute.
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
    /// Model SaleCorrectionPosition (Document) WS_SaleCorrectionPositions
    /// </summary>
    public class SaleCorrectionPositionModel : IReadModel, IWebApiDbContextModelCreating // =V= Methods_For_Model_SaleCorrectionPosition =V=
	{
                public int Oid                { get; set; }
                /// <summary>
                /// Ordinal of the position; it passes through IntToSmallintConverter, so values
                /// beyond 32767 do not fit the column although the type is int.
                /// </summary>
                public int No                { get; set; }
                public bool Compensation                { get; set; }
                public System.Nullable<int> SetHeaderOid                { get; set; }
                public System.Nullable<int> ProductOid                { get; set; }
                public string ProductCode                { get; set; }
                public string Description                { get; set; }
                /// <summary>
                /// Quantity and EnteredQuantity, like UnitOfMeasurement and
                /// EnteredUnitOfMeasurement, are separate fields; no code here converts one into
                /// the other.
                /// </summary>
                public decimal Quantity                { get; set; }
                public decimal EnteredQuantity                { get; set; }
                public string UnitOfMeasurement                { get; set; }
                public string EnteredUnitOfMeasurement                { get; set; }
                /// <summary>
                /// The rate is kept both as a nullable reference and as the text VatRate; nothing
                /// here keeps the two consistent.
                /// </summary>
                public System.Nullable<int> VatRateOid                { get; set; }
                public string VatRate                { get; set; }
                public int PriceKind                { get; set; }
                public int SalePriceType                { get; set; }
                public decimal PriceValuePLN                { get; set; }
                public decimal PriceValue                { get; set; }
                public decimal NetValuePLN                { get; set; }
                public decimal NetValue                { get; set; }
                public decimal VatValuePLN                { get; set; }
                public decimal GrossValue                { get; set; }
				public void OnModelCreating(ModelBuilder modelBuilder)
				{
					modelBuilder.Entity<SaleCorrectionPositionModel>().HasKey(m => m.Oid);
                    // Unlike Marker in SaleCorrectionModel, No gets a converter but no explicit
                    // HasColumnType call.
                    modelBuilder.Entity<SaleCorrectionPositionModel>().Property(m => m.No).HasConversion(CommonEntityValueConverters.IntToSmallintConverter);
                    // Names the property with no further settings, so Compensation keeps Entity
                    // Framework Core's default bool mapping.
                    modelBuilder.Entity<SaleCorrectionPositionModel>().Property(m => m.Compensation);
                    // Every decimal amount follows this float column plus DecimalToFloatConverter
                    // pattern; a new decimal property added without such a line would not get the
                    // float mapping.
                    modelBuilder.Entity<SaleCorrectionPositionModel>().Property(m => m.Quantity).HasColumnType("float").HasConversion(CommonEntityValueConverters.DecimalToFloatConverter);
                    modelBuilder.Entity<SaleCorrectionPositionModel>().Property(m => m.EnteredQuantity).HasColumnType("float").HasConversion(CommonEntityValueConverters.DecimalToFloatConverter);
                    modelBuilder.Entity<SaleCorrectionPositionModel>().Property(m => m.PriceValuePLN).HasColumnType("float").HasConversion(CommonEntityValueConverters.DecimalToFloatConverter);
                    modelBuilder.Entity<SaleCorrectionPositionModel>().Property(m => m.NetValuePLN).HasColumnType("float").HasConversion(CommonEntityValueConverters.DecimalToFloatConverter);
                    modelBuilder.Entity<SaleCorrectionPositionModel>().Property(m => m.NetValue).HasColumnType("float").HasConversion(CommonEntityValueConverters.DecimalToFloatConverter);
                    modelBuilder.Entity<SaleCorrectionPositionModel>().Property(m => m.VatValuePLN).HasColumnType("float").HasConversion(CommonEntityValueConverters.DecimalToFloatConverter);
                    modelBuilder.Entity<SaleCorrectionPositionModel>().Property(m => m.GrossValue).HasColumnType("float").HasConversion(CommonEntityValueConverters.DecimalToFloatConverter);
                    modelBuilder.Entity<SaleCorrectionPositionModel>().Property(m => m.PriceValue).HasColumnType("float").HasConversion(CommonEntityValueConverters.DecimalToFloatConverter);
				} 
				// =^= Methods_For_Model_SaleCorrectionPosition =^=
	}
}
