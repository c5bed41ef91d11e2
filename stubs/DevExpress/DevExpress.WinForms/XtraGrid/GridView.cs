// Stand-in for DevExpress.XtraGrid.Views.Grid.GridView (DevExpress WinForms, not served): fills the grid's DataGridView with the columns and row objects and writes edits back to the objects.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsView
    {
        public bool ShowViewCaption { get; set; }
        /// <summary>
        /// Render does not read ShowAutoFilterRow, ShowGroupPanel, ShowFooter, ShowFilterPanelMode,
        /// ShowDetailButtons or ShowGroupExpandCollapseButtons. So this stub never draws an auto
        /// filter row, group panel, footer, filter panel, detail buttons or group buttons, all of
        /// which DevExpress shows when the matching option is on.
        /// </summary>
        public bool ShowAutoFilterRow { get; set; }
        public DefaultBoolean ShowHorizontalLines { get; set; }
        public DefaultBoolean ShowVerticalLines { get; set; }
        public bool ShowGroupPanel { get; set; } = true;
        public bool ColumnAutoWidth { get; set; } = true;
        public bool ShowFooter { get; set; }
        public bool ShowColumnHeaders { get; set; } = true;
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public bool RowAutoHeight { get; set; }
        public bool ShowDetailButtons { get; set; } = true;
        public bool ShowGroupExpandCollapseButtons { get; set; } = true;
    }

    public class GridViewAppearances
    {
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject Empty { get; } = new AppearanceObject();
    }

    public class RowStyleEventArgs : EventArgs
    {
        public RowStyleEventArgs(int rowHandle) { RowHandle = rowHandle; }

        public int RowHandle { get; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool HighPriority { get; set; }
    }

    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);

    public class ColumnHeaderCustomDrawEventArgs : CustomDrawEventArgs
    {
        public ColumnHeaderCustomDrawEventArgs(GridColumn column, Graphics graphics, Rectangle bounds, AppearanceObject appearance)
            : base(graphics, bounds, appearance)
        {
            Column = column;
        }

        public GridColumn Column { get; }
    }

    public delegate void ColumnHeaderCustomDrawEventHandler(object sender, ColumnHeaderCustomDrawEventArgs e);

    public class GridView : ColumnView
    {
        private DataGridView hookedGrid;
        private bool rendering;

        public GridView() { }

        public GridView(GridControl gridControl) { GridControl = gridControl; }

        public GridOptionsView OptionsView { get; protected set; } = new GridOptionsView();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public int ColumnPanelRowHeight { get; set; }
        public GridColumn AutoFillColumn { get; set; }

        public event RowStyleEventHandler RowStyle;
        public event CustomDrawEventHandler CustomDrawEmptyForeground;
        public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader;

        private DataGridView Grid => GridControl?.InnerGrid;

        public override int FocusedRowHandle
        {
            get => Grid?.CurrentCell?.RowIndex ?? base.FocusedRowHandle;
            set
            {
                base.FocusedRowHandle = value;
                var grid = Grid;
                if (grid == null || value < 0 || value >= grid.Rows.Count) return;
                var cell = grid.Rows[value].Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible);
                if (cell != null) grid.CurrentCell = cell;
            }
        }

        public override int[] GetSelectedRows()
        {
            var grid = Grid;
            if (grid == null) return base.GetSelectedRows();
            var selected = grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index)
                .Concat(grid.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex))
                .Where(i => i >= 0).Distinct().OrderBy(i => i).ToArray();
            return selected.Length > 0 ? selected : base.GetSelectedRows();
        }

        public override void PostEditor()
        {
            var grid = Grid;
            if (grid != null && grid.IsCurrentCellInEditMode) grid.EndEdit();
        }

        /// <summary>Visible columns in the order they are shown.</summary>
        protected virtual IEnumerable<GridColumn> OrderedColumns() =>
            Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex);

        protected override void Render()
        {
            var grid = Grid;
            if (grid == null) return;
            hook(grid);
            rendering = true;
            try
            {
                var focused = grid.CurrentCell?.RowIndex ?? -1;
                grid.Rows.Clear();
                grid.Columns.Clear();
                foreach (var column in OrderedColumns())
                {
                    grid.Columns.Add(createColumn(column));
                    // The editor's buttons become one extra narrow column placed after the value
                    // column, and clicks there are wired only to the first button. DevExpress
                    // instead draws every button of a ButtonEdit inside the cell itself.
                    if (column.ColumnEdit is RepositoryItemButtonEdit buttonEdit && isPlainButtonEdit(buttonEdit) && buttonEdit.Buttons.Count > 0)
                    {
                        grid.Columns.Add(new DataGridViewButtonColumn
                        {
                            Tag = column,
                            Name = column.FieldName + "_button",
                            HeaderText = string.Empty,
                            Text = "…",
                            ToolTipText = buttonEdit.Buttons[0].ToolTip,
                            UseColumnTextForButtonValue = true,
                            Width = 24,
                            AutoSizeMode = DataGridViewAutoSizeColumnMode.None
                        });
                    }
                }
                grid.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
                grid.AutoSizeColumnsMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
                grid.AutoSizeRowsMode = OptionsView.RowAutoHeight ? DataGridViewAutoSizeRowsMode.AllCells : DataGridViewAutoSizeRowsMode.None;
                grid.AllowUserToResizeRows = OptionsCustomization.AllowRowSizing;
                // Grid lines are kept or removed together: only when both options are False do the
                // borders go. DevExpress hides horizontal and vertical lines independently.
                grid.CellBorderStyle = OptionsView.ShowHorizontalLines == DefaultBoolean.False && OptionsView.ShowVerticalLines == DefaultBoolean.False
                    ? DataGridViewCellBorderStyle.None
                    : DataGridViewCellBorderStyle.Single;
                if (Appearance.FocusedRow.Options.UseBackColor) grid.DefaultCellStyle.SelectionBackColor = Appearance.FocusedRow.BackColor;
                if (Appearance.FocusedRow.Options.UseForeColor) grid.DefaultCellStyle.SelectionForeColor = Appearance.FocusedRow.ForeColor;
                if (ColumnPanelRowHeight > 0) grid.ColumnHeadersHeight = Math.Max(ColumnPanelRowHeight + 8, 20);
                GridControl.CaptionLabel.Text = ViewCaption;
                GridControl.CaptionLabel.Visible = OptionsView.ShowViewCaption && !string.IsNullOrEmpty(ViewCaption);

                foreach (var item in Rows)
                {
                    var index = grid.Rows.Add();
                    var row = grid.Rows[index];
                    row.Tag = item;
                    foreach (DataGridViewColumn gridColumn in grid.Columns)
                    {
                        if (gridColumn is DataGridViewButtonColumn) continue;
                        row.Cells[gridColumn.Index].Value = toCell((GridColumn)gridColumn.Tag, item);
                    }
                }
                if (focused >= 0 && focused < grid.Rows.Count) FocusedRowHandle = focused;
            }
            finally
            {
                rendering = false;
            }
            grid.Invalidate();
        }

        private static bool isPlainButtonEdit(RepositoryItemButtonEdit edit) =>
            !(edit is RepositoryItemComboBox) && !(edit is RepositoryItemImageComboBox) && !(edit is RepositoryItemLookUpEditBase) && !(edit is RepositoryItemPopupContainerEdit);

        private static PropertyDescriptor property(object item, GridColumn column) =>
            item == null || column?.FieldName == null ? null : TypeDescriptor.GetProperties(item)[column.FieldName];

        private static bool isCheck(GridColumn column, object item)
        {
            if (column.ColumnEdit is RepositoryItemCheckEdit) return true;
            // Bool detection reads the first row's property value. With no rows, a bool column
            // therefore gets a text column. DevExpress takes the column's type from the data
            // source, so it shows a check box even when the grid is empty.
            return column.ColumnEdit == null && column.View is ColumnView view && view.RowCount > 0 && property(view.GetRow(0), column)?.PropertyType == typeof(bool);
        }

        private DataGridViewColumn createColumn(GridColumn column)
        {
            DataGridViewColumn gridColumn;
            if (column.ColumnEdit is RepositoryItemImageComboBox imageCombo)
            {
                var combo = new DataGridViewComboBoxColumn { DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton, FlatStyle = FlatStyle.Flat };
                // Only the items' descriptions are listed in the drop-down. DevExpress's image
                // combo box also draws each item's image.
                combo.Items.AddRange(imageCombo.Items.Select(i => (object)i.Description).ToArray());
                gridColumn = combo;
            }
            else if (isCheck(column, null))
            {
                gridColumn = new DataGridViewCheckBoxColumn();
            }
            else
            {
                // Lookup and plain combo box editors fall through to this text column, so the cell
                // holds the raw property value. In DevExpress a LookUpEdit column shows the
                // display member's text instead.
                gridColumn = new DataGridViewTextBoxColumn();
                if (column.ColumnEdit is RepositoryItemMemoEdit) gridColumn.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            }
            gridColumn.Tag = column;
            gridColumn.Name = column.FieldName;
            gridColumn.HeaderText = column.GetCaption();
            gridColumn.MinimumWidth = Math.Max(column.MinWidth, 20);
            gridColumn.Width = Math.Max(column.Width, gridColumn.MinimumWidth);
            if (!string.IsNullOrEmpty(column.DisplayFormat.FormatString)) gridColumn.DefaultCellStyle.Format = column.DisplayFormat.FormatString;
            // Headers never sort on click here. DevExpress's GridView sorts by a column when its
            // header is clicked, unless sorting is turned off in OptionsCustomization.
            gridColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            gridColumn.ReadOnly = !canEdit(column);
            return gridColumn;
        }

        private bool canEdit(GridColumn column) =>
            OptionsBehavior.Editable && column.OptionsColumn.AllowEdit && !column.OptionsColumn.ReadOnly && !(column.ColumnEdit?.ReadOnly ?? false);

        private static object toCell(GridColumn column, object item)
        {
            var value = property(item, column)?.GetValue(item);
            if (column.ColumnEdit is RepositoryItemImageComboBox imageCombo)
            {
                return imageCombo.Items.FirstOrDefault(i => Equals(i.Value, value) || Equals(Convert.ToString(i.Value), Convert.ToString(value)))?.Description;
            }
            return value;
        }

        /// <summary>Writes a cell's value to the row object's property; false when the text does not fit the property's type.</summary>
        private static bool fromCell(GridColumn column, object item, object cellValue)
        {
            var prop = property(item, column);
            if (prop == null || prop.IsReadOnly) return false;
            try
            {
                object value = cellValue;
                if (column.ColumnEdit is RepositoryItemImageComboBox imageCombo)
                {
                    value = imageCombo.Items.FirstOrDefault(i => i.Description == Convert.ToString(cellValue))?.Value;
                }
                var type = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                if (value == null || (value is string s && s.Length == 0 && type != typeof(string)))
                {
                    value = null;
                }
                else if (type.IsEnum)
                {
                    value = value is string name ? Enum.Parse(type, name) : Enum.ToObject(type, value);
                }
                else if (!type.IsInstanceOfType(value))
                {
                    value = value is string text
                        ? TypeDescriptor.GetConverter(type).ConvertFromString(null, CultureInfo.CurrentCulture, text)
                        : Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
                }
                if (value == null && prop.PropertyType.IsValueType && Nullable.GetUnderlyingType(prop.PropertyType) == null) return false;
                prop.SetValue(item, value);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void hook(DataGridView grid)
        {
            if (hookedGrid == grid) return;
            hookedGrid = grid;
            grid.CellBeginEdit += (s, e) =>
            {
                if (grid.Columns[e.ColumnIndex].Tag is GridColumn column && !canEdit(column)) e.Cancel = true;
            };
            grid.CurrentCellDirtyStateChanged += (s, e) =>
            {
                if (grid.IsCurrentCellDirty && (grid.CurrentCell is DataGridViewCheckBoxCell || grid.CurrentCell is DataGridViewComboBoxCell))
                {
                    grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            };
            grid.CellValueChanged += (s, e) =>
            {
                if (rendering || e.RowIndex < 0 || e.ColumnIndex < 0) return;
                var row = grid.Rows[e.RowIndex];
                var column = grid.Columns[e.ColumnIndex].Tag as GridColumn;
                if (column == null || row.Tag == null) return;
                var cell = row.Cells[e.ColumnIndex];
                // A value that cannot be converted is quietly replaced by the object's current
                // value, and the DataError handler suppresses grid exceptions. DevExpress instead
                // reports an invalid value and keeps the editor open with an error.
                if (!fromCell(column, row.Tag, cell.Value))
                {
                    rendering = true;
                    cell.Value = toCell(column, row.Tag);
                    rendering = false;
                }
            };
            grid.CellContentClick += (s, e) =>
            {
                if (e.RowIndex < 0 || !(grid.Columns[e.ColumnIndex] is DataGridViewButtonColumn buttonColumn)) return;
                var column = (GridColumn)buttonColumn.Tag;
                var repository = (RepositoryItemButtonEdit)column.ColumnEdit;
                var item = grid.Rows[e.RowIndex].Tag;
                if (!canEdit(column) || item == null) return;
                var editor = new ButtonEdit(repository) { EditValue = property(item, column)?.GetValue(item) };
                repository.RaiseButtonClick(editor, repository.Buttons[0]);
                if (fromCell(column, item, editor.EditValue))
                {
                    var valueColumn = grid.Columns.Cast<DataGridViewColumn>().First(c => c.Tag == column && !(c is DataGridViewButtonColumn));
                    rendering = true;
                    grid.Rows[e.RowIndex].Cells[valueColumn.Index].Value = toCell(column, item);
                    rendering = false;
                }
            };
            grid.CellFormatting += (s, e) =>
            {
                if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
                if (grid.Columns[e.ColumnIndex].Tag is GridColumn column && column.ColumnEdit is RepositoryItemTextEdit text && text.IsPassword && e.Value != null)
                {
                    e.Value = new string('*', e.Value.ToString().Length);
                    e.FormattingApplied = true;
                }
            };
            grid.EditingControlShowing += (s, e) =>
            {
                if (e.Control is TextBox box)
                {
                    var column = grid.CurrentCell?.OwningColumn?.Tag as GridColumn;
                    box.UseSystemPasswordChar = column?.ColumnEdit is RepositoryItemTextEdit text && text.IsPassword;
                }
            };
            grid.DataError += (s, e) => e.ThrowException = false;
            grid.RowPrePaint += (s, e) =>
            {
                if (RowStyle == null || e.RowIndex < 0) return;
                var args = new RowStyleEventArgs(e.RowIndex);
                RowStyle(this, args);
                var style = grid.Rows[e.RowIndex].DefaultCellStyle;
                // Only back and fore colors are taken from the event, and HighPriority is ignored.
                // In DevExpress, HighPriority lets the row's appearance win over the focused and
                // selected row colors, and the appearance's font applies too.
                var backColor = args.Appearance.Options.UseBackColor ? args.Appearance.BackColor : Color.Empty;
                var foreColor = args.Appearance.Options.UseForeColor ? args.Appearance.ForeColor : Color.Empty;
                if (style.BackColor != backColor) style.BackColor = backColor;
                if (style.ForeColor != foreColor) style.ForeColor = foreColor;
            };
            grid.Paint += (s, e) =>
            {
                if (CustomDrawEmptyForeground == null || grid.Rows.Count > 0) return;
                var top = grid.ColumnHeadersVisible ? grid.ColumnHeadersHeight : 0;
                var bounds = new Rectangle(0, top, grid.ClientSize.Width, Math.Max(grid.ClientSize.Height - top, 0));
                CustomDrawEmptyForeground(this, new CustomDrawEventArgs(e.Graphics, bounds, Appearance.Empty));
            };
            grid.CellPainting += (s, e) =>
            {
                if (CustomDrawColumnHeader == null || e.RowIndex != -1 || e.ColumnIndex < 0 || grid.Columns[e.ColumnIndex] is DataGridViewButtonColumn) return;
                var args = new ColumnHeaderCustomDrawEventArgs(grid.Columns[e.ColumnIndex].Tag as GridColumn, e.Graphics, e.CellBounds, Appearance.HeaderPanel);
                CustomDrawColumnHeader(this, args);
                e.Handled = args.Handled;
            };
        }
    }
}
