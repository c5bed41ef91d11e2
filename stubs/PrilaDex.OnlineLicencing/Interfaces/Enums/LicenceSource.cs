// Stand-in for PrilaDex.OnlineLicencing (licensing library): where a module's licence is kept.
namespace PrilaDex.OnlineLicencing.Interfaces.Enums
{
    public enum LicenceSource
    {
        None,
        Local,
        External
    }
}
