/*
 * Implements the licence service by forwarding every call to either the local or the external
 * service. Calls that take a module code route by that code; the rest route by the module code
 * derived from the HMF "Run" setting. The choice is made again on each call.
 */
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;
using PrilaDex.OnlineLicencing.Interfaces;
using PrilaDex.OnlineLicencing.Interfaces.Entities;
using PrilaDex.WebAPI.Core.Interfaces;
using PrilaDex.WebAPI.Core.OnlineLicencing.Interfaces;
using PrilaDex.WebAPI.Interface.ViewModels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PrilaDex.WebAPI.Core.OnlineLicencing.Services
{
	public class ProxyLicenceService : ILicenceService
	{
		private readonly ILicenceService _localLicenceService;
		private readonly ILicenceService _externalLicenceService;
		private readonly IExternalLicenceConfiguration _externalLicenceConfiguration;
		private readonly ICommonSettingsProvider _commonSettingsProvider;

		public ProxyLicenceService(
			ILicenceService localLicenceService,
			ILicenceService externalLicenceService,
			IExternalLicenceConfiguration externalLicenceConfiguration,
			ICommonSettingsProvider commonSettingsProvider)
		{
			_localLicenceService = localLicenceService;
			_externalLicenceService = externalLicenceService;
			_externalLicenceConfiguration = externalLicenceConfiguration;
			_commonSettingsProvider = commonSettingsProvider;
		}

		public IEnumerable<Licence> AvailableLicences() => Resolve().AvailableLicences();

		public Task<IEnumerable<Licence>> AvailableLicencesAsync(System.Threading.CancellationToken cancellationToken) => Resolve().AvailableLicencesAsync(cancellationToken);

		/// <summary>
		/// The module code passed in both picks the target service and is forwarded to it.
		/// </summary>
		public Licence GetModuleLicence(string moduleCode) => Resolve(moduleCode).GetModuleLicence(moduleCode);

		public string GetXml(object licenceData) => Resolve().GetXml(licenceData);

		public bool IsModuleLicenced(string moduleCode) => Resolve(moduleCode).IsModuleLicenced(moduleCode);

		public bool IsModuleExpired(string moduleCode) => Resolve(moduleCode).IsModuleExpired(moduleCode);

		public string TargetId => Resolve().TargetId;

		public List<LicenceInfo> GetLicenceInfos(string moduleCode) => Resolve(moduleCode).GetLicenceInfos(moduleCode);

		private ILicenceService Resolve(string moduleCode = null)
		{
			// Without a module code, "WAH" is used when the HMF module runs and "WAF" otherwise.
			string module = moduleCode ?? GetModuleCode();

			// The external service is used only when both the initial licence source for this
			// module is External and the configuration is marked as initially external; in every
			// other case the local service is used.
			if (_externalLicenceConfiguration.GetInitialLicenceSource(module) == PrilaDex.OnlineLicencing.Interfaces.Enums.LicenceSource.External
				&& _externalLicenceConfiguration.IsInitialExternalLicence)
			{
				return _externalLicenceService;
			}

			return _localLicenceService;
		}

		private string GetModuleCode()
		{
			return _commonSettingsProvider.HMF_Run ? "WAH" : "WAF";
		}
	}
}
