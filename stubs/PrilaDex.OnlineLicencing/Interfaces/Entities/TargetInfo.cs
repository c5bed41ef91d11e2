// Stand-in for PrilaDex.OnlineLicencing (licensing library): the licence target (installation) identity.
namespace PrilaDex.OnlineLicencing.Interfaces.Entities
{
    public class TargetInfo
    {
        public string TargetId { get; set; }
        public TargetType TargetType { get; set; }
    }
}
