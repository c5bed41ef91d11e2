// Stand-in for PrilaDex.OnlineLicencing (licensing library): FunctionalitiesService (only registered by the project).
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;

namespace PrilaDex.OnlineLicencing.ApplicationLayer
{
    public class FunctionalitiesService : IFunctionalitiesService
    {
    }
}
