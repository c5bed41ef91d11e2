/*
 * Stands in for the ERP database for every path the module uses: the DAL's ISQLHelper calls, EF
 * Core through a DbConnection, and report SqlDataSources through the replaced SqlClient provider.
 * Tests register answers in Rows, keyed by a procedure name or a fragment of SQL text. Every read
 * path ends in Query, which picks the first key contained in the text, calls its function with the
 * parameters, and turns the returned dictionaries into a DataTable. Texts are appended to Calls as
 * they arrive, so tests can check what was run. Provider.Register must run before a report opens a
 * connection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using PrilaDex.WebAPI.DAL.Interfaces;

namespace Lorvomex.WebAPI.Module.RepX.Tests
{
    /// <summary>The ERP database replaced: rows per stored procedure / SQL text, for the DAL (ISQLHelper) and for EF (a DbConnection).</summary>
    public class FakeDatabase : ISQLHelper
    {
        /// <summary>Answers by procedure name or a fragment of SQL text; the parameters are passed (name without @ -> value).</summary>
        public readonly Dictionary<string, Func<IDictionary<string, object>, IEnumerable<IDictionary<string, object>>>> Rows =
            new Dictionary<string, Func<IDictionary<string, object>, IEnumerable<IDictionary<string, object>>>>();
        /// <summary>
        /// Texts in arrival order: Query adds each text it is given (so the ExecuteSP* and
        /// GetDataSet* calls and every EF read land here), and ExecuteCommand, ExecuteSP and
        /// Command.ExecuteNonQuery add theirs without reading anything.
        /// </summary>
        public readonly List<string> Calls = new List<string>();
        /// <summary>Result columns of a key, returned also when no row matches (as the database does).</summary>
        public readonly Dictionary<string, string[]> Columns = new Dictionary<string, string[]>();

        /// <summary>
        /// Replaces any earlier answer for the key. The answer ignores the parameters, so every
        /// query whose text contains the key gets these same rows, converted again through
        /// ToDictionary on each query.
        /// </summary>
        public void Set(string key, params object[] rows) => Rows[key] = _ => rows.Select(ToDictionary);

        /// <summary>
        /// A dictionary passes through as the same instance, which is the case for RepXFixture.Row.
        /// Any other object, such as an anonymous type, becomes a map from its public property
        /// names to their values. A null row throws when GetType is called.
        /// </summary>
        public static IDictionary<string, object> ToDictionary(object row) =>
            row as IDictionary<string, object> ?? row.GetType().GetProperties().ToDictionary(p => p.Name, p => p.GetValue(row));

        /// <summary>
        /// Column order comes from the explicit columns (EF reads by position), else from
        /// Columns[key], else from the union of the row keys in first-seen order. With no matching
        /// key and no columns the result is an empty table with no columns.
        /// </summary>
        public DataTable Query(string text, IDictionary<string, object> parameters, IList<string> columns = null)
        {
            Calls.Add(text);
            // The match is a case-insensitive substring test. For example, "exec KsefGetDocument
            // @id=101" matches the key "KsefGetDocument". When several keys match, the one
            // enumerated first wins, so keys that overlap are ambiguous.
            var key = Rows.Keys.FirstOrDefault(k => text.IndexOf(k, StringComparison.OrdinalIgnoreCase) >= 0);
            // The answer function runs once per query and is materialised here, so a lazy
            // Where/Select in a test runs against the parameters of this call.
            var rows = key == null ? new List<IDictionary<string, object>>() : Rows[key](parameters).ToList();
            // The table name "A" is only a default; AsDataSet renames the table to the caller's
            // table name.
            var table = new DataTable("A");
            foreach (var name in columns ?? (key != null && Columns.ContainsKey(key) ? Columns[key] : rows.SelectMany(r => r.Keys).Distinct().ToArray()))
            {
                // The column type is the type of the first non-null value in that column across
                // the rows, with Nullable unwrapped. If every value is null or missing, as with
                // ValidTo = null in KsefTests, the column is typed object.
                var sample = rows.Select(r => r.TryGetValue(name, out var v) ? v : null).FirstOrDefault(v => v != null);
                table.Columns.Add(name, sample is null ? typeof(object) : Nullable.GetUnderlyingType(sample.GetType()) ?? sample.GetType());
            }
            // Cells follow the table's column order. A missing key or a null value becomes DBNull,
            // and row keys that are not among the columns are dropped.
            foreach (var row in rows)
                table.Rows.Add(table.Columns.Cast<DataColumn>().Select(c => row.TryGetValue(c.ColumnName, out var v) && v != null ? v : DBNull.Value).ToArray());
            return table;
        }

        private DataSet AsDataSet(string text, IEnumerable<SqlParameter> parameters, string tableName)
        {
            var table = Query(text, (parameters ?? Enumerable.Empty<SqlParameter>()).ToDictionary(p => p.ParameterName.TrimStart('@'), p => p.Value));
            table.TableName = tableName;
            var set = new DataSet();
            set.Tables.Add(table);
            return set;
        }

        /// <summary>
        /// Both only record the text: no answer is looked up and nothing changes.
        /// </summary>
        public void ExecuteCommand(string sqlText) => Calls.Add(sqlText);
        public void ExecuteSP(string procedureName, List<SqlParameter> parameters) => Calls.Add(procedureName);
        public int ExecuteSPInt(string procedureName) => ExecuteSPInt(procedureName, null);
        /// <summary>
        /// The parameters are not passed on: the answer function receives an empty dictionary. The
        /// result is the first cell of the first row, or 0 when no row comes back.
        /// </summary>
        public int ExecuteSPInt(string procedureName, List<SqlParameter> parameters) =>
            Convert.ToInt32(Query(procedureName, new Dictionary<string, object>()).Rows.Cast<DataRow>().FirstOrDefault()?[0] ?? 0);
        /// <summary>
        /// Convert.ToString of a null or DBNull cell gives an empty string, so no row and a null
        /// value both come back as "".
        /// </summary>
        public string ExecuteSPString(string procedureName, List<SqlParameter> parameters) =>
            Convert.ToString(Query(procedureName, new Dictionary<string, object>()).Rows.Cast<DataRow>().FirstOrDefault()?[0]);
        /// <summary>
        /// All three GetDataSet forms return a DataSet holding the single Query table, named
        /// tableName.
        /// </summary>
        public DataSet GetDataSet(string procedureName, string tableName) => AsDataSet(procedureName, null, tableName);
        public DataSet GetDataSet(string procedureName, List<SqlParameter> parameters, string tableName) => AsDataSet(procedureName, parameters, tableName);
        public DataSet GetDataSetCommand(string sqlText, string tableName) => AsDataSet(sqlText, null, tableName);

        /// <summary>A connection for EF Core's SQL Server provider whose commands answer from the same rows.</summary>
        public DbConnection CreateConnection() => new Connection(this);

        /// <summary>Stands as the runtime's SQL Server provider (System.Data.SqlClient), through which report SqlDataSources open their connections:
        /// connections of the fake database. Mono lets no configuration replace a framework provider, so its row in the provider table is pointed here.</summary>
        public sealed class Provider : DbProviderFactory
        {
            /// <summary>
            /// DbProviderFactories gets a factory from its type's public static Instance field,
            /// which is why that lookup finds this object.
            /// </summary>
            public static readonly Provider Instance = new Provider();
            /// <summary>
            /// Static and process-wide, so the last Register wins. CreateConnection before any
            /// Register throws a NullReferenceException.
            /// </summary>
            private static FakeDatabase current;
            public override DbConnection CreateConnection() => current.CreateConnection();

            public static void Register(FakeDatabase db)
            {
                current = db;
                // Called only so the framework loads its provider table before the private field
                // is read below.
                DbProviderFactories.GetFactoryClasses();
                var table = (DataTable)typeof(DbProviderFactories).GetField("_providerTable", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                // The provider table's AssemblyQualifiedName column is read-only and must be
                // unlocked before the SqlClient row can be edited.
                table.Columns["AssemblyQualifiedName"].ReadOnly = false;
                // From here on, a lookup of the "System.Data.SqlClient" invariant name resolves to
                // Provider, whose connections answer from this database.
                table.Rows.Find("System.Data.SqlClient")["AssemblyQualifiedName"] = typeof(Provider).AssemblyQualifiedName;
            }
        }

        /// <summary>
        /// Open and Close only flip the reported state; no server is involved. Starting a
        /// transaction throws NotSupportedException, so code that opens an explicit transaction
        /// cannot run against it.
        /// </summary>
        private class Connection : DbConnection
        {
            private readonly FakeDatabase db;
            private ConnectionState state;
            public Connection(FakeDatabase db) { this.db = db; }
            public override string ConnectionString { get; set; } = "Data Source=fake;Initial Catalog=fake";
            public override string Database => "fake";
            public override string DataSource => "fake";
            public override string ServerVersion => "13.0.0";
            public override ConnectionState State => state;
            public override void ChangeDatabase(string databaseName) { }
            public override void Close() => state = ConnectionState.Closed;
            public override void Open() => state = ConnectionState.Open;
            protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => throw new NotSupportedException();
            /// <summary>
            /// Every command shares this connection and the same FakeDatabase rows.
            /// </summary>
            protected override DbCommand CreateDbCommand() => new Command(db) { Connection = this };
        }

        private class Command : DbCommand
        {
            private readonly FakeDatabase db;
            private readonly Parameters parameters = new Parameters();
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
            /// Records the text and reports one affected row whatever the text is; Rows is not
            /// consulted.
            /// </summary>
            public override int ExecuteNonQuery() { db.Calls.Add(CommandText); return 1; }
            /// <summary>
            /// The first cell of the first row, or null when the query gives no rows.
            /// </summary>
            public override object ExecuteScalar() => Read().Rows.Cast<DataRow>().FirstOrDefault()?[0];
            /// <summary>
            /// Parameters are Microsoft.Data.SqlClient parameters, so the EF Core SQL Server
            /// provider can fill them in.
            /// </summary>
            protected override DbParameter CreateDbParameter() => new Microsoft.Data.SqlClient.SqlParameter();
            protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => Read().CreateDataReader();

            private DataTable Read()
            {
                // an EF entity query reads by position: columns in the order of its SELECT list
                var select = Regex.Match(CommandText, @"^SELECT (TOP\(\d+\) )?(.*?)\s+FROM", RegexOptions.Singleline);
                var columns = select.Success && !CommandText.StartsWith("exec", StringComparison.OrdinalIgnoreCase)
                    ? Regex.Matches(select.Groups[2].Value, @"\[\w+\]\.\[(\w+)\]").Cast<Match>().Select(m => m.Groups[1].Value).ToList() : null;
                return db.Query(CommandText, parameters.Cast<DbParameter>().ToDictionary(p => p.ParameterName.TrimStart('@'), p => p.Value), columns);
            }
        }

        /// <summary>
        /// A plain list of parameters. Name lookups compare exactly and are case-sensitive, and an
        /// unknown name gives index -1, so reading, setting or removing by that name throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private class Parameters : DbParameterCollection
        {
            private readonly List<DbParameter> items = new List<DbParameter>();
            public override int Count => items.Count;
            public override object SyncRoot => items;
            /// <summary>
            /// Returns the new parameter's index, which is the position it was appended at.
            /// </summary>
            public override int Add(object value) { items.Add((DbParameter)value); return items.Count - 1; }
            public override void AddRange(Array values) { foreach (var v in values) Add(v); }
            public override void Clear() => items.Clear();
            public override bool Contains(object value) => items.Contains(value);
            public override bool Contains(string value) => IndexOf(value) >= 0;
            public override void CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);
            public override IEnumerator GetEnumerator() => items.GetEnumerator();
            public override int IndexOf(object value) => items.IndexOf((DbParameter)value);
            public override int IndexOf(string parameterName) => items.FindIndex(p => p.ParameterName == parameterName);
            public override void Insert(int index, object value) => items.Insert(index, (DbParameter)value);
            public override void Remove(object value) => items.Remove((DbParameter)value);
            public override void RemoveAt(int index) => items.RemoveAt(index);
            public override void RemoveAt(string parameterName) => items.RemoveAt(IndexOf(parameterName));
            protected override DbParameter GetParameter(int index) => items[index];
            protected override DbParameter GetParameter(string parameterName) => items[IndexOf(parameterName)];
            protected override void SetParameter(int index, DbParameter value) => items[index] = value;
            protected override void SetParameter(string parameterName, DbParameter value) => items[IndexOf(parameterName)] = value;
        }
    }
}
