/*
 * An Entity Framework context over SQL Server that exposes licence records, either from a raw
 * connection string or from prepared options.
 */
namespace Lorvomex.WebApi.Infrastructure
{
    using Microsoft.EntityFrameworkCore;
    using Lorvomex.WebApi.Infrastructure.DatabaseModels;

    public class OnlineLicenceDbContext : DbContext
    {
        public OnlineLicenceDbContext(string connectionString) : base(new DbContextOptionsBuilder().UseSqlServer(connectionString).Options)
        {
        }

        public OnlineLicenceDbContext(DbContextOptions options) : base(options)
        {
        }

        public DbSet<LicencingModel> Licence { get; set; }

        protected override void OnModelCreating(ModelBuilder builder)
        {
            // Key is set as the primary key of the licence entity.
            builder.Entity<LicencingModel>().HasKey(m => m.Key);
        }
    }
}
