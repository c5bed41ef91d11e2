using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Internal;
using System;

namespace Lorvomex.WebApi.Infrastructure.DbContextFactory
{
    /// <summary>
    /// Jeżeli chcemy korzystać z obiektu kontekstu, który będzie korzystał z API to używamy tej klasy do wygenerowania obiektu
    /// </summary>
    public class PooledDbContextFactory
        : IDbContextFactory<WebApiDbContext>, IDbContextFactory<DbContext>
    {
        /// <summary>
        /// Obiekt typu pooli, który jest wykorzystywany w celu tworzenia obiektow, lub pobierania z juz stworzonych
        /// </summary>
        private readonly DbContextPool<WebApiDbContext> _pool;

        /// <summary>
        /// Domyślny maksymalny rozmiar puli kontekstów
        /// </summary>
        public const int DefaultPoolSize = 128;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="options"></param>
        /// <param name="poolSize"></param>
        public PooledDbContextFactory(DbContextOptions<WebApiDbContext> options, int poolSize = DefaultPoolSize)
        {
            // The builder copies the given options, so the caller's options object stays
            // unchanged.
            var cloneOptions = new DbContextOptionsBuilder<WebApiDbContext>(options);

            // CoreOptionsExtension is immutable: WithMaxPoolSize returns a copy, which the next
            // line puts into the clone.
            var coreOptionsExtension = (options.FindExtension<Microsoft.EntityFrameworkCore.Infrastructure.CoreOptionsExtension>()
                                        ?? new Microsoft.EntityFrameworkCore.Infrastructure.CoreOptionsExtension())
                .WithMaxPoolSize(poolSize);

            ((Microsoft.EntityFrameworkCore.Infrastructure.IDbContextOptionsBuilderInfrastructure)cloneOptions).AddOrUpdateExtension(coreOptionsExtension);

            // The pool keeps at most poolSize contexts for reuse, 128 by default.
            _pool = new DbContextPool<WebApiDbContext>(cloneOptions.Options);
        }

        WebApiDbContext IDbContextFactory<WebApiDbContext>.CreateDbContext()
        {
            var poolLease = new DbContextPool<WebApiDbContext>.Lease(_pool);

            // The lease is stored on the context, so disposing the context gives it back to the
            // pool.
            poolLease.Context.SetLease(poolLease);

            return poolLease.Context;
        }

        /// <summary>
        /// The caller gets the lease itself and must dispose it to return the context.
        /// </summary>
        DbContextPool<WebApiDbContext>.Lease IDbContextFactory<WebApiDbContext>.LeaseDbContext()
        {
            return new DbContextPool<WebApiDbContext>.Lease(_pool);
        }

        /// <summary>
        /// Goes through the pooled path, so untyped callers also get pooled contexts.
        /// </summary>
        DbContext IDbContextFactory<DbContext>.CreateDbContext()
        {
            return (this as IDbContextFactory<WebApiDbContext>).CreateDbContext();
        }

        DbContextPool<DbContext>.Lease IDbContextFactory<DbContext>.LeaseDbContext()
        {
            throw new NotImplementedException();
        }
    }

}
