// Stand-in for PrilaDex.OnlineLicencing (licensing library): IConfigurationService (only registered by the project).
namespace PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces
{
    public interface IConfigurationService
    {
    }
}
