// Stand-in for PrilaDex.Common (maker's library, not served): change of a user's certificate.
namespace PrilaDex.Common.Business.Interfaces.KsefCertificates.DTO
{
    public class KsefCertificatesUsersUpdate
    {
        public int UserId { get; set; }
        public int? CertificateId { get; set; }
    }
}
