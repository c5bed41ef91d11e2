// Stand-in for DevExpress.XtraReports.Parameters.ParameterCollection (DevExpress, not served).
using System.Collections.ObjectModel;

namespace DevExpress.XtraReports.Parameters
{
    public partial class ParameterCollection : Collection<Parameter>
    {
        public void AddRange(Parameter[] parameters)
        {
            foreach (Parameter parameter in parameters)
            {
                Add(parameter);
            }
        }

        public Parameter this[string name]
        {
            get
            {
                foreach (Parameter parameter in this)
                {
                    if (parameter.Name == name) return parameter;
                }
                return null;
            }
        }
    }
}
