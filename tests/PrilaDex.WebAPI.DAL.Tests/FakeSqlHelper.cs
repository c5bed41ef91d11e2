/*
 * Replaces the database at ISQLHelper: procedure calls go to Calls with their parameters, and SQL
 * text goes to Commands. The Rows callback, keyed by procedure name or SQL text, supplies the
 * result table. Rows returns null by default, which GetDataSet and GetDataSetCommand turn into an
 * empty DataSet and ExecuteSPInt turns into 0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using PrilaDex.WebAPI.DAL.Interfaces;

namespace PrilaDex.WebAPI.DAL.Tests
{
    /// <summary>Baza danych zastąpiona na styku ISQLHelper: zapisuje polecenia, zwraca przygotowane wiersze.</summary>
    public class FakeSqlHelper : ISQLHelper
    {
        public List<string> Commands { get; } = new List<string>();
        public List<(string Name, List<SqlParameter> Parameters)> Calls { get; } = new List<(string, List<SqlParameter>)>();
        public Func<string, DataTable> Rows { get; set; } = _ => null;

        public void ExecuteCommand(string sqlText) => Commands.Add(sqlText);
        public void ExecuteSP(string procedureName, List<SqlParameter> parameters) => Calls.Add((procedureName, parameters));
        public int ExecuteSPInt(string procedureName) => ExecuteSPInt(procedureName, null);
        public int ExecuteSPInt(string procedureName, List<SqlParameter> parameters)
        {
            Calls.Add((procedureName, parameters));
            var table = Rows(procedureName);
            // The scalar result is the first cell of the first row; no table or no rows gives 0.
            return table?.Rows.Count > 0 ? Convert.ToInt32(table.Rows[0][0]) : 0;
        }
        public string ExecuteSPString(string procedureName, List<SqlParameter> parameters) => null;
        public DataSet GetDataSet(string procedureName, string tableName) => GetDataSet(procedureName, null, tableName);
        public DataSet GetDataSet(string procedureName, List<SqlParameter> parameters, string tableName)
        {
            Calls.Add((procedureName, parameters));
            return ToDataSet(Rows(procedureName), tableName);
        }
        public DataSet GetDataSetCommand(string sqlText, string tableName)
        {
            Commands.Add(sqlText);
            return ToDataSet(Rows(sqlText), tableName);
        }

        public static DataTable Table(string[] columns, params object[][] rows)
        {
            var table = new DataTable();
            for (int i = 0; i < columns.Length; i++)
                table.Columns.Add(columns[i], rows.Select(r => r[i]).FirstOrDefault(v => v != DBNull.Value)?.GetType() ?? typeof(string));
            foreach (var row in rows) table.Rows.Add(row);
            return table;
        }

        private static DataSet ToDataSet(DataTable table, string tableName)
        {
            var dataSet = new DataSet();
            if (table != null)
            {
                // The table is copied because a DataTable can belong to only one DataSet, so Rows
                // may hand back the same table on repeated calls.
                table = table.Copy();
                table.TableName = tableName;
                dataSet.Tables.Add(table);
            }
            return dataSet;
        }
    }
}
