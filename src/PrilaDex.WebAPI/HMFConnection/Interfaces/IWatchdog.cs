namespace PrilaDex.WebAPI.HMFConnection.Interfaces
{
    /// <summary>
    /// Nadzór instancji ERP (HMF) uruchomionych przez WebAPI, włączany ustawieniem HMF/Watchdog.
    /// </summary>
    public interface IWatchdog
    {
        bool IsRunning { get; }

        /// <summary>
        /// AppHosting calls this after the job scheduler is configured.
        /// </summary>
        void Start();

        void Stop();
    }
}
