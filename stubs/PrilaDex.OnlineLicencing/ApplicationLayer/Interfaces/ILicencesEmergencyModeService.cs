// Stand-in for PrilaDex.OnlineLicencing (licensing library): ILicencesEmergencyModeService (only registered by the project).
namespace PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces
{
    public interface ILicencesEmergencyModeService
    {
    }
}
