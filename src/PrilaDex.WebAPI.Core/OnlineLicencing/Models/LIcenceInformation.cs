/*
 * Data holder for the licence setup: a multi-company flag, server and database names, and licence
 * statuses for HMF and FK.
 */
using System.Collections.Generic;

namespace PrilaDex.WebAPI.Core.OnlineLicencing.Models
{
    public class WebApiLicenceDataInfo
    {
        public bool IsMulticompany { get; set; }
        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public IEnumerable<LicenceStatus> HmfLicences { get; set; }
        public IEnumerable<LicenceStatus> FkLicences { get; set; }
    }
}
