/*
 * Turns a company data model, optionally combined with a department model, into CompanyData, given
 * whether BDO may be printed.
 */
using Lorvomex.WebAPI.Module.RepX.Abstractions;
using Lorvomex.WebAPI.Module.RepX.Models;

namespace Lorvomex.WebAPI.Module.RepX.Mappers
{
    public interface ICompanyDataMapper
    {
        CompanyData Map(CompanyDataModel model, bool canPrintBdo);
        CompanyData Map(CompanyDataModel companyModel, DepartmentDataModel departmentModel, bool canPrintBdo);
    }
}
