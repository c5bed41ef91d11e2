// Stand-in for DevExpress.XtraVerticalGrid.Rows (DevExpress WinForms, not served): named rows of a vertical grid, with child rows.
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraVerticalGrid.Rows
{
    public class RowProperties
    {
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public bool ReadOnly { get; set; }
        public RepositoryItem RowEdit { get; set; }
        public string ToolTip { get; set; }
    }

    public class BaseRow
    {
        public BaseRow()
        {
            ChildRows = new VGridRows(this);
        }

        public string Name { get; set; }
        public bool Visible { get; set; } = true;
        public RowProperties Properties { get; } = new RowProperties();
        public VGridRows ChildRows { get; }
        public BaseRow ParentRow { get; internal set; }
        internal VGridRows OwnerCollection { get; set; }
    }

    public class EditorRow : BaseRow
    {
        public EditorRow() { }

        public EditorRow(string fieldName)
        {
            Name = fieldName;
            Properties.FieldName = fieldName;
        }
    }

    public class VGridRows : IEnumerable<BaseRow>
    {
        private readonly List<BaseRow> rows = new List<BaseRow>();
        private readonly BaseRow parent;

        internal VGridRows(BaseRow parent) { this.parent = parent; }

        internal event EventHandler Changed;

        public int Count => rows.Count;

        public BaseRow this[int index] => rows[index];

        /// <summary>The row of that name, searched in the child rows too.</summary>
        public BaseRow this[string name] => Flatten().FirstOrDefault(r => r.Name == name);

        public void Add(BaseRow row)
        {
            row.ParentRow = parent;
            row.OwnerCollection = this;
            rows.Add(row);
            raiseChanged();
        }

        public void AddRange(BaseRow[] newRows)
        {
            foreach (var row in newRows) Add(row);
        }

        public void Clear()
        {
            rows.Clear();
            raiseChanged();
        }

        private void raiseChanged()
        {
            if (parent == null) Changed?.Invoke(this, EventArgs.Empty);
            else parent.OwnerCollection?.raiseChanged();
        }

        /// <summary>All rows, each followed by its child rows.</summary>
        public IEnumerable<BaseRow> Flatten()
        {
            foreach (var row in rows)
            {
                yield return row;
                foreach (var child in row.ChildRows.Flatten()) yield return child;
            }
        }

        public IEnumerator<BaseRow> GetEnumerator() => rows.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
