/*
 * Reads reservations keyed by Oid and maps them to list-element view models, opening and disposing
 * a fresh context in every method. Lists include every row, with no filter, ordered by Oid.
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
using ViewModels = PrilaDex.WebAPI.Interface.Reservations.ViewModels;

namespace Lorvomex.WebApi.Infrastructure.Repositories
{
  public class ReservationsRepository : IGenericRepository<ViewModels.ReservationListElement>
  {
    private readonly IDbContextFactory<WebApiDbContext> _contextFactory;
    private readonly IMapper _mapper;

    public ReservationsRepository(IDbContextFactory<WebApiDbContext> contextFactory, IMapper mapper)
    {
      _contextFactory = contextFactory;
      _mapper = mapper;
    }

    public List<ViewModels.ReservationListElement> Get()
    {
      using (var dbContext = _contextFactory.CreateDbContext())
      {
        // Deferred query; it runs only when the mapper enumerates it on the next line, while the
        // context is still open.
        var models = dbContext.Set<ReservationModel>().OrderBy(res => res.Oid);
        return _mapper.Map<List<ViewModels.ReservationListElement>>(models);
      }
    }

    /// <inheritdoc />
    public async Task<List<ViewModels.ReservationListElement>> GetAsync(CancellationToken cancellationToken = default)
    {
      using (var context = _contextFactory.CreateDbContext())
      {
        // Materialized with ToListAsync before mapping, so the token can cancel the database round
        // trip and the mapper works only on in-memory rows.
        var models = await context.Set<ReservationModel>().OrderBy(res => res.Oid).ToListAsync(cancellationToken);
        return _mapper.Map<List<ViewModels.ReservationListElement>>(models);
      }
    }

    public ViewModels.ReservationListElement GetById(int id)
    {
      using (var dbContext = _contextFactory.CreateDbContext())
      {
        // FirstOrDefault returns one of the matching rows if several share an Oid, whereas the
        // async variant uses SingleOrDefaultAsync and throws in that case; both yield null when
        // none match.
        var model = dbContext.Set<ReservationModel>().FirstOrDefault(res => res.Oid == id);
        return _mapper.Map<ViewModels.ReservationListElement>(model);
      }
    }

    /// <inheritdoc />
    public async Task<ViewModels.ReservationListElement> GetByIdAsync(int id, CancellationToken cancellationToken = default)
    {
      using (var context = _contextFactory.CreateDbContext())
      {
        var model = await context.Set<ReservationModel>().SingleOrDefaultAsync(res => res.Oid == id, cancellationToken);
        return _mapper.Map<ViewModels.ReservationListElement>(model);
      }
    }
  }
}
