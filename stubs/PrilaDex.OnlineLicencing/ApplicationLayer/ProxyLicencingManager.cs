// Stand-in for PrilaDex.OnlineLicencing (licensing library): ProxyLicencingManager (only registered by the project): picks the local or the external service.
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;
using PrilaDex.OnlineLicencing.Interfaces.Enums;

namespace PrilaDex.OnlineLicencing.ApplicationLayer
{
    public class ProxyLicencingManager : ILicencingManager
    {
        private readonly ILicencingManager _local;
        private readonly ILicencingManager _external;
        private readonly IExternalLicenceConfiguration _configuration;

        public ProxyLicencingManager(ILicencingManager local, ILicencingManager external, IExternalLicenceConfiguration configuration)
        {
            _local = local;
            _external = external;
            _configuration = configuration;
        }

        public ILicencingManager Resolve(string moduleCode) =>
            _configuration.GetInitialLicenceSource(moduleCode) == LicenceSource.External && _configuration.IsInitialExternalLicence ? _external : _local;
    }
}
