using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Internal;

namespace Lorvomex.WebApi.Infrastructure.DbContextFactory
{
    /// <summary>
    /// Interfejs
    /// </summary>
    public interface IDbContextFactory<TContext>
    where TContext : DbContext
    {
        /// <summary>
        /// Tworzy obiekt
        /// </summary>
        /// <returns></returns>
        TContext CreateDbContext();

        /// <summary>
        /// Tworzy obiekt znajdujący się w DbContextPool
        /// </summary>
        /// <returns></returns>
        DbContextPool<TContext>.Lease LeaseDbContext();
    }
}
