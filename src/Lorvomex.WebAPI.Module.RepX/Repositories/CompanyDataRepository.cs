/*
 * Reads single company and department records and a print permission flag through stored
 * procedures. The two retrieve methods pass one typed parameter to the base adapter's GetObject,
 * which maps the procedure's result to the model. CanPrintBdo turns the integer result of its
 * procedure into a bool.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PrilaDex.WebAPI.DAL;
using PrilaDex.WebAPI.DAL.Adapters;
using PrilaDex.WebAPI.DAL.Interfaces;
using Lorvomex.WebAPI.Module.RepX.Models;
using Unity;

namespace Lorvomex.WebAPI.Module.RepX.Repositories
{
    public class CompanyDataRepository : BaseReadOnlyDataAdapter, ICompanyDataRepository
    {
        public CompanyDataRepository(IUnityContainer unityContainer, ISQLHelper sqlHelper) : base(unityContainer, sqlHelper) { }

        public CompanyDataModel RetrieveCompany(DateTime dateTime)
        {
            var sqlParameters = new List<SqlParameter>();
            // The parameter is typed as SqlDbType.Date, so only the date part of the value is used
            // as the key.
            sqlParameters.Add(new SqlParameter($"@Date", SqlDbType.Date) { Value = dateTime });

            return GetObject<CompanyDataModel>($"dbo.essp_WS_RepX_RetrieveCompanyData", sqlParameters);
        }

        public DepartmentDataModel RetrieveDepartment(int id)
        {
            var sqlParameters = new List<SqlParameter>();
            sqlParameters.Add(new SqlParameter($"@Id", SqlDbType.Int) { Value = id });

            return GetObject<DepartmentDataModel>($"dbo.essp_WS_RepX_RetrieveDepartmentData", sqlParameters);
        }

        public bool CanPrintBdo()
        {
            var result = SQLHelper.ExecuteSPInt($"dbo.essp_WS_RepX_CanPrintBdo", null);

            // Only the value 2 denies printing. Any other result, for example 0 or 1, gives true.
            if (result == 2)
            {
                return false;
            }

            return true;
        }
    }
}
