/*
 * Carries the SQL built for one card index query: the full statement with its parameters, plus a
 * separate counting statement with its own parameter list.
 */
using Microsoft.Data.SqlClient;
using System.Collections.Generic;

namespace Lorvomex.WebApi.Domain.DTOs
{
    public class CardIndexQueryDefinition
    {
        public string CardIndexName { get; set; }
        public string TableName { get; set; }
        public string FullSql { get; set; }
        public string CountingSql { get; set; }
        public List<SqlParameter> CountingParameters { get; set; }
        public string Schema { get; set; }
        public List<SqlParameter> SqlParameters { get; set; }
    }
}
