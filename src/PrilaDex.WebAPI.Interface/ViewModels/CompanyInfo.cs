/*
 * Company name, NIP, address and its licence entries, each held as a LicenceInfo.
 */
using System.Collections.Generic;

namespace PrilaDex.WebAPI.Interface.ViewModels
{
    public class CompanyInfo
    {
        public string Name { get; set; }

        public string NIP { get; set; }

        public string Address { get; set; }

        public List<LicenceInfo> LicensesInfo { get; set; }
    }
}
