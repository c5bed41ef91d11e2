// Stand-in for PrilaDex.OnlineLicencing (licensing library): online/offline mode.
namespace PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces
{
    public interface IApplicationModeProvider
    {
        bool IsOfflineMode { get; }
    }
}
