/*
 * Keeps license records in a thread-safe dictionary keyed by the module and feature joined with an
 * underscore. Adding a record rejects null input and duplicate keys. Reads return Clone results
 * rather than the stored instances.
 */
using Lorvomex.WebApi.Domain.Models;
using Lorvomex.WebApi.Domain;
using Lorvomex.WebApi.Domain.Interfaces;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Lorvomex.WebApi.Infrastructure.Managers
{
    internal class ModuleLicenseManager : IModuleLicenseManager
    {
        private readonly ConcurrentDictionary<string, LicenseInformationModel> _licences = new ConcurrentDictionary<string, LicenseInformationModel>();
        public void AddLicense(LicenseInformationModel licenseInformation)
        {

            if (licenseInformation == null)
            {
                throw new ArgumentNullException(nameof(licenseInformation));
            }

            string key = licenseInformation.Module + "_" + licenseInformation.Feature;

            // TryAdd fails when the key already exists, so a second license for the same module
            // and feature raises ArgumentException instead of replacing the first.
            if (!_licences.TryAdd(key, licenseInformation))
            {
                throw new ArgumentException("W kolekcji istnieje już informacja o podanym module i feature.", nameof(licenseInformation));
            }
        }

        public LicenseInformationModel GetLicense(string module, string feature)
        {
            string key = module + "_" + feature;

            // A missing key leaves result null, and the null-conditional Clone call then returns
            // null rather than throwing.
            _licences.TryGetValue(key, out LicenseInformationModel result);

            return result?.Clone() as LicenseInformationModel;
        }

        public ICollection<LicenseInformationModel> GetLicenses()
        {
            ICollection<LicenseInformationModel> r = _licences.Values.Select(x => (LicenseInformationModel)x.Clone()).ToList();


            return r;

        }
    }
}
