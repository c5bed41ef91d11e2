namespace PrilaDex.WebAPI.Core.Interfaces
{
    /// <summary>
    /// Harmonogram zadań uruchamiany i zatrzymywany przez host.
    /// </summary>
    public interface IJobSchedulerExt : IJobScheduler
    {
        /// <summary>
        /// Synchronous start and stop added on top of IJobScheduler.
        /// </summary>
        void Start();
        void Stop();
    }
}
