// Stand-in for PrilaDex.Common (maker's library, not served): KSeF certificates of users.
using PrilaDex.Common.Business.Interfaces.KsefCertificates.DTO;

namespace PrilaDex.Common.Business.Interfaces.KsefCertificates
{
    public interface IKsefCertificatesService
    {
        /// <summary>Certyfikat KSeF przypisany do zalogowanego użytkownika (null gdy brak).</summary>
        KsefCertificateDTO GetCurrentUserCertificate();
    }
}
