/*
 * Entity for one position of a sale document, mapped with EF Core. Its OnModelCreating keys the
 * entity on Oid and stores the position number No in a smallint column through an int converter.
 * It also maps every quantity, price and value decimal to a float column through a decimal
 * converter.
 */
using Microsoft.EntityFrameworkCore;
using PrilaDex.WebAPI.DAL;
using Lorvomex.WebApi.Infrastructure.Interfaces;
using Lorvomex.WebApi.Infrastructure.Services;

namespace PrilaDex.WebAPI.Module.Sales.Models
{
	public class SaleDocumentPositionModel : IReadModel, IWebApiDbContextModelCreating
	{
		public int Oid { get; set; }

		/// <summary>
		/// This is an int in the model but a smallint column, so the number must stay within -32768
		/// to 32767.
		/// </summary>
		public int No { get; set; }

		/// <summary>
		/// This is nullable, so a position need not belong to a set header.
		/// </summary>
		public int? SetHeaderOid { get; set; }

		public int? ProductOid { get; set; }

		public string ProductCode { get; set; }

		public string Description { get; set; }

		/// <summary>
		/// Quantity and EnteredQuantity are separate columns, and each is paired with its own unit
		/// field below.
		/// </summary>
		public decimal Quantity { get; set; }

		public decimal EnteredQuantity { get; set; }

		public string UnitOfMeasurement { get; set; }

		public string EnteredUnitOfMeasurement { get; set; }

		/// <summary>
		/// VatRateOid is nullable while VatRate holds text, so a position can carry a rate label
		/// without a rate link.
		/// </summary>
		public int? VatRateOid { get; set; }

		public string VatRate { get; set; }

		public int PriceKind { get; set; }

		public int SalePriceType { get; set; }

		public decimal PriceValuePLN { get; set; }

		public decimal PriceValue { get; set; }

		public decimal NetValuePLN { get; set; }

		public decimal NetValue { get; set; }

		public decimal VatValuePLN { get; set; }

		public decimal GrossValue { get; set; }

		/// <summary>
		/// This follows the same pattern as the document entity: separate
		/// Entity&lt;SaleDocumentPositionModel&gt;() chains that together configure one entity
		/// type.
		/// </summary>
		public void OnModelCreating(ModelBuilder modelBuilder)
		{
			modelBuilder.Entity<SaleDocumentPositionModel>()
				.HasKey(m => m.Oid);

			modelBuilder.Entity<SaleDocumentPositionModel>()
				.Property(m => m.No)
				.HasColumnType("smallint")
				.HasConversion(CommonEntityValueConverters.IntToSmallintConverter);

			modelBuilder.Entity<SaleDocumentPositionModel>()
				.Property(m => m.Quantity)
				.HasColumnType("float")
				.HasConversion(CommonEntityValueConverters.DecimalToFloatConverter);

			modelBuilder.Entity<SaleDocumentPositionModel>()
				.Property(m => m.EnteredQuantity)
				.HasColumnType("float")
				.HasConversion(CommonEntityValueConverters.DecimalToFloatConverter);

			modelBuilder.Entity<SaleDocumentPositionModel>()
				.Property(m => m.PriceValuePLN)
				.HasColumnType("float")
				.HasConversion(CommonEntityValueConverters.DecimalToFloatConverter);

			modelBuilder.Entity<SaleDocumentPositionModel>()
				.Property(m => m.NetValuePLN)
				.HasColumnType("float")
				.HasConversion(CommonEntityValueConverters.DecimalToFloatConverter);

			modelBuilder.Entity<SaleDocumentPositionModel>()
				.Property(m => m.NetValue)
				.HasColumnType("float")
				.HasConversion(CommonEntityValueConverters.DecimalToFloatConverter);

			modelBuilder.Entity<SaleDocumentPositionModel>()
				.Property(m => m.VatValuePLN)
				.HasColumnType("float")
				.HasConversion(CommonEntityValueConverters.DecimalToFloatConverter);

			modelBuilder.Entity<SaleDocumentPositionModel>()
				.Property(m => m.GrossValue)
				.HasColumnType("float")
				.HasConversion(CommonEntityValueConverters.DecimalToFloatConverter);

			// PriceValue is configured last, apart from PriceValuePLN. With it, all eight decimals
			// in the class are mapped to float columns.
			modelBuilder.Entity<SaleDocumentPositionModel>()
				.Property(m => m.PriceValue)
				.HasColumnType("float")
				.HasConversion(CommonEntityValueConverters.DecimalToFloatConverter);
		}
	}
}
