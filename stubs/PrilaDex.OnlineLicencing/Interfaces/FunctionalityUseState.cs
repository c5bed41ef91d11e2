// Stand-in for PrilaDex.OnlineLicencing (licensing library): state of a functionality's use.
namespace PrilaDex.OnlineLicencing.Interfaces
{
    public enum FunctionalityUseState
    {
        FunctionalityNotRegistered,
        FunctionalityExpired,
        UseLimitReached,
        FunctionalityInUse
    }
}
