// Stand-in for PrilaDex.OnlineLicencing (licensing library): ILicenceDecoder (only registered by the project).
namespace PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces
{
    public interface ILicenceDecoder
    {
    }
}
