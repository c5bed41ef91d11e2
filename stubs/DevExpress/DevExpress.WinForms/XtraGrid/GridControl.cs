// Stand-in for DevExpress.XtraGrid.GridControl (DevExpress WinForms, not served): a UserControl hosting a DataGridView that its main view fills.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public class GridControl : UserControl, ISupportInitialize
    {
        private BaseView mainView;
        private object dataSource;

        public GridControl()
        {
            InnerGrid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = true,
                BackgroundColor = System.Drawing.SystemColors.Window,
                BorderStyle = BorderStyle.None,
                AutoGenerateColumns = false
            };
            CaptionLabel = new Label { Dock = DockStyle.Top, Height = 20, Visible = false, TextAlign = System.Drawing.ContentAlignment.MiddleCenter, BackColor = System.Drawing.SystemColors.Control };
            Controls.Add(InnerGrid);
            Controls.Add(CaptionLabel);
        }

        /// <summary>The DataGridView that shows the main view.</summary>
        public DataGridView InnerGrid { get; }

        internal Label CaptionLabel { get; }

        public List<BaseView> ViewCollection { get; } = new List<BaseView>();

        public IDXMenuManager MenuManager { get; set; }

        public BaseView MainView
        {
            get => mainView;
            set
            {
                mainView = value;
                if (value != null && value.GridControl != this) value.GridControl = this;
            }
        }

        /// <summary>
        /// Only an IEnumerable source yields rows, so a DataTable or DataSet, which DevExpress
        /// binds through IListSource, shows nothing here.
        /// </summary>
        public object DataSource
        {
            get => dataSource;
            set { dataSource = value; RefreshDataSource(); }
        }

        public void RefreshDataSource() => (mainView as ColumnView)?.Rebuild();

        public void BeginInit() { }

        public void EndInit() => RefreshDataSource();
    }
}
