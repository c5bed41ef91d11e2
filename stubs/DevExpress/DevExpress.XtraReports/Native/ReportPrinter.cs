// Part of the DevExpress XtraReports stand-in (DevExpress, not served): walks a report's bands and controls in print order, raising BeforePrint and applying bindings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.DataAccess.Sql;
using DevExpress.Drawing;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports.Native
{
    internal sealed class ReportPrinter
    {
        private readonly PrintedDocument document = new PrintedDocument();
        private readonly Stack<XtraReport> reports = new Stack<XtraReport>();

        public PrintedDocument Print(XtraReport report)
        {
            PrintReport(report, 0F);
            return document;
        }

        private void PrintReport(XtraReport report, float offsetX)
        {
            reports.Push(report);
            try
            {
                report.SetPrintRows(null, -1);
                if (!report.OnBeforePrint())
                {
                    return;
                }
                // the queries run now, with the parameter values set before printing; a detail report reads its master's data
                if (report.DataSource is SqlDataSource sqlDataSource && !(report is DetailReportBand))
                {
                    sqlDataSource.Fill();
                }
                IList rows = GetRows(report);
                PrintBands<TopMarginBand>(report, rows, 0, offsetX);
                PrintBands<ReportHeaderBand>(report, rows, 0, offsetX);
                // Page and group headers print once here, before all rows, not on every page or
                // for every group as in DevExpress, and no grouping by field takes place.
                PrintBands<PageHeaderBand>(report, rows, 0, offsetX);
                PrintBands<GroupHeaderBand>(report, rows, 0, offsetX);
                for (int i = 0; i < rows.Count; i++)
                {
                    PrintBands<DetailBand>(report, rows, i, offsetX);
                    foreach (DetailReportBand detailReport in report.Bands.OfType<DetailReportBand>().ToList())
                    {
                        PrintReport(detailReport, offsetX);
                    }
                }
                int last = rows.Count > 0 ? rows.Count - 1 : 0;
                PrintBands<GroupFooterBand>(report, rows, last, offsetX);
                PrintBands<ReportFooterBand>(report, rows, last, offsetX);
                // The page footer likewise prints once, after the report footer, not at the bottom
                // of each page.
                PrintBands<PageFooterBand>(report, rows, last, offsetX);
                PrintBands<BottomMarginBand>(report, rows, last, offsetX);
            }
            finally
            {
                report.SetPrintRows(null, -1);
                reports.Pop();
            }
        }

        /// <summary>Rows of the report's data: a collection gives its items, an object one row, no data source one empty row, a bare type (design-time schema) none;
        /// a detail report on its master's data with a member below the master's ("Master.Relation") reads it from the master's current row.</summary>
        private static IList GetRows(XtraReport report)
        {
            XtraReport master = (report as DetailReportBand)?.MasterReport;
            object source = report.DataSource ?? master?.DataSource;
            string member = report.DataMember;
            if (master != null && ReferenceEquals(source, master.DataSource ?? source) && !string.IsNullOrEmpty(master.DataMember)
                && member != null && member.StartsWith(master.DataMember + ".", StringComparison.Ordinal))
            {
                source = master.GetCurrentRow();
                member = member.Substring(master.DataMember.Length + 1);
            }
            if (source is ObjectDataSource objectDataSource)
            {
                source = objectDataSource.DataSource;
                if (source is Type)
                {
                    return new object[0];
                }
            }
            if (source == null)
            {
                return new object[] { null };
            }
            if (!string.IsNullOrEmpty(member))
            {
                source = ExpressionEvaluator.GetValue(source, member);
            }
            if (source is IListSource listSource)
            {
                return listSource.GetList();
            }
            if (source is IEnumerable enumerable && !(source is string))
            {
                return enumerable.Cast<object>().ToList();
            }
            return new[] { source };
        }

        private void PrintBands<T>(XtraReport report, IList rows, int rowIndex, float offsetX) where T : Band
        {
            foreach (Band band in report.Bands.OfType<T>().ToList())
            {
                report.SetPrintRows(rows, rows.Count == 0 ? -1 : rowIndex);
                PrintBand(report, band, offsetX);
            }
        }

        private void PrintBand(XtraReport report, Band band, float offsetX)
        {
            ApplyBindings(report, band);
            if (!band.OnBeforePrint() || !band.Visible)
            {
                return;
            }
            PrintControls(report, band.Controls, offsetX);
            foreach (SubBand subBand in band.SubBands.ToList())
            {
                PrintBand(report, subBand, offsetX);
            }
        }

        private void PrintControls(XtraReport report, IEnumerable<XRControl> controls, float offsetX)
        {
            PrintedLine line = null;
            float lineY = float.NaN;
            foreach (XRControl control in controls.OrderBy(c => c.LocationFloat.Y).ThenBy(c => c.LocationFloat.X).ToList())
            {
                ApplyBindings(report, control);
                if (!control.OnBeforePrint() || !control.Visible)
                {
                    continue;
                }
                float x = offsetX + control.LocationFloat.X;
                switch (control)
                {
                    case XRSubreport subreport:
                        line = null;
                        if (subreport.ReportSource != null)
                        {
                            PrintReport(subreport.ReportSource, x);
                        }
                        break;
                    case XRTable table:
                        line = null;
                        PrintTable(report, table, x);
                        break;
                    case XRLine rule:
                        line = null;
                        document.Lines.Add(new PrintedLine { IsRule = true, X = x, Width = rule.WidthF });
                        break;
                    case XRLabel label:
                        // Labels whose tops lie within 0.5 units of the first label on the line
                        // share one printed line, and their exact Y offsets and heights are not
                        // kept, unlike the absolute layout DevExpress prints.
                        if (line == null || Math.Abs(lineY - control.LocationFloat.Y) > 0.5F)
                        {
                            line = new PrintedLine();
                            lineY = control.LocationFloat.Y;
                            document.Lines.Add(line);
                        }
                        // An XRPageInfo with no text prints a fixed 1, not the page number or
                        // other page information that DevExpress would fill in.
                        AddText(line, label, x, label.WidthF, label is XRPageInfo && string.IsNullOrEmpty(label.Text) ? "1" : label.Text);
                        break;
                    // Picture boxes are skipped, so no image reaches the output, unlike
                    // DevExpress, which prints them.
                    case XRPictureBox _:
                        break;
                    default:
                        line = null;
                        PrintControls(report, control.Controls, x);
                        break;
                }
            }
        }

        private void PrintTable(XtraReport report, XRTable table, float x)
        {
            foreach (XRTableRow row in table.Rows.ToList())
            {
                ApplyBindings(report, row);
                if (!row.OnBeforePrint() || !row.Visible)
                {
                    continue;
                }
                double total = row.Cells.Sum(c => c.Weight);
                double position = 0D;
                PrintedLine line = new PrintedLine();
                foreach (XRTableCell cell in row.Cells.ToList())
                {
                    float cellX = x + (float)(total > 0 ? table.WidthF * position / total : 0);
                    float width = (float)(total > 0 ? table.WidthF * cell.Weight / total : table.WidthF);
                    position += cell.Weight;
                    ApplyBindings(report, cell);
                    if (!cell.OnBeforePrint() || !cell.Visible)
                    {
                        continue;
                    }
                    if (cell.Controls.Count > 0)
                    {
                        PrintControls(report, cell.Controls, cellX);
                    }
                    AddText(line, cell, cellX, width, cell.Text);
                }
                if (line.Items.Count > 0)
                {
                    document.Lines.Add(line);
                }
            }
        }

        private static void AddText(PrintedLine line, XRControl control, float x, float width, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            DXFont font = control.EffectiveFont;
            line.Items.Add(new PrintedItem
            {
                Text = text,
                X = x,
                Width = width,
                FontSize = font?.Size ?? 9.75F,
                Bold = font?.Bold ?? false,
                Alignment = control.TextAlignment
            });
        }

        /// <summary>Sets bound properties from the current row of the report the control prints in.</summary>
        private static void ApplyBindings(XtraReport report, XRControl control)
        {
            if (control.ExpressionBindings.Count == 0)
            {
                return;
            }
            object row = report.GetCurrentRow();
            foreach (ExpressionBinding binding in control.ExpressionBindings)
            {
                object value = ExpressionEvaluator.Evaluate(report, binding.Expression, row);
                if (string.Equals(binding.PropertyName, "Text", StringComparison.OrdinalIgnoreCase))
                {
                    control.Text = FormatValue(control.TextFormatString, value);
                    continue;
                }
                PropertyInfo property = control.GetType().GetProperty(binding.PropertyName);
                if (property != null && property.CanWrite)
                {
                    Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    property.SetValue(control, value == null || type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type, CultureInfo.CurrentCulture));
                }
            }
        }

        private static string FormatValue(string format, object value)
        {
            if (value == null || value is DBNull)
            {
                return string.Empty;
            }
            return string.IsNullOrEmpty(format)
                ? Convert.ToString(value, CultureInfo.CurrentCulture)
                : string.Format(CultureInfo.CurrentCulture, format, value);
        }
    }
}
