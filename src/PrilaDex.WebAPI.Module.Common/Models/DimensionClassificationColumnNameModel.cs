using PrilaDex.WebAPI.DAL;

namespace PrilaDex.WebAPI.Module.Common.Models
{
    /// <summary>
    /// Kolumny wymiaru w wyniku listy obiektów z wymiarami.
    /// </summary>
    public partial class DimensionClassificationColumnNameModel : IReadModel
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public int Type { get; set; }
        public string ColumnName { get; set; }
        public string ColumnNameVal { get; set; }
    }
}
