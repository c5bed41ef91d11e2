/*
 * A unit of background work that runs asynchronously and receives a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace PrilaDex.WebAPI.Core.Interfaces
{
    public interface IJob
    {
        Task Execute(CancellationToken token);
    }
}
