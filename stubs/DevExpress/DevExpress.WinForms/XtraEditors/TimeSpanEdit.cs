// Stand-in for DevExpress.XtraEditors.TimeSpanEdit (DevExpress WinForms, not served): a System.Windows.Forms DateTimePicker showing a time of day.
using System;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class TimeSpanEdit : DateTimePicker
    {
        public TimeSpanEdit()
        {
            Format = DateTimePickerFormat.Custom;
            CustomFormat = "HH:mm";
            ShowUpDown = true;
            ValueChanged += (s, e) => EditValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public RepositoryItemTimeSpanEdit Properties { get; } = new RepositoryItemTimeSpanEdit();

        public IDXMenuManager MenuManager { get; set; }

        public event EventHandler EditValueChanged;

        /// <summary>
        /// EditValue keeps only hours and minutes, and any value that is not a TimeSpan, null
        /// included, becomes 12:05; DevExpress keeps the value as given.
        /// </summary>
        public object EditValue
        {
            get => new TimeSpan(Value.Hour, Value.Minute, 0);
            set
            {
                var time = value is TimeSpan ts ? ts : new TimeSpan(12, 5, 0);
                if (time < Properties.MinValue) time = Properties.MinValue;
                if (time > Properties.MaxValue) time = Properties.MaxValue;
                Value = DateTime.Today.Add(time);
            }
        }
    }
}
