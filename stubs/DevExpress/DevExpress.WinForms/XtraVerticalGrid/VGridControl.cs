// Stand-in for DevExpress.XtraVerticalGrid.VGridControl (DevExpress WinForms, not served): a single-record vertical grid drawn as a two-column DataGridView (row caption, value).
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Data;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid
{
    public enum LayoutViewStyle { SingleRecordView, MultiRecordView, BandsView }

    public class VGridOptionsView
    {
        public DefaultBoolean AllowReadOnlyRowAppearance { get; set; }
        public bool FixRowHeaderPanelWidth { get; set; }
    }

    public class VGridOptionsHint
    {
        public bool ShowCellHints { get; set; }
    }

    public class VGridOptionsFilter
    {
        public bool AllowFilter { get; set; } = true;
    }

    public class VGridOptionsBehavior
    {
        public bool DragRowHeaders { get; set; } = true;
        public bool ResizeRowHeaders { get; set; } = true;
        public bool ResizeHeaderPanel { get; set; } = true;
    }

    public class VGridControl : UserControl, ISupportInitialize
    {
        private const int HeaderColumn = 0;
        private const int ValueColumn = 1;
        private const int ButtonColumn = 2;

        private readonly DataGridView grid;
        private readonly VGridDataManager data = new VGridDataManager();
        private bool rendering;
        private int rowHeaderWidth = 125;

        public VGridControl()
        {
            Rows = new VGridRows(null);
            Rows.Changed += (s, e) => Render();
            grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                RowHeadersVisible = false,
                ColumnHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.CellSelect,
                MultiSelect = false,
                BackgroundColor = SystemColors.Window,
                BorderStyle = BorderStyle.None,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None
            };
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Caption", ReadOnly = true, Width = rowHeaderWidth, SortMode = DataGridViewColumnSortMode.NotSortable });
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Value", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill, SortMode = DataGridViewColumnSortMode.NotSortable });
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Button", ReadOnly = true, Width = 24, SortMode = DataGridViewColumnSortMode.NotSortable });
            grid.Columns[HeaderColumn].DefaultCellStyle.BackColor = SystemColors.Control;
            grid.CellBeginEdit += grid_CellBeginEdit;
            grid.CurrentCellDirtyStateChanged += (s, e) =>
            {
                if (grid.IsCurrentCellDirty && (grid.CurrentCell is DataGridViewCheckBoxCell || grid.CurrentCell is DataGridViewComboBoxCell))
                {
                    grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            };
            grid.CellValueChanged += grid_CellValueChanged;
            grid.CellContentClick += grid_CellContentClick;
            grid.CellFormatting += grid_CellFormatting;
            grid.EditingControlShowing += (s, e) =>
            {
                if (e.Control is TextBox box) box.UseSystemPasswordChar = rowAt(grid.CurrentCell.RowIndex)?.Properties.RowEdit is RepositoryItemTextEdit text && text.IsPassword;
            };
            grid.DataError += (s, e) => e.ThrowException = false;
            Controls.Add(grid);
        }

        public VGridRows Rows { get; }
        public VGridOptionsView OptionsView { get; } = new VGridOptionsView();
        public VGridOptionsHint OptionsHint { get; } = new VGridOptionsHint();
        public VGridOptionsFilter OptionsFilter { get; } = new VGridOptionsFilter();
        /// <summary>
        /// OptionsView, OptionsHint.ShowCellHints aside, OptionsFilter and OptionsBehavior are only
        /// stored here. This control offers no row filtering, header dragging or header resizing,
        /// which DevExpress provides when these options are on.
        /// </summary>
        public VGridOptionsBehavior OptionsBehavior { get; } = new VGridOptionsBehavior();
        /// <summary>
        /// LayoutStyle is stored but never changes the drawing: a single record is always shown.
        /// DevExpress shows several records side by side in MultiRecordView.
        /// </summary>
        public LayoutViewStyle LayoutStyle { get; set; }
        public IDXMenuManager MenuManager { get; set; }

        public int RowHeaderWidth
        {
            get => rowHeaderWidth;
            set { rowHeaderWidth = value; grid.Columns[HeaderColumn].Width = value; }
        }

        /// <summary>
        /// recordIndex is ignored and the value always comes from the one record the data manager
        /// holds. DevExpress returns the value of the record at that index.
        /// </summary>
        public object GetCellValue(BaseRow row, int recordIndex) => data.GetValue(row);

        public void SetCellValue(BaseRow row, int recordIndex, object value)
        {
            if (row == null) return;
            data.SetValue(row, value);
            var index = indexOf(row);
            if (index >= 0) showValue(index, row);
        }

        public void PostEditor()
        {
            if (grid.IsCurrentCellInEditMode) grid.EndEdit();
        }

        public void UpdateFocusedRecord() => PostEditor();

        /// <summary>
        /// BeginInit and EndInit are empty here, so every Rows change made during designer setup
        /// re-renders at once. DevExpress defers its updates until EndInit.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }

        private BaseRow rowAt(int index) => index >= 0 && index < grid.Rows.Count ? grid.Rows[index].Tag as BaseRow : null;

        private int indexOf(BaseRow row)
        {
            foreach (DataGridViewRow gridRow in grid.Rows)
            {
                if (gridRow.Tag == row) return gridRow.Index;
            }
            return -1;
        }

        private static int depth(BaseRow row)
        {
            var level = 0;
            for (var parent = row.ParentRow; parent != null; parent = parent.ParentRow) level++;
            return level;
        }

        private void Render()
        {
            rendering = true;
            try
            {
                grid.Rows.Clear();
                foreach (var row in Rows.Flatten().Where(r => r.Visible))
                {
                    var index = grid.Rows.Add();
                    var gridRow = grid.Rows[index];
                    gridRow.Tag = row;
                    // Nesting shows only as four spaces per parent level before the caption.
                    // DevExpress draws category rows as collapsible headers with expand buttons.
                    gridRow.Cells[HeaderColumn].Value = new string(' ', depth(row) * 4) + row.Properties.Caption;
                    showValue(index, row);
                }
            }
            finally
            {
                rendering = false;
            }
        }

        private bool isCheck(BaseRow row) =>
            row.Properties.RowEdit is RepositoryItemCheckEdit || (row.Properties.RowEdit == null && data.GetValue(row) is bool);

        private static bool hasButton(BaseRow row) =>
            row.Properties.RowEdit is RepositoryItemButtonEdit edit && !(edit is RepositoryItemLookUpEditBase) && !(edit is RepositoryItemComboBox)
            && !(edit is RepositoryItemImageComboBox) && edit.Buttons.Count > 0;

        private static IEnumerable lookupItems(RepositoryItemLookUpEditBase lookUp) => lookUp.DataSource as IEnumerable ?? new object[0];

        private static object member(object item, string name) =>
            item == null || string.IsNullOrEmpty(name) ? item : TypeDescriptor.GetProperties(item)[name]?.GetValue(item);

        private void showValue(int index, BaseRow row)
        {
            var wasRendering = rendering;
            rendering = true;
            try
            {
                var gridRow = grid.Rows[index];
                var value = data.GetValue(row);
                DataGridViewCell cell;
                if (isCheck(row))
                {
                    cell = gridRow.Cells[ValueColumn] as DataGridViewCheckBoxCell ?? new DataGridViewCheckBoxCell();
                    if (gridRow.Cells[ValueColumn] != cell) gridRow.Cells[ValueColumn] = cell;
                    cell.Value = value is bool b && b;
                }
                else if (row.Properties.RowEdit is RepositoryItemLookUpEditBase lookUp)
                {
                    var combo = gridRow.Cells[ValueColumn] as DataGridViewComboBoxCell ?? new DataGridViewComboBoxCell { FlatStyle = FlatStyle.Flat };
                    if (gridRow.Cells[ValueColumn] != combo) gridRow.Cells[ValueColumn] = combo;
                    combo.Items.Clear();
                    foreach (var item in lookupItems(lookUp)) combo.Items.Add(Convert.ToString(member(item, lookUp.DisplayMember)));
                    var selected = lookupItems(lookUp).Cast<object>().FirstOrDefault(i => Equals(member(i, lookUp.ValueMember), value));
                    combo.Value = selected == null ? null : Convert.ToString(member(selected, lookUp.DisplayMember));
                }
                else
                {
                    cell = gridRow.Cells[ValueColumn];
                    if (!(cell is DataGridViewTextBoxCell)) gridRow.Cells[ValueColumn] = cell = new DataGridViewTextBoxCell();
                    cell.Value = value;
                }
                if (hasButton(row) && !(gridRow.Cells[ButtonColumn] is DataGridViewButtonCell))
                {
                    gridRow.Cells[ButtonColumn] = new DataGridViewButtonCell { Value = "…", ToolTipText = ((RepositoryItemButtonEdit)row.Properties.RowEdit).Buttons[0].ToolTip };
                }
                gridRow.Cells[ValueColumn].ToolTipText = OptionsHint.ShowCellHints ? Convert.ToString(value) : row.Properties.ToolTip;
            }
            finally
            {
                rendering = wasRendering;
            }
        }

        private void grid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            var row = rowAt(e.RowIndex);
            if (e.ColumnIndex != ValueColumn || row == null || row.Properties.ReadOnly || (row.Properties.RowEdit?.ReadOnly ?? false)) e.Cancel = true;
        }

        /// <summary>Turns what the cell holds into the row's value, of the type the row's editor (or its present value) has.</summary>
        private bool parse(BaseRow row, object cellValue, out object value)
        {
            value = cellValue;
            var current = data.GetValue(row);
            var edit = row.Properties.RowEdit;
            try
            {
                if (isCheck(row))
                {
                    value = cellValue is bool b && b;
                }
                else if (edit is RepositoryItemLookUpEditBase lookUp)
                {
                    var item = lookupItems(lookUp).Cast<object>().FirstOrDefault(i => Convert.ToString(member(i, lookUp.DisplayMember)) == Convert.ToString(cellValue));
                    value = item == null ? current : member(item, lookUp.ValueMember);
                }
                else if (edit is RepositoryItemSpinEdit spin)
                {
                    var number = Convert.ToDecimal(cellValue, CultureInfo.CurrentCulture);
                    if (spin.MaxValue > spin.MinValue) number = Math.Min(Math.Max(number, spin.MinValue), spin.MaxValue);
                    value = spin.IsFloatValue ? (object)number : (int)number;
                }
                else if (current is int)
                {
                    value = Convert.ToInt32(cellValue, CultureInfo.CurrentCulture);
                }
                else
                {
                    value = cellValue?.ToString();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (rendering || e.ColumnIndex != ValueColumn) return;
            var row = rowAt(e.RowIndex);
            if (row == null) return;
            if (!parse(row, grid.Rows[e.RowIndex].Cells[ValueColumn].Value, out var value))
            {
                showValue(e.RowIndex, row);
                return;
            }
            data.SetValue(row, value);
            if (row.Properties.RowEdit is RepositoryItemCheckEdit checkEdit)
            {
                rendering = true;
                var editor = new CheckEdit { Checked = (bool)value };
                try
                {
                    checkEdit.RaiseCheckedChanged(editor);
                }
                finally
                {
                    rendering = false;
                }
                data.SetValue(row, editor.Checked);
                showValue(e.RowIndex, row);
                editor.Dispose();
            }
        }

        private void grid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != ButtonColumn) return;
            var row = rowAt(e.RowIndex);
            if (row == null || !hasButton(row) || row.Properties.ReadOnly) return;
            var repository = (RepositoryItemButtonEdit)row.Properties.RowEdit;
            var editor = new ButtonEdit(repository) { EditValue = data.GetValue(row) };
            repository.RaiseButtonClick(editor, repository.Buttons[0]);
            SetCellValue(row, 0, editor.EditValue);
            editor.Dispose();
        }

        private void grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var row = rowAt(e.RowIndex);
            if (row == null || e.ColumnIndex != ValueColumn) return;
            if (row.Properties.RowEdit is RepositoryItemTextEdit text && text.IsPassword && e.Value != null && !(e.Value is bool))
            {
                e.Value = new string('*', e.Value.ToString().Length);
                e.FormattingApplied = true;
            }
            e.CellStyle.ForeColor = row.Properties.ReadOnly ? SystemColors.GrayText : SystemColors.WindowText;
        }
    }
}
