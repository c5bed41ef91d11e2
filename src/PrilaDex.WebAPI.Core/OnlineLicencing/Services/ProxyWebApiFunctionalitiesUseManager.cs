/*
 * Implements the module use manager as a proxy over a local and an external manager. Calls that
 * take a module code go to whichever manager ResolveManager selects. The constructor subscribes to
 * both managers' events and raises them again from this object. Licence data info is fetched from
 * local, and from external when the configuration is initially external, then reduced to the one
 * that matches the running module.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;
using PrilaDex.OnlineLicencing.Interfaces;
using PrilaDex.OnlineLicencing.Interfaces.Entities;
using PrilaDex.OnlineLicencing.Interfaces.Events;
using PrilaDex.WebAPI.Core.Interfaces;
using PrilaDex.WebAPI.Core.OnlineLicencing.Interfaces;
using PrilaDex.WebAPI.Core.OnlineLicencing.Models;

namespace PrilaDex.WebAPI.Core.OnlineLicencing.Services
{
	public class ProxyWebApiFunctionalitiesUseManager : IModuleUseManager
	{
		private readonly IModuleUseManager _localModuleUseManager;
		private readonly IModuleUseManager _externalModuleUseManager;
		private readonly IExternalLicenceConfiguration _externalLicenceConfiguration;
		private readonly ICommonSettingsProvider _commonSettingsProvider;

        public ProxyWebApiFunctionalitiesUseManager(
            IModuleUseManager localModuleUseManager,
            IModuleUseManager externalModuleUseManager,
            IExternalLicenceConfiguration externalLicenceConfiguration,
			ICommonSettingsProvider commonSettingsProvider)
        {
            _localModuleUseManager = localModuleUseManager;
            _externalModuleUseManager = externalModuleUseManager;
			_externalLicenceConfiguration = externalLicenceConfiguration;
			_commonSettingsProvider = commonSettingsProvider;

			// The lambdas read the proxy's event when it is raised, so handlers added after
			// construction still receive it, and the sender stays the inner manager, not the
			// proxy.
			_localModuleUseManager.FunctionalitiesUseStateChanged += (s, e) => FunctionalitiesUseStateChanged?.Invoke(s, e);
			_externalModuleUseManager.FunctionalitiesUseStateChanged += (s, e) => FunctionalitiesUseStateChanged?.Invoke(s, e);

			// Both managers are forwarded at all times, so subscribers may receive events from the
			// manager that is not currently selected.
			_localModuleUseManager.FunctionalitiesUseExpiringSoon += (s, e) => FunctionalitiesUseExpiringSoon?.Invoke(s, e);
			_externalModuleUseManager.FunctionalitiesUseExpiringSoon += (s, e) => FunctionalitiesUseExpiringSoon?.Invoke(s, e);
        }
	
        public event EventHandler<FunctionalitiesUseEventArgs> FunctionalitiesUseStateChanged;
        
        public event EventHandler<FunctionalitiesUseEventArgs> FunctionalitiesUseExpiringSoon;

		public FunctionalityUseState GetFunctionalityUseState(string moduleCode, string functionalityCode) =>
			ResolveManager(moduleCode).GetFunctionalityUseState(moduleCode, functionalityCode);

		public string GetModuleFunctionalityUseStatusMessage(string moduleCode, string functionalityCode) =>
			ResolveManager(moduleCode).GetModuleFunctionalityUseStatusMessage(moduleCode, functionalityCode);

		public bool IsModuleFunctionalityInUse(string moduleCode, string functionalityCode) =>
			ResolveManager(moduleCode).IsModuleFunctionalityInUse(moduleCode, functionalityCode);

		public bool IsModuleFunctionalityRegistered(string moduleCode, string functionalityCode) =>
			ResolveManager(moduleCode).IsModuleFunctionalityRegistered(moduleCode, functionalityCode);

		public void RegisterModuleFunctionalityUse(string moduleCode, string functionalityCode) =>
			ResolveManager(moduleCode).RegisterModuleFunctionalityUse(moduleCode, functionalityCode);

		public void UnregisterModuleFunctionalityUse(string moduleCode, string functionalityCode) => 
			ResolveManager(moduleCode).UnregisterModuleFunctionalityUse(moduleCode, functionalityCode);

		public void UseModuleFunctionality(string moduleCode, string functionalityCode) => 
			ResolveManager(moduleCode).UseModuleFunctionality(moduleCode, functionalityCode);

		public void RegisterSession(string moduleCode, string functionalityCode, Guid sessionGuid) =>
			ResolveManager(moduleCode).RegisterSession(moduleCode, functionalityCode, sessionGuid);

		public void UnregisterSession(string moduleCode, string functionalityCode, Guid sessionGuid) =>
			ResolveManager(moduleCode).UnregisterSession(moduleCode, functionalityCode, sessionGuid);

		public LicenceStatus GetLicenceStatus(string moduleCode, string functionalityCode) =>
			ResolveManager(moduleCode).GetLicenceStatus(moduleCode, functionalityCode);

		public Task<LicenceStatus> GetLicenceStatusAsync(string moduleCode, string functionalityCode) =>
			ResolveManager(moduleCode).GetLicenceStatusAsync(moduleCode, functionalityCode);


		/// <summary>
		/// The local info is fetched every time, even when the combine step then picks the external
		/// one.
		/// </summary>
		public WebApiLicenceDataInfo GetWebApiLicenceDataInfo()
		{
			var localInfo = _localModuleUseManager.GetWebApiLicenceDataInfo();
			var externalInfo = _externalLicenceConfiguration.IsInitialExternalLicence ? _externalModuleUseManager.GetWebApiLicenceDataInfo() : null;
			return CombineLicenceDataInfo(localInfo, externalInfo);
		}

		/// <summary>
		/// The two fetches run one after the other, and both receive the same cancellation token.
		/// </summary>
		public async Task<WebApiLicenceDataInfo> GetWebApiLicenceDataInfoAsync(System.Threading.CancellationToken cancellationToken)
		{
			var localInfo = await _localModuleUseManager.GetWebApiLicenceDataInfoAsync(cancellationToken);
			var externalInfo = _externalLicenceConfiguration.IsInitialExternalLicence ? await _externalModuleUseManager.GetWebApiLicenceDataInfoAsync(cancellationToken) : null;
			return CombineLicenceDataInfo(localInfo, externalInfo);
		}

		/// <summary>
		/// The module code is passed as given, with no fallback when it is null. External is chosen
		/// only when its initial licence source is External and the configuration is initially
		/// external.
		/// </summary>
		private IModuleUseManager ResolveManager(string moduleCode)
		{
			if (_externalLicenceConfiguration.GetInitialLicenceSource(moduleCode) == PrilaDex.OnlineLicencing.Interfaces.Enums.LicenceSource.External &&
				_externalLicenceConfiguration.IsInitialExternalLicence)
			{
				return _externalModuleUseManager;
			}

			return _localModuleUseManager;
		}

		private WebApiLicenceDataInfo CombineLicenceDataInfo(WebApiLicenceDataInfo localInfo, WebApiLicenceDataInfo externalInfo)
		{
			string moduleCode = GetModuleCode();
			// The selection uses the current licence source, not the initial source that
			// ResolveManager uses. Because it also requires IsInitialExternalLicence, externalInfo
			// has always been fetched whenever it is chosen.
			WebApiLicenceDataInfo module = _externalLicenceConfiguration.GetLicenceSource(moduleCode) == PrilaDex.OnlineLicencing.Interfaces.Enums.LicenceSource.External && _externalLicenceConfiguration.IsInitialExternalLicence
				? externalInfo
				: localInfo;

			// When the selected info is null, the result has null names, IsMulticompany false and
			// two empty lists.
			WebApiLicenceDataInfo combinedInfo = new WebApiLicenceDataInfo()
			{
				ServerName = module?.ServerName,
				DatabaseName = module?.DatabaseName,
				IsMulticompany = module?.IsMulticompany ?? false,
				HmfLicences = new List<LicenceStatus>(),
				FkLicences = new List<LicenceStatus>(),
			};

			// For example, when HMF runs the code is "WAH", so only HmfLicences are copied and
			// FkLicences stay empty. The casts below hold because both lists were created as List
			// just above.
			if (moduleCode == "WAH")
			{
				if (module?.HmfLicences != null)
				{
					((List<LicenceStatus>)combinedInfo.HmfLicences).AddRange(module.HmfLicences);
				}
			}

			if (moduleCode == "WAF")
			{
				if (module?.FkLicences != null)
				{
					((List<LicenceStatus>)combinedInfo.FkLicences).AddRange(module.FkLicences);
				}
			}

			return combinedInfo;
		}

		/// <summary>
		/// Uses the same HMF "Run" to "WAH" or "WAF" mapping as ProxyLicenceService.
		/// </summary>
		private string GetModuleCode()
		{
			return _commonSettingsProvider.HMF_Run ? "WAH" : "WAF";
		}
	}
}
