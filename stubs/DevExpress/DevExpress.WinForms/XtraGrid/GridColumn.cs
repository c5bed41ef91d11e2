// Stand-in for DevExpress.XtraGrid.Columns (DevExpress WinForms, not served): grid columns bound to a field of the row objects.
using System.Collections.Generic;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
        public DefaultBoolean AllowSort { get; set; }
    }

    public class GridColumn
    {
        private bool visible;

        public string Caption { get; set; }
        public string FieldName { get; set; }
        public string Name { get; set; }
        public int VisibleIndex { get; set; } = -1;
        public int Width { get; set; } = 75;
        public int MaxWidth { get; set; }
        public int MinWidth { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public ColumnView View { get; internal set; }

        public bool Visible
        {
            get => visible;
            // Hiding a column keeps its VisibleIndex, and setting VisibleIndex does not show the
            // column, while in DevExpress each of the two drives the other; showing a column with
            // no index gives it int.MaxValue.
            set { visible = value; if (value && VisibleIndex < 0) VisibleIndex = int.MaxValue; }
        }

        public string GetCaption() => Caption ?? FieldName;
    }

    public class GridColumnCollection : IEnumerable<GridColumn>
    {
        private readonly List<GridColumn> columns = new List<GridColumn>();
        private readonly ColumnView view;

        public GridColumnCollection(ColumnView view) { this.view = view; }

        public int Count => columns.Count;

        public GridColumn this[int index] => columns[index];

        public GridColumn this[string fieldName] =>
            columns.FirstOrDefault(c => c.FieldName == fieldName) ?? columns.FirstOrDefault(c => c.Name == fieldName);

        public void Add(GridColumn column)
        {
            column.View = view;
            columns.Add(column);
        }

        public void AddRange(GridColumn[] newColumns)
        {
            foreach (var column in newColumns) Add(column);
        }

        public void Remove(GridColumn column) => columns.Remove(column);

        public void Clear() => columns.Clear();

        public IEnumerator<GridColumn> GetEnumerator() => columns.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
