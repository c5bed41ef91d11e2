/*
 * Entity linking a user to a Ksef certificate, mapped with EF Core fluent configuration onto the
 * Common.KsefCertificatesUsers table. UserId alone is the key, so each user has at most one row
 * and therefore one certificate. A certificate can list many users through its Users collection,
 * and CertificateId is required.
 */
using Microsoft.EntityFrameworkCore;
using Lorvomex.WebAPI.Module.RepX.Models;
using Lorvomex.WebApi.Infrastructure.Interfaces;

namespace Lorvomex.WebAPI.Module.RepX {

    public class KsefCertificatesUser : IWebApiDbContextModelCreating {

        public int UserId { get; set; }

        public int CertificateId { get; set; }

        public KsefCertificate Certificate { get; set; }

        public void OnModelCreating(ModelBuilder modelBuilder) {
            modelBuilder.Entity<KsefCertificatesUser>().ToTable("KsefCertificatesUsers", "Common");

            modelBuilder.Entity<KsefCertificatesUser>().HasKey(x => x.UserId);//new primary key
            modelBuilder.Entity<KsefCertificatesUser>().Property(x => x.UserId).ValueGeneratedNever();//disable autoincrement

            modelBuilder.Entity<KsefCertificatesUser>().Property(x => x.CertificateId).IsRequired();

            modelBuilder.Entity<KsefCertificatesUser>()
                        .HasOne(x => x.Certificate)
                        .WithMany(c => c.Users)
                        .HasForeignKey(x => x.CertificateId);
        }
    }
}
