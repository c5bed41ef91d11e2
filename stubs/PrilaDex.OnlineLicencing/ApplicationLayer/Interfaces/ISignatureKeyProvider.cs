// Stand-in for PrilaDex.OnlineLicencing (licensing library): public key for licence signatures.
namespace PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces
{
    public interface ISignatureKeyProvider
    {
    }
}
