// Stand-in for PrilaDex.Common.Application (maker's library, not served): reads certificates (DER/PEM) and RSA private keys (PKCS#8/PKCS#1, DER/PEM).
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using PrilaDex.Common.Interfaces.Certificates;

namespace PrilaDex.Common.Application.Certificates
{
    public class CertificateService : ICertificateService
    {
        private const string RsaEncryptionOid = "1.2.840.113549.1.1.1";
        private const string EcPublicKeyOid = "1.2.840.10045.2.1";
        private const string P256Oid = "1.2.840.10045.3.1.7";

        public X509Certificate2 LoadCertificate(byte[] crtData)
        {
            return new X509Certificate2(FromPem(crtData));
        }

        public RSAParameters LoadRsaPrivateKey(byte[] keyData)
        {
            var reader = new DerReader(FromPem(keyData));
            var outer = reader.ReadSequence();
            outer.ReadInteger(); // version
            if (outer.PeekTag() == 0x30)
            {
                // PKCS#8 PrivateKeyInfo
                var algorithm = outer.ReadSequence();
                string oid = algorithm.ReadOid();
                if (oid != RsaEncryptionOid)
                    throw new NotSupportedException("Nieobsługiwany typ klucza prywatnego: " + oid);
                outer = new DerReader(outer.ReadOctetString()).ReadSequence();
                outer.ReadInteger();
            }
            return new RSAParameters
            {
                Modulus = outer.ReadInteger(),
                Exponent = outer.ReadInteger(),
                D = outer.ReadInteger(),
                P = outer.ReadInteger(),
                Q = outer.ReadInteger(),
                DP = outer.ReadInteger(),
                DQ = outer.ReadInteger(),
                InverseQ = outer.ReadInteger()
            };
        }

        public bool IsEcPrivateKey(byte[] keyData)
        {
            var key = new DerReader(FromPem(keyData)).ReadSequence();
            byte[] version = key.ReadInteger();
            if (key.PeekTag() == 0x04)
                return version.Length == 1 && version[0] == 1; // SEC1 ECPrivateKey
            return key.PeekTag() == 0x30 && key.ReadSequence().ReadOid() == EcPublicKeyOid;
        }

        public ECParameters LoadEcPrivateKey(byte[] keyData)
        {
            var key = new DerReader(FromPem(keyData)).ReadSequence();
            key.ReadInteger();
            if (key.PeekTag() == 0x30)
            {
                // PKCS#8 PrivateKeyInfo with id-ecPublicKey and the named curve
                var algorithm = key.ReadSequence();
                algorithm.ReadOid();
                string curve = algorithm.ReadOid();
                if (curve != P256Oid)
                    throw new NotSupportedException("Nieobsługiwana krzywa klucza EC: " + curve);
                key = new DerReader(key.ReadOctetString()).ReadSequence();
                key.ReadInteger();
            }
            byte[] d = key.ReadOctetString();
            return new ECParameters { D = d };
        }

        private static byte[] FromPem(byte[] data)
        {
            if (data == null || data.Length == 0 || data[0] == 0x30)
                return data;
            string text = Encoding.ASCII.GetString(data);
            int begin = text.IndexOf("-----BEGIN", StringComparison.Ordinal);
            if (begin < 0)
                return data;
            int bodyStart = text.IndexOf('\n', begin) + 1;
            int end = text.IndexOf("-----END", bodyStart, StringComparison.Ordinal);
            return Convert.FromBase64String(new string(text.Substring(bodyStart, end - bodyStart).Where(c => !char.IsWhiteSpace(c)).ToArray()));
        }

        private class DerReader
        {
            private readonly byte[] data;
            private int position;
            private readonly int end;

            public DerReader(byte[] data) : this(data, 0, data.Length) { }

            private DerReader(byte[] data, int start, int end)
            {
                this.data = data;
                position = start;
                this.end = end;
            }

            public int PeekTag() => position < end ? data[position] : -1;

            private (int start, int length) Read(byte tag)
            {
                if (data[position] != tag)
                    throw new InvalidDataException("Nieprawidłowa struktura klucza (DER).");
                position++;
                int length = data[position++];
                if ((length & 0x80) != 0)
                {
                    int count = length & 0x7F;
                    length = 0;
                    for (int i = 0; i < count; i++) length = (length << 8) | data[position++];
                }
                int start = position;
                position += length;
                return (start, length);
            }

            public DerReader ReadSequence()
            {
                var (start, length) = Read(0x30);
                return new DerReader(data, start, start + length);
            }

            public byte[] ReadInteger()
            {
                var (start, length) = Read(0x02);
                var bytes = data.Skip(start).Take(length).ToArray();
                return bytes.Length > 1 && bytes[0] == 0 ? bytes.Skip(1).ToArray() : bytes;
            }

            public byte[] ReadOctetString()
            {
                var (start, length) = Read(0x04);
                return data.Skip(start).Take(length).ToArray();
            }

            public string ReadOid()
            {
                var (start, length) = Read(0x06);
                var parts = new System.Collections.Generic.List<long> { data[start] / 40, data[start] % 40 };
                long value = 0;
                for (int i = start + 1; i < start + length; i++)
                {
                    value = (value << 7) | (data[i] & 0x7F);
                    if ((data[i] & 0x80) == 0) { parts.Add(value); value = 0; }
                }
                return string.Join(".", parts);
            }
        }
    }
}
