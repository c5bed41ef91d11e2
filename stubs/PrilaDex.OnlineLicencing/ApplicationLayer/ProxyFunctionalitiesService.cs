// Stand-in for PrilaDex.OnlineLicencing (licensing library): ProxyFunctionalitiesService (only registered by the project): picks the local or the external service.
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;
using PrilaDex.OnlineLicencing.Interfaces.Enums;

namespace PrilaDex.OnlineLicencing.ApplicationLayer
{
    public class ProxyFunctionalitiesService : IFunctionalitiesService
    {
        private readonly IFunctionalitiesService _local;
        private readonly IFunctionalitiesService _external;
        private readonly IExternalLicenceConfiguration _configuration;

        public ProxyFunctionalitiesService(IFunctionalitiesService local, IFunctionalitiesService external, IExternalLicenceConfiguration configuration)
        {
            _local = local;
            _external = external;
            _configuration = configuration;
        }

        public IFunctionalitiesService Resolve(string moduleCode) =>
            _configuration.GetInitialLicenceSource(moduleCode) == LicenceSource.External && _configuration.IsInitialExternalLicence ? _external : _local;
    }
}
