// Stand-in for PrilaDex.OnlineLicencing (licensing library): ILicenceActivationService (only registered by the project).
namespace PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces
{
    public interface ILicenceActivationService
    {
    }
}
