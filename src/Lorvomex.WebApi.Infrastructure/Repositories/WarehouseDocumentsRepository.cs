/*
 * Reads warehouse documents, keeping only rows whose type column equals 201, and maps them to
 * list-element view models. Each call opens and disposes its own context, and lists are ordered by
 * Oid.
 */
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using Lorvomex.WebApi.Domain.Interfaces;
using Lorvomex.WebApi.Infrastructure.DatabaseModels;
using Lorvomex.WebApi.Infrastructure.DbContextFactory;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ViewModels = PrilaDex.WebAPI.Interface.Warehouse.ViewModels;

namespace Lorvomex.WebApi.Infrastructure.Repositories
{
  public class WarehouseDocumentsRepository : IGenericRepository<ViewModels.WarehouseDocumentListElement>
  {
    private readonly IDbContextFactory<WebApiDbContext> _contextFactory;
    private readonly IMapper _mapper;

    public WarehouseDocumentsRepository(IDbContextFactory<WebApiDbContext> contextFactory, IMapper mapper)
    {
      _contextFactory = contextFactory;
      _mapper = mapper;
    }

    public List<ViewModels.WarehouseDocumentListElement> Get()
    {
      using (var dbContext = _contextFactory.CreateDbContext())
      {
        // Both the filter and the ordering are translated to SQL; the query runs only when the
        // mapper enumerates it, which is why mapping happens inside the using block.
        var warehouseDocuments = dbContext.Set<WarehouseDocumentModel>().Where(x => x.type == 201).OrderBy(y => y.Oid);
        return _mapper.Map<List<ViewModels.WarehouseDocumentListElement>>(warehouseDocuments);
      }
    }

    /// <inheritdoc />
    public async Task<List<ViewModels.WarehouseDocumentListElement>> GetAsync(CancellationToken cancellationToken = default)
    {
      using (var context = _contextFactory.CreateDbContext())
      {
        // Materialized with ToListAsync so the token can cancel the database round trip before any
        // mapping takes place.
        var warehouseDocuments = await context.Set<WarehouseDocumentModel>()
          .Where(x => x.type == 201)
          .OrderBy(y => y.Oid)
          .ToListAsync(cancellationToken);
        return _mapper.Map<List<ViewModels.WarehouseDocumentListElement>>(warehouseDocuments);
      }
    }

    public ViewModels.WarehouseDocumentListElement GetById(int id)
    {
      using (var dbContext = _contextFactory.CreateDbContext())
      {
        // The type check is part of the lookup, so an Oid that exists with another type gives null
        // just as a missing Oid does; two matching rows would make SingleOrDefault throw.
        var warehouseDocument = dbContext.Set<WarehouseDocumentModel>().SingleOrDefault(x => x.Oid == id && x.type == 201);
        return _mapper.Map<ViewModels.WarehouseDocumentListElement>(warehouseDocument);
      }
    }

    /// <inheritdoc />
    public async Task<ViewModels.WarehouseDocumentListElement> GetByIdAsync(int id, CancellationToken cancellationToken = default)
    {
      using (var context = _contextFactory.CreateDbContext())
      {
        var warehouseDocument = await context.Set<WarehouseDocumentModel>()
          .SingleOrDefaultAsync(x => x.Oid == id && x.type == 201, cancellationToken);
        return _mapper.Map<ViewModels.WarehouseDocumentListElement>(warehouseDocument);
      }
    }
  }
}
