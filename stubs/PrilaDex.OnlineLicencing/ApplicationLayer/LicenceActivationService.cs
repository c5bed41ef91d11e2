// Stand-in for PrilaDex.OnlineLicencing (licensing library): LicenceActivationService (only registered by the project).
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;

namespace PrilaDex.OnlineLicencing.ApplicationLayer
{
    public class LicenceActivationService : ILicenceActivationService
    {
    }
}
