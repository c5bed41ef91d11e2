// Stand-in for DevExpress.XtraReports.DataSourceManager (DevExpress, not served): finds and replaces the data sources of a report (with its detail reports) and its subreports.
using System.Collections.Generic;
using System.Linq;
using DevExpress.DataAccess.Sql;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports
{
    public static class DataSourceManager
    {
        public static IEnumerable<object> GetDataSources(XtraReport report, bool includeSubReports)
        {
            var result = new List<object>();
            foreach (XtraReport item in GetReports(report, includeSubReports))
            {
                if (item.DataSource != null && !result.Contains(item.DataSource)) result.Add(item.DataSource);
                foreach (object component in item.ComponentStorage)
                {
                    if (!result.Contains(component)) result.Add(component);
                }
            }
            return result;
        }

        public static void ReplaceDataSource(XtraReport report, object oldDataSource, object newDataSource, bool includeSubReports = false)
        {
            foreach (XtraReport item in GetReports(report, includeSubReports))
            {
                if (ReferenceEquals(item.DataSource, oldDataSource)) item.DataSource = newDataSource;
                int index = item.ComponentStorage.IndexOf(oldDataSource as System.ComponentModel.IComponent);
                if (index >= 0 && newDataSource is System.ComponentModel.IComponent component) item.ComponentStorage[index] = component;
                if (newDataSource is SqlDataSource sql) sql.Report = item;
            }
        }

        private static IEnumerable<XtraReport> GetReports(XtraReport report, bool includeSubReports)
        {
            yield return report;
            // detail reports are part of the report: their data source is replaced with the report's
            foreach (DetailReportBand detailReport in report.Bands.OfType<DetailReportBand>())
            {
                foreach (XtraReport inner in GetReports(detailReport, false)) yield return inner;
            }
            if (!includeSubReports) yield break;
            foreach (XRSubreport subreport in Descendants(report).OfType<XRSubreport>())
            {
                if (subreport.ReportSource == null) continue;
                foreach (XtraReport inner in GetReports(subreport.ReportSource, true)) yield return inner;
            }
        }

        private static IEnumerable<XRControl> Descendants(XRControl control)
        {
            IEnumerable<XRControl> children = control is XtraReport r ? r.Bands.Cast<XRControl>() : control.Controls;
            foreach (XRControl child in children.ToList())
            {
                yield return child;
                foreach (XRControl inner in Descendants(child)) yield return inner;
                if (child is Band band)
                    foreach (SubBand sub in band.SubBands) foreach (XRControl inner in Descendants(sub)) yield return inner;
                if (child is XRTable table)
                    foreach (XRTableRow row in table.Rows) foreach (XRControl inner in Descendants(row)) yield return inner;
                if (child is XRTableRow tableRow)
                    foreach (XRTableCell cell in tableRow.Cells) foreach (XRControl inner in Descendants(cell)) yield return inner;
            }
        }
    }
}
