/*
 * Enforces licence limits for module functionalities in the web API by counting locks held through
 * a lock service. Each use or session of a functionality locks a resource id built from the module
 * code, the functionality code and a fixed suffix, with the licence's use or session limit as the
 * ceiling. Unregistering unlocks that same id. Licence data is fetched from the licence service on
 * every call, so each check sees the current list. Status methods read the lock counts back and
 * merge them with licence data, and many failure paths store a message in a shared field that a
 * later call can read.
 */
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;
using PrilaDex.OnlineLicencing.Interfaces;
using PrilaDex.OnlineLicencing.Interfaces.Entities;
using PrilaDex.OnlineLicencing.Interfaces.Enums;
using PrilaDex.OnlineLicencing.Interfaces.Events;
using PrilaDex.WebAPI.Core.Exceptions;
using PrilaDex.WebAPI.Core.Extensions;
using PrilaDex.WebAPI.Core.OnlineLicencing.Interfaces;
using PrilaDex.WebAPI.Core.OnlineLicencing.Models;
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace PrilaDex.WebAPI.Core.OnlineLicencing.Services
{
    /// <summary>
    /// Implements both manager interfaces over one set of dependencies, so module-level and
    /// functionality-level callers share the same lock counts and the same stored message.
    /// </summary>
    public class WebApiFunctionalitiesUseManager : IModuleUseManager, IFunctionalitiesUseManager
    {
        /// <summary>
        /// Holds the per-id lock counts through which every use and session limit is enforced. Ids
        /// come from GenerateModuleId and GenerateSessionId.
        /// </summary>
        private readonly ILockFunctionalityService _lockService;
        private readonly ILicenceService _licenceService;
        private readonly ILogger _logger;
        private readonly ILicenceServerInfo _serverInfo;
        private readonly IExternalLicenceConfiguration _externalLicenceConfiguration;
        /// <summary>
        /// Last message written by a failing check. It is shared by every call on this instance and
        /// is overwritten by each failure that sets it, so it reflects whichever call wrote last.
        /// </summary>
        private string _message;

        public WebApiFunctionalitiesUseManager(ILockFunctionalityService lockService, ILicenceService licenceService, ILogger logger,
            ILicenceServerInfo serverInfo, IExternalLicenceConfiguration externalLicenceConfiguration)
        {
            _lockService = lockService;
            _licenceService = licenceService;
            _logger = logger;
            _serverInfo = serverInfo;
            _externalLicenceConfiguration = externalLicenceConfiguration;
        }

        public event EventHandler<FunctionalitiesUseEventArgs> FunctionalitiesUseStateChanged;
        public event EventHandler<FunctionalitiesUseEventArgs> FunctionalitiesUseExpiringSoon;

        /// <summary>
        /// Checks expiry first and the use limit second. Expiry compares ValidTo with DateTime.Now
        /// including the time of day, so a functionality valid to today 00:00 reads as expired at
        /// 10:00 here, while RegisterModuleFunctionalityUse still accepts it.
        /// </summary>
        public FunctionalityUseState GetFunctionalityUseState(string moduleCode, string functionalityCode)
        {
            // GetFunctionality throws LicenceModuleNotFoundException when the module or
            // functionality is missing, so unknown codes surface as that exception.
            var functionality = GetFunctionality(moduleCode, functionalityCode);

            if (functionality == null)
                return FunctionalityUseState.FunctionalityNotRegistered;

            if (functionality.ValidTo < DateTime.Now)
                return FunctionalityUseState.FunctionalityExpired;

            // With UseLimit 3, three held locks give UseLimitReached and two give
            // FunctionalityInUse. GenerateModuleId throws ArgumentException if either code is
            // blank.
            if (_lockService.GetLockStatus(GenerateModuleId(moduleCode, functionalityCode)).LocksCount >= functionality.UseLimit)
                return FunctionalityUseState.UseLimitReached;
            else
                return FunctionalityUseState.FunctionalityInUse;
        }

        /// <summary>
        /// Ignores both codes and returns whatever _message holds, which may come from an unrelated
        /// earlier call or be null if nothing has failed yet.
        /// </summary>
        public string GetModuleFunctionalityUseStatusMessage(string moduleCode, string functionalityCode)
        {
            return _message;
        }

        /// <summary>
        /// True once at least one use lock is held for the pair. Because it goes through
        /// GetLicenceStatus, it throws when either lock status or the functionality cannot be
        /// found.
        /// </summary>
        public bool IsModuleFunctionalityInUse(string moduleCode, string functionalityCode)
        {
            return GetLicenceStatus(moduleCode, functionalityCode).UseLimitCount > 0;
        }

        /// <summary>
        /// GetFunctionality throws rather than returning null for an unknown module or
        /// functionality, so in practice this returns true or throws.
        /// </summary>
        public bool IsModuleFunctionalityRegistered(string moduleCode, string functionalityCode)
        {
            return GetFunctionality(moduleCode, functionalityCode) != null;
        }

        /// <summary>
        /// Runs its checks in a fixed order: licence, functionality, use limit, version window,
        /// expiry, licence source, and only then takes the lock. Because locking comes last, no
        /// lock is held when any earlier check throws.
        /// </summary>
        public void RegisterModuleFunctionalityUse(string moduleCode, string functionalityCode)
        {
            // Takes the first licence whose Module matches. A null licence list also yields null
            // here and is reported as not found.
            var licence = _licenceService.AvailableLicences()?.FirstOrDefault(l => l.Module == moduleCode);

            if (licence == null)
            {
                _message = $"{nameof(RegisterModuleFunctionalityUse)} Nie znaleziono licencji dla licencji:'{moduleCode}'.";
                _logger.LogError(_message);
                throw new LicenceModuleNotFoundException(moduleCode);
            }

            var licenceNumber = licence.LicenceNumber;

            var functionality = licence.Functionalities?.FirstOrDefault(f => f.Code == functionalityCode);

            if (functionality == null)
            {
                _message = $"W licencji:'{moduleCode}', numer:'{licenceNumber}' Nie znaleziono funkcjonalności o kodzie '{functionalityCode}'.";
                throw new LicenceModuleNotFoundException(moduleCode);
            }
            // A use limit of zero or below is rejected before locking, since LockResource would
            // otherwise be asked for a limit that cannot be met.
            var useLimit = functionality?.UseLimit ?? 0;
            if (useLimit <= 0)
            {
                _message = $"Licencja:'{moduleCode}' ma nieprawidłowy limit użycia: {useLimit}.";
                _logger.LogError(_message);
                throw new LicenceModuleLimitException(moduleCode);
            }

            var currentVersion = Assembly.GetExecutingAssembly()?.GetName()?.Version;
            if (Version.TryParse(licence.VersionMax, out var maxVersion) && currentVersion != null && currentVersion > maxVersion)
            {
                throw new WebApiVersionNotSupportedByLicenceException($"Wersja aplikacji ({currentVersion}) jest wyższa niż maksymalna dozwolona wersja licencji ({maxVersion}) modułu: {moduleCode}, numer: {licenceNumber}.");
            }

            if (Version.TryParse(licence.VersionMin, out var minVersion) && currentVersion != null && currentVersion < minVersion)
            {
                throw new WebApiVersionNotSupportedByLicenceException($"Wersja aplikacji ({currentVersion}) jest niższa niż minimalna dozwolona wersja licencji ({minVersion}) modułu: {moduleCode}, numer: {licenceNumber}.");
            }

            // Compares with today's date at midnight, so any ValidTo on or after today 00:00
            // passes, while yesterday at 23:59 is rejected. A missing ValidTo falls back to
            // DateTime.MinValue and is always rejected.
            var expirationDate = functionality?.ValidTo ?? DateTime.MinValue;
            if (expirationDate < DateTime.Now.Date)
            {
                _message = $"Licencja:'{moduleCode}' wygasła dnia: {expirationDate}.";
                _logger.LogError(_message);
                throw new LicenceExpiredException(moduleCode);
            }

            // The configured source for the module must agree with how the server is licensed. An
            // external server with a configuration of None throws, as does a local server
            // configured as External. Local with None and external with External both pass.
            var licenceSourceConfiguration = _externalLicenceConfiguration.GetLicenceSourceConfiguration(moduleCode);

            if (_serverInfo.IsExternalLicence)
            {
                if (licenceSourceConfiguration == LicenceSource.None)
                {
                    _message = $"Podpięta licencja jest licencją wielofirmową, licencja:'{moduleCode}', numer:'{licenceNumber}' musi być skonfigurowana w ustawieniach jako wielofirmowa.";
                    _logger.LogError(_message);
                    throw new LicenceConfigurationException(_message);
                }
            }
            if (!_serverInfo.IsExternalLicence && licenceSourceConfiguration == LicenceSource.External)
            {
                _message = $"Podpięta licencja jest licencją lokalną, licencja:'{moduleCode}', numer:'{licenceNumber}' musi być skonfigurowana w ustawieniach jako lokalna.";
                _logger.LogError(_message);
                throw new LicenceConfigurationException(_message);
            }

            string moduleId = GenerateModuleId(moduleCode, functionalityCode);

            // LockResource gets the use limit as the ceiling and returns false when the count for
            // this id has already reached it. That case is reported as a limit exception.
            var isResourceLocked = _lockService.LockResource(moduleId, useLimit);

            if (!isResourceLocked)
            {
                _message = $"Przekroczono limit użycia licencji:'{moduleCode}', numer:{licenceNumber}. Limit użytkowników:{useLimit}.";
                _logger.LogError(_message);
                throw new LicenceModuleLimitException(moduleCode);
            }
            _logger.LogInformation($"Zarejestrowano użycie licencji:'{moduleCode}', numer:'{licenceNumber}'.");
        }

        /// <summary>
        /// Skips the version and expiry checks that registration makes, so a use taken earlier can
        /// still be released after the licence expires. It releases the same module id that
        /// registration locked.
        /// </summary>
        public void UnregisterModuleFunctionalityUse(string moduleCode, string functionalityCode)
        {
            var licence = _licenceService.AvailableLicences().FirstOrDefault(l => l.Module == moduleCode);

            if (licence == null)
            {
                _message = $"Nie znaleziono licencji dla licencji:'{moduleCode}'.";
                _logger.LogError(_message);
                throw new LicenceModuleNotFoundException(moduleCode);
            }

            var licenceNumber = licence.LicenceNumber;

            var functionality = licence.Functionalities?.FirstOrDefault(f => f.Code == functionalityCode);

            if (functionality == null)
            {
                _message = $"W licencji:'{moduleCode}', numer:'{licenceNumber}' Nie znaleziono funkcjonalności o kodzie '{functionalityCode}'.";
                _logger.LogError(_message);
                throw new LicenceModuleNotFoundException(moduleCode);
            }
            var useLimit = functionality?.UseLimit ?? 0;

            // Passes the same use limit as registration. A false result is reported as
            // LicenceModuleNotFoundException, not as a limit exception.
            if (!_lockService.UnlockResource(GenerateModuleId(moduleCode, functionalityCode), useLimit))
            {
                _message = $"Nie można zwolnić licencji:'{moduleCode}' numer:'{licenceNumber}' i funkcjonalności o kodzie '{functionalityCode}'.";
                _logger.LogError(_message);
                throw new LicenceModuleNotFoundException(moduleCode);
            }

            _logger.LogInformation($"Wyrejestrowano użycie licencji:'{moduleCode}', numer: '{licenceNumber}'.");
        }

        public void UseModuleFunctionality(string moduleCode, string functionalityCode)
        {
            RegisterModuleFunctionalityUse(moduleCode, functionalityCode);
        }

        /// <summary>
        /// Sessions are counted apart from uses, under the session id, and are limited by the
        /// functionality's session limit rather than its use limit. Unlike use registration, there
        /// is no version or licence-source check here.
        /// </summary>
        public void RegisterSession(string moduleCode, string functionalityCode, Guid sessionGuid)
        {
            var licence = _licenceService.AvailableLicences().FirstOrDefault(l => l.Module == moduleCode);

            if (licence == null)
            {
                _message = $"Nie znaleziono licencji dla licencji:'{moduleCode}'.";
                _logger.LogError(_message);
                throw new LicenceModuleNotFoundException(moduleCode);
            }

            var licenceNumber = licence.LicenceNumber;

            var functionality = licence.Functionalities?.FirstOrDefault(f => f.Code == functionalityCode);

            if (functionality == null)
            {
                _message = $"W licencji:'{moduleCode}', numer:'{licenceNumber}' Nie znaleziono funkcjonalności o kodzie '{functionalityCode}'.";
                _logger.LogError(_message);
                throw new LicenceModuleNotFoundException(moduleCode);
            }
            // Uses the same date-only expiry rule as RegisterModuleFunctionalityUse.
            var expirationDate = functionality?.ValidTo ?? DateTime.MinValue;
            if (expirationDate < DateTime.Now.Date)
            {
                _message = $"Licencja:'{moduleCode}' wygasła dnia: {expirationDate}.";
                _logger.LogError(_message);
                throw new LicenceExpiredException(moduleCode);
            }

            // A missing session limit becomes int.MaxValue, which the next checks treat as
            // unlimited. An explicit 0 or a negative value is rejected.
            var sessionLimit = functionality.GetSessionLimit() ?? int.MaxValue;
            if (sessionLimit <= 0)
            {
                _message = $"Licencja:'{moduleCode}' z funkcjonalnością o kodzie '{functionalityCode}' ma nieprawidłowy limit sesji: {sessionLimit}.";
                _logger.LogError(_message);
                throw new LicenceModuleLimitException(moduleCode);
            }

            // Unlimited sessions are only logged and take no lock. An explicit limit equal to
            // int.MaxValue also takes this path.
            if (sessionLimit == int.MaxValue)
            {
                _logger.LogInformation(SessionOpenedMessage(sessionGuid));
                return;
            }

            string sessionId = GenerateSessionId(moduleCode, functionalityCode);

            // With a session limit of 5, the sixth concurrent LockResource call on this id returns
            // false and throws LicenceModuleSessionLimitException.
            var isResourceLocked = _lockService.LockResource(sessionId, sessionLimit);

            if (!isResourceLocked)
            {
                _message = $"Przekroczono limit sesji dla licencji:'{moduleCode}' i funkcjonalności o kodzie '{functionalityCode}'.";
                _logger.LogError(_message);
                throw new LicenceModuleSessionLimitException(moduleCode);
            }
            _logger.LogInformation(SessionOpenedMessage(sessionGuid));
        }

        /// <summary>
        /// Mirrors RegisterSession without the expiry check. It must use the same limit rule so
        /// that unlimited sessions, which never took a lock, are not unlocked here.
        /// </summary>
        public void UnregisterSession(string moduleCode, string functionalityCode, Guid sessionGuid)
        {
            var licence = _licenceService.AvailableLicences().FirstOrDefault(l => l.Module == moduleCode);

            if (licence == null)
            {
                _message = $"Nie znaleziono licencji dla licencji:'{moduleCode}'.";
                _logger.LogError(_message);
                throw new LicenceModuleNotFoundException(moduleCode);
            }

            var licenceNumber = licence.LicenceNumber;

            var functionality = licence.Functionalities?.FirstOrDefault(f => f.Code == functionalityCode);

            if (functionality == null)
            {
                _message = $"W licencji:'{moduleCode}', numer:'{licenceNumber}' Nie znaleziono funkcjonalności o kodzie '{functionalityCode}'.";
                _logger.LogError(_message);
                throw new LicenceModuleNotFoundException(moduleCode);
            }

            var sessionLimit = functionality.GetSessionLimit() ?? int.MaxValue;

            // Returns silently because RegisterSession took no lock for an unlimited session, so
            // there is nothing to release.
            if (sessionLimit == int.MaxValue)
                return;

            string sessionId = GenerateSessionId(moduleCode, functionalityCode);

            var isSessionUnlocked = _lockService.UnlockResource(sessionId, sessionLimit);

            if (!isSessionUnlocked)
            {
                _message = $"Nie powiodło się ściągnięcie locka dla licencji:'{moduleCode}' i funkcjonalności o kodzie '{functionalityCode}'.";
                _logger.LogError(_message);
                throw new LicenceModuleSessionLimitException(moduleCode);
            }
            _logger.LogInformation($"Sesja:'{sessionGuid}' zostala pomyślnie zamknięta.");
        }

        /// <summary>
        /// Reads the use and session lock statuses first and throws if either is null, then adds
        /// licence details. The counts report held locks: UseLimitCount from the module id and
        /// SessionLimitCount from the session id.
        /// </summary>
        public LicenceStatus GetLicenceStatus(string moduleCode, string functionalityCode)
        {
            string moduleId = GenerateModuleId(moduleCode, functionalityCode);
            var moduleStatus = _lockService.GetLockStatus(moduleId);

            if (moduleStatus == null)
            {
                throw new LicenceModuleNotFoundException(moduleCode);
            }

            string sessionId = GenerateSessionId(moduleCode, functionalityCode);
            var sessionStatus = _lockService.GetLockStatus(sessionId);

            if (sessionStatus == null)
            {
                throw new LicenceModuleNotFoundException(moduleCode);
            }

            // The licence is fetched after both lock reads, so a missing lock status is reported
            // before the licence lookup runs.
            var licence = _licenceService.AvailableLicences().FirstOrDefault(l => l.Module == moduleCode);

            var licenceNumber = licence.LicenceNumber;

            var functionality = licence.Functionalities?.FirstOrDefault(f => f.Code == functionalityCode);

            if (functionality == null)
            {
                _message = $"W licencji:'{moduleCode}', numer:'{licenceNumber}' Nie znaleziono funkcjonalności o kodzie '{functionalityCode}'.";
                throw new LicenceModuleNotFoundException(moduleCode);
            }

            // SessionLimit keeps the raw value from GetSessionLimit, so an unlimited session shows
            // as null here rather than int.MaxValue.
            var result = new LicenceStatus
            {
                ModuleCode = moduleCode,
                FunctionalityCode = functionalityCode,
                LicenceNumber = licence.LicenceNumber,
                ExpirationDate = functionality?.ValidTo,
                UseLimit = functionality.UseLimit,
                SessionLimit = functionality.GetSessionLimit(),
                UseLimitCount = moduleStatus.LocksCount,
                SessionLimitCount = sessionStatus.LocksCount,
                IsMulticompany = licence.MultiCompany
            };

            return result;
        }

        /// <summary>
        /// Same result as GetLicenceStatus, but the two lock reads are awaited. The licence lookup
        /// stays synchronous.
        /// </summary>
        public async Task<LicenceStatus> GetLicenceStatusAsync(string moduleCode, string functionalityCode)
        {
            string moduleId = GenerateModuleId(moduleCode, functionalityCode);
            var modulestatus = await _lockService.GetLockStatusAsync(moduleId);

            if (modulestatus == null)
            {
                throw new LicenceModuleNotFoundException(moduleCode);
            }

            string sessionId = GenerateSessionId(moduleCode, functionalityCode);
            var sessionStatus = await _lockService.GetLockStatusAsync(sessionId);

            if (sessionStatus == null)
            {
                throw new LicenceModuleNotFoundException(moduleCode);
            }

            var licence = _licenceService.AvailableLicences().FirstOrDefault(l => l.Module == moduleCode);

            var licenceNumber = licence.LicenceNumber;

            var functionality = licence.Functionalities?.FirstOrDefault(f => f.Code == functionalityCode);

            if (functionality == null)
            {
                _message = $"W licencji:'{moduleCode}', numer:'{licenceNumber}' Nie znaleziono funkcjonalności o kodzie '{functionalityCode}'.";
                throw new LicenceModuleNotFoundException(moduleCode);
            }

            var result = new LicenceStatus
            {
                ModuleCode = moduleCode,
                FunctionalityCode = functionalityCode,
                LicenceNumber = licence.LicenceNumber,
                ExpirationDate = functionality?.ValidTo,
                UseLimit = functionality.UseLimit,
                SessionLimit = functionality.GetSessionLimit(),
                UseLimitCount = modulestatus.LocksCount,
                SessionLimitCount = sessionStatus.LocksCount,
                IsMulticompany = licence.MultiCompany
            };

            return result;
        }

        /// <summary>
        /// Builds a server-wide report from every licence whose Module is "WAH" or "WAF", each
        /// describing its "Main" functionality. The top-level IsMulticompany comes from server
        /// info, while each entry takes its own from the licence.
        /// </summary>
        public WebApiLicenceDataInfo GetWebApiLicenceDataInfo()
        {
            var licences = _licenceService.AvailableLicences();
            var result = new WebApiLicenceDataInfo
            {
                ServerName = _serverInfo.ServerName,
                DatabaseName = _serverInfo.DatabaseName,
                IsMulticompany = _serverInfo.IsExternalLicence,
                HmfLicences = licences.Where(l => l.Module == "WAH")
                .Select(l =>
                {
                    // A licence without a "Main" functionality still produces an entry, with its
                    // functionality fields left null.
                    var functionality = l.Functionalities?.FirstOrDefault(f => f.Code == "Main");

                    var licenceStatus = new LicenceStatus
                    {
                        ModuleCode = l.Module,
                        LicenceNumber = l.LicenceNumber,

                        FunctionalityCode = functionality?.Code,
                        ExpirationDate = functionality?.ValidTo,
                        UseLimit = functionality?.UseLimit,
                        SessionLimit = functionality?.GetSessionLimit()
                    };

                    // A missing lock status counts as 0 here, whereas GetLicenceStatus throws in
                    // the same case. The ids are built from "Main" even when the functionality
                    // lookup above found nothing.
                    licenceStatus.UseLimitCount = _lockService.GetLockStatus(GenerateModuleId(l.Module, "Main"))?.LocksCount ?? 0;
                    licenceStatus.SessionLimitCount = _lockService.GetLockStatus(GenerateSessionId(l.Module, "Main"))?.LocksCount ?? 0;
                    licenceStatus.IsMulticompany = l.MultiCompany;

                    return licenceStatus;
                }).ToList(),

                FkLicences = licences.Where(l => l.Module == "WAF")
                .Select(l =>
                {
                    // Same shape as the "WAH" projection above, applied to "WAF" licences.
                    var functionality = l.Functionalities?.FirstOrDefault(f => f.Code == "Main");

                    var licenceStatus = new LicenceStatus
                    {
                        ModuleCode = l.Module,
                        LicenceNumber = l.LicenceNumber,

                        FunctionalityCode = functionality?.Code,
                        ExpirationDate = functionality?.ValidTo,
                        UseLimit = functionality?.UseLimit,
                        SessionLimit = functionality?.GetSessionLimit()
                    };

                    // As above, a missing lock status counts as 0.
                    licenceStatus.UseLimitCount = _lockService.GetLockStatus(GenerateModuleId(l.Module, "Main"))?.LocksCount ?? 0;
                    licenceStatus.SessionLimitCount = _lockService.GetLockStatus(GenerateSessionId(l.Module, "Main"))?.LocksCount ?? 0;
                    licenceStatus.IsMulticompany = l.MultiCompany;

                    return licenceStatus;
                }).ToList(),

            };

            return result;
        }

        /// <summary>
        /// Same report as GetWebApiLicenceDataInfo. Only the licence list is awaited with the
        /// token; the lock reads inside the projections stay synchronous and do not receive it.
        /// </summary>
        public async Task<WebApiLicenceDataInfo> GetWebApiLicenceDataInfoAsync(CancellationToken cancellationToken)
        {
            var licences = await _licenceService.AvailableLicencesAsync(cancellationToken);
            var result = new WebApiLicenceDataInfo
            {
                ServerName = _serverInfo.ServerName,
                DatabaseName = _serverInfo.DatabaseName,
                IsMulticompany = _serverInfo.IsExternalLicence,

                HmfLicences = licences.Where(l => l.Module == "WAH")
                .Select(l =>
                {
                    var functionality = l.Functionalities?.FirstOrDefault(f => f.Code == "Main");

                    var licenceStatus = new LicenceStatus
                    {
                        ModuleCode = l.Module,
                        LicenceNumber = l.LicenceNumber,

                        FunctionalityCode = functionality?.Code,
                        ExpirationDate = functionality?.ValidTo,
                        UseLimit = functionality?.UseLimit,
                        SessionLimit = functionality?.GetSessionLimit()
                    };

                    // Synchronous lock reads inside the async method, each defaulting to 0 when no
                    // status exists.
                    licenceStatus.UseLimitCount = _lockService.GetLockStatus(GenerateModuleId(l.Module, "Main"))?.LocksCount ?? 0;
                    licenceStatus.SessionLimitCount = _lockService.GetLockStatus(GenerateSessionId(l.Module, "Main"))?.LocksCount ?? 0;
                    licenceStatus.IsMulticompany = l.MultiCompany;

                    return licenceStatus;
                }).ToList(),

                FkLicences = licences.Where(l => l.Module == "WAF")
                .Select(l =>
                {
                    var functionality = l.Functionalities?.FirstOrDefault(f => f.Code == "Main");

                    var licenceStatus = new LicenceStatus
                    {
                        ModuleCode = l.Module,
                        LicenceNumber = l.LicenceNumber,

                        FunctionalityCode = functionality?.Code,
                        ExpirationDate = functionality?.ValidTo,
                        UseLimit = functionality?.UseLimit,
                        SessionLimit = functionality?.GetSessionLimit()
                    };

                    // Same zero default for the "WAF" entries.
                    licenceStatus.UseLimitCount = _lockService.GetLockStatus(GenerateModuleId(l.Module, "Main"))?.LocksCount ?? 0;
                    licenceStatus.SessionLimitCount = _lockService.GetLockStatus(GenerateSessionId(l.Module, "Main"))?.LocksCount ?? 0;
                    licenceStatus.IsMulticompany = l.MultiCompany;

                    return licenceStatus;
                }).ToList()
            };
            return result;
        }

        private string SessionOpenedMessage(Guid sessionGuid)
        {
            return $"Sesja:'{sessionGuid}' zostala pomyślnie otwarta.";
        }

        /// <summary>
        /// Builds the use-lock id by plain concatenation: "AB" and "Main" give
        /// "ABMainWebApiLICENCE". Blank codes are logged and rejected with ArgumentException before
        /// any lock call.
        /// </summary>
        private string GenerateModuleId(string moduleCode, string functionalityCode)
        {
            if (string.IsNullOrWhiteSpace(moduleCode)
                  || string.IsNullOrWhiteSpace(functionalityCode))
            {
                const string message = "W RegisterModuleFunctionalityUse podano pusty parametr.";
                _logger.LogError(message);
                throw new ArgumentException(message);
            }
            return moduleCode + functionalityCode + "WebApiLICENCE";
        }

        /// <summary>
        /// "AB" and "Main" give "ABMainWebApiSESSION". The different suffix keeps session counts
        /// apart from use counts for the same pair.
        /// </summary>
        private string GenerateSessionId(string moduleCode, string functionalityCode)
        {
            return moduleCode + functionalityCode + "WebApiSESSION";
        }

        /// <summary>
        /// Shared lookup used by the state and registration checks. It throws
        /// LicenceModuleNotFoundException instead of returning null when the licence or
        /// functionality is missing.
        /// </summary>
        private Functionality GetFunctionality(string moduleCode, string functionalityCode)
        {
            var licence = _licenceService.AvailableLicences()?.FirstOrDefault(l => l.Module == moduleCode);

            if (licence == null)
            {
                _message = $"{nameof(RegisterModuleFunctionalityUse)} Nie znaleziono licencji dla licencji:'{moduleCode}'.";
                _logger.LogError(_message);
                throw new LicenceModuleNotFoundException(moduleCode);
            }

            var licenceNumber = licence.LicenceNumber;

            var functionality = licence.Functionalities?.FirstOrDefault(f => f.Code == functionalityCode);

            if (functionality == null)
            {
                // This path sets _message but does not log it, unlike the missing-licence branch
                // above.
                _message = $"W licencji:'{moduleCode}', numer:'{licenceNumber}' Nie znaleziono funkcjonalności o kodzie '{functionalityCode}'.";
                throw new LicenceModuleNotFoundException(moduleCode);
            }
            return functionality;
        }
    }
}
