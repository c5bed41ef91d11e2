// Stand-in for PrilaDex.OnlineLicencing (licensing library): ISignatureFormattersProvider (only registered by the project).
namespace PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces
{
    public interface ISignatureFormattersProvider
    {
    }
}
