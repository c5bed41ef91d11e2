/*
 * Reads purchase documents from the shared document table and maps them to list-element view
 * models. Every method opens its own context from the factory and disposes it before returning, so
 * no context or tracked entity is shared between calls; only the factory and mapper are held as
 * state. Rows are kept only when their Type column equals the Purchase value of
 * DocumentDatabaseBaseTypes, cast to short to match the column, and lists come back ordered by Id.
 */
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using Lorvomex.WebApi.Domain.Interfaces;
using Lorvomex.WebApi.Infrastructure.DatabaseModels;
using Lorvomex.WebApi.Infrastructure.DbContextFactory;
using Lorvomex.WebApi.Infrastructure.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ViewModels = PrilaDex.WebAPI.Interface.Purchases.ViewModels;

namespace Lorvomex.WebApi.Infrastructure.Repositories
{
  public class PurchaseDocumentsRepository : IGenericRepository<ViewModels.PurchaseDocumentListElement>
  {
    private readonly IDbContextFactory<WebApiDbContext> _contextFactory;
    private readonly IMapper _mapper;

    public PurchaseDocumentsRepository(IDbContextFactory<WebApiDbContext> contextFactory, IMapper mapper)
    {
      _contextFactory = contextFactory;
      _mapper = mapper;
    }

    public List<ViewModels.PurchaseDocumentListElement> Get()
    {
      using (var dbContext = _contextFactory.CreateDbContext())
      {
        // The query is not run here; the mapper enumerates it on the next line, which must stay
        // inside the using block because the context is disposed right after.
        var models = dbContext
          .Set<DocumentModel>()
          .Where(x => x.Type == (short)DocumentDatabaseBaseTypes.Purchase)
          .OrderBy(x => x.Id);
        return _mapper.Map<List<ViewModels.PurchaseDocumentListElement>>(models);
      }
    }

    /// <inheritdoc />
    public async Task<List<ViewModels.PurchaseDocumentListElement>> GetAsync(CancellationToken cancellationToken = default)
    {
      using (var context = _contextFactory.CreateDbContext())
      {
        var models = await context
          .Set<DocumentModel>()
          .Where(x => x.Type == (short)DocumentDatabaseBaseTypes.Purchase)
          .OrderBy(x => x.Id)
          .ToListAsync(cancellationToken);
        return _mapper.Map<List<ViewModels.PurchaseDocumentListElement>>(models);
      }
    }

    public ViewModels.PurchaseDocumentListElement GetById(int id)
    {
      using (var dbContext = _contextFactory.CreateDbContext())
      {
        // SingleOrDefault gives null when no purchase row has this Id, including an Id that
        // belongs to a document of another Type, and throws if more than one row matches.
        var model = dbContext
          .Set<DocumentModel>()
          .SingleOrDefault(x => x.Id == id && x.Type == (short)DocumentDatabaseBaseTypes.Purchase);
        return _mapper.Map<ViewModels.PurchaseDocumentListElement>(model);
      }
    }

    /// <inheritdoc />
    public async Task<ViewModels.PurchaseDocumentListElement> GetByIdAsync(int id, CancellationToken cancellationToken = default)
    {
      using (var context = _contextFactory.CreateDbContext())
      {
        var model = await context
          .Set<DocumentModel>()
          .SingleOrDefaultAsync(x => x.Id == id && x.Type == (short)DocumentDatabaseBaseTypes.Purchase, cancellationToken);
        return _mapper.Map<ViewModels.PurchaseDocumentListElement>(model);
      }
    }
  }
}
