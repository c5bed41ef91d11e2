// Stand-in for PrilaDex.OnlineLicencing (licensing library): SecondarySignatureKeyProvider (only registered by the project).
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;

namespace PrilaDex.OnlineLicencing.Infrastructure
{
    public class SecondarySignatureKeyProvider : ISignatureKeyProvider
    {
    }
}
