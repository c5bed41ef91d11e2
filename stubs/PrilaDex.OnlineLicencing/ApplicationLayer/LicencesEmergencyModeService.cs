// Stand-in for PrilaDex.OnlineLicencing (licensing library): LicencesEmergencyModeService (only registered by the project).
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;

namespace PrilaDex.OnlineLicencing.ApplicationLayer
{
    public class LicencesEmergencyModeService : ILicencesEmergencyModeService
    {
    }
}
