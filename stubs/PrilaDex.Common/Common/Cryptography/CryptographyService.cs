// Stand-in for PrilaDex.Common.Cryptography (maker's library, not served): RSASSA-PSS (RFC 8017) and ECDSA P-256 signing done here, since .NET Framework/Mono's RSA lacks PSS and Mono has no ECDsa.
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

        // NIST P-256 (secp256r1)
        private static readonly BigInteger P = Hex("FFFFFFFF00000001000000000000000000000000FFFFFFFFFFFFFFFFFFFFFFFF");
        private static readonly BigInteger N = Hex("FFFFFFFF00000000FFFFFFFFFFFFFFFFBCE6FAADA7179E84F3B9CAC2FC632551");
        private static readonly BigInteger Gx = Hex("6B17D1F2E12C4247F8BCE6E563A440F277037D812DEB33A0F4A13945D898C296");
        private static readonly BigInteger Gy = Hex("4FE342E2FE1A7F9B8EE7EB4A7C0F9E162BCE33576B315ECECBB6406837BF51F5");

        public byte[] SignEcdsaP256(byte[] data, ECParameters privateKey)
        {
            BigInteger d = ToBigInteger(privateKey.D);
            BigInteger e;
            using (var sha = SHA256.Create()) e = ToBigInteger(sha.ComputeHash(data));
            using var rng = RandomNumberGenerator.Create();
            while (true)
            {
                byte[] random = new byte[40];
                rng.GetBytes(random);
                BigInteger k = ToBigInteger(random) % (N - 1) + 1;
                BigInteger r = Multiply(k, Gx, Gy).x % N;
                if (r.IsZero) continue;
                BigInteger s = BigInteger.ModPow(k, N - 2, N) * (e + r * d) % N;
                if (s.IsZero) continue;
                return ToBytes(r, 32).Concat(ToBytes(s, 32)).ToArray();
            }
        }

        /// <summary>k·(x, y) on P-256 in affine coordinates (double-and-add).</summary>
        private static (BigInteger x, BigInteger y) Multiply(BigInteger k, BigInteger x, BigInteger y)
        {
            (BigInteger x, BigInteger y)? result = null;
            (BigInteger x, BigInteger y) addend = (x, y);
            for (; !k.IsZero; k >>= 1)
            {
                if (!k.IsEven) result = result == null ? addend : Add(result.Value, addend);
                addend = Add(addend, addend);
            }
            return result.Value;
        }

        private static (BigInteger x, BigInteger y) Add((BigInteger x, BigInteger y) a, (BigInteger x, BigInteger y) b)
        {
            BigInteger lambda = a.x == b.x && a.y == b.y
                ? (3 * a.x * a.x - 3) * BigInteger.ModPow(2 * a.y, P - 2, P)
                : (b.y - a.y) * BigInteger.ModPow(((b.x - a.x) % P + P) % P, P - 2, P);
            lambda = (lambda % P + P) % P;
            BigInteger x3 = ((lambda * lambda - a.x - b.x) % P + P) % P;
            return (x3, ((lambda * (a.x - x3) - a.y) % P + P) % P);
        }

        private static BigInteger Hex(string hex) => BigInteger.Parse("0" + hex, System.Globalization.NumberStyles.HexNumber);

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
