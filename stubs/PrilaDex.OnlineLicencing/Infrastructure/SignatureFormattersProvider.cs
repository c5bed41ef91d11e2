// Stand-in for PrilaDex.OnlineLicencing (licensing library): SignatureFormattersProvider (only registered by the project).
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;

namespace PrilaDex.OnlineLicencing.Infrastructure
{
    public class SignatureFormattersProvider : ISignatureFormattersProvider
    {
        public SignatureFormattersProvider(ISignatureKeyProvider keyProvider)
        {
            KeyProvider = keyProvider;
        }

        public ISignatureKeyProvider KeyProvider { get; }
    }
}
