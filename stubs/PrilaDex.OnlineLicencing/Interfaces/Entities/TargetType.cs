// Stand-in for PrilaDex.OnlineLicencing (licensing library): kind of licence target.
namespace PrilaDex.OnlineLicencing.Interfaces.Entities
{
    public enum TargetType
    {
        Client,
        Server
    }
}
