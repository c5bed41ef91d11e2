/*
 * Maps a stored company record to the CompanyInfo view model.
 */
using PrilaDex.WebAPI.Interface.ViewModels;

namespace PrilaDex.WebAPI.Base.Interfaces.Mappers
{
    public interface ICompanyInformationMapper
    {
        CompanyInfo Map(Base.Objects.CompanyInformation cInfo);
    }
}
