/*
 * Reads RTF notes as raw entity models, without mapping, using a new context for each call.
 * Besides the generic list and by-Id lookups, it finds the note text attached to one element of a
 * given table.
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
  public class RtfNotesRepository : IRtfNotesRepository, IGenericRepository<RtfNotesModel>
  {
    private readonly IDbContextFactory<WebApiDbContext> _contextFactory;

    public RtfNotesRepository(IDbContextFactory<WebApiDbContext> contextFactory)
    {
      _contextFactory = contextFactory;
    }

    /// <inheritdoc />
    public string GetByTableIdAndElementId(int tableId, int elementId)
    {
      using (var context = _contextFactory.CreateDbContext())
      {
        // A table/element pair is expected to match at most one note: SingleOrDefault throws if
        // two rows match, and when none does, the null-conditional below returns null instead of
        // text.
        var rtfModel = context
          .Set<RtfNotesModel>()
          .SingleOrDefault(x => x.TableId == tableId && x.ElementId == elementId);
        return rtfModel?.Text;
      }
    }

    public List<RtfNotesModel> Get()
    {
      using (var dbContext = _contextFactory.CreateDbContext())
      {
        // The entities are returned after their context is disposed, so edits made to them are not
        // tracked or saved through it.
        return dbContext.Set<RtfNotesModel>().ToList();
      }
    }

    /// <inheritdoc />
    public async Task<List<RtfNotesModel>> GetAsync(CancellationToken cancellationToken = default)
    {
      using (var dbContext = _contextFactory.CreateDbContext())
      {
        return await dbContext.Set<RtfNotesModel>().ToListAsync(cancellationToken);
      }
    }

    public RtfNotesModel GetById(int id)
    {
      using (var dbContext = _contextFactory.CreateDbContext())
      {
        // Yields null when no note has this Id; unlike SingleOrDefault, duplicates would not
        // throw.
        return dbContext.Set<RtfNotesModel>().FirstOrDefault(x => x.Id == id);
      }
    }

    /// <inheritdoc />
    public async Task<RtfNotesModel> GetByIdAsync(int id, CancellationToken cancellationToken = default)
    {
      using (var dbContext = _contextFactory.CreateDbContext())
      {
        return await dbContext.Set<RtfNotesModel>().FirstOrDefaultAsync(x => x.Id == id, cancellationToken);
      }
    }
  }
}
