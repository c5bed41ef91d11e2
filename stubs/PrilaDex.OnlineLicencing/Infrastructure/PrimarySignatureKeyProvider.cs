// Stand-in for PrilaDex.OnlineLicencing (licensing library): PrimarySignatureKeyProvider (only registered by the project).
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;

namespace PrilaDex.OnlineLicencing.Infrastructure
{
    public class PrimarySignatureKeyProvider : ISignatureKeyProvider
    {
    }
}
