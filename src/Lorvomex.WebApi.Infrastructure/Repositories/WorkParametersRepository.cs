/*
 * Reads work parameter rows and returns the entity models unmapped, creating and disposing a
 * context for each call, with the context factory as the only state held.
 */
using Microsoft.EntityFrameworkCore;
using Lorvomex.WebApi.Domain.Interfaces;
using Lorvomex.WebApi.Infrastructure.DatabaseModels;
using Lorvomex.WebApi.Infrastructure.DbContextFactory;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Lorvomex.WebApi.Infrastructure.Repositories
{
  internal class WorkParametersRepository : IGenericRepository<WorkParametersModel>
  {
    private readonly IDbContextFactory<WebApiDbContext> _dbContextFactory;

    public WorkParametersRepository(IDbContextFactory<WebApiDbContext> dbContextFactory)
    {
      this._dbContextFactory = dbContextFactory;
    }

    /// <inheritdoc />
    public List<WorkParametersModel> Get()
    {
      using (var dbContext = _dbContextFactory.CreateDbContext())
      {
        // Loads the whole table in no guaranteed order, since no OrderBy is applied.
        return dbContext.Set<WorkParametersModel>().ToList();
      }
    }

    public WorkParametersModel GetById(int id)
    {
      using (var dbContext = _dbContextFactory.CreateDbContext())
      {
        // Returns null when no row has this Id; SingleOrDefault throws if several rows do.
        return dbContext.Set<WorkParametersModel>().SingleOrDefault(x => x.Id == id);
      }
    }

    /// <inheritdoc />
    public async Task<List<WorkParametersModel>> GetAsync(CancellationToken cancellationToken = default)
    {
      using (var dbContext = _dbContextFactory.CreateDbContext())
      {
        // ToListAsync completes inside the using block, so the context is disposed only after all
        // rows have been read.
        return await dbContext.Set<WorkParametersModel>().ToListAsync(cancellationToken);
      }
    }

    /// <inheritdoc />
    public async Task<WorkParametersModel> GetByIdAsync(int id, CancellationToken cancellationToken = default)
    {
      using (var dbContext = _dbContextFactory.CreateDbContext())
      {
        return await dbContext.Set<WorkParametersModel>().SingleOrDefaultAsync(x => x.Id == id, cancellationToken);
      }
    }
  }
}
