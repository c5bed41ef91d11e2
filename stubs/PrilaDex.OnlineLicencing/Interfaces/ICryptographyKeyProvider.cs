// Stand-in for PrilaDex.OnlineLicencing (licensing library): the key of ICryptographyService.
namespace PrilaDex.OnlineLicencing.Interfaces
{
    public interface ICryptographyKeyProvider
    {
        byte[] GetKey();
    }
}
