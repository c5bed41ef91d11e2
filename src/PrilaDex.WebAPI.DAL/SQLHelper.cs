/*
 * Runs SQL text and stored procedures on the shared connection from IConnectionContainer. Every
 * public method ends up in Execute<T>, which builds a command joined to the container's current
 * transaction, adds normalized parameters, runs the given action and then detaches the parameters.
 * Scalar results are converted to int or string, and data sets are filled through SqlDataAdapter.
 * The connection is not opened or closed here; that is left to the container.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PrilaDex.WebAPI.DAL.Interfaces;

namespace PrilaDex.WebAPI.DAL
{
    /// <summary>
    /// <see cref="ISQLHelper"/> na SqlClient: polecenia wykonywane na połączeniu <see cref="IConnectionContainer"/>
    /// i dołączane do jego bieżącej transakcji.
    /// </summary>
    public class SQLHelper : ISQLHelper
    {
        /// <summary>
        /// Applied to every command, in seconds (the SqlCommand unit), so a long script may run for
        /// up to ten minutes.
        /// </summary>
        public const int CommandTimeout = 600;

        private readonly IConnectionContainer connectionContainer;

        public SQLHelper(IConnectionContainer connectionContainer)
        {
            this.connectionContainer = connectionContainer ?? throw new ArgumentNullException(nameof(connectionContainer));
        }

        public void ExecuteCommand(string sqlText)
        {
            Execute(sqlText, CommandType.Text, null, cmd => cmd.ExecuteNonQuery());
        }

        public void ExecuteSP(string procedureName, List<SqlParameter> parameters)
        {
            Execute(procedureName, CommandType.StoredProcedure, parameters, cmd => cmd.ExecuteNonQuery());
        }

        public int ExecuteSPInt(string procedureName)
        {
            return ExecuteSPInt(procedureName, null);
        }

        public int ExecuteSPInt(string procedureName, List<SqlParameter> parameters)
        {
            // A procedure that returns no rows, or NULL in the first column, gives 0 through
            // ToInt.
            return ToInt(Execute(procedureName, CommandType.StoredProcedure, parameters, cmd => cmd.ExecuteScalar()));
        }

        public string ExecuteSPString(string procedureName, List<SqlParameter> parameters)
        {
            var result = Execute(procedureName, CommandType.StoredProcedure, parameters, cmd => cmd.ExecuteScalar());
            // No row or a NULL value gives null rather than an empty string.
            return result == null || result == DBNull.Value ? null : Convert.ToString(result);
        }

        public DataSet GetDataSet(string procedureName, string tableName)
        {
            return GetDataSet(procedureName, null, tableName);
        }

        public DataSet GetDataSet(string procedureName, List<SqlParameter> parameters, string tableName)
        {
            return Fill(procedureName, CommandType.StoredProcedure, parameters, tableName);
        }

        public DataSet GetDataSetCommand(string sqlText, string tableName)
        {
            return Fill(sqlText, CommandType.Text, null, tableName);
        }

        internal static int ToInt(object result)
        {
            // Convert.ToInt32 accepts any convertible scalar. For example, a decimal 5.0 gives 5,
            // and null or DBNull gives 0.
            return result == null || result == DBNull.Value ? 0 : Convert.ToInt32(result);
        }

        /// <summary>
        /// Nazwa parametru zawsze z prefiksem @, wartość null przekazywana jako DBNull.
        /// </summary>
        internal static SqlParameter Normalize(SqlParameter parameter)
        {
            // For example, "Id" becomes "@Id", while "@Id" and an empty name are left unchanged.
            // The caller's parameter object is changed in place.
            if (!string.IsNullOrEmpty(parameter.ParameterName) && !parameter.ParameterName.StartsWith("@"))
            {
                parameter.ParameterName = "@" + parameter.ParameterName;
            }
            // Output parameters keep a null Value. Other directions get DBNull, because an input
            // parameter whose Value is null is not sent by SqlClient.
            if (parameter.Value == null && parameter.Direction != ParameterDirection.Output)
            {
                parameter.Value = DBNull.Value;
            }
            return parameter;
        }

        private DataSet Fill(string commandText, CommandType commandType, List<SqlParameter> parameters, string tableName)
        {
            return Execute(commandText, commandType, parameters, cmd =>
            {
                var dataSet = new DataSet();
                using (var adapter = new SqlDataAdapter(cmd))
                {
                    // The first result set becomes a table named tableName, and any further result
                    // sets get SqlDataAdapter's numbered names.
                    adapter.Fill(dataSet, tableName);
                }
                return dataSet;
            });
        }

        private T Execute<T>(string commandText, CommandType commandType, List<SqlParameter> parameters, Func<SqlCommand, T> action)
        {
            // The command is disposed after each call, but the connection is shared and stays
            // owned by the container.
            using (var cmd = connectionContainer.Connection.CreateCommand())
            {
                cmd.CommandText = commandText;
                cmd.CommandType = commandType;
                cmd.CommandTimeout = CommandTimeout;
                // When the container has no open transaction this is null and the command runs on
                // its own.
                cmd.Transaction = connectionContainer.Transaction;
                if (parameters != null)
                {
                    foreach (var parameter in parameters)
                    {
                        // Each parameter is normalized before it is added, so callers may pass
                        // names without @ and null values.
                        cmd.Parameters.Add(Normalize(parameter));
                    }
                }
                try
                {
                    return action(cmd);
                }
                finally
                {
                    // Detaching the parameters lets the caller reuse the same SqlParameter objects
                    // in another command. A SqlParameter cannot belong to two parameter
                    // collections at once.
                    cmd.Parameters.Clear();
                }
            }
        }
    }
}
