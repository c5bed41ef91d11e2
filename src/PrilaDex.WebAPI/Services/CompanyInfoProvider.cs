/*
 * Builds the company view model from stored company information and attaches licence details for
 * the module this application is configured as. GetCompanyInfo reads the raw data and maps it
 * through ICompanyInformationMapper. Only when mapping produced an object does it ask
 * ILicenceService for licences by the current module code.
 */
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Base.Interfaces.Mappers;
using PrilaDex.WebAPI.Core.Interfaces;
using PrilaDex.WebAPI.Core.OnlineLicencing.Interfaces;
using PrilaDex.WebAPI.Interface.ViewModels;
using PrilaDex.WebAPI.Interfaces;
using PrilaDex.WebAPI.Interfaces.Mappers;

namespace PrilaDex.WebAPI.Services
{
    public class CompanyInfoProvider : ICompanyInfoProvider
    {
        private readonly ICompanyInformationProvider _companyInformationProvider;
        private readonly ILicenceService _licenceService;
        private readonly ICompanyInformationMapper _companyInformationMapper;
        private readonly ICommonSettingsProvider _commonSettingsProvider;

        public CompanyInfoProvider(ICompanyInformationProvider companyInformationProvider, ILicenceService licenceService, ILicenceInformationMapper licenceInformationMapper, ICompanyInformationMapper companyInformationMapper, ICommonSettingsProvider commonSettingsProvider)
        {
            _companyInformationProvider = companyInformationProvider;
            _licenceService = licenceService;
            _companyInformationMapper = companyInformationMapper;
            _commonSettingsProvider = commonSettingsProvider;
        }

        public CompanyInfo GetCompanyInfo()
        {
            var companyInfo = _companyInformationProvider.GetInformations();
            var result = _companyInformationMapper.Map(companyInfo);
            // The mapper returns null for missing company data, and returning here skips the
            // licence lookup entirely.
            if (result == null) return null;
            result.LicensesInfo = _licenceService.GetLicenceInfos(ModuleCode);
            return result;
        }

        /// <summary>
        /// Read from settings on every access, so a changed module code applies on the next call.
        /// </summary>
        private string ModuleCode => _commonSettingsProvider.CurrentLicenceModuleCode;
    }
}
