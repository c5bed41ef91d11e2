/*
 * Supplies the company data as a CompanyInfo view model.
 */
using PrilaDex.WebAPI.Interface.ViewModels;

namespace PrilaDex.WebAPI.Interfaces
{
    public interface ICompanyInfoProvider
    {
        CompanyInfo GetCompanyInfo();
    }
}
