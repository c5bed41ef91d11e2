/*
 * Loads sale documents through stored procedures rather than a table query and maps the rows to
 * list-element view models. Each method creates and disposes its own context. The by-Id methods
 * pass the id as a SqlParameter named @oid, so the value is sent as a parameter and never becomes
 * part of the SQL text.
 */
using AutoMapper;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Lorvomex.WebApi.Domain.Interfaces;
using Lorvomex.WebApi.Infrastructure.DatabaseModels;
using Lorvomex.WebApi.Infrastructure.DbContextFactory;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ViewModels = PrilaDex.WebAPI.Interface.Sales.ViewModels;

namespace Lorvomex.WebApi.Infrastructure.Repositories
{
  public class SaleDocumentsRepository : IGenericRepository<ViewModels.SaleDocumentListElement>
  {
    private readonly IDbContextFactory<WebApiDbContext> _contextFactory;
    private readonly IMapper _mapper;


    public SaleDocumentsRepository(IDbContextFactory<WebApiDbContext> contextFactory, IMapper mapper)
    {
      _contextFactory = contextFactory;
      _mapper = mapper;
    }

    public List<ViewModels.SaleDocumentListElement> Get()
    {
      using (var dbContext = _contextFactory.CreateDbContext())
      {
        // EF Core cannot compose further operators over an EXEC statement, so the raw query goes
        // straight to the mapper, which enumerates it while the context is still open.
        var models = dbContext.Set<SaleDocumentModel>().FromSqlRaw("EXEC dbo.essp_WS_Sales_RetrieveAll");
        return _mapper.Map<List<ViewModels.SaleDocumentListElement>>(models);
      }
    }

    /// <inheritdoc />
    public async Task<List<ViewModels.SaleDocumentListElement>> GetAsync(CancellationToken cancellationToken = default)
    {
      using (var context = _contextFactory.CreateDbContext())
      {
        var models = await context.Set<SaleDocumentModel>().FromSqlRaw("EXEC dbo.essp_WS_Sales_RetrieveAll")
          .ToListAsync(cancellationToken);
        return _mapper.Map<List<ViewModels.SaleDocumentListElement>>(models);
      }
    }

    public ViewModels.SaleDocumentListElement GetById(int id)
    {
      using (var dbContext = _contextFactory.CreateDbContext())
      {
        var sqlParam = new SqlParameter("@oid", id);
        // AsEnumerable moves SingleOrDefault into memory; applied to the raw query it would be
        // composed into SQL around the EXEC, which EF Core rejects. The result is null when the
        // procedure returns no row, and an exception when it returns more than one.
        var model = dbContext.Set<SaleDocumentModel>()
          .FromSqlRaw("EXEC dbo.essp_WS_Sales_Retrieve @oid", sqlParam)
          .AsEnumerable()
          .SingleOrDefault();
        return _mapper.Map<ViewModels.SaleDocumentListElement>(model);
      }
    }

    /// <inheritdoc />
    public async Task<ViewModels.SaleDocumentListElement> GetByIdAsync(int id, CancellationToken cancellationToken = default)
    {
      using (var context = _contextFactory.CreateDbContext())
      {
        var sqlParam = new SqlParameter("@oid", id);
        // Same approach asynchronously: ToListAsync runs the procedure unchanged, then
        // SingleOrDefault checks the in-memory list.
        var model = (await context.Set<SaleDocumentModel>()
          .FromSqlRaw("EXEC dbo.essp_WS_Sales_Retrieve @oid", sqlParam)
          .ToListAsync(cancellationToken))
          .SingleOrDefault();
        return _mapper.Map<ViewModels.SaleDocumentListElement>(model);
      }
    }
  }
}
