/*
 * Builds calculated fields for a report action GUID and replaces fields in a CustomReport.
 */
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;

namespace Lorvomex.WebAPI.Module.RepX.Customization
{
    public interface ICustomReportBaseInfoService
    {
        List<CalculatedField> PrepareFields(Guid reportActionGuid);

        void ReplaceFields(CustomReport report);
    }
}
