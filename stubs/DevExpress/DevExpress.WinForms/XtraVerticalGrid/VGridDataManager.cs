// Stand-in for DevExpress.XtraVerticalGrid.Data (DevExpress WinForms, not served): the values of a single-record vertical grid, one per row.
using System.Collections.Generic;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid.Data
{
    public class VGridDataManager
    {
        private readonly Dictionary<BaseRow, object> values = new Dictionary<BaseRow, object>();

        public object GetValue(BaseRow row) => row != null && values.TryGetValue(row, out var value) ? value : null;

        public void SetValue(BaseRow row, object value)
        {
            if (row != null) values[row] = value;
        }
    }
}
