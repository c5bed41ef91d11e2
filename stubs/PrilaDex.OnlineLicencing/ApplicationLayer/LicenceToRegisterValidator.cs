// Stand-in for PrilaDex.OnlineLicencing (licensing library): LicenceToRegisterValidator (only registered by the project).
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;

namespace PrilaDex.OnlineLicencing.ApplicationLayer
{
    public class LicenceToRegisterValidator : ILicenceToRegisterValidator
    {
    }
}
