// Stand-in for PrilaDex.OnlineLicencing (licensing library): FunctionalityPermissionsRegistry (only registered by the project).
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;

namespace PrilaDex.OnlineLicencing.ApplicationLayer
{
    public class FunctionalityPermissionsRegistry : IFunctionalityPermissionsRegistry
    {
    }
}
