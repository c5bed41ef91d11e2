/*
 * Sets up the Entity Framework Core model for two entities in OnModelCreating. LicencingModel gets
 * only its key. STCompanyDataModel is mapped to the STCompanyData table in the SSCommon schema,
 * with column lengths, required flags and database defaults.
 */
using Microsoft.EntityFrameworkCore;
using Lorvomex.WebApi.Infrastructure.DatabaseModels;
using Lorvomex.WebApi.Infrastructure.Models;

namespace Lorvomex.WebApi.Infrastructure
{
    public class BootstrapDbContext : DbContext
    {
        public BootstrapDbContext(DbContextOptions<BootstrapDbContext> options)
            : base(options)
        {
        }

        protected override void OnModelCreating(ModelBuilder builder)
        {
            // The base configuration is applied first, so the settings below are layered on top of
            // it.
            base.OnModelCreating(builder);

            // Key is named explicitly because it doesn't match the Id or type-name-plus-Id naming
            // that EF uses to find a key by convention.
            builder.Entity<LicencingModel>().HasKey(m => m.Key);

            builder.Entity<STCompanyDataModel>(entity =>
            {
                entity.ToTable("STCompanyData", "SSCommon");

                // The constraint is named PK_CompanyData in the database rather than the name EF
                // would generate from the table name.
                entity.HasKey(e => e.Id)
                    .HasName("PK_CompanyData");

                // The database rejects a second row with the same Guid.
                entity.HasIndex(e => e.Guid)
                    .IsUnique();

                entity.Property(e => e.Name)
                    .IsRequired()
                    .HasMaxLength(200);

                entity.Property(e => e.ShortName)
                    .IsRequired()
                    .HasMaxLength(100);

                entity.Property(e => e.PESEL)
                    .HasMaxLength(50);

                entity.Property(e => e.REGON)
                    .IsRequired()
                    .HasMaxLength(20);

                entity.Property(e => e.NIP)
                    .IsRequired()
                    .HasMaxLength(20);

                entity.Property(e => e.NIP_UE)
                    .IsRequired()
                    .HasMaxLength(20);

                // The database default applies only when EF leaves the column out of the INSERT.
                // For a string that happens when the property is null, so a null NIP_EX is stored
                // as an empty string instead of failing the required check.
                entity.Property(e => e.NIP_EX)
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasDefaultValue("");

                entity.Property(e => e.BDO)
                    .HasMaxLength(100);

                entity.Property(e => e.KRS)
                    .HasMaxLength(10);

                entity.Property(e => e.PersonFirstName)
                    .HasMaxLength(100);

                entity.Property(e => e.PersonSurname)
                    .HasMaxLength(100);

                entity.Property(e => e.ArchCompanyId)
                    .HasMaxLength(255);

                entity.Property(e => e.CloudConnectorServerUrl)
                    .IsRequired()
                    .HasMaxLength(255)
                    .HasDefaultValue("");

                // The column holds unbounded binary data. Its default is NULL, so the column stays
                // nullable.
                entity.Property(e => e.StShadowData)
                    .HasColumnType("varbinary(max)")
                    .HasDefaultValue(null);

                // SQL Server evaluates getdate() at insert time, but only when EF omits the column
                // because the property still holds default(DateTime).
                entity.Property(e => e.StLastModified)
                    .HasDefaultValueSql("getdate()");

                // This and the later SME call add up to one configuration: a default of false and
                // a non-nullable column.
                entity.Property(e => e.SME)
                    .HasDefaultValue(false);

                entity.Property(e => e.Vies)
                    .IsRequired();

                entity.Property(e => e.SME)
                    .IsRequired();
            });
        }
    }
}
