// Stand-in for PrilaDex.Common.Cryptography (maker's library, not served): its algorithm and key are unknown, so data is protected with the machine's data protection (DPAPI; Mono's keystore).
using System.Security.Cryptography;
using PrilaDex.Common.Interfaces.Cryptography;

namespace PrilaDex.Common.Cryptography
{
    public class DefaultSymmetricCryptographyService : ISymmetricCryptographyService
    {
        public byte[] Encrypt(byte[] data)
        {
            return data == null ? null : ProtectedData.Protect(data, null, DataProtectionScope.LocalMachine);
        }

        public byte[] Decrypt(byte[] data)
        {
            return data == null ? null : ProtectedData.Unprotect(data, null, DataProtectionScope.LocalMachine);
        }
    }
}
