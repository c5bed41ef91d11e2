// Stand-in for PrilaDex.OnlineLicencing (licensing library): IFunctionalitiesService (only registered by the project).
namespace PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces
{
    public interface IFunctionalitiesService
    {
    }
}
