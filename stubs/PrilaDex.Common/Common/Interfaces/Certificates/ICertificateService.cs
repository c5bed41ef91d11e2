// Stand-in for PrilaDex.Common (maker's library, not served): reading certificates and their private keys.
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace PrilaDex.Common.Interfaces.Certificates
{
    public interface ICertificateService
    {
        /// <summary>Certyfikat X.509 z danych DER lub PEM.</summary>
        X509Certificate2 LoadCertificate(byte[] crtData);

        /// <summary>Klucz prywatny RSA z danych PKCS#8 lub PKCS#1 (DER lub PEM).</summary>
        RSAParameters LoadRsaPrivateKey(byte[] keyData);

        /// <summary>Czy klucz prywatny jest kluczem EC (PKCS#8 id-ecPublicKey lub SEC1).</summary>
        bool IsEcPrivateKey(byte[] keyData);

        /// <summary>Klucz prywatny EC P-256 z danych PKCS#8 lub SEC1 (DER lub PEM).</summary>
        ECParameters LoadEcPrivateKey(byte[] keyData);
    }
}
