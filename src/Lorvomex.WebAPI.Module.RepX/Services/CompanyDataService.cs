/*
 * Builds the company header data used by reports, reading it from a repository that is only
 * created on the first call that reaches it. GetCompanyData copies the repository record field by
 * field, with no cache and no mapper. RetrieveCompanyData first looks in a cache keyed by document
 * date, department and document flag. On a miss it maps the company record, replaces it with a
 * department-aware mapping when the department qualifies, and stores the result under the key it
 * was asked with.
 */
using Lorvomex.WebAPI.Module.RepX.Abstractions;
using Lorvomex.WebAPI.Module.RepX.Cache;
using Lorvomex.WebAPI.Module.RepX.Mappers;
using Lorvomex.WebAPI.Module.RepX.Repositories;
using System;
using System.Data.SqlTypes;

namespace Lorvomex.WebAPI.Module.RepX.Services
{
    internal class CompanyDataService : ICompanyDataService
    {
        /// <summary>
        /// Lazy defers building the repository, so a cache hit in RetrieveCompanyData never creates
        /// it.
        /// </summary>
        private readonly Lazy<ICompanyDataRepository> companyDataRepository;
        private readonly ICompanyDataMapper companyDataMapper;
        private readonly ICompanyDataCache companyDataCache;

        public CompanyDataService(Lazy<ICompanyDataRepository> companyDataRepository, ICompanyDataMapper companyDataMapper, ICompanyDataCache companyDataCache)
        {
            this.companyDataRepository = companyDataRepository;
            this.companyDataMapper = companyDataMapper;
            this.companyDataCache = companyDataCache;
        }

        /// <summary>
        /// Each call goes to the repository. Email is filled from Email1, and Telephone1/Telephone2
        /// are copied as they stand.
        /// </summary>
        public CompanyData GetCompanyData(DateTime dateTime)
        {
            var addressData = companyDataRepository.Value.RetrieveCompany(dateTime);

            return new CompanyData {
                Name = addressData.Name,
                City = addressData.City,
                Street = addressData.Street,
                HouseNo = addressData.HouseNo,
                ApartmentNo = addressData.ApartmentNo,
                PostalCode = addressData.PostalCode,
                Province = addressData.Province,
                Telephone1 = addressData.Telephone1,
                Telephone2 = addressData.Telephone2,
                Fax = addressData.Fax,
                Email = addressData.Email1,
                WWW = addressData.WWW,
                AccountNo = addressData.AccountNo,
                BankName = addressData.BankName,
                BDO = addressData.BDO,
                Nip = addressData.Nip,
                Country = addressData.Country
            };
        }

        public CompanyData RetrieveCompanyData(DateTime? documentDate, int? departmentId, bool isDocument)
        {
            // isDocument only forms part of the key and is not used in the mapping below, so calls
            // that differ only in it get separate cache entries.
            var result = companyDataCache.TryGet((documentDate, departmentId, isDocument));
            if (result != null)
                return result;

            // The BDO print setting is read once and passed to whichever mapping variant ends up
            // being used.
            var canPrintBdoFromSettings = companyDataRepository.Value.CanPrintBdo();

            // A null date becomes SqlDateTime.MinValue, the earliest value SQL Server datetime
            // accepts.
            var companyDataModel = companyDataRepository.Value.RetrieveCompany(documentDate ?? SqlDateTime.MinValue.Value);
            result = companyDataMapper.Map(companyDataModel, canPrintBdoFromSettings);

            if (departmentId.HasValue)
            {
                var department = companyDataRepository.Value.RetrieveDepartment(departmentId.Value);
                // The company-only mapping stays when the department is missing or is not marked
                // for use as receiver in document reports.
                if (department != null && department.UseInDocumentReportsAsReceiver)
                {
                    result = companyDataMapper.Map(companyDataModel, department, canPrintBdoFromSettings);
                }
            }

            // The key keeps the original nullable date, so every null-date request with the same
            // department and flag shares one entry.
            companyDataCache.TryAdd((documentDate, departmentId, isDocument), result);

            return result;
        }
    }
}
