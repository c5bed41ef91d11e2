// Stand-in for PrilaDex.Common (maker's library, not served): picks the logged user's KSeF certificate.
using System;
using System.Linq;
using PrilaDex.Common.Business.Interfaces.KsefCertificates;
using PrilaDex.Common.Business.Interfaces.KsefCertificates.DTO;
using PrilaDex.Users.Interfaces.Services;

namespace PrilaDex.Common.Business.ApplicationLayer.Services
{
    public class KsefCertificatesService : IKsefCertificatesService
    {
        private readonly IKsefCertificatesRepository _repository;
        private readonly ILoginService _loginService;

        public KsefCertificatesService(IKsefCertificatesRepository repository, ILoginService loginService)
        {
            _repository = repository;
            _loginService = loginService;
        }

        public KsefCertificateDTO GetCurrentUserCertificate()
        {
            var user = _loginService.CurrentUser;
            if (user == null)
                return null;
            var certificateId = _repository.GetCertificateIdForUser(user.Id);
            if (certificateId == null)
                return null;
            var now = DateTime.Now;
            return _repository.GetAllCertificates()?.FirstOrDefault(c => c.Id == certificateId.Value
                && c.ValidFrom <= now && (c.ValidTo == null || c.ValidTo >= now));
        }
    }
}
