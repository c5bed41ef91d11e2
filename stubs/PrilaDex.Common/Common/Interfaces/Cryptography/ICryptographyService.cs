// Stand-in for PrilaDex.Common (maker's library, not served): signatures.
using System.Security.Cryptography;

namespace PrilaDex.Common.Interfaces.Cryptography
{
    public interface ICryptographyService
    {
        /// <summary>Podpis RSASSA-PSS (SHA-256, MGF1-SHA-256, sól 32 bajty).</summary>
        byte[] SignRsaPss(byte[] data, RSAParameters privateKey);

        /// <summary>Podpis ECDSA P-256 z SHA-256 w formacie IEEE P1363 (r || s).</summary>
        byte[] SignEcdsaP256(byte[] data, ECParameters privateKey);
    }
}
