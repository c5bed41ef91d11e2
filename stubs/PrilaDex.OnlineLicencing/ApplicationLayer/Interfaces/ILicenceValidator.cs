// Stand-in for PrilaDex.OnlineLicencing (licensing library): ILicenceValidator (only registered by the project).
namespace PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces
{
    public interface ILicenceValidator
    {
    }
}
