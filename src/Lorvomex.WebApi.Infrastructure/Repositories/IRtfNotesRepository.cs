/*
 * Repository for RtfNotesModel rows that adds a lookup by table id and element id, returning a
 * string.
 */
using Lorvomex.WebApi.Domain.Interfaces;
using Lorvomex.WebApi.Infrastructure.DatabaseModels;

namespace Lorvomex.WebApi.Infrastructure.Repositories
{
    public interface IRtfNotesRepository : IGenericRepository<RtfNotesModel>
    {
        string GetByTableIdAndElementId(int tableId, int elementId);
    }
}
