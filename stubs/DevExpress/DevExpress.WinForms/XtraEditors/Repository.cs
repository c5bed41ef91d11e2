// Stand-in for DevExpress.XtraEditors.Repository (DevExpress WinForms, not served): editor settings the grids use to pick their cells.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public bool ReadOnly { get; set; }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class MaskProperties
    {
        public string EditMask { get; set; }
        public bool UseMaskAsDisplayFormat { get; set; }
    }

    public class MaskSettings
    {
        private readonly System.Collections.Generic.Dictionary<string, object> values = new System.Collections.Generic.Dictionary<string, object>();

        public void Set(string name, object value) => values[name] = value;

        public object Get(string name) => values.TryGetValue(name, out var value) ? value : null;
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public char PasswordChar { get; set; }
        public bool UseSystemPasswordChar { get; set; }
        public MaskProperties Mask { get; } = new MaskProperties();
        public MaskSettings MaskSettings { get; } = new MaskSettings();
        public bool UseMaskAsDisplayFormat { get; set; }
        public TextEditStyles TextEditStyle { get; set; }
        public bool IsPassword => PasswordChar != '\0' || UseSystemPasswordChar;
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public int LinesCount { get; set; }
    }

    public class RepositoryItemSpinEdit : RepositoryItemTextEdit
    {
        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; }
        public bool IsFloatValue { get; set; } = true;
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        /// <summary>
        /// Buttons starts empty, while a DevExpress RepositoryItemButtonEdit is created with one
        /// ellipsis button.
        /// </summary>
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();

        public event ButtonPressedEventHandler ButtonClick;

        /// <summary>Raises ButtonClick with the editor that shows the value (what the grids call on a button press).</summary>
        public void RaiseButtonClick(ButtonEdit editor, EditorButton button) => ButtonClick?.Invoke(editor, new ButtonPressedEventArgs(button));
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string caption;

        public string Caption
        {
            get => caption;
            set { caption = value; if (OwnerEdit != null) OwnerEdit.Text = value; }
        }

        public event EventHandler CheckedChanged;

        internal CheckBox OwnerEdit { get; set; }

        /// <summary>Raises CheckedChanged with the editor that holds the value (what the grids call on a toggle).</summary>
        public void RaiseCheckedChanged(CheckEdit editor) => CheckedChanged?.Invoke(editor, EventArgs.Empty);
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
    }

    public class RepositoryItemImageComboBox : RepositoryItemButtonEdit
    {
        public ImageComboBoxItemCollection Items { get; } = new ImageComboBoxItemCollection();
    }

    public class RepositoryItemLookUpEditBase : RepositoryItemButtonEdit
    {
        private object dataSource;

        public object DataSource { get => dataSource; set { dataSource = value; DataSourceChanged?.Invoke(this, EventArgs.Empty); } }
        public string ValueMember { get; set; }
        public string DisplayMember { get; set; }
        public bool ImmediatePopup { get; set; }

        public event EventHandler DataSourceChanged;
    }

    public class RepositoryItemLookUpEdit : RepositoryItemLookUpEditBase { }

    public class RepositoryItemGridLookUpEdit : RepositoryItemLookUpEditBase
    {
        /// <summary>Columns shown in the drop-down (field name, caption).</summary>
        public System.Collections.Generic.List<System.Tuple<string, string>> PopupColumns { get; } = new System.Collections.Generic.List<System.Tuple<string, string>>();
    }

    public class RepositoryItemPopupContainerEdit : RepositoryItemButtonEdit
    {
        public PopupContainerControl PopupControl { get; set; }
    }

    public class RepositoryItemTimeSpanEdit : RepositoryItemTextEdit
    {
        public TimeSpan MaxValue { get; set; } = TimeSpan.MaxValue;
        public TimeSpan MinValue { get; set; } = TimeSpan.MinValue;
    }
}
