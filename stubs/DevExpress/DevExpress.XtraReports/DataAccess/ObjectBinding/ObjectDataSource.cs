// Stand-in for DevExpress.DataAccess.ObjectBinding.ObjectDataSource (DevExpress, not served): a design-time data source naming an object type (or holding an object).
using System.ComponentModel;

namespace DevExpress.DataAccess.ObjectBinding
{
    public partial class ObjectDataSource : Component, ISupportInitialize
    {
        public ObjectDataSource() { }

        public ObjectDataSource(IContainer container)
        {
            container?.Add(this);
        }

        public string Name { get; set; }

        /// <summary>A type (design-time schema only, no rows) or an object/collection holding the data.</summary>
        public object DataSource { get; set; }

        public string DataMember { get; set; }

        public void BeginInit() { }

        public void EndInit() { }
    }
}
