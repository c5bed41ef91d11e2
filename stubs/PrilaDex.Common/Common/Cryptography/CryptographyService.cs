// Stand-in for PrilaDex.Common.Cryptography (maker's library, not served): RSASSA-PSS signing (RFC 8017) done here, since .NET Framework/Mono's RSA lacks PSS.
using System;
using System.Linq;
using System.Numerics;
using System.Security.Cryptography;
using PrilaDex.Common.Interfaces.Cryptography;

namespace PrilaDex.Common.Cryptography
{
    public class CryptographyService : ICryptographyService
    {
        private const int SaltLength = 32;

        public byte[] SignRsaPss(byte[] data, RSAParameters privateKey)
        {
            var modulus = ToBigInteger(privateKey.Modulus);
            byte[] n = privateKey.Modulus.SkipWhile(b => b == 0).ToArray();
            int k = n.Length;
            int modBits = (k - 1) * 8;
            for (int top = n[0]; top > 0; top >>= 1) modBits++;
            int emBits = modBits - 1;
            int emLen = (emBits + 7) / 8;

            using var sha = SHA256.Create();
            byte[] mHash = sha.ComputeHash(data);
            byte[] salt = new byte[SaltLength];
            using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(salt);
            byte[] mPrime = new byte[8].Concat(mHash).Concat(salt).ToArray();
            byte[] h = sha.ComputeHash(mPrime);

            byte[] db = new byte[emLen - h.Length - 1];
            db[db.Length - SaltLength - 1] = 0x01;
            Buffer.BlockCopy(salt, 0, db, db.Length - SaltLength, SaltLength);
            byte[] mask = Mgf1(h, db.Length, sha);
            for (int i = 0; i < db.Length; i++) db[i] ^= mask[i];
            db[0] &= (byte)(0xFF >> (8 * emLen - emBits));
            byte[] em = db.Concat(h).Concat(new byte[] { 0xBC }).ToArray();

            var s = BigInteger.ModPow(ToBigInteger(em), ToBigInteger(privateKey.D), modulus);
            return ToBytes(s, k);
        }

        private static byte[] Mgf1(byte[] seed, int length, HashAlgorithm hash)
        {
            var result = new byte[length];
            int offset = 0;
            for (uint counter = 0; offset < length; counter++)
            {
                byte[] c = { (byte)(counter >> 24), (byte)(counter >> 16), (byte)(counter >> 8), (byte)counter };
                byte[] block = hash.ComputeHash(seed.Concat(c).ToArray());
                int count = Math.Min(block.Length, length - offset);
                Buffer.BlockCopy(block, 0, result, offset, count);
                offset += count;
            }
            return result;
        }

        private static BigInteger ToBigInteger(byte[] bigEndian)
        {
            return new BigInteger(bigEndian.Reverse().Concat(new byte[] { 0 }).ToArray());
        }

        private static byte[] ToBytes(BigInteger value, int length)
        {
            var bytes = value.ToByteArray().Reverse().SkipWhile(b => b == 0).ToArray();
            var result = new byte[length];
            Buffer.BlockCopy(bytes, 0, result, length - bytes.Length, bytes.Length);
            return result;
        }
    }
}
