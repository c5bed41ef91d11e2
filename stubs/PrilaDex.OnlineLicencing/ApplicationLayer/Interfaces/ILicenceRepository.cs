// Stand-in for PrilaDex.OnlineLicencing (licensing library): source of the licence XML.
namespace PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces
{
    public interface ILicenceRepository
    {
        string GetLicence();
    }
}
