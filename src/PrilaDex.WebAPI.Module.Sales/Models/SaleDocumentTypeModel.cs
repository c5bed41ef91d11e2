/*
 * Entity for a sale document type in WS_SaleDocumentTypes, with a code, a name, a character and a
 * third-party switch. OnModelCreating keys it on Oid.
 */
using Microsoft.EntityFrameworkCore;
using PrilaDex.WebAPI.DAL;
using PrilaDex.WebAPI.DAL.Attributes;
using Lorvomex.WebApi.Infrastructure.Interfaces;
using Lorvomex.WebApi.Infrastructure.Services;

namespace PrilaDex.WebAPI.Module.Sales.Models
{
	[ClassDefinition(
		TableName = "WS_SaleDocumentTypes")]
	public class SaleDocumentTypeModel : IReadModel, IWebApiDbContextModelCreating
	{
		public int Oid
		{
			get;
			set;
		}

		public string Code { get; set; } //string:WS_SaleDocumentTypes.Code

		public string Name { get; set; } //string:WS_SaleDocumentTypes.Name

		public int Character { get; set; }

		public bool IsThirdPartyContractorEnabled { get; set; }

		public void OnModelCreating(ModelBuilder modelBuilder)
		{
			modelBuilder.Entity<SaleDocumentTypeModel>()
				.HasKey(m => m.Oid);

			// Character is an int in the model but a smallint column, so it goes through the
			// int-to-smallint converter and must fit that range.
			modelBuilder.Entity<SaleDocumentTypeModel>()
				.Property(m => m.Character)
				.HasColumnType("smallint")
				.HasConversion(CommonEntityValueConverters.IntToSmallintConverter);
		}
	}
}
