// Stand-in for PrilaDex.Common (maker's library, not served): KSeF certificates store.
using System.Collections.Generic;
using PrilaDex.Common.Business.Interfaces.KsefCertificates.DTO;

namespace PrilaDex.Common.Business.Interfaces.KsefCertificates
{
    public interface IKsefCertificatesRepository
    {
        List<KsefCertificateDTO> GetAllCertificates();
        void AddRange(IEnumerable<KsefCertificateDTO> certificates);
        void UpdateRangeById(IEnumerable<KsefCertificateDTO> certificates);
        void DeleteByIds(IEnumerable<int> ids);
        List<KsefCertificatesUserDTO> GetAllUserIdsForCertificates();
        int? GetCertificateIdForUser(int userId);
        void UpdateKsefCertificatesUsers(IEnumerable<KsefCertificatesUsersUpdate> updates);
    }
}
