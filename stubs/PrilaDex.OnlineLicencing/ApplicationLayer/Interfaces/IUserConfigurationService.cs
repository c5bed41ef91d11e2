// Stand-in for PrilaDex.OnlineLicencing (licensing library): IUserConfigurationService (only registered by the project).
namespace PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces
{
    public interface IUserConfigurationService : IConfigurationService
    {
    }
}
