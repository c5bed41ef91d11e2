/*
 * Entity Framework Core context that exposes the settings rows and the TW and CN tables, and
 * configures their keys and the link between them. OnModelCreating gives Settings a composite key
 * of File, Section and Key, and gives HmTw and HmCn single Id keys. Through MapHmTW it also maps
 * each HmCn's Idpm column as a foreign key to its HmTw, so HmTw.HmCn and HmCn.HmTw load as the two
 * ends of a one-to-many relationship.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Lorvomex.WebApi.CurrencyExchange.Shared.Models;
using Lorvomex.WebApi.CurrencyExchange.Shared.Models.DbModels;
using ILoggerFactory = Microsoft.Extensions.Logging.ILoggerFactory;

namespace Lorvomex.WebApi.CurrencyExchange.Shared.DbContext
{
    public class CurrencyExchangeServiceDbContext : Microsoft.EntityFrameworkCore.DbContext
    {
        public CurrencyExchangeServiceDbContext(DbContextOptions<CurrencyExchangeServiceDbContext> options) : base(options)
        {
        }

        public DbSet<Settings> IniFile { get; set; }
        public DbSet<HmTw> Tw { get; set; }
        public DbSet<HmCn> Cn { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<HmTw>(MapHmTW);
            modelBuilder.Entity<HmCn>().HasKey(e => e.Id);
            modelBuilder.Entity<Settings>().HasKey(e =>new { e.File, e.Section, e.Key });
        }

        void MapHmIniFile (Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Settings> entity)
        {
            entity.HasKey(e => new { e.File, e.Section, e.Key });
        }

        void MapHmCn(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<HmCn> entity)
        {
            entity.HasKey(e => e.Id);
        }

        void MapHmTW(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<HmTw> entity)
        {
            entity.HasKey(e => e.Id);
            // IsRequired(false) lets an HmCn row with a null Idpm exist without any parent HmTw.
            entity.HasMany(e => e.HmCn).WithOne(e => e.HmTw).HasForeignKey(e => e.Idpm).IsRequired(false);
        }


    }
}
