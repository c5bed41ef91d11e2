/*
 * Routes every session operation to one of two inner session managers. It picks the external one
 * only when the licence configuration marks the current module's initial licence as external, and
 * the local one otherwise. The choice is made again on each call, so a configuration change
 * switches later calls without rebuilding the proxy. The constructor also forwards the opened,
 * closed and expired events of both inner managers to this object's own delegates, so subscribers
 * see events from either side.
 */
using System;
using PrilaDex.WebAPI.Base.Objects;
using PrilaDex.WebAPI.Core.Interfaces;
using PrilaDex.WebAPI.DAL.MultiConnection.Interfaces;
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;
using PrilaDex.OnlineLicencing.Interfaces.Enums;

namespace PrilaDex.WebAPI.Managers
{
    public class ProxySessionManager : ISessionManager
    {
        private readonly ISessionManager _localSessionManager;
        private readonly ISessionManager _externalSessionManager;
        private readonly IExternalLicenceConfiguration _externalLicenceConfiguration;
        private readonly ICommonSettingsProvider _commonSettingsProvider;
        public ProxySessionManager(ISessionManager localSessionManager, ISessionManager externalSessionManager, IExternalLicenceConfiguration externalLicenceConfiguration, ICommonSettingsProvider commonSettingsProvider)
        {
            _localSessionManager = localSessionManager;
            _externalSessionManager = externalSessionManager;
            _externalLicenceConfiguration = externalLicenceConfiguration;
            _commonSettingsProvider = commonSettingsProvider;

            // Each lambda reads the proxy's delegate when the event fires, so handlers assigned
            // after construction are still called.
            _localSessionManager.OnSessionOpened += guid => OnSessionOpened?.Invoke(guid);
            _externalSessionManager.OnSessionOpened += guid => OnSessionOpened?.Invoke(guid);

            _localSessionManager.OnSessionClosed += guid => OnSessionClosed?.Invoke(guid);
            _externalSessionManager.OnSessionClosed += guid => OnSessionClosed?.Invoke(guid);

            _localSessionManager.OnSessionExpired += guid => OnSessionExpired?.Invoke(guid);
            _externalSessionManager.OnSessionExpired += guid => OnSessionExpired?.Invoke(guid);
        }

        /// <summary>
        /// Counts only the sessions of the manager currently selected, not both.
        /// </summary>
        public int SessionsCount => ResolveManager().SessionsCount;
        public SessionDelegate OnSessionOpened { get; set; }
        public SessionDelegate OnSessionClosed { get; set; }
        public SessionDelegate OnSessionExpired { get; set; }
        public Guid NewSession(string deviceName, Guid appGuid)
        {
            return ResolveManager().NewSession(deviceName, appGuid);
        }

        public Session GetSession(Guid sessionGuid)
        {
            return ResolveManager().GetSession(sessionGuid);
        }

        public bool IsActiveSession(Guid sessionGuid)
        {
            return ResolveManager().IsActiveSession(sessionGuid);
        }

        public void CloseSession(Guid sessionGuid)
        {
            ResolveManager().CloseSession(sessionGuid);
        }

        private ISessionManager ResolveManager()
        {
            var currentLicenceModuleCode = GetModuleCode();

            // Both conditions must hold: an External source for the module with
            // IsInitialExternalLicence false still selects the local manager.
            return _externalLicenceConfiguration.GetInitialLicenceSource(currentLicenceModuleCode) ==
                   LicenceSource.External && _externalLicenceConfiguration.IsInitialExternalLicence
                ? _externalSessionManager
                : _localSessionManager;
        }

        private string GetModuleCode()
        {
            // HMF_Run true gives "WAH", false gives "WAF"; this code is what
            // GetInitialLicenceSource is queried with.
            return _commonSettingsProvider.HMF_Run ? "WAH" : "WAF";
        }
    }
}
