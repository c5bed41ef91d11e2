// Stand-in for PrilaDex.OnlineLicencing (licensing library): ProxyLicencesEmergencyModeService (only registered by the project): picks the local or the external service.
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;
using PrilaDex.OnlineLicencing.Interfaces.Enums;

namespace PrilaDex.OnlineLicencing.ApplicationLayer
{
    public class ProxyLicencesEmergencyModeService : ILicencesEmergencyModeService
    {
        private readonly ILicencesEmergencyModeService _local;
        private readonly ILicencesEmergencyModeService _external;
        private readonly IExternalLicenceConfiguration _configuration;

        public ProxyLicencesEmergencyModeService(ILicencesEmergencyModeService local, ILicencesEmergencyModeService external, IExternalLicenceConfiguration configuration)
        {
            _local = local;
            _external = external;
            _configuration = configuration;
        }

        public ILicencesEmergencyModeService Resolve(string moduleCode) =>
            _configuration.GetInitialLicenceSource(moduleCode) == LicenceSource.External && _configuration.IsInitialExternalLicence ? _external : _local;
    }
}
