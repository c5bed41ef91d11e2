// Stand-in for PrilaDex.OnlineLicencing (licensing library): check of the maker's service tools.
namespace PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces
{
    public interface IPowerToysValidator
    {
        bool IsValid();
    }
}
