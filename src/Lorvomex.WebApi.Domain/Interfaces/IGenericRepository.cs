/*
 * Read-only repository contract for a reference type, with synchronous and cancellable
 * asynchronous forms for fetching all items or one item by integer id.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Lorvomex.WebApi.Domain.Interfaces
{
    public interface IGenericRepository<T> where T : class
    {
        List<T> Get();
        Task<List<T>> GetAsync(CancellationToken cancellationToken = default);
        T GetById(int id);
        Task<T> GetByIdAsync(int id, CancellationToken cancellationToken = default);
    }
}
