/*
 * Gives the licence server and database names, taking them from the external licence configuration
 * when that source is External, otherwise from the running module's settings. Each property reads
 * the settings again on every access.
 */
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Core.OnlineLicencing.Interfaces;

namespace PrilaDex.WebAPI.Core.OnlineLicencing.Services
{
	public class LicenceServerInfo : ILicenceServerInfo
	{
		private readonly IExternalLicenceConfiguration _externalLicenceConfiguration;
		private readonly ISettingsProvider _settingsProvider;

		public LicenceServerInfo(IExternalLicenceConfiguration externalLicenceConfiguration, ISettingsProvider settingsProvider)
		{
			_externalLicenceConfiguration = externalLicenceConfiguration;
			_settingsProvider = settingsProvider;
		}

		public string ServerName => IsExternalLicence ? _externalLicenceConfiguration.ExternalLicenceServer : _settingsProvider.GetString(Module, "Server");

		public string DatabaseName => IsExternalLicence ? _externalLicenceConfiguration.ExternalLicenceDatabase : _settingsProvider.GetString(Module, "Database");

		/// <summary>
		/// The licence source is looked up by module code "WAH" when Module is "HMF", and "WAF"
		/// otherwise.
		/// </summary>
		public bool IsExternalLicence => _externalLicenceConfiguration.GetLicenceSource(Module == "HMF" ? "WAH" : "WAF") == PrilaDex.OnlineLicencing.Interfaces.Enums.LicenceSource.External;

		/// <summary>
		/// Reads the "Run" flag in the "HMF" section; when it is false, "FKF" names the settings
		/// section.
		/// </summary>
		private string Module => _settingsProvider.GetBool("HMF", "Run") ? "HMF" : "FKF";
	}
}
