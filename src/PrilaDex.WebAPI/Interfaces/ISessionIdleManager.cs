/*
 * Tracks how long sessions stay idle: tracking starts from monitor input, then is refreshed or
 * stopped by session GUID.
 */
using System;
using PrilaDex.WebAPI.Models;

namespace PrilaDex.WebAPI.Interfaces
{
    public interface ISessionIdleManager
    {
        void StartSessionIdleTracking(SessionIdleMonitorInput sessionMonitorInput);

        void StopSessionIdleTracking(Guid sessionId);

        void RefreshSessionLifetime(Guid sessionId);
    }
}
