// Stand-in for PrilaDex.OnlineLicencing (licensing library): installation date log.
using System;

namespace PrilaDex.OnlineLicencing.ApplicationLayer.Interfaces
{
    public interface ILicenceDateLogService
    {
        void SetInstallDate(DateTime installDate);
    }
}
