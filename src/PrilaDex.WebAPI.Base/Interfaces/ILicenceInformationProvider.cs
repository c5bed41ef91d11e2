/*
 * Obsolete contract for a licence store: add LicenceInformation entries, fetch one by module and
 * feature, or get all of them.
 */
using System.Collections.Generic;

using PrilaDex.WebAPI.Base.Objects;

namespace PrilaDex.WebAPI.Base.Interfaces
{
    [System.Obsolete("Ta funkcjonalność zostanie usunięta od wersji 2027. Należy zacząć korzystać z IModuleLicenseManager.")]
    public interface ILicenceInformationProvider
    {
        void AddLicence(LicenceInformation licenceInformation);

        LicenceInformation GetLicence(string module, string feature);

        ICollection<LicenceInformation> GetLicences();
    }
}
