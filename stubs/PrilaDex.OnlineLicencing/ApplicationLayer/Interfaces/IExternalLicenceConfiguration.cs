// Stand-in for PrilaDex.OnlineLicencing (licensing library): configuration of the external (multi-company) licence.
using PrilaDex.OnlineLicencing.Interfaces.Enums;

namespace PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces
{
    public interface IExternalLicenceConfiguration
    {
        string ExternalLicenceServer { get; }
        string ExternalLicenceDatabase { get; }
        bool IsInitialExternalLicence { get; }
        LicenceSource GetLicenceSource(string moduleCode);
        LicenceSource GetInitialLicenceSource(string moduleCode);
        LicenceSource GetLicenceSourceConfiguration(string moduleCode);
    }
}
