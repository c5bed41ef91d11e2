// Stand-in for DevExpress.XtraGrid.Views.Base (DevExpress WinForms, not served): views that show a list of row objects in the grid's DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }

    public class CustomDrawEventArgs : EventArgs
    {
        public CustomDrawEventArgs(Graphics graphics, Rectangle bounds, AppearanceObject appearance)
        {
            Graphics = graphics;
            Bounds = bounds;
            Appearance = appearance;
        }

        public Graphics Graphics { get; }
        public Rectangle Bounds { get; }
        public AppearanceObject Appearance { get; }
        public bool Handled { get; set; }
    }

    public delegate void CustomDrawEventHandler(object sender, CustomDrawEventArgs e);

    public class ColumnViewOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public DefaultBoolean AllowAddRows { get; set; }
        public DefaultBoolean AllowDeleteRows { get; set; }
        public bool AutoPopulateColumns { get; set; } = true;
        public bool AutoSelectAllInEditor { get; set; } = true;
        public bool AutoUpdateTotalSummary { get; set; } = true;
        public bool AutoExpandAllGroups { get; set; }
    }

    public class ColumnViewOptionsCustomization
    {
        public bool AllowSort { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowRowSizing { get; set; }
    }

    public abstract class BaseView : Component, ISupportInitialize
    {
        private GridControl gridControl;

        public string Name { get; set; }
        public string ViewCaption { get; set; }

        public GridControl GridControl
        {
            get => gridControl;
            set
            {
                gridControl = value;
                if (value != null && value.MainView == null) value.MainView = this;
                OnGridControlChanged();
            }
        }

        protected virtual void OnGridControlChanged() { }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public abstract class ColumnView : BaseView
    {
        private int updateCount;
        private string activeFilterString;

        protected ColumnView()
        {
            Columns = new GridColumnCollection(this);
        }

        public GridColumnCollection Columns { get; }
        public ColumnViewOptionsBehavior OptionsBehavior { get; } = new ColumnViewOptionsBehavior();
        public ColumnViewOptionsCustomization OptionsCustomization { get; } = new ColumnViewOptionsCustomization();

        /// <summary>The row objects shown, after the filter.</summary>
        protected List<object> Rows { get; } = new List<object>();

        protected bool IsUpdating => updateCount > 0;

        public int RowCount => Rows.Count;

        public string ActiveFilterString
        {
            get => activeFilterString;
            set { activeFilterString = value; Rebuild(); }
        }

        public void BeginUpdate() => updateCount++;

        public void EndUpdate()
        {
            if (updateCount > 0) updateCount--;
            Rebuild();
        }

        public object GetRow(int rowHandle) => rowHandle >= 0 && rowHandle < Rows.Count ? Rows[rowHandle] : null;

        public virtual int FocusedRowHandle { get; set; } = -1;

        /// <summary>
        /// Only the focused row is reported, unlike DevExpress, which returns every selected row
        /// when multiple selection is on.
        /// </summary>
        public virtual int[] GetSelectedRows() => FocusedRowHandle >= 0 ? new[] { FocusedRowHandle } : new int[0];

        public void MoveLast() => FocusedRowHandle = Rows.Count - 1;

        /// <summary>
        /// PostEditor does nothing here, while in DevExpress it saves the active editor's value to
        /// the data source.
        /// </summary>
        public virtual void PostEditor() { }

        public void RefreshData() => Rebuild();

        /// <summary>Reads the data source again and shows it.</summary>
        internal void Rebuild()
        {
            Rows.Clear();
            if (GridControl?.DataSource is IEnumerable source)
            {
                var filter = CriteriaOperator.Parse(activeFilterString);
                Rows.AddRange(source.Cast<object>().Where(r => r != null && (filter == null || filter.Fit(r))));
            }
            if (!IsUpdating) Render();
        }

        protected abstract void Render();

        protected override void OnGridControlChanged() => Rebuild();
    }
}
