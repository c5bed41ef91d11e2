/*
 * Tests the KSeF QR-link controller and the report functions that return the same links, over fake
 * document, certificate and user rows. For each test the constructor creates a fresh RSA key,
 * stores it as a PKCS#1 key encrypted by the container's own symmetric crypto service, and assigns
 * certificate 3 to the fixture user. The first test checks the invoice link and verifies the
 * certificate link's signature with a hand-written RSASSA-PSS check. The second test covers the
 * cases that must give 404.
 */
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
        /// <summary>
        /// The document row's Hash column: the Base64 SHA-256 of a fixed XML text.
        /// </summary>
        private static readonly string Hash = Convert.ToBase64String(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("<Faktura>?</Faktura>")));
        /// <summary>
        /// The Base64url form expected in links: the "=" padding is trimmed and + and / become -
        /// and _, so 44 characters become 43.
        /// </summary>
        private static readonly string HashUrl = Hash.TrimEnd('=').Replace('+', '-').Replace('/', '_');
        private readonly RepXFixture fixture;
        /// <summary>
        /// Holds the private parts too, so Pkcs1 can encode the key and IsPssSignature can verify
        /// with the public ones.
        /// </summary>
        private readonly RSAParameters key;

        public KsefTests(RepXFixture fixture)
        {
            this.fixture = fixture;
            // A 1024-bit key, generated again for each test because xUnit builds a new instance
            // per test.
            using (var rsa = new RSACryptoServiceProvider(1024)) key = rsa.ExportParameters(true);
            // The service the module also resolves from this container, so the CrtData and KeyData
            // written below can be decrypted again.
            var crypto = fixture.Container.Resolve<ISymmetricCryptographyService>();
            // Id 404 gives no row. Id 405 gives a row with IsKsefDocument false; every other id
            // gives a complete structured sale document.
            fixture.Db.Rows["KsefGetDocument"] = p => new[] { (int)p["id"] }.Where(id => id != 404).Select(id => FakeDatabase.ToDictionary(RepXFixture.Row(
                ("IsSaleDocument", true), ("IsKsefDocument", id != 405), ("KsefStatus", 1), ("KsefNumber", "1111111111-20260201-0100A0B0C0D0-E1"),
                ("KsefIssueDate", new DateTime(2026, 2, 1)), ("IsGuidEarchFilled", false), ("IssueDate", new DateTime(2026, 2, 1, 10, 30, 0)),
                ("SellerNip", "1111111111"), ("ContextNip", "2222222222"), ("Hash", Hash))));
            // Declared so that the id-404 query still returns these columns with no rows.
            fixture.Db.Columns["KsefGetDocument"] = new[] { "IsSaleDocument", "IsKsefDocument", "KsefStatus", "KsefNumber", "KsefIssueDate", "IsGuidEarchFilled", "IssueDate", "SellerNip", "ContextNip", "Hash" };
            // A row comes back only when the EF parameter equals the fixture's UserId (7), so any
            // other user has no certificate.
            fixture.Db.Rows["[KsefCertificatesUsers] AS"] = p => new[] { FakeDatabase.ToDictionary(RepXFixture.Row(("UserId", (int)p["__userId_0"]), ("CertificateId", 3))) }
                .Where(r => (int)r["UserId"] == RepXFixture.UserId);
            // Certificate 3, the one the user row points to. CrtData is a single encrypted byte
            // and KeyData is the encrypted DER of the test key; ValidTo is null, so that cell
            // arrives as DBNull.
            fixture.Db.Set("[KsefCertificates] AS", RepXFixture.Row(("Id", 3), ("Name", "Offline"), ("FileName", "offline.crt"), ("SerialNumber", "01F20A5D352AE590"),
                ("CrtData", crypto.Encrypt(new byte[] { 0x30 })), ("KeyData", crypto.Encrypt(Pkcs1(key))), ("ValidFrom", new DateTime(2025, 1, 1)), ("ValidTo", null)));
        }

        [Fact]
        public void Both_links_of_a_structured_invoice_are_built_from_the_document_and_the_users_certificate()
        {
            var controller = fixture.Controller<KsefDocumentsQRController>();

            // The ids differ between calls, but every id other than 404 and 405 gives the same
            // document row.
            var invoice = Assert.IsType<OkNegotiatedContentResult<string>>(controller.GetKsefDocumentQRLinkAsync(101)).Content;
            var certificate = Assert.IsType<OkNegotiatedContentResult<string>>(controller.GetKsefCertificateQRLinkAsync(102)).Content;

            // 2026-02-01 appears as 01-02-2026, after the seller NIP and before the URL-safe hash.
            Assert.Equal("https://qr.ksef.mf.gov.pl/invoice/1111111111/01-02-2026/" + HashUrl, invoice);
            // The signed text has no scheme: the context type "Nip", ContextNip, SellerNip, the
            // certificate serial number and the hash.
            string signed = "qr.ksef.mf.gov.pl/certificate/Nip/2222222222/1111111111/01F20A5D352AE590/" + HashUrl;
            Assert.StartsWith("https://" + signed + "/", certificate);
            Assert.True(IsPssSignature(Encoding.UTF8.GetBytes(signed), FromBase64Url(certificate.Substring(signed.Length + 9)), key));
            // the same links as report functions, and the error text on request
            Assert.Equal(invoice, CustomFunctions.GetCustomFunction("GetKsefDocumentQRLink").Evaluate(106));
            Assert.StartsWith("https://" + signed + "/", (string)CustomFunctions.GetCustomFunction("GetKsefCertificateQRLink").Evaluate(107, false));
            // Document 404 has no row, and with the flag set the function returns an error text
            // containing the status code.
            Assert.Contains("[404]", (string)CustomFunctions.GetCustomFunction("GetKsefDocumentQRLink").Evaluate(404, true));
        }

        [Fact]
        public async Task Missing_or_unstructured_document_and_a_user_without_certificate_give_404()
        {
            var controller = fixture.Controller<KsefDocumentsQRController>();
            // No user gets a certificate in this test; the constructor restores the answer before
            // the next test.
            fixture.Db.Rows["[KsefCertificatesUsers] AS"] = p => Enumerable.Empty<System.Collections.Generic.IDictionary<string, object>>();

            // 404 has no document row, 405 is not a KSeF document, and 103 is for a user with no
            // certificate.
            foreach (var result in new[] { controller.GetKsefDocumentQRLinkAsync(404), controller.GetKsefDocumentQRLinkAsync(405), controller.GetKsefCertificateQRLinkAsync(103) })
            {
                Assert.Equal(HttpStatusCode.NotFound, (await result.ExecuteAsync(default)).StatusCode);
            }
            // Called again because the loop has already consumed the first result; the body
            // carries the missing-certificate message.
            var noCertificate = await controller.GetKsefCertificateQRLinkAsync(103).ExecuteAsync(default);
            Assert.Contains("certyfikatu KSeF", await noCertificate.Content.ReadAsStringAsync());
        }

        private static byte[] FromBase64Url(string text)
        {
            // Undoes the URL mapping, then pads to a multiple of 4. For example, a 128-byte
            // signature is 171 characters without padding, and 171 % 4 = 3, so one "=" is added.
            text = text.Replace('-', '+').Replace('_', '/');
            return Convert.FromBase64String(text.PadRight(text.Length + (4 - text.Length % 4) % 4, '='));
        }

        /// <summary>RSASSA-PSS verification (SHA-256, MGF1, salt 32) by RFC 8017, since Mono's RSA has no PSS.</summary>
        private static bool IsPssSignature(byte[] message, byte[] signature, RSAParameters key)
        {
            // Treats the bytes as big-endian unsigned: they are reversed to little-endian and a
            // zero byte is appended so the value stays positive.
            BigInteger Int(byte[] b) => new BigInteger(Enumerable.Reverse(b).Concat(new byte[] { 0 }).ToArray());
            // s^e mod n, turned back to big-endian with the leading zero bytes dropped.
            byte[] em = BigInteger.ModPow(Int(signature), Int(key.Exponent), Int(key.Modulus)).ToByteArray().AsEnumerable().Reverse().SkipWhile(b => b == 0).ToArray();
            var sha = SHA256.Create();
            // The PSS trailer byte 0xBC must come last.
            if (em.Last() != 0xBC) return false;
            // h is the 32-byte hash before the trailer; db is the masked data block in front of
            // it.
            byte[] h = em.Skip(em.Length - 33).Take(32).ToArray(), db = em.Take(em.Length - 33).ToArray();
            // MGF1 with SHA-256: hashes of h followed by a 4-byte big-endian counter are XORed
            // into db until it is unmasked.
            for (int i = 0, c = 0; i < db.Length; c++)
                foreach (byte m in sha.ComputeHash(h.Concat(new[] { (byte)(c >> 24), (byte)(c >> 16), (byte)(c >> 8), (byte)c }).ToArray()))
                    if (i < db.Length) db[i++] ^= m;
            // The 32-byte salt sits at the end of the unmasked block.
            byte[] salt = db.Skip(db.Length - 32).ToArray();
            // The signature holds when the hash of 8 zero bytes, SHA-256(message) and the salt
            // equals h.
            return h.SequenceEqual(sha.ComputeHash(new byte[8].Concat(sha.ComputeHash(message)).Concat(salt).ToArray()));
        }

        /// <summary>PKCS#1 RSAPrivateKey in DER, as a KSeF key file holds it.</summary>
        private static byte[] Pkcs1(RSAParameters k)
        {
            // DER tag, length, value: a length under 128 takes one byte; a longer one takes 0x82
            // and two bytes, which covers up to 65535. For example, a 129-byte body is written
            // 0x82 0x00 0x81.
            byte[] Der(byte tag, byte[] body) => new[] { tag }.Concat(body.Length < 128 ? new[] { (byte)body.Length } : new byte[] { 0x82, (byte)(body.Length >> 8), (byte)body.Length }).Concat(body).ToArray();
            // A leading zero is added when the top bit is set, so the INTEGER stays positive.
            byte[] Integer(byte[] v) => Der(0x02, v[0] >= 0x80 ? new byte[] { 0 }.Concat(v).ToArray() : v);
            // A SEQUENCE of version 0 and the eight key numbers in PKCS#1 order.
            return Der(0x30, new[] { new byte[] { 0 }, k.Modulus, k.Exponent, k.D, k.P, k.Q, k.DP, k.DQ, k.InverseQ }.SelectMany(Integer).ToArray());
        }
    }
}
