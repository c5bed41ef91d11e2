/*
 * EF Core entity for a KSeF certificate stored in Common.KsefCertificates. It holds a name, file
 * name, serial number, certificate bytes, optional key bytes, a validity window and the users
 * assigned to it. OnModelCreating sets the table, an identity key, which columns are required, and
 * a one-to-many link to KsefCertificatesUser through CertificateId.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

using Microsoft.EntityFrameworkCore;

using Lorvomex.WebApi.Infrastructure.Interfaces;

namespace Lorvomex.WebAPI.Module.RepX.Models;
public class KsefCertificate : IWebApiDbContextModelCreating
{
	public int Id { get; set; }
	public string Name { get; set; }
	public string FileName { get; set; }
	public string SerialNumber { get; set; }

	public byte[] CrtData { get; set; }
	public byte[] KeyData { get; set; }

	public DateTime ValidFrom { get; set; }
	public DateTime? ValidTo { get; set; }

	/// <summary>
	/// Starts as an empty list, so users can be added to a new certificate before it is saved.
	/// </summary>
	public ICollection<KsefCertificatesUser> Users { get; set; } = new List<KsefCertificatesUser>();

	public void OnModelCreating(ModelBuilder modelBuilder)
	{
		// Sets the table to KsefCertificates in schema Common instead of EF's default names.
		modelBuilder.Entity<KsefCertificate>().ToTable("KsefCertificates", "Common");
		//Primary key
		modelBuilder.Entity<KsefCertificate>().HasKey(x => x.Id);
		//AI
		modelBuilder.Entity<KsefCertificate>().Property(x => x.Id).ValueGeneratedOnAdd();

		modelBuilder.Entity<KsefCertificate>().Property(x => x.Name).IsRequired(true);
		modelBuilder.Entity<KsefCertificate>().Property(x => x.FileName).IsRequired(true);
		modelBuilder.Entity<KsefCertificate>().Property(x => x.SerialNumber).IsRequired(true);

		modelBuilder.Entity<KsefCertificate>().Property(x => x.CrtData).IsRequired(true);
		// KeyData may be null, so a certificate row can exist without key bytes, while CrtData is
		// always required.
		modelBuilder.Entity<KsefCertificate>().Property(x => x.KeyData).IsRequired(false);

		modelBuilder.Entity<KsefCertificate>().Property(x => x.ValidFrom).IsRequired(true);
		// ValidFrom must have a value, but ValidTo may be null.
		modelBuilder.Entity<KsefCertificate>().Property(x => x.ValidTo).IsRequired(false);

		// Each KsefCertificatesUser belongs to one certificate through CertificateId, and
		// Certificate is its navigation back to that certificate.
		modelBuilder.Entity<KsefCertificate>()
			.HasMany(x => x.Users)
				.WithOne(u => u.Certificate)
					.HasForeignKey(u => u.CertificateId);
	}
}
