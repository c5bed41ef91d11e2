/*
 * Turns stored company information into the CompanyInfo view model, returning null when there is
 * no source object.
 */
using PrilaDex.WebAPI.Base.Interfaces.Mappers;
using PrilaDex.WebAPI.Interface.ViewModels;
using PrilaDex.WebAPI.Interfaces.Mappers;

namespace PrilaDex.WebAPI.Services.Mappers
{
    public class CompanyInformationMapper : ICompanyInformationMapper
    {
        public CompanyInfo Map(Base.Objects.CompanyInformation cInfo)
        {
            if (cInfo == null)
            {
                return null;
            }
            // Only name, NIP and address are copied; LicensesInfo is left for CompanyInfoProvider
            // to fill.
            return new CompanyInfo
            {
                Name = cInfo.Name,
                NIP = cInfo.NIP,
                Address = cInfo.Address,
            };
        }
    }
}
