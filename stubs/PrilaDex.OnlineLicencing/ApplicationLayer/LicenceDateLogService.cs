// Stand-in for PrilaDex.OnlineLicencing (licensing library): LicenceDateLogService (only registered by the project).
using System;
using PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces;

namespace PrilaDex.OnlineLicencing.ApplicationLayer
{
    public class LicenceDateLogService : ILicenceDateLogService
    {
        public DateTime? InstallDate { get; private set; }

        public void SetInstallDate(DateTime installDate) => InstallDate = installDate;
    }
}
