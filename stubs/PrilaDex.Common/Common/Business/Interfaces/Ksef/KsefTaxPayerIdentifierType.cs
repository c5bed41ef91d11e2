// Stand-in for PrilaDex.Common (maker's library, not served): KSeF context identifier types (names as in the KSeF QR link).
namespace PrilaDex.Common.Business.Interfaces.Ksef
{
    public enum KsefTaxPayerIdentifierType
    {
        Nip,
        InternalId,
        NipVatUe,
        PeppolId
    }
}
