/*
 * Periodically asks the HMF connection pool to close and replace faulty instances, using limits
 * from the common settings. It then logs each replaced instance and the counts of active and busy
 * ones. AppHosting calls Start after the endpoints are up and Stop on shutdown. Start does nothing
 * unless HMF runs and the watchdog setting is on, and it also does nothing when a timer already
 * exists. The pool is Lazy, so it is first resolved at the first check, on a timer thread-pool
 * thread.
 */
using System;
using System.Linq;
using System.Threading;
using Microsoft.Extensions.Logging;
using PrilaDex.WebAPI.Core.Interfaces;
using PrilaDex.WebAPI.HMFConnection.Interfaces;

namespace PrilaDex.WebAPI.Services
{
    /// <summary>
    /// Co HMF_WatchdogIntervalSeconds zamyka i zastępuje niesprawne instancje HMF w puli (czas realizacji akcji, ping,
    /// przy HMF_BtrvIsFaulty błąd BTRV) i loguje ich stan (lub błąd puli).
    /// </summary>
    public class Watchdog : IWatchdog, IDisposable
    {
        private readonly ICommonSettingsProvider _commonSettingsProvider;
        private readonly Lazy<IHmfConnectionPool> _hmfConnectionPool;
        private readonly ILogger _logger;
        /// <summary>
        /// The timer is null while stopped; IsRunning reports whether it exists.
        /// </summary>
        private Timer _timer;

        public Watchdog(ICommonSettingsProvider commonSettingsProvider, Lazy<IHmfConnectionPool> hmfConnectionPool, ILogger logger)
        {
            _commonSettingsProvider = commonSettingsProvider;
            _hmfConnectionPool = hmfConnectionPool;
            _logger = logger;
        }

        public bool IsRunning => _timer != null;

        public void Start()
        {
            if (!_commonSettingsProvider.HMF_Run || !_commonSettingsProvider.HMF_Watchdog || _timer != null)
            {
                return;
            }

            // The interval is at least one second: a setting of 0 or less gives 1 s, and 30 gives
            // 30 s. The first check also waits one interval.
            var interval = TimeSpan.FromSeconds(Math.Max(1, _commonSettingsProvider.HMF_WatchdogIntervalSeconds));
            // The timer fires on its period whether or not the previous Check has finished.
            _timer = new Timer(_ => Check(), null, interval, interval);
            _logger.LogInformation($"Uruchomiono nadzór instancji HMF (co {interval.TotalSeconds} s)");
        }

        public void Stop()
        {
            // Timer.Dispose does not wait for a Check already running, so one may finish after
            // Stop returns.
            _timer?.Dispose();
            _timer = null;
        }

        private void Check()
        {
            // Every exception is logged here and not rethrown, because an exception escaping a
            // Timer callback ends the process.
            try
            {
                // The four limits are read on every tick and are not cached at Start.
                var replaced = _hmfConnectionPool.Value.ReplaceFaulty(
                    TimeSpan.FromSeconds(_commonSettingsProvider.HMF_WatchdogMaxRealizationTimeSeconds),
                    TimeSpan.FromSeconds(_commonSettingsProvider.HMF_WatchdogMaxPingTimeSeconds),
                    TimeSpan.FromSeconds(_commonSettingsProvider.HMF_WatchdogRetryAfterInSeconds),
                    _commonSettingsProvider.HMF_BtrvIsFaulty);
                foreach (var instance in replaced)
                {
                    _logger.LogWarning($"Nadzór HMF: zamknięto niesprawną instancję {instance.Seed} użytkownika {instance.User}");
                }

                var instances = _hmfConnectionPool.Value.InstancesInfo().ToList();
                _logger.LogDebug($"Nadzór HMF: aktywnych instancji {instances.Count}, zajętych {instances.Count(x => x.IsBusy)}");
            }
            catch (Exception e)
            {
                _logger.LogError(e, $"Nadzór HMF: błąd odczytu puli instancji: {e.Message}");
            }
        }

        public void Dispose() => Stop();
    }
}
