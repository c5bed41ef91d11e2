// Stand-in for PrilaDex.OnlineLicencing (licensing library): ILicencingManager (only registered by the project).
namespace PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces
{
    public interface ILicencingManager
    {
    }
}
