/*
 * Contract for storing license entries, looking one up by module and feature, or listing them all.
 */
using Lorvomex.WebApi.Domain.Models;
using System.Collections.Generic;

namespace Lorvomex.WebApi.Domain.Interfaces
{
    public interface IModuleLicenseManager
    {
        void AddLicense(LicenseInformationModel licenseInformation);
        LicenseInformationModel GetLicense(string module, string feature);
        ICollection<LicenseInformationModel> GetLicenses();
    }
}
