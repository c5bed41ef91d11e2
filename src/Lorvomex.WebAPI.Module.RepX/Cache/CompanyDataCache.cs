/*
 * Keeps company data in memory per date, department and BDO-access key for five minutes. Callers
 * read with TryGet, which drops stale entries, and write with TryAdd, which overwrites and
 * restamps.
 */
using System;
using System.Collections.Concurrent;

namespace Lorvomex.WebAPI.Module.RepX.Cache
{
    public class CompanyDataCache : ICompanyDataCache
    {
        /// <summary>
        /// Each value carries the local time it was stored. Null date or departmentId are ordinary
        /// key parts, so (null, null, false) is its own entry.
        /// </summary>
        readonly ConcurrentDictionary<(DateTime? date, int? departmentId, bool canAccessBdo), (Abstractions.CompanyData data, DateTime timestamp)> companyDataCache = new ConcurrentDictionary<(DateTime? date, int? departmentId, bool canAccessBdo), (Abstractions.CompanyData data, DateTime timestamp)>();
        readonly TimeSpan CACHE_EXPIRY_TIME = TimeSpan.FromMinutes(5);

        public Abstractions.CompanyData TryGet((DateTime? date, int? departmentId, bool canAccessBdo) key)
        {
            bool containsKey = this.companyDataCache.TryGetValue(key, out (Abstractions.CompanyData data, DateTime timestamp) value);
            if (containsKey)
            {
                // An entry stored at time t is returned up to and including t plus five minutes.
                // Read one second later, it is removed and null is returned, as for a missing key.
                if (value.timestamp.Add(this.CACHE_EXPIRY_TIME) >= DateTime.Now)
                {
                    return value.data;
                }
                else
                {
                    this.companyDataCache.TryRemove(key, out _);
                }
            }
            return null;
        }

        public void TryAdd((DateTime? date, int? departmentId, bool canAccessBdo) key, Abstractions.CompanyData data)
        {
            // Replaces any existing entry for the key and resets its timestamp, so re-adding
            // extends its life by five minutes.
            this.companyDataCache.AddOrUpdate(
                key,
                (data, DateTime.Now),
                (x, y) => (data, DateTime.Now));
        }
    }
}
