// Stand-in for PrilaDex.OnlineLicencing (licensing library): ServiceAddressProvider (only registered by the project).
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;

namespace PrilaDex.OnlineLicencing.ApplicationLayer
{
    public class ServiceAddressProvider : IServiceAddressProvider
    {
        private readonly IConfigurationService _configurationService;

        public ServiceAddressProvider(IConfigurationService configurationService)
        {
            _configurationService = configurationService;
        }
    }
}
