// Stand-in for PrilaDex.OnlineLicencing (licensing library): ExternalLicenceConfiguration; no external (multi-company) licence is configured, every module uses its local licence.
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;
using PrilaDex.OnlineLicencing.Interfaces.Enums;

namespace PrilaDex.OnlineLicencing.ApplicationLayer
{
    public class ExternalLicenceConfiguration : IExternalLicenceConfiguration
    {
        public string ExternalLicenceServer => null;

        public string ExternalLicenceDatabase => null;

        public bool IsInitialExternalLicence => false;

        public LicenceSource GetLicenceSource(string moduleCode) => LicenceSource.Local;

        public LicenceSource GetInitialLicenceSource(string moduleCode) => LicenceSource.Local;

        public LicenceSource GetLicenceSourceConfiguration(string moduleCode) => LicenceSource.Local;
    }
}
