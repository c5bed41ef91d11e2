/*
 * Implements ISQLHelper by forwarding each call to SQLHelperEntityFramework with
 * SQLHelper.CommandTimeout. Calls that take System.Data.SqlClient parameters first convert them to
 * Microsoft.Data.SqlClient parameters and run on those copies. Afterwards, values of non-input
 * parameters are written back into the caller's originals, so callers read output values from
 * their own list. Text commands carry no parameters and pass through unchanged.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Lorvomex.WebApi.Infrastructure;
using PrilaDex.WebAPI.DAL.Interfaces;
using MsSqlParameter = Microsoft.Data.SqlClient.SqlParameter;
using SqlParameter = System.Data.SqlClient.SqlParameter;

namespace PrilaDex.WebAPI.DAL
{
    /// <summary>
    /// <see cref="ISQLHelper"/> nad <see cref="SQLHelperEntityFramework"/> (funkcja testowa Entity Framework).
    /// Parametry System.Data.SqlClient budowane przez moduły są przepisywane na Microsoft.Data.SqlClient.
    /// Każde wywołanie używa nowego połączenia, więc transakcja <see cref="IConnectionContainer"/> nie jest tu uwzględniana.
    /// </summary>
    public class SQLHelperEntityFrameworkAdapter : ISQLHelper
    {
        private readonly SQLHelperEntityFramework sqlHelperEntityFramework;

        public SQLHelperEntityFrameworkAdapter(SQLHelperEntityFramework sqlHelperEntityFramework)
        {
            this.sqlHelperEntityFramework = sqlHelperEntityFramework;
        }

        public void ExecuteCommand(string sqlText)
        {
            sqlHelperEntityFramework.ExecuteCommand(sqlText, SQLHelper.CommandTimeout);
        }

        public void ExecuteSP(string procedureName, List<SqlParameter> parameters)
        {
            // The wrapped helper only sees the converted array; the caller's list is updated
            // afterwards by CopyOutputValues.
            var converted = Convert(parameters);
            sqlHelperEntityFramework.ExecuteSP(procedureName, SQLHelper.CommandTimeout, converted);
            CopyOutputValues(parameters, converted);
        }

        public int ExecuteSPInt(string procedureName)
        {
            // A null list flows through: Convert yields an empty array and CopyOutputValues
            // returns at once.
            return ExecuteSPInt(procedureName, null);
        }

        public int ExecuteSPInt(string procedureName, List<SqlParameter> parameters)
        {
            var converted = Convert(parameters);
            var result = sqlHelperEntityFramework.ExecuteSPInt(procedureName, SQLHelper.CommandTimeout, converted);
            CopyOutputValues(parameters, converted);
            return result;
        }

        public string ExecuteSPString(string procedureName, List<SqlParameter> parameters)
        {
            var converted = Convert(parameters);
            var result = sqlHelperEntityFramework.ExecuteSPString(procedureName, SQLHelper.CommandTimeout, converted);
            CopyOutputValues(parameters, converted);
            return result;
        }

        public DataSet GetDataSet(string procedureName, string tableName)
        {
            return GetDataSet(procedureName, null, tableName);
        }

        public DataSet GetDataSet(string procedureName, List<SqlParameter> parameters, string tableName)
        {
            var converted = Convert(parameters);
            var result = sqlHelperEntityFramework.GetDataSet(procedureName, SQLHelper.CommandTimeout, tableName, converted);
            CopyOutputValues(parameters, converted);
            return result;
        }

        public DataSet GetDataSetCommand(string sqlText, string tableName)
        {
            return sqlHelperEntityFramework.GetDataSetCommand(sqlText, SQLHelper.CommandTimeout, tableName);
        }

        /// <summary>
        /// Przepisuje parametry System.Data.SqlClient na Microsoft.Data.SqlClient.
        /// </summary>
        public static DbParameter[] Convert(List<SqlParameter> parameters)
        {
            // Null means no parameters, and an empty array is passed on, so the wrapped helper
            // gets an array in both cases.
            if (parameters == null)
            {
                return new DbParameter[0];
            }

            return parameters.Select(p =>
            {
                // Normalize runs on each caller parameter before its properties are read, so the
                // copy is built from the normalized values.
                SQLHelper.Normalize(p);
                // Size, Precision and Scale are copied explicitly; for example, an NVarChar output
                // parameter with Size 50 keeps Size 50 on the new parameter.
                var result = new MsSqlParameter(p.ParameterName, p.SqlDbType)
                {
                    Value = p.Value,
                    Direction = p.Direction,
                    Size = p.Size,
                    Precision = p.Precision,
                    Scale = p.Scale,
                    IsNullable = p.IsNullable,
                    TypeName = p.TypeName,
                };
                // The cast makes Select yield DbParameter elements for the returned array.
                return (DbParameter)result;
            }).ToArray();
        }

        private static void CopyOutputValues(List<SqlParameter> parameters, DbParameter[] converted)
        {
            if (parameters == null)
            {
                return;
            }

            // Pairing is by index: Select keeps order and count, so converted[i] is the copy of
            // parameters[i].
            for (int i = 0; i < parameters.Count; i++)
            {
                // Output, InputOutput and ReturnValue parameters are copied back; pure inputs keep
                // the value the caller set.
                if (parameters[i].Direction != ParameterDirection.Input)
                {
                    parameters[i].Value = converted[i].Value;
                }
            }
        }
    }
}
