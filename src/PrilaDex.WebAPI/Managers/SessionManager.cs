/*
 * Keeps WebAPI sessions in memory keyed by GUID and ties each one to licence module use and idle
 * tracking. NewSession registers the session with the module use manager, stores it, raises
 * OnSessionOpened and starts idle tracking whose kill action calls CloseSession. CloseSession
 * reverses those steps and raises OnSessionClosed. When the lock functionality service reports a
 * restored connection, the sessions tied to the affected resources, or all sessions, are dropped
 * and reported through OnSessionExpired. NewSession and the restore handler share a lock on the
 * dictionary; reads and CloseSession rely on the dictionary's own thread safety.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Extensions.Logging;
using PrilaDex.WebAPI.Base.Objects;
using PrilaDex.WebAPI.Core.Exceptions;
using PrilaDex.WebAPI.Core.Interfaces;
using PrilaDex.WebAPI.Core.OnlineLicencing.Interfaces;
using PrilaDex.WebAPI.DAL.MultiConnection.Interfaces;
using PrilaDex.WebAPI.Models;
using PrilaDex.WebAPI.Interfaces;

namespace PrilaDex.WebAPI.Managers
{
    public class SessionManager : ISessionManager
    {
        private readonly ConcurrentDictionary<Guid, Session> _sessions = new ConcurrentDictionary<Guid, Session>();
        private readonly ICommonSettingsProvider _commonSettingsProvider;
        private readonly IModuleUseManager _moduleUseManager;
        private readonly ISessionIdleManager _sessionIdleManager;
        private readonly ILockFunctionalityService _lockFunctionalityService;
        private readonly ILogger _logger;

        public SessionManager(
            ICommonSettingsProvider commonSettingsProvider,
            IModuleUseManager moduleUseManager,
            ISessionIdleManager sessionIdleManager,
            ILockFunctionalityService lockFunctionalityService,
            ILogger logger)
        {
             
            _commonSettingsProvider = commonSettingsProvider ?? throw new ArgumentNullException(nameof(commonSettingsProvider));
            _moduleUseManager = moduleUseManager;
            _sessionIdleManager = sessionIdleManager;
            _lockFunctionalityService = lockFunctionalityService;
            _logger = logger;
            // Subscribed for the lifetime of this object, so a restored connection can invalidate
            // its sessions.
            _lockFunctionalityService.ConnectionRestored += LockFunctionalityServiceOnConnectionRestored;
        }


        public int SessionsCount => _sessions.Count;

        public SessionDelegate OnSessionOpened { get; set; }
        public SessionDelegate OnSessionClosed { get; set; }
        
        public SessionDelegate OnSessionExpired { get; set; }

        public Guid NewSession(string clientName, Guid appGuid)
        {
            lock (_sessions)
            {
                // The module code is read here at creation and again from settings at close time.
                var module = _commonSettingsProvider.CurrentLicenceModuleCode;

                var sessionGuid = Guid.NewGuid();

                // Rejestracja użycia modułu przez menedżera licencji
                _moduleUseManager.RegisterSession(module, "Main", sessionGuid);

                // Example: a SessionIdleTimeoutMinutes of 30 gives an ExpireTime 30 minutes after
                // now and the same span as the idle limit.
                var timeSpan = TimeSpan.FromMinutes(_commonSettingsProvider.SessionIdleTimeoutMinutes);
                // ResourceId joins the module code and a fixed suffix, e.g. "WAF" gives
                // "WAFMainWebApiSESSION"; the restore handler matches sessions by this value.
                var session = new Session
                {
                    ClientName = clientName,
                    AppGuid = appGuid,
                    RegisterTime = DateTime.Now,
                    ExpireTime = DateTime.Now + timeSpan,
                    ObjectGuid = sessionGuid,
                    ResourceId = module + "MainWebApiSESSION"
                };

                // If the GUID were already present, the module registration is undone and the GUID
                // is still returned, with no session stored under it.
                if (_sessions.TryAdd(sessionGuid, session))
                {
                    OnSessionOpened?.Invoke(session.ObjectGuid);

                    // When the idle limit is reached, the tracker calls CloseSession for this
                    // GUID.
                    var sessionData = new SessionIdleMonitorInput()
                    {
                        SessionId = sessionGuid,
                        IdleTime = timeSpan,
                        Cancellation = new CancellationTokenSource(),
                        KillSessionAction = () => CloseSession(sessionGuid)
                    };

                    _sessionIdleManager.StartSessionIdleTracking(sessionData);
                }
                else
                {
                    _moduleUseManager.UnregisterSession(module, "Main", sessionGuid);
                }

                return sessionGuid;
            }
        }
            

        public Session GetSession(Guid sessionGuid)
        {
            if (!_sessions.TryGetValue(sessionGuid, out var session))
                throw new SessionNotFoundException();

            return session;
        }

        public void CloseSession(Guid sessionGuid)
        {
            // TryRemove lets only one caller win for a GUID, so cleanup and OnSessionClosed happen
            // once. Any other caller, or an unknown GUID, gets SessionNotFoundException.
            if (_sessions.TryRemove(sessionGuid, out var session))
            {
               
                var code = _commonSettingsProvider.CurrentLicenceModuleCode;
                _moduleUseManager.UnregisterSession(code, "Main", sessionGuid);
                _sessionIdleManager.StopSessionIdleTracking(sessionGuid);
                OnSessionClosed?.Invoke(sessionGuid);
                return;
            }

            throw new SessionNotFoundException();
        }

        public bool IsActiveSession(Guid sessionGuid)
        {
            // Unlike GetSession, an unknown GUID gives false rather than an exception.
            return _sessions.TryGetValue(sessionGuid, out _);
        }


        private void LockFunctionalityServiceOnConnectionRestored(object sender, PrilaDex.WebAPI.Core.OnlineLicencing.Models.ConnectionRestoredEventArgs e)
        {
             lock (_sessions)
             {


                 // Gdy brak danych o zasobach lub flaga IsFullReset — unieważnij wszystkie sesje
                 if (e?.IsFullReset == true || e?.AffectedResources == null)
                 {
                     foreach (var kpv in _sessions)
                     {
                         _sessionIdleManager.StopSessionIdleTracking(kpv.Key);
                         OnSessionExpired?.Invoke(kpv.Key);
                     }

                     _sessions.Clear();
                     return;
                 }


                 // Matching ignores case: an affected resource "wafmainwebapisession" removes
                 // sessions whose ResourceId is "WAFMainWebApiSESSION".
                 var affected = new HashSet<string>(e.AffectedResources, StringComparer.OrdinalIgnoreCase);
                 var toRemove = new List<Guid>();

                 foreach (var kvp2 in _sessions)
                 {
                     var session = kvp2.Value;
                     if (session != null && !string.IsNullOrEmpty(session.ResourceId) && affected.Contains(session.ResourceId))
                     {
                         toRemove.Add(kvp2.Key);
                     }
                 }

                 foreach (var guid in toRemove)
                 {
                     // TryRemove skips any GUID that CloseSession removed in the meantime, since
                     // CloseSession does not take the lock.
                     if (_sessions.TryRemove(guid, out _))
                     {
                         // Each cleanup step is wrapped separately, so a failure is only logged at
                         // trace level and the remaining sessions are still processed; the logging
                         // call is itself guarded.
                         try { _sessionIdleManager.StopSessionIdleTracking(guid); }
                         catch (Exception ex) { try { _logger?.LogTrace(ex, $"Błąd podczas zatrzymywania monitorowania sesji: {guid}"); } catch { } }

                         try { OnSessionExpired?.Invoke(guid); }
                         catch (Exception ex) { try { _logger?.LogTrace(ex, $"Błąd podczas wywoływania OnSessionExpired dla sesji: {guid}"); } catch { } }
                     }
                 }
             }
        }
    }
}
