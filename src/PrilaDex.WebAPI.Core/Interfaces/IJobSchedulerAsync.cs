/*
 * Asynchronous start and stop contract for a job scheduler.
 */
using System.Threading.Tasks;

namespace PrilaDex.WebAPI.Core.Interfaces
{
    public interface IJobSchedulerAsync
    {
        Task StartAsync();
        Task StopAsync();
    }
}
