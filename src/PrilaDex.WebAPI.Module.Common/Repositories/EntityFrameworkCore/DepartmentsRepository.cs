/*
 * Read-only Entity Framework Core repository for departments. Each method creates its own context
 * from the injected factory, runs a no-tracking query and disposes the context before it returns.
 * No context or change tracker is shared between calls, and the returned entities are detached.
 * The synchronous and asynchronous variants run the same two queries: all rows, or one row by Id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Lorvomex.WebApi.Domain.Interfaces;
using Lorvomex.WebApi.Infrastructure;
using Lorvomex.WebApi.Infrastructure.DbContextFactory;
using Microsoft.EntityFrameworkCore;
using PrilaDex.WebAPI.Module.Common.Models.EntityFrameworkCore;

namespace PrilaDex.WebAPI.Module.Common.Repositories.EntityFrameworkCore
{
    public class DepartmentsRepository : IGenericRepository<DepartmentModel>
    {
        private readonly IDbContextFactory<WebApiDbContext> _dbContextFactory;

        public DepartmentsRepository(IDbContextFactory<WebApiDbContext> dbContextFactory)
        {
            _dbContextFactory = dbContextFactory;
        }

        public List<DepartmentModel> Get()
        {
            using (var dbContext = _dbContextFactory.CreateDbContext())
            {
                return dbContext.Set<DepartmentModel>().AsNoTracking().ToList();
            }
        }

        public DepartmentModel GetById(int id)
        {
            using (var dbContext = _dbContextFactory.CreateDbContext())
            {
                // SingleOrDefault returns null when no department has this Id and throws if more
                // than one row matches.
                return dbContext.Set<DepartmentModel>().AsNoTracking().SingleOrDefault(x => x.Id == id);
            }
        }

        public async Task<List<DepartmentModel>> GetAsync(CancellationToken cancellationToken = default)
        {
            using (var dbContext = _dbContextFactory.CreateDbContext())
            {
                // The await sits inside the using block because the context must stay open until
                // the query has finished; returning the task unawaited would dispose the context
                // while the query still runs.
                return await dbContext.Set<DepartmentModel>().AsNoTracking().ToListAsync(cancellationToken);
            }
        }

        public async Task<DepartmentModel> GetByIdAsync(int id, CancellationToken cancellationToken = default)
        {
            using (var dbContext = _dbContextFactory.CreateDbContext())
            {
                return await dbContext.Set<DepartmentModel>().AsNoTracking().SingleOrDefaultAsync(x => x.Id == id, cancellationToken);
            }
        }
    }
}
