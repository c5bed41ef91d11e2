// Stand-in for PrilaDex.Common (maker's library, not served): KSeF QR links (KOD I and KOD II) as the public KSeF QR specification builds them.
using System;
using System.Globalization;
using System.Text;
using PrilaDex.Common.Business.Interfaces.Ksef;
using PrilaDex.Common.Business.Interfaces.KsefCertificates;
using PrilaDex.Common.Interfaces.Certificates;
using PrilaDex.Common.Interfaces.Cryptography;

namespace PrilaDex.Common.Business.ApplicationLayer.Ksef.Services
{
    public class KsefQrCodeUrlGenerator : IKsefQrCodeUrlGenerator
    {
        /// <summary>Adres bazowy linków weryfikacyjnych KSeF (środowisko produkcyjne).</summary>
        public static string BaseQrUrl = "https://qr.ksef.mf.gov.pl";

        private readonly IKsefCertificatesService _ksefCertificatesService;
        private readonly ICertificateService _certificateService;
        private readonly ICryptographyService _cryptographyService;

        public KsefQrCodeUrlGenerator(IKsefCertificatesService ksefCertificatesService, ICertificateService certificateService, ICryptographyService cryptographyService)
        {
            _ksefCertificatesService = ksefCertificatesService;
            _certificateService = certificateService;
            _cryptographyService = cryptographyService;
        }

        public string BuildInvoiceVerificationUrl(string sellerNip, DateTime issueDate, string invoiceHash)
        {
            return $"{BaseQrUrl}/invoice/{sellerNip}/{issueDate.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture)}/{ToBase64Url(invoiceHash)}";
        }

        public string BuildCertificateVerificationUrl(string sellerNip, KsefTaxPayerIdentifierType contextIdentifierType, string contextIdentifierValue, string invoiceHash)
        {
            var certificate = _ksefCertificatesService.GetCurrentUserCertificate();
            if (certificate == null || certificate.KeyData == null || certificate.KeyData.Length == 0)
                throw new InvalidOperationException("Brak certyfikatu Ksef.");

            string serial = string.IsNullOrEmpty(certificate.SerialNumber)
                ? _certificateService.LoadCertificate(certificate.CrtData).SerialNumber
                : certificate.SerialNumber;
            string url = $"{BaseQrUrl}/certificate/{contextIdentifierType}/{contextIdentifierValue}/{sellerNip}/{serial}/{ToBase64Url(invoiceHash)}";
            string pathToSign = url.Substring(url.IndexOf("://", StringComparison.Ordinal) + 3);
            byte[] data = Encoding.UTF8.GetBytes(pathToSign);
            byte[] signature = _certificateService.IsEcPrivateKey(certificate.KeyData)
                ? _cryptographyService.SignEcdsaP256(data, _certificateService.LoadEcPrivateKey(certificate.KeyData))
                : _cryptographyService.SignRsaPss(data, _certificateService.LoadRsaPrivateKey(certificate.KeyData));
            return $"{url}/{ToBase64Url(signature)}";
        }

        private static string ToBase64Url(string base64)
        {
            return ToBase64Url(Convert.FromBase64String(base64));
        }

        private static string ToBase64Url(byte[] bytes)
        {
            return Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }
    }
}
