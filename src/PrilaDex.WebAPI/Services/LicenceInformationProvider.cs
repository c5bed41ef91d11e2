/*
 * Marked obsolete, this adapter keeps the ILicenceInformationProvider contract working by
 * forwarding every call to IModuleLicenseManager. Values cross between the two types through two
 * converters that copy module, feature and every typed value field one-to-one. A licence added
 * here therefore reads back with the same fields.
 */
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Base.Objects;
using Lorvomex.WebApi.Domain.Interfaces;
using Lorvomex.WebApi.Domain.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrilaDex.WebAPI.Services
{
    [Obsolete("Ta funkcjonalność zostanie usunięta od wersji 2027. Należy zacząć korzystać z IModuleLicenseManager.")]
    public class LicenceInformationProvider : ILicenceInformationProvider
    {
        private IModuleLicenseManager _moduleLicenseManager;

        public LicenceInformationProvider(IModuleLicenseManager moduleLicenseManager)
        {
            _moduleLicenseManager = moduleLicenseManager;
        }

        private LicenceInformation ConvertToLicence(LicenseInformationModel model)
        {
            return new LicenceInformation(model.Module, model.Feature, model.ValueInt, model.ValueDecimal, model.ValueBool, model.ValueString, model.ValueDateTime, model.ValueObject);
        }

        private LicenseInformationModel ConvertToLicense(LicenceInformation licence)
        {
            return new LicenseInformationModel(licence.Module, licence.Feature, licence.ValueInt, licence.ValueDecimal, licence.ValueBool, licence.ValueString, licence.ValueDateTime, licence.ValueObject);
        }

        public void AddLicence(LicenceInformation licenceInformation)
        {
            _moduleLicenseManager.AddLicense(ConvertToLicense(licenceInformation));
        }

        public LicenceInformation GetLicence(string module, string feature)
        {
            // A licence the manager does not know comes back as null rather than as an empty
            // object.
            var license = _moduleLicenseManager.GetLicense(module, feature);
            if (license == null)
                return null;
            return ConvertToLicence(license);
        }

        public ICollection<LicenceInformation> GetLicences()
        {
            // Converted eagerly into a new List, so the returned collection is not tied to the
            // manager's enumeration.
            return _moduleLicenseManager.GetLicenses().Select(x =>
            {
                return ConvertToLicence(x);
            }).ToList();
        }
    }
}
