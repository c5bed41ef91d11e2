using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Internal;
using System;

namespace Lorvomex.WebApi.Infrastructure.DbContextFactory
{
    /// <summary>
    /// Jeżeli chcemy korzystać z obiektu kontekstu, który będzie korzystał z API to używamy tej klasy do wygenerowania obiektu
    /// </summary>
    public class BoostrapContextFactory : IDbContextFactory<BootstrapDbContext>, IDbContextFactory<DbContext>
    {
        /// <summary>
        /// Ustawienia wykorzystywane przy opcjonalnym tworzeniu kontekstu
        /// </summary>
        private readonly DbContextOptions<BootstrapDbContext> _options;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="options"></param>
        public BoostrapContextFactory(DbContextOptions<BootstrapDbContext> options)
        {
            // The same options are reused for every context this factory creates.
            _options = options;
        }

        /// <summary>
        /// Each call builds a new, unpooled context; the caller owns it and must dispose it.
        /// </summary>
        BootstrapDbContext IDbContextFactory<BootstrapDbContext>.CreateDbContext()
        {
            return new BootstrapDbContext(_options);
        }

        DbContextPool<BootstrapDbContext>.Lease IDbContextFactory<BootstrapDbContext>.LeaseDbContext()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Untyped access goes through the typed method, so both give the same kind of context.
        /// </summary>
        DbContext IDbContextFactory<DbContext>.CreateDbContext()
        {
            return ((IDbContextFactory<BootstrapDbContext>)this).CreateDbContext();
        }

        DbContextPool<DbContext>.Lease IDbContextFactory<DbContext>.LeaseDbContext()
        {
            throw new NotImplementedException();
        }

    }
}
