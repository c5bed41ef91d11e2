/*
 * Read-only Entity Framework Core repository for inventories. Every call creates a fresh context
 * from the factory and disposes it on return, so the repository holds no state beyond the factory.
 * Queries use AsNoTracking, so the entities come back detached and changing them does nothing to
 * the database. The async methods mirror the sync ones and accept a cancellation token.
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
    public class InventoriesRepository : IGenericRepository<InventoryModel>
    {
        private readonly IDbContextFactory<WebApiDbContext> _dbContextFactory;

        public InventoriesRepository(IDbContextFactory<WebApiDbContext> dbContextFactory)
        {
            _dbContextFactory = dbContextFactory;
        }

        public List<InventoryModel> Get()
        {
            using (var dbContext = _dbContextFactory.CreateDbContext())
            {
                return dbContext.Set<InventoryModel>().AsNoTracking().ToList();
            }
        }

        public InventoryModel GetById(int id)
        {
            using (var dbContext = _dbContextFactory.CreateDbContext())
            {
                // When no row has the given Id the result is null; a duplicate Id makes
                // SingleOrDefault throw instead of picking one.
                return dbContext.Set<InventoryModel>().AsNoTracking().SingleOrDefault(x => x.Id == id);
            }
        }

        public async Task<List<InventoryModel>> GetAsync(CancellationToken cancellationToken = default)
        {
            using (var dbContext = _dbContextFactory.CreateDbContext())
            {
                // Awaiting inside the using keeps the context alive until ToListAsync has read
                // every row.
                return await dbContext.Set<InventoryModel>().AsNoTracking().ToListAsync(cancellationToken);
            }
        }

        public async Task<InventoryModel> GetByIdAsync(int id, CancellationToken cancellationToken = default)
        {
            using (var dbContext = _dbContextFactory.CreateDbContext())
            {
                return await dbContext.Set<InventoryModel>().AsNoTracking().SingleOrDefaultAsync(x => x.Id == id, cancellationToken);
            }
        }
    }
}
