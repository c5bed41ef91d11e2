// Stand-in for DevExpress.XtraReports.Parameters.Parameter (DevExpress, not served): a report parameter.
using System;
using System.ComponentModel;

namespace DevExpress.XtraReports.Parameters
{
    public partial class Parameter : Component
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public Type Type { get; set; } = typeof(string);
        public object Value { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool MultiValue { get; set; }
    }
}
