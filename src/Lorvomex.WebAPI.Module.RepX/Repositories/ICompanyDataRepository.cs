/*
 * Reads company data for a given date, department data by id, and whether BDO may be printed.
 */
using Lorvomex.WebAPI.Module.RepX.Models;
using System;

namespace Lorvomex.WebAPI.Module.RepX.Repositories
{
    public interface ICompanyDataRepository
    {
        CompanyDataModel RetrieveCompany(DateTime dateTime);

        DepartmentDataModel RetrieveDepartment(int id);

        bool CanPrintBdo();
    }
}
