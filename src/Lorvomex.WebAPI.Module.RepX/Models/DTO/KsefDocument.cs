/*
 * Keyless EF Core read model that holds a document's KSeF state: sale and KSeF flags, status,
 * number, dates, hash and NIPs.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

using Microsoft.EntityFrameworkCore;

using Lorvomex.WebApi.Infrastructure.Interfaces;

namespace Lorvomex.WebAPI.Module.RepX.Models.DTO;
public class KsefDocument : IWebApiDbContextModelCreating
{
	public bool IsSaleDocument { get; set; }
	public bool IsKsefDocument { get; set; }
	public int? KsefStatus { get; set; }
	public string KsefNumber { get; set; }
	public DateTime? KsefIssueDate { get; set; }
	public bool IsGuidEarchFilled { get; set; }
	public DateTime? IssueDate { get; set; }

	public string SellerNip { get; set; }

	public string ContextNip { get; set; }

	public string Hash { get; set; }

	/// <summary>
	/// True only when IsKsefDocument is set and Hash, SellerNip and ContextNip are all non-empty.
	/// NotMapped stops EF from expecting a column for it.
	/// </summary>
	[NotMapped]
	public bool HasKsefData => this.IsKsefDocument && !string.IsNullOrEmpty(this.Hash) && !string.IsNullOrEmpty(this.SellerNip) && !string.IsNullOrEmpty(this.ContextNip);

	public void OnModelCreating(ModelBuilder modelBuilder)
	{
		// Because the type has no key, EF can read rows into it but never tracks or updates them.
		modelBuilder.Entity<KsefDocument>().HasNoKey();
	}
}
