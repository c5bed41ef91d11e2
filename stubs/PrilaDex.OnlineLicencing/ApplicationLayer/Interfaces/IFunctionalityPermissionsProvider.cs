// Stand-in for PrilaDex.OnlineLicencing (licensing library): IFunctionalityPermissionsProvider (only registered by the project).
namespace PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces
{
    public interface IFunctionalityPermissionsProvider
    {
    }
}
