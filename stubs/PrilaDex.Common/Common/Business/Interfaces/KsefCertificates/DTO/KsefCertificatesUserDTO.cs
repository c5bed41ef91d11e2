// Stand-in for PrilaDex.Common (maker's library, not served): user-to-certificate assignment.
namespace PrilaDex.Common.Business.Interfaces.KsefCertificates.DTO
{
    public class KsefCertificatesUserDTO
    {
        public int UserId { get; set; }
        public int CertificateId { get; set; }
    }
}
