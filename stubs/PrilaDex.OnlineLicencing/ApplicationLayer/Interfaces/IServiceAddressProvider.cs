// Stand-in for PrilaDex.OnlineLicencing (licensing library): IServiceAddressProvider (only registered by the project).
namespace PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces
{
    public interface IServiceAddressProvider
    {
    }
}
