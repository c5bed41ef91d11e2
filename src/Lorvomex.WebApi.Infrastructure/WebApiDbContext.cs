/*
 * EF Core context whose model combines fixed mappings for document, reservation, licensing and
 * company-data entities with entity types registered at runtime through a static set. Registered
 * types are either mapped by convention or configure the builder themselves. The context can also
 * hold a pool lease, in which case disposing it disposes the lease instead of the context.
 */
using Microsoft.EntityFrameworkCore;
using Lorvomex.WebApi.Domain.DTOs;
using Lorvomex.WebApi.Infrastructure.DatabaseModels;
using Lorvomex.WebApi.Infrastructure.Interfaces;
using Lorvomex.WebApi.Infrastructure.Models;
using System;
using System.Collections.Generic;

namespace Lorvomex.WebApi.Infrastructure
{
    public class WebApiDbContext : DbContext
    {
        private Microsoft.EntityFrameworkCore.Internal.DbContextPool<WebApiDbContext>.Lease _lease;
        /// <summary>
        /// Shared by every instance and read only while the model is being built; because it is a
        /// set, registering the same type twice adds it once.
        /// </summary>
        private static HashSet<Type> _types = new HashSet<Type>();

        /// <summary>
        /// EF Core normally builds the model once per context type and caches it, so registration
        /// has to happen before the first context is used.
        /// </summary>
        public static void RegisterEntities(IEnumerable<Type> types)
        {
            _types.UnionWith(types);
        }
        public WebApiDbContext(DbContextOptions<WebApiDbContext> options) : base(options)
        { }

        protected override void OnModelCreating(ModelBuilder builder)
        {
            builder.Entity<DocumentModel>().HasKey(m => m.Id);
            builder.Entity<SaleDocumentModel>().HasKey(m => m.Oid);
            builder.Entity<WarehouseDocumentModel>().HasKey(m => m.Oid);
            builder.Entity<ReservationModel>().HasKey(m => m.Oid);
            // Keyless entity mapped to a view, so it can be queried but not tracked for changes.
            builder.Entity<CardIndexCustomFieldsDefinitionModel>().HasNoKey().ToView("CardIndexCustomFieldsDefinitionModel");
            builder.Entity<WorkParametersModel>().HasNoKey();
            builder.Entity<DocumentExternalMetadataModel>().HasKey(m => m.Oid);
            builder.Entity<RtfNotesModel>().HasKey(m => m.Id);
            builder.Entity<LicencingModel>().HasKey(m => m.Key);

            builder.Entity<STCompanyDataModel>(tb =>
            {
                tb.ToTable("STCompanyData", "SSCommon");
                tb.HasKey(e => e.Id).HasName("PK_CompanyData");
                tb.HasIndex(e => e.Guid).IsUnique(true);
                tb.Property(e => e.Name).HasMaxLength(200).IsRequired(true);
                tb.Property(e => e.ShortName).HasMaxLength(100).IsRequired(true);
                tb.Property(e => e.PESEL).HasMaxLength(50);
                tb.Property(e => e.REGON).HasMaxLength(20).IsRequired(true);
                tb.Property(e => e.NIP).HasMaxLength(20).IsRequired(true);
                tb.Property(e => e.NIP_UE).HasMaxLength(20).IsRequired(true);
                tb.Property(e => e.NIP_EX).HasMaxLength(20).IsRequired(true).HasDefaultValue(String.Empty);
                tb.Property(e => e.BDO).HasMaxLength(100);
                tb.Property(e => e.KRS).HasMaxLength(10);
                tb.Property(e => e.PersonFirstName).HasMaxLength(100);
                tb.Property(e => e.PersonSurname).HasMaxLength(100);
                tb.Property(e => e.ArchCompanyId).HasMaxLength(255);
                tb.Property(e => e.CloudConnectorServerUrl).HasMaxLength(255).IsRequired(true).HasDefaultValue(String.Empty);
                tb.Property(e => e.StShadowData).HasColumnType("varbinary(max)").HasDefaultValue(null);
                tb.Property(e => e.StLastModified).HasDefaultValueSql("getdate()"); // Default to current datetime
                tb.Property(e => e.SME).HasDefaultValue(false);
                tb.Property(e => e.Vies).IsRequired(true);
                tb.Property(e => e.SME).IsRequired(true);
            });

            foreach (var t in _types)
            {
                // Each registered type needs a public parameterless constructor. The instance
                // exists only to test for IWebApiDbContextModelCreating and is then discarded.
                var entity = Activator.CreateInstance(t);
                if (entity is IWebApiDbContextModelCreating seed)
                    seed.OnModelCreating(builder);
                else
                    builder.Entity(t);
            }
        }

        public void SetLease(Microsoft.EntityFrameworkCore.Internal.DbContextPool<WebApiDbContext>.Lease lease)
        {
            _lease = lease;
        }

        public override void Dispose()
        {
            // With a lease set, the lease is disposed instead of the context. The field is cleared
            // first, so a second Dispose takes the else branch and disposes the context itself.
            if (_lease != null)
            {
                var lease = _lease;
                _lease = null;
                ((IDisposable)lease).Dispose();
            }
            else
            {
                base.Dispose();
            }
        }

    }
}
