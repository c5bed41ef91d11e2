using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;

namespace PrilaDex.WebAPI.Configurator.Helpers
{
    /// <summary>
    /// Budowa kolumn, pasm i wierszy siatek DevExpress konfiguratora
    /// </summary>
    public class DevXHelper
    {
        #region Grid

        /// <summary>
        /// Usunięcie kolumn (i pasm) siatki
        /// </summary>
        public void CleanGrid(GridView view)
        {
            // Banded views also keep bands, which would stay behind empty if only the columns were
            // cleared.
            view.Columns.Clear();
            if (view is BandedGridView bandedView)
            {
                bandedView.Bands.Clear();
            }
        }

        /// <summary>
        /// The column is named "&lt;view&gt;_gridColumn_&lt;field&gt;", so two columns for the same
        /// field get the same name.
        /// </summary>
        public GridColumn AddColumnToGrid(GridView view, string caption, string fieldName, bool isVisible, int index, bool allowEdit, int width)
        {
            var column = new GridColumn
            {
                Caption = caption,
                FieldName = fieldName,
                Name = string.Format("{0}_gridColumn_{1}", view.Name, fieldName),
                Visible = isVisible,
                VisibleIndex = index,
                Width = width
            };
            column.OptionsColumn.AllowEdit = allowEdit;
            view.Columns.Add(column);
            return column;
        }

        /// <summary>
        /// The combo items are replaced, not appended, so a repository item shared by several
        /// columns shows the last list passed in.
        /// </summary>
        public GridColumn AddColumnToGrid(GridView view, string caption, string fieldName, bool isVisible, int index, RepositoryItemComboBox repositoryItem, string[] items, bool allowEdit, int width)
        {
            repositoryItem.Items.Clear();
            repositoryItem.Items.AddRange(items);
            var column = AddColumnToGrid(view, caption, fieldName, isVisible, index, allowEdit, width);
            column.ColumnEdit = repositoryItem;
            return column;
        }

        #endregion

        #region Banded grid

        /// <summary>
        /// The band name is built from the caption, so captions should differ within one view.
        /// </summary>
        public GridBand AddBandColumnToGrid(BandedGridView view, string caption, bool isVisible, int index, int rowCount, int width)
        {
            var band = new GridBand
            {
                Caption = caption,
                Name = string.Format("{0}_gridBand_{1}", view.Name, caption),
                Visible = isVisible,
                VisibleIndex = index,
                RowCount = rowCount,
                Width = width
            };
            view.Bands.Add(band);
            return band;
        }

        /// <summary>
        /// rowCount is fixed at 1.
        /// </summary>
        public BandedGridColumn AddColumnToBandedGrid(BandedGridView view, GridBand band, string caption, string fieldName, bool isVisible, int index, bool allowEdit, int columnMaxWidth)
            => AddColumnToBandedGrid(view, band, caption, fieldName, isVisible, index, allowEdit, null, 1, columnMaxWidth);

        public BandedGridColumn AddColumnToBandedGrid(BandedGridView view, GridBand band, string caption, string fieldName, bool isVisible, int index, bool allowEdit, RepositoryItem customRepositoryItem, int columnMaxWidth)
            => AddColumnToBandedGrid(view, band, caption, fieldName, isVisible, index, allowEdit, customRepositoryItem, 1, columnMaxWidth);

        /// <summary>
        /// A columnMaxWidth of 0 or less leaves the width to the grid; a positive value sets both
        /// the width and the maximum width.
        /// </summary>
        public BandedGridColumn AddColumnToBandedGrid(BandedGridView view, GridBand band, string caption, string fieldName, bool isVisible, int index, bool allowEdit, RepositoryItem customRepositoryItem = null, int rowCount = 1, int columnMaxWidth = 0)
        {
            var column = new BandedGridColumn
            {
                Caption = caption,
                FieldName = fieldName,
                Name = string.Format("{0}_bandedGridColumn_{1}", view.Name, fieldName),
                Visible = isVisible,
                VisibleIndex = index,
                RowCount = rowCount
            };
            column.OptionsColumn.AllowEdit = allowEdit;
            if (customRepositoryItem != null)
            {
                column.ColumnEdit = customRepositoryItem;
            }
            // The memo editor shows as many lines as the column has rows, so the text fills the
            // cell height.
            if (customRepositoryItem is RepositoryItemMemoEdit memoEdit)
            {
                memoEdit.LinesCount = rowCount;
            }
            if (columnMaxWidth > 0)
            {
                column.MaxWidth = columnMaxWidth;
                column.Width = columnMaxWidth;
            }
            view.Columns.Add(column);
            column.OwnerBand = band;
            return column;
        }

        /// <summary>
        /// Kolumna wartości wyliczeniowej z listą wartości opisanych atrybutem Description
        /// </summary>
        public BandedGridColumn AddColumnToBandedGrid<TEnum>(BandedGridView view, GridBand band, string caption, string fieldName, bool isVisible, int index, bool allowEdit, RepositoryItem customRepositoryItem = null, bool containTrueFalse = false, int columnMaxWidth = 0) where TEnum : struct
        {
            // A custom item of another type is used as it is, and no enum values are added to it.
            var repositoryItem = customRepositoryItem ?? new RepositoryItemImageComboBox();
            if (repositoryItem is RepositoryItemImageComboBox imageComboBox)
            {
                // Cleared so that a reused repository item does not collect duplicate entries.
                imageComboBox.Items.Clear();
                foreach (TEnum value in Enum.GetValues(typeof(TEnum)))
                {
                    // The item value is the boxed TEnum, so the bound field must hold that enum
                    // type.
                    imageComboBox.Items.Add(new ImageComboBoxItem(getDescription(value), value));
                }
            }
            return AddColumnToBandedGrid(view, band, caption, fieldName, isVisible, index, allowEdit, repositoryItem, 1, columnMaxWidth);
        }

        /// <summary>
        /// Falls back to the value's name when there is no Description attribute. A value whose
        /// ToString is not a single field name, such as a flag combination "A, B", finds no field
        /// and uses that text.
        /// </summary>
        private static string getDescription<TEnum>(TEnum value)
        {
            var field = typeof(TEnum).GetField(value.ToString());
            return field?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? value.ToString();
        }

        #endregion

        #region Vertical grid

        /// <summary>
        /// ReadOnly is the inverse of allowEdit; a null repositoryItem leaves the row's default
        /// editor.
        /// </summary>
        public EditorRow CreateRow(string name, string caption, bool isVisible, bool allowEdit, RepositoryItem repositoryItem = null)
        {
            var row = new EditorRow(name)
            {
                Visible = isVisible
            };
            row.Properties.Caption = caption;
            row.Properties.ReadOnly = !allowEdit;
            row.Properties.RowEdit = repositoryItem;
            return row;
        }

        public EditorRow AddRowToGrid(VGridControl grid, string name, string caption, bool isVisible, bool allowEdit, RepositoryItem repositoryItem = null, string checkEditCaption = null)
        {
            // The caption is applied only to check edits, and only when one is given.
            if (repositoryItem is RepositoryItemCheckEdit checkEdit && checkEditCaption != null)
            {
                checkEdit.Caption = checkEditCaption;
            }
            var row = CreateRow(name, caption, isVisible, allowEdit, repositoryItem);
            grid.Rows.Add(row);
            return row;
        }

        public EditorRow AddRowToGrid<T>(VGridControl grid, string name, string caption, bool isVisible, bool allowEdit, RepositoryItemGridLookUpEdit repositoryItem, IEnumerable<T> dataSource, string[] columnFieldNames, string[] columnCaptions, string valueMember, string displayMember)
        {
            repositoryItem.DataSource = dataSource;
            repositoryItem.ValueMember = valueMember;
            repositoryItem.DisplayMember = displayMember;
            repositoryItem.PopupColumns.Clear();
            // Captions may be shorter than the field names; missing captions fall back to the
            // field name. For example, fields [Id, Name] with captions [Kod] give Kod and Name.
            // Extra captions are ignored.
            for (int i = 0; i < columnFieldNames.Length; i++)
            {
                repositoryItem.PopupColumns.Add(Tuple.Create(columnFieldNames[i], i < columnCaptions.Length ? columnCaptions[i] : columnFieldNames[i]));
            }
            return AddRowToGrid(grid, name, caption, isVisible, allowEdit, repositoryItem);
        }

        #endregion

        #region Repository items

        /// <summary>
        /// The same mask drives both editing and display, so the shown value matches the typed
        /// format.
        /// </summary>
        public RepositoryItemSpinEdit CreateRepositorySpinEdit(int minValue, int maxValue, bool isFloatValue, string mask)
        {
            var spinEdit = new RepositoryItemSpinEdit
            {
                MinValue = minValue,
                MaxValue = maxValue,
                IsFloatValue = isFloatValue
            };
            spinEdit.Mask.EditMask = mask;
            spinEdit.DisplayFormat.FormatString = mask;
            return spinEdit;
        }

        public RepositoryItemTextEdit CreateRepositoryTextEdit(bool isPassword)
        {
            var textEdit = new RepositoryItemTextEdit();
            if (isPassword)
            {
                textEdit.PasswordChar = '*';
            }
            return textEdit;
        }

        public RepositoryItemButtonEdit CreateRepositoryButtonEdit(EditorButton[] buttons)
        {
            var buttonEdit = new RepositoryItemButtonEdit { TextEditStyle = TextEditStyles.Standard };
            // A new button edit starts with its own default button; clearing it keeps only the
            // buttons passed in.
            buttonEdit.Buttons.Clear();
            buttonEdit.Buttons.AddRange(buttons);
            return buttonEdit;
        }

        /// <summary>
        /// Pole z przyciskiem wyboru folderu
        /// </summary>
        public RepositoryItemButtonEdit CreateRepositoryButtonFolderBrowser(string description)
        {
            var buttonEdit = CreateRepositoryButtonEdit(new[] { new EditorButton(ButtonPredefines.Ellipsis) { ToolTip = description } });
            buttonEdit.ButtonClick += (sender, e) =>
            {
                // Sender is the active editor instance, not the repository item, so the chosen
                // path is written to the edited cell or row.
                var editor = sender as ButtonEdit;
                if (editor == null)
                {
                    return;
                }
                // The dialog opens at the current value; a non-string value starts from an empty
                // path. Cancel leaves the value unchanged.
                using (var dialog = new FolderBrowserDialog { Description = description, SelectedPath = editor.EditValue as string ?? string.Empty })
                {
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        editor.EditValue = dialog.SelectedPath;
                    }
                }
            };
            return buttonEdit;
        }

        #endregion
    }
}
