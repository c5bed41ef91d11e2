/*
 * EF Core entity for stored KSeF document XML in HM.Ksef_DocumentXmls. Each row links a DocumentId
 * to the XML bytes, a schema version, a hash, and the seller and context NIPs.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using Microsoft.EntityFrameworkCore;

using Lorvomex.WebApi.Infrastructure.Interfaces;

namespace Lorvomex.WebAPI.Module.RepX.Models;

[Table("Ksef_DocumentXmls", Schema = "HM")]
public class KsefDocumentXmlEntity : IWebApiDbContextModelCreating
{
	[Key]
	public int Id { get; set; }

	public int DocumentId { get; set; }
	/// <summary>
	/// The XML is stored as bytes rather than text, so readers must decode it themselves.
	/// </summary>
	public byte[] Xml { get; set; }
	public short SchemaVersion { get; set; }
	public string Hash { get; set; }
	public string SellerNip { get; set; }
	public string ContextNip { get; set; }

	public void OnModelCreating(ModelBuilder modelBuilder)
	{

		// Declares the same key as the [Key] attribute, this time through the fluent API.
		modelBuilder.Entity<KsefDocumentXmlEntity>().HasKey(m => m.Id);
	}
}
