using System;
using System.Linq;
using System.Net;
using System.Numerics;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Web.Http.Results;
using DevExpress.XtraReports.Expressions;
using Lorvomex.WebAPI.Module.RepX.Controllers.V2026_1;
using PrilaDex.Common.Interfaces.Cryptography;
using Unity;
using Xunit;

namespace Lorvomex.WebAPI.Module.RepX.Tests
{
    [Collection(RepXFixture.Collection)]
    public class KsefTests
    {
        private static readonly string Hash = Convert.ToBase64String(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("<Faktura>?</Faktura>")));
        private static readonly string HashUrl = Hash.TrimEnd('=').Replace('+', '-').Replace('/', '_');
        private readonly RepXFixture fixture;
        private readonly RSAParameters key;

        public KsefTests(RepXFixture fixture)
        {
            this.fixture = fixture;
            using (var rsa = new RSACryptoServiceProvider(1024)) key = rsa.ExportParameters(true);
            var crypto = fixture.Container.Resolve<ISymmetricCryptographyService>();
            fixture.Db.Rows["KsefGetDocument"] = p => new[] { (int)p["id"] }.Where(id => id != 404).Select(id => FakeDatabase.ToDictionary(RepXFixture.Row(
                ("IsSaleDocument", true), ("IsKsefDocument", id != 405), ("KsefStatus", 1), ("KsefNumber", "1111111111-20260201-0100A0B0C0D0-E1"),
                ("KsefIssueDate", new DateTime(2026, 2, 1)), ("IsGuidEarchFilled", false), ("IssueDate", new DateTime(2026, 2, 1, 10, 30, 0)),
                ("SellerNip", "1111111111"), ("ContextNip", "2222222222"), ("Hash", Hash))));
            fixture.Db.Columns["KsefGetDocument"] = new[] { "IsSaleDocument", "IsKsefDocument", "KsefStatus", "KsefNumber", "KsefIssueDate", "IsGuidEarchFilled", "IssueDate", "SellerNip", "ContextNip", "Hash" };
            fixture.Db.Rows["[KsefCertificatesUsers] AS"] = p => new[] { FakeDatabase.ToDictionary(RepXFixture.Row(("UserId", (int)p["__userId_0"]), ("CertificateId", 3))) }
                .Where(r => (int)r["UserId"] == RepXFixture.UserId);
            fixture.Db.Set("[KsefCertificates] AS", RepXFixture.Row(("Id", 3), ("Name", "Offline"), ("FileName", "offline.crt"), ("SerialNumber", "01F20A5D352AE590"),
                ("CrtData", crypto.Encrypt(new byte[] { 0x30 })), ("KeyData", crypto.Encrypt(Pkcs1(key))), ("ValidFrom", new DateTime(2025, 1, 1)), ("ValidTo", null)));
        }

        [Fact]
        public void R3_Both_links_of_a_structured_invoice_are_built_from_the_document_and_the_users_certificate()
        {
            var controller = fixture.Controller<KsefDocumentsQRController>();

            var invoice = Assert.IsType<OkNegotiatedContentResult<string>>(controller.GetKsefDocumentQRLinkAsync(101)).Content;
            var certificate = Assert.IsType<OkNegotiatedContentResult<string>>(controller.GetKsefCertificateQRLinkAsync(102)).Content;

            Assert.Equal("https://qr.ksef.mf.gov.pl/invoice/1111111111/01-02-2026/" + HashUrl, invoice);
            string signed = "qr.ksef.mf.gov.pl/certificate/Nip/2222222222/1111111111/01F20A5D352AE590/" + HashUrl;
            Assert.StartsWith("https://" + signed + "/", certificate);
            Assert.True(IsPssSignature(Encoding.UTF8.GetBytes(signed), FromBase64Url(certificate.Substring(signed.Length + 9)), key));
            // the same links as report functions (R4), and the error text on request
            Assert.Equal(invoice, CustomFunctions.GetCustomFunction("GetKsefDocumentQRLink").Evaluate(106));
            Assert.StartsWith("https://" + signed + "/", (string)CustomFunctions.GetCustomFunction("GetKsefCertificateQRLink").Evaluate(107, false));
            Assert.Contains("[404]", (string)CustomFunctions.GetCustomFunction("GetKsefDocumentQRLink").Evaluate(404, true));
        }

        [Fact]
        public void R3_Certificate_link_is_signed_with_an_EC_key_by_ECDSA_P256()
        {
            var d = new BigInteger(Enumerable.Range(1, 31).Select(i => (byte)(i * 7)).Concat(new byte[] { 0 }).ToArray()) % N;
            byte[] sec1 = new byte[] { 0x30, 0x31, 0x02, 0x01, 0x01, 0x04, 0x20 }.Concat(Bytes(d))
                .Concat(new byte[] { 0xA0, 0x0A, 0x06, 0x08, 0x2A, 0x86, 0x48, 0xCE, 0x3D, 0x03, 0x01, 0x07 }).ToArray();
            var crypto = fixture.Container.Resolve<ISymmetricCryptographyService>();
            fixture.Db.Set("[KsefCertificates] AS", RepXFixture.Row(("Id", 3), ("Name", "Offline EC"), ("FileName", "ec.crt"), ("SerialNumber", "0A0B"),
                ("CrtData", crypto.Encrypt(new byte[] { 0x30 })), ("KeyData", crypto.Encrypt(sec1)), ("ValidFrom", new DateTime(2025, 1, 1)), ("ValidTo", null)));

            var link = Assert.IsType<OkNegotiatedContentResult<string>>(fixture.Controller<KsefDocumentsQRController>().GetKsefCertificateQRLinkAsync(104)).Content;

            string signed = "qr.ksef.mf.gov.pl/certificate/Nip/2222222222/1111111111/0A0B/" + HashUrl;
            byte[] signature = FromBase64Url(link.Substring(signed.Length + 9));
            BigInteger r = Int(signature.Take(32).ToArray()), s = Int(signature.Skip(32).ToArray());
            BigInteger w = BigInteger.ModPow(s, N - 2, N), e = Int(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(signed)));
            var point = Add(Mul(e * w % N, (Gx, Gy)), Mul(r * w % N, Mul(d, (Gx, Gy))));
            Assert.Equal(64, signature.Length);
            Assert.Equal(r, point.x % N);
        }

        // NIST P-256, to verify an ECDSA signature (Mono has no ECDsa)
        private static readonly BigInteger P = Hex("FFFFFFFF00000001000000000000000000000000FFFFFFFFFFFFFFFFFFFFFFFF"), N = Hex("FFFFFFFF00000000FFFFFFFFFFFFFFFFBCE6FAADA7179E84F3B9CAC2FC632551"),
            Gx = Hex("6B17D1F2E12C4247F8BCE6E563A440F277037D812DEB33A0F4A13945D898C296"), Gy = Hex("4FE342E2FE1A7F9B8EE7EB4A7C0F9E162BCE33576B315ECECBB6406837BF51F5");
        private static BigInteger Hex(string hex) => BigInteger.Parse("0" + hex, System.Globalization.NumberStyles.HexNumber);
        private static BigInteger Int(byte[] b) => new BigInteger(Enumerable.Reverse(b).Concat(new byte[] { 0 }).ToArray());
        private static byte[] Bytes(BigInteger v) { var b = v.ToByteArray().AsEnumerable().Reverse().SkipWhile(x => x == 0).ToArray(); return new byte[32 - b.Length].Concat(b).ToArray(); }
        private static BigInteger Mod(BigInteger v) => (v % P + P) % P;
        private static (BigInteger x, BigInteger y) Add((BigInteger x, BigInteger y) a, (BigInteger x, BigInteger y) b)
        {
            var l = Mod(a == b ? 3 * a.x * a.x - 3 : b.y - a.y) * BigInteger.ModPow(Mod(a == b ? 2 * a.y : b.x - a.x), P - 2, P) % P;
            var x = Mod(l * l - a.x - b.x);
            return (x, Mod(l * (a.x - x) - a.y));
        }
        private static (BigInteger x, BigInteger y) Mul(BigInteger k, (BigInteger x, BigInteger y) g)
        {
            (BigInteger x, BigInteger y)? result = null;
            for (; !k.IsZero; k >>= 1, g = Add(g, g)) if (!k.IsEven) result = result == null ? g : Add(result.Value, g);
            return result.Value;
        }

        [Fact]
        public async Task R3_Missing_or_unstructured_document_and_a_user_without_certificate_give_404()
        {
            var controller = fixture.Controller<KsefDocumentsQRController>();
            fixture.Db.Rows["[KsefCertificatesUsers] AS"] = p => Enumerable.Empty<System.Collections.Generic.IDictionary<string, object>>();

            foreach (var result in new[] { controller.GetKsefDocumentQRLinkAsync(404), controller.GetKsefDocumentQRLinkAsync(405), controller.GetKsefCertificateQRLinkAsync(103) })
            {
                Assert.Equal(HttpStatusCode.NotFound, (await result.ExecuteAsync(default)).StatusCode);
            }
            var noCertificate = await controller.GetKsefCertificateQRLinkAsync(103).ExecuteAsync(default);
            Assert.Contains("certyfikatu KSeF", await noCertificate.Content.ReadAsStringAsync());
        }

        private static byte[] FromBase64Url(string text)
        {
            text = text.Replace('-', '+').Replace('_', '/');
            return Convert.FromBase64String(text.PadRight(text.Length + (4 - text.Length % 4) % 4, '='));
        }

        /// <summary>RSASSA-PSS verification (SHA-256, MGF1, salt 32) by RFC 8017, since Mono's RSA has no PSS.</summary>
        private static bool IsPssSignature(byte[] message, byte[] signature, RSAParameters key)
        {
            BigInteger Int(byte[] b) => new BigInteger(Enumerable.Reverse(b).Concat(new byte[] { 0 }).ToArray());
            byte[] em = BigInteger.ModPow(Int(signature), Int(key.Exponent), Int(key.Modulus)).ToByteArray().AsEnumerable().Reverse().SkipWhile(b => b == 0).ToArray();
            var sha = SHA256.Create();
            if (em.Last() != 0xBC) return false;
            byte[] h = em.Skip(em.Length - 33).Take(32).ToArray(), db = em.Take(em.Length - 33).ToArray();
            for (int i = 0, c = 0; i < db.Length; c++)
                foreach (byte m in sha.ComputeHash(h.Concat(new[] { (byte)(c >> 24), (byte)(c >> 16), (byte)(c >> 8), (byte)c }).ToArray()))
                    if (i < db.Length) db[i++] ^= m;
            byte[] salt = db.Skip(db.Length - 32).ToArray();
            return h.SequenceEqual(sha.ComputeHash(new byte[8].Concat(sha.ComputeHash(message)).Concat(salt).ToArray()));
        }

        /// <summary>PKCS#1 RSAPrivateKey in DER, as a KSeF key file holds it.</summary>
        private static byte[] Pkcs1(RSAParameters k)
        {
            byte[] Der(byte tag, byte[] body) => new[] { tag }.Concat(body.Length < 128 ? new[] { (byte)body.Length } : new byte[] { 0x82, (byte)(body.Length >> 8), (byte)body.Length }).Concat(body).ToArray();
            byte[] Integer(byte[] v) => Der(0x02, v[0] >= 0x80 ? new byte[] { 0 }.Concat(v).ToArray() : v);
            return Der(0x30, new[] { new byte[] { 0 }, k.Modulus, k.Exponent, k.D, k.P, k.Q, k.DP, k.DQ, k.InverseQ }.SelectMany(Integer).ToArray());
        }
    }
}
