/*
 * Contract for a company data cache keyed by date, department id and BDO access. TryGet may return
 * null.
 */
using Lorvomex.WebAPI.Module.RepX.Abstractions;
using System;

namespace Lorvomex.WebAPI.Module.RepX.Cache
{
    public interface ICompanyDataCache
    {
        void TryAdd((DateTime? date, int? departmentId, bool canAccessBdo) key, CompanyData data);
        CompanyData TryGet((DateTime? date, int? departmentId, bool canAccessBdo) key);
    }
}
