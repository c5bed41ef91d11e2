/*
 * Tracks idle timeouts for sessions and runs a session's kill callback once its timeout passes
 * without activity. Each tracked id maps to one SessionIdleMonitorInput in a concurrent
 * dictionary, and each entry has its own fire-and-forget timer task. Start records the entry and
 * launches a timer. Refresh cancels the current timer, replaces the entry with a copy holding a
 * fresh cancellation source, and starts a new timer. Stop removes the entry and cancels its timer.
 */
using Microsoft.Extensions.Logging;
using PrilaDex.WebAPI.Interfaces;
using PrilaDex.WebAPI.Models;
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace PrilaDex.WebAPI.Services
{
    public class SessionIdleManager : ISessionIdleManager
    {
        private readonly ILogger _logger;
        private readonly ConcurrentDictionary<Guid, SessionIdleMonitorInput> _sessions = new ConcurrentDictionary<Guid, SessionIdleMonitorInput>();

        public SessionIdleManager(ILogger logger)
        {
            _logger = logger;
        }

        #region public API

        public void StartSessionIdleTracking(SessionIdleMonitorInput sessionMonitorInput)
        {
            if (sessionMonitorInput == null)
            {
                throw new ArgumentNullException(nameof(sessionMonitorInput));
            }
            _sessions[sessionMonitorInput.SessionId] = sessionMonitorInput;
            // The timer task is not awaited, so this returns immediately.
            RunIdleTimerAsync(sessionMonitorInput).ConfigureAwait(false);
        }

        public void StopSessionIdleTracking(Guid sessionId)
        {
            if (_sessions.TryRemove(sessionId, out var sessionMonitorInput))
            {
                sessionMonitorInput.Cancellation.Cancel();
            }
        }

        /// <summary>
        /// Unknown ids are ignored. With a 20-minute IdleTime, a refresh at minute 5 cancels the
        /// first timer, and the session now expires at minute 25.
        /// </summary>
        public void RefreshSessionLifetime(Guid sessionId)
        {
            if (_sessions.TryGetValue(sessionId, out var sessionMonitorInput))
            {
                // A cancellation source cannot be reset, which is why a new input with a new
                // source replaces the old one instead of reusing it.
                sessionMonitorInput.Cancellation.Cancel();

                var updatedInput = new SessionIdleMonitorInput
                {
                    SessionId = sessionId,
                    IdleTime = sessionMonitorInput.IdleTime,
                    KillSessionAction = sessionMonitorInput.KillSessionAction,
                    Cancellation = new CancellationTokenSource(),
                };
                _sessions[sessionId] = updatedInput;
                _logger.LogDebug($"Sesja:{sessionId} została zresetowana, czas wygaśnięcia sesji:{DateTime.Now + updatedInput.IdleTime}.");
                RunIdleTimerAsync(updatedInput).ConfigureAwait(false);
            }
        }

        #endregion

        private async Task RunIdleTimerAsync(SessionIdleMonitorInput input)
        {

            try
            {
                await Task.Delay(input.IdleTime, input.Cancellation.Token);
                // Covers a cancel that arrives just as the delay completes.
                if (input.Cancellation.IsCancellationRequested)
                {
                    return;
                }
                _logger.LogDebug($"Czas bezczynności sesji:{input.SessionId} dobiegł końca.");
                // Removing the entry first means the kill callback runs only if the entry was
                // still tracked, so a session that was already stopped is not killed.
                if (_sessions.TryRemove(input.SessionId, out _))
                {
                    input.KillSessionAction?.Invoke();
                }
            }
            catch (OperationCanceledException)
            {
                return;
            }
        }
    }
}
