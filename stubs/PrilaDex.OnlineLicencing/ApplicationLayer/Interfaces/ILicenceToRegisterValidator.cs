// Stand-in for PrilaDex.OnlineLicencing (licensing library): ILicenceToRegisterValidator (only registered by the project).
namespace PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces
{
    public interface ILicenceToRegisterValidator
    {
    }
}
