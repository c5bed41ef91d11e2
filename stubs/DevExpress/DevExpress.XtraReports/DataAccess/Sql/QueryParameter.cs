// Stand-in for DevExpress.DataAccess.Sql.QueryParameter (DevExpress, not served): a query parameter; an Expression type holds a criteria expression (e.g. ?OidList).
namespace DevExpress.DataAccess.Sql
{
    public class QueryParameter
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public string Value { get; set; }
    }
}
