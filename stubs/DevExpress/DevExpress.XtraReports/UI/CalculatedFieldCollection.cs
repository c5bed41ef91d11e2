// Stand-in for DevExpress.XtraReports.UI.CalculatedFieldCollection (DevExpress, not served).
using System.Collections.ObjectModel;

namespace DevExpress.XtraReports.UI
{
    public partial class CalculatedFieldCollection : Collection<CalculatedField>
    {
        public void AddRange(CalculatedField[] fields)
        {
            foreach (CalculatedField field in fields)
            {
                Add(field);
            }
        }

        public CalculatedField this[string name]
        {
            get
            {
                foreach (CalculatedField field in this)
                {
                    if (field.Name == name) return field;
                }
                return null;
            }
        }
    }
}
