/*
 * Both data paths the products module uses end in Query or ScalarOf: the helper's procedure calls
 * and EF Core's ADO.NET commands. One set of canned answers therefore serves both paths. An answer
 * is found by exact name first, then by the first key contained in the text, so a test can key a
 * long SQL batch by a fragment. Query builds a DataTable from the anonymous objects an answer
 * returns, using the first row's properties as columns. Tests set answers, run a controller, then
 * read Calls; Reset clears all three collections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using PrilaDex.WebAPI.DAL.Interfaces;

namespace PrilaDex.WebAPI.Module.Products.Tests
{
    /// <summary>
    /// The ERP database replaced at its seams: ISQLHelper (stored procedures and SQL text) and an ADO.NET connection for EF Core.
    /// Rows are answered per procedure name (or a fragment of the SQL text); every call is recorded with its parameters.
    /// </summary>
    public class FakeDatabase : ISQLHelper, IConnectionContainer
    {
        /// <summary>
        /// Each answer receives the call's parameters, so rows can be computed from them; an answer
        /// returning null yields an empty table.
        /// </summary>
        public readonly Dictionary<string, Func<IDictionary<string, object>, IEnumerable<object>>> Rows = new Dictionary<string, Func<IDictionary<string, object>, IEnumerable<object>>>();
        /// <summary>
        /// Answers for single values; for example, an answer of p =&gt; p["ProductOid"] echoes the
        /// id it is asked about.
        /// </summary>
        public readonly Dictionary<string, Func<IDictionary<string, object>, object>> Scalars = new Dictionary<string, Func<IDictionary<string, object>, object>>();
        /// <summary>
        /// Every helper call and every EF command, in order, with its parameters.
        /// </summary>
        public readonly List<(string Name, IDictionary<string, object> Parameters)> Calls = new List<(string, IDictionary<string, object>)>();

        public void Reset() { Rows.Clear(); Scalars.Clear(); Calls.Clear(); }
        public void Set(string name, params object[] rows) => Rows[name] = _ => rows;
        public void Scalar(string name, object value) => Scalars[name] = _ => value;
        /// <summary>
        /// Parameters of the latest call with exactly this name; Last throws when no such call was
        /// recorded.
        /// </summary>
        public IDictionary<string, object> Call(string name) => Calls.Last(c => c.Name == name).Parameters;

        private static IDictionary<string, object> Params(IEnumerable<DbParameter> parameters) =>
            (parameters ?? Enumerable.Empty<DbParameter>()).ToDictionary(p => p.ParameterName.TrimStart('@'), p => p.Value, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// An exact key wins; otherwise the first key in dictionary order that is a substring of
        /// the text, e.g. "IsExistByOid" answers "dbo.essp_WS_Products_IsExistByOid". Null when
        /// nothing matches.
        /// </summary>
        private Func<IDictionary<string, object>, T> Find<T>(Dictionary<string, Func<IDictionary<string, object>, T>> answers, string text) =>
            answers.TryGetValue(text, out var answer) ? answer : answers.Where(a => text.Contains(a.Key)).Select(a => a.Value).FirstOrDefault();

        public DataTable Query(string text, IDictionary<string, object> parameters)
        {
            Calls.Add((text, parameters));
            var table = new DataTable("A");
            // No answer, or an answer returning null, gives an empty list and so a table with no
            // columns.
            var rows = Find(Rows, text)?.Invoke(parameters)?.ToList() ?? new List<object>();
            // Columns come from the first row's type alone. Nullable properties become columns of
            // the underlying type, because a DataTable column cannot hold Nullable<T>, and null
            // values are stored as DBNull.
            var properties = rows.FirstOrDefault()?.GetType().GetProperties() ?? new System.Reflection.PropertyInfo[0];
            foreach (var p in properties)
                table.Columns.Add(p.Name, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType);
            foreach (var row in rows)
                table.Rows.Add(properties.Select(p => p.GetValue(row) ?? DBNull.Value).ToArray());
            return table;
        }

        private object ScalarOf(string name, IEnumerable<DbParameter> parameters)
        {
            var values = Params(parameters);
            Calls.Add((name, values));
            // Null when no answer matches; ExecuteSPInt turns that into 0 and ExecuteSPString into
            // null.
            return Find(Scalars, name)?.Invoke(values);
        }

        private DataSet DataSet(string text, IEnumerable<DbParameter> parameters, string tableName)
        {
            // Parameters are converted before Query, so calls from the helper path are recorded in
            // the same shape as EF commands.
            var table = Query(text, Params(parameters));
            table.TableName = tableName;
            var set = new DataSet();
            set.Tables.Add(table);
            return set;
        }

        /// <summary>
        /// Recorded only; commands are never matched against Rows.
        /// </summary>
        public void ExecuteCommand(string sqlText) => Calls.Add((sqlText, new Dictionary<string, object>()));
        public void ExecuteSP(string procedureName, List<SqlParameter> parameters) => Calls.Add((procedureName, Params(parameters)));
        public int ExecuteSPInt(string procedureName) => ExecuteSPInt(procedureName, null);
        /// <summary>
        /// Convert.ToInt32 accepts any convertible answer, such as a boxed int echoed back from a
        /// parameter.
        /// </summary>
        public int ExecuteSPInt(string procedureName, List<SqlParameter> parameters) => Convert.ToInt32(ScalarOf(procedureName, parameters) ?? 0);
        public string ExecuteSPString(string procedureName, List<SqlParameter> parameters) => ScalarOf(procedureName, parameters)?.ToString();
        /// <summary>
        /// The caller's table name replaces the "A" that Query assigns.
        /// </summary>
        public DataSet GetDataSet(string procedureName, string tableName) => DataSet(procedureName, null, tableName);
        public DataSet GetDataSet(string procedureName, List<SqlParameter> parameters, string tableName) => DataSet(procedureName, parameters, tableName);
        public DataSet GetDataSetCommand(string sqlText, string tableName) => DataSet(sqlText, null, tableName);

        /// <summary>
        /// Explicit and null; EF Core gets its connection from CreateConnection instead.
        /// </summary>
        SqlConnection IConnectionContainer.Connection => null;
        public SqlTransaction Transaction { get; set; }
        public void Dispose() { }

        /// <summary>ADO.NET connection for EF Core (UseSqlServer(connection)): commands answered like the procedures above.</summary>
        public DbConnection CreateConnection() => new FakeConnection(this);

        private class FakeConnection : DbConnection
        {
            private readonly FakeDatabase db;
            private ConnectionState state = ConnectionState.Open; // open already: EF Core neither opens nor closes it (its async close path cannot start under Mono)
            public FakeConnection(FakeDatabase db) { this.db = db; }
            public override string ConnectionString { get; set; } = "Data Source=localhost;Initial Catalog=ERP;Connect Timeout=1";
            public override string Database => "ERP";
            public override string DataSource => "localhost";
            public override string ServerVersion => "13.0.0";
            public override ConnectionState State => state;
            public override void ChangeDatabase(string databaseName) { }
            public override void Close() => state = ConnectionState.Closed;
            public override void Open() => state = ConnectionState.Open;
            /// <summary>
            /// Beginning a transaction throws, so any path that opens one fails under this fake.
            /// </summary>
            protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => throw new NotSupportedException();
            /// <summary>
            /// Every command is bound to this connection and shares the parent's answers and call
            /// log.
            /// </summary>
            protected override DbCommand CreateDbCommand() => new Command(db) { Connection = this };
        }

        private class Command : DbCommand
        {
            private readonly FakeDatabase db;
            private readonly ParameterList parameters = new ParameterList();
            public Command(FakeDatabase db) { this.db = db; }
            public override string CommandText { get; set; }
            public override int CommandTimeout { get; set; }
            public override CommandType CommandType { get; set; }
            public override bool DesignTimeVisible { get; set; }
            public override UpdateRowSource UpdatedRowSource { get; set; }
            protected override DbConnection DbConnection { get; set; }
            protected override DbParameterCollection DbParameterCollection => parameters;
            protected override DbTransaction DbTransaction { get; set; }
            public override void Cancel() { }
            public override void Prepare() { }
            /// <summary>
            /// Non-queries are logged but never looked up, and always report one affected row.
            /// </summary>
            public override int ExecuteNonQuery() { db.Calls.Add((CommandText, Params(parameters.Items))); return 1; }
            /// <summary>
            /// First column of the first row, or null when the answer gives no rows.
            /// </summary>
            public override object ExecuteScalar() => Read().Rows.Cast<DataRow>().FirstOrDefault()?[0];
            /// <summary>
            /// Creates Microsoft.Data.SqlClient parameters, the kind EF Core's SQL Server provider
            /// sets on its commands.
            /// </summary>
            protected override DbParameter CreateDbParameter() => new Microsoft.Data.SqlClient.SqlParameter();
            protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => Read().CreateDataReader();
            /// <summary>
            /// Reads go through Query, so command text is matched and logged exactly like a
            /// procedure name.
            /// </summary>
            private DataTable Read() => db.Query(CommandText, Params(parameters.Items));
        }

        private class ParameterList : DbParameterCollection
        {
            public readonly List<DbParameter> Items = new List<DbParameter>();
            public override int Count => Items.Count;
            public override object SyncRoot => Items;
            public override int Add(object value) { Items.Add((DbParameter)value); return Items.Count - 1; }
            public override void AddRange(Array values) { foreach (var v in values) Add(v); }
            public override void Clear() => Items.Clear();
            public override bool Contains(object value) => Items.Contains((DbParameter)value);
            public override bool Contains(string value) => IndexOf(value) >= 0;
            public override void CopyTo(Array array, int index) => ((ICollection)Items).CopyTo(array, index);
            public override IEnumerator GetEnumerator() => Items.GetEnumerator();
            public override int IndexOf(object value) => Items.IndexOf((DbParameter)value);
            /// <summary>
            /// Exact, case-sensitive match including any @, unlike Params; a missing name gives -1,
            /// which the name-based accessors pass on to the list.
            /// </summary>
            public override int IndexOf(string parameterName) => Items.FindIndex(p => p.ParameterName == parameterName);
            public override void Insert(int index, object value) => Items.Insert(index, (DbParameter)value);
            public override void Remove(object value) => Items.Remove((DbParameter)value);
            public override void RemoveAt(int index) => Items.RemoveAt(index);
            public override void RemoveAt(string parameterName) => RemoveAt(IndexOf(parameterName));
            protected override DbParameter GetParameter(int index) => Items[index];
            protected override DbParameter GetParameter(string parameterName) => Items[IndexOf(parameterName)];
            protected override void SetParameter(int index, DbParameter value) => Items[index] = value;
            protected override void SetParameter(string parameterName, DbParameter value) => Items[IndexOf(parameterName)] = value;
        }
    }
}
