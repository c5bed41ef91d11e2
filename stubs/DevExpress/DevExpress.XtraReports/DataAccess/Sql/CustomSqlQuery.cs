// Stand-in for DevExpress.DataAccess.Sql.CustomSqlQuery (DevExpress, not served): a named SQL text query.
using System.Collections.Generic;

namespace DevExpress.DataAccess.Sql
{
    public class CustomSqlQuery
    {
        public string Name { get; set; }
        public string Sql { get; set; }
        public List<QueryParameter> Parameters { get; } = new List<QueryParameter>();
    }
}
