// Stand-in for PrilaDex.OnlineLicencing (licensing library): new licence target ids.
namespace PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces
{
    public interface ITargetIdGenerator
    {
        string GetNewTargetId();
    }
}
