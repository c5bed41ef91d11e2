/*
 * Extension methods that run raw SQL text or stored procedures through ADO.NET instead of EF
 * queries, returning a scalar, a DataSet or a DataTable. Each call builds its own SqlConnection
 * from the context's connection string in CreateSqlConnection. PrepareCommand then fills in the
 * command type, text, timeout and parameters, and opens the connection when asked. The scalar and
 * non-query methods open the connection themselves and dispose it within using blocks. The
 * synchronous DataSet and DataTable methods leave the connection closed, and SqlDataAdapter.Fill
 * opens it and closes it again around the read.
 */
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;

namespace Lorvomex.WebApi.Infrastructure
{
    public static class DbContextExtensions
    {
        #region ExecuteCommand
        /// <summary>
        /// Runs the text with no parameters and ignores the affected-row count.
        /// </summary>
        public static void ExecuteCommand(this DbContext context, string sqlCommand, int commandTimeout)
        {
            using (SqlConnection connection = context.CreateSqlConnection())
            {
                using (SqlCommand cmd = PrepareCommand(connection, sqlCommand, commandTimeout, commandType: CommandType.Text, openConnection: true))
                {
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Returns the first column of the first row, not a row count: "SELECT COUNT(*) ..." giving
        /// 5 returns 5. No rows (null) converts to 0, but a SQL NULL (DBNull) makes Convert.ToInt32
        /// throw InvalidCastException.
        /// </summary>
        public static int ExecuteCommand(this DbContext context, string sqlCommand, int commandTimeout, params DbParameter[] sqlParams)
        {
            using (SqlConnection connection = context.CreateSqlConnection())
            {
                using (SqlCommand cmd = PrepareCommand(connection, sqlCommand, commandTimeout, sqlParams, commandType: CommandType.Text, openConnection: true))
                {
                    return Convert.ToInt32(cmd.ExecuteScalar());
                }
            }
        }

        /// <summary>
        /// Because cancellationToken comes before the params array, a caller who passes parameters
        /// must also pass a token explicitly. The connection is opened synchronously inside
        /// PrepareCommand; only the query itself runs asynchronously.
        /// </summary>
        public static async Task<int> ExecuteCommandAsync(this DbContext context, string sqlCommand, int commandTimeout, CancellationToken cancellationToken = default, params DbParameter[] sqlParams)
        {
            using (SqlConnection connection = context.CreateSqlConnection())
            {
                using (SqlCommand cmd = PrepareCommand(connection, sqlCommand, commandTimeout, sqlParams, commandType: CommandType.Text, openConnection: true))
                {
                    var result = await cmd.ExecuteScalarAsync(cancellationToken);
                    // Clearing detaches the caller's DbParameter objects from this command.
                    // ADO.NET lets a parameter belong to only one collection, so this allows the
                    // same objects to be reused in another command.
                    cmd.Parameters.Clear();
                    return Convert.ToInt32(result);
                }
            }
        }

        public static DateTime? ExecuteCommandDateTime(this DbContext context, string sqlCommand, int commandTimeout, params DbParameter[] sqlParams)
        {
            using (SqlConnection connection = context.CreateSqlConnection())
            {
                using (SqlCommand cmd = PrepareCommand(connection, sqlCommand, commandTimeout, sqlParams, commandType: CommandType.Text, openConnection: true))
                {
                    object result = cmd.ExecuteScalar();
                    // null means the query returned no rows, and DBNull.Value means the value was
                    // SQL NULL. Both become a null DateTime.
                    if (result == null || result == DBNull.Value)
                    {
                        return null;
                    }
                    else
                    {
                        return Convert.ToDateTime(result);
                    }
                }
            }
        }

        public static string ExecuteCommandString(this DbContext context, string sqlCommand, int commandTimeout, params DbParameter[] sqlParams)
        {
            using (SqlConnection connection = context.CreateSqlConnection())
            {
                using (SqlCommand cmd = PrepareCommand(connection, sqlCommand, commandTimeout, sqlParams, commandType: CommandType.Text, openConnection: true))
                {
                    // Convert.ToString turns both null (no rows) and DBNull into an empty string,
                    // so callers cannot tell them apart from a real empty value.
                    return Convert.ToString(cmd.ExecuteScalar());
                }
            }
        }

        public static DataSet GetDataSetCommand(this DbContext context, string sqlCommand, int commandTimeout, string nameTable, params DbParameter[] sqlParams)
        {
            SqlConnection connection = context.CreateSqlConnection();
            SqlCommand cmd = PrepareCommand(connection, sqlCommand, commandTimeout, sqlParams, commandType: CommandType.Text);
            // The adapter is built with the text and connection, but its SelectCommand is then
            // replaced by the prepared command so the timeout and parameters apply. The table is
            // added to the DataSet under nameTable.
            using (var adapter = new SqlDataAdapter(sqlCommand, connection))
            {
                adapter.SelectCommand = cmd;
                DataSet dataSet = new DataSet();
                adapter.Fill(dataSet, nameTable);
                return dataSet;
            }
        }

        public static async Task<DataSet> GetDataSetCommandAsync(this DbContext context, string sqlCommand, int commandTimeout, string nameTable, CancellationToken cancellationToken = default, params DbParameter[] sqlParams)
        {
            SqlConnection connection = context.CreateSqlConnection();
            SqlCommand cmd = PrepareCommand(connection, sqlCommand, commandTimeout, sqlParams, commandType: CommandType.Text);
            // The connection here is always new and closed, so it gets opened below and closed
            // again in finally.
            var previouslyConnectionStat = cmd.Connection.State;
            try
            {

                if (cmd.Connection.State == ConnectionState.Broken || cmd.Connection.State == ConnectionState.Closed)
                {
                    await cmd.Connection.OpenAsync(cancellationToken);
                }
                var reader = await cmd.ExecuteReaderAsync(cancellationToken);
                var data = new DataSet();
                var dataTable = new DataTable(nameTable);
                data.Tables.Add(dataTable);

                // DataSet.Load is synchronous, so it runs on the thread pool. The token only stops
                // the work if it is already cancelled before the task starts.
                await Task.Run(() => data.Load(reader, LoadOption.OverwriteChanges, dataTable), cancellationToken);

                return data;
            }
            finally
            {
                // Returns the connection to the closed state it had before this method opened it.
                if (previouslyConnectionStat == ConnectionState.Closed || previouslyConnectionStat == ConnectionState.Broken)
                {
                    cmd.Connection.Close();
                }
            }
        }

        public static DataTable GetDataTableCommand(this DbContext context, string sqlCommand, int commandTimeout, params DbParameter[] sqlParams)
        {
            SqlConnection connection = context.CreateSqlConnection();
            SqlCommand cmd = PrepareCommand(connection, sqlCommand, commandTimeout, sqlParams, commandType: CommandType.Text);
            using (var adapter = new SqlDataAdapter(sqlCommand, connection))
            {
                adapter.SelectCommand = cmd;
                DataTable dataTable = new DataTable();
                adapter.Fill(dataTable);
                return dataTable;
            }
        }

        public static async Task<DataTable> GetDataTableCommandAsync(this DbContext context, string sqlCommand, int commandTimeout, CancellationToken cancellationToken = default, params DbParameter[] sqlParams)
        {
            // The table is loaded under the fixed name "dataTable". Tables[0] is that table,
            // because GetDataSetCommandAsync adds it to an empty DataSet.
            return (await context.GetDataSetCommandAsync(sqlCommand, commandTimeout, "dataTable", cancellationToken, sqlParams)).Tables[0];
        }
        #endregion ExecuteCommand

        #region ExecuteSP
        /// <summary>
        /// Runs the procedure and discards the affected-row count.
        /// </summary>
        public static void ExecuteSP(this DbContext context, string nameSqlProcedure, int commandTimeout, params DbParameter[] sqlParams)
        {
            using (SqlConnection connection = context.CreateSqlConnection())
            {
                using (SqlCommand cmd = PrepareSPCommand(connection, nameSqlProcedure, commandTimeout, sqlParams, openConnection: true))
                {
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public static decimal ExecuteSPDecimal(this DbContext context, string nameSqlProcedure, int commandTimeout, params DbParameter[] sqlParams)
        {
            using (SqlConnection connection = context.CreateSqlConnection())
            {
                using (SqlCommand cmd = PrepareSPCommand(connection, nameSqlProcedure, commandTimeout, sqlParams, openConnection: true))
                {
                    var objResult = cmd.ExecuteScalar();
                    // A SQL NULL result returns 0. No result at all (null) also gives 0, because
                    // Convert.ToDecimal(null) returns 0.
                    if (objResult == DBNull.Value)
                    {
                        return 0.0m;
                    }
                    return Convert.ToDecimal(objResult);
                }
            }
        }

        public static int ExecuteSPInt(this DbContext context, string nameSqlProcedure, int commandTimeout, params DbParameter[] sqlParams)
        {
            using (SqlConnection connection = context.CreateSqlConnection())
            {
                using (SqlCommand cmd = PrepareSPCommand(connection, nameSqlProcedure, commandTimeout, sqlParams, openConnection: true))
                {
                    // As with ExecuteCommand, null gives 0 but DBNull throws InvalidCastException.
                    return Convert.ToInt32(cmd.ExecuteScalar());
                }
            }
        }

        public static string ExecuteSPString(this DbContext context, string nameSqlProcedure, int commandTimeout, params DbParameter[] sqlParams)
        {
            using (SqlConnection connection = context.CreateSqlConnection())
            {
                using (SqlCommand cmd = PrepareSPCommand(connection, nameSqlProcedure, commandTimeout, sqlParams, openConnection: true))
                {
                    return Convert.ToString(cmd.ExecuteScalar());
                }
            }
        }

        /// <summary>
        /// The stored-procedure counterpart of GetDataSetCommand. The connection is left closed so
        /// Fill opens and closes it.
        /// </summary>
        public static DataSet DataSet(this DbContext context, string nameSqlProcedure, int commandTimeout, string nameTable, params DbParameter[] sqlParams)
        {
            SqlConnection connection = context.CreateSqlConnection();
            SqlCommand cmd = PrepareSPCommand(connection, nameSqlProcedure, commandTimeout, sqlParams);
            using (SqlDataAdapter adapter = new SqlDataAdapter(nameSqlProcedure, connection))
            {
                adapter.SelectCommand = cmd;
                DataSet dataSet = new DataSet();
                adapter.Fill(dataSet, nameTable);
                return dataSet;
            }
        }
        #endregion ExecuteSP

        #region private methods
        private static SqlConnection CreateSqlConnection(this DbContext context)
        {
            // Using a separate connection means these commands run outside EF's own connection and
            // any transaction open on the context.
            return new SqlConnection(context.Database.GetDbConnection().ConnectionString);
        }

        private static SqlCommand PrepareCommand(SqlConnection connection, string sqlCommand, int commandTimeout, DbParameter[] sqlParams = null, CommandType commandType = CommandType.Text, bool openConnection = false)
        {
            SqlCommand cmd = connection.CreateCommand();
            cmd.CommandType = commandType;
            cmd.CommandText = sqlCommand;
            cmd.CommandTimeout = commandTimeout;
            // A null array (the default) adds no parameters. An empty params array adds none
            // either.
            if (sqlParams != null)
            {
                cmd.Parameters.AddRange(sqlParams);
            }
            // Only the scalar and non-query callers ask for an open connection. Adapter and async
            // callers expect it closed and open it themselves.
            if (openConnection)
            {
                connection.Open();
            }
            return cmd;
        }

        private static SqlCommand PrepareSPCommand(SqlConnection connection, string nameSqlProcedure, int commandTimeout, DbParameter[] sqlParams = null, bool openConnection = false)
        {
            // The same as PrepareCommand with StoredProcedure as the type, so CommandText holds
            // the procedure name and the parameters bind to its arguments.
            return PrepareCommand(connection, nameSqlProcedure, commandTimeout, sqlParams, commandType: CommandType.StoredProcedure, openConnection: openConnection);
        }
        #endregion private methods
    }
}
