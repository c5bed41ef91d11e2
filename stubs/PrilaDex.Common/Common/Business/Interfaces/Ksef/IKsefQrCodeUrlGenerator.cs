// Stand-in for PrilaDex.Common (maker's library, not served): KSeF QR verification links.
using System;

namespace PrilaDex.Common.Business.Interfaces.Ksef
{
    public interface IKsefQrCodeUrlGenerator
    {
        /// <summary>KOD I: link weryfikacji faktury.</summary>
        string BuildInvoiceVerificationUrl(string sellerNip, DateTime issueDate, string invoiceHash);

        /// <summary>KOD II: link weryfikacji certyfikatu wystawcy (podpisany kluczem certyfikatu KSeF bieżącego użytkownika).</summary>
        string BuildCertificateVerificationUrl(string sellerNip, KsefTaxPayerIdentifierType contextIdentifierType, string contextIdentifierValue, string invoiceHash);
    }
}
