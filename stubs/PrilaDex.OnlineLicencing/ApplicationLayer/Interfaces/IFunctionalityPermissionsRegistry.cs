// Stand-in for PrilaDex.OnlineLicencing (licensing library): IFunctionalityPermissionsRegistry (only registered by the project).
namespace PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces
{
    public interface IFunctionalityPermissionsRegistry
    {
    }
}
