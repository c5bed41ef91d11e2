// Stand-in for DevExpress.DataAccess.Sql.SqlDataSource (DevExpress, not served): reads/writes its XML, runs its custom SQL queries on SQL Server (through the ADO.NET provider registered as System.Data.SqlClient) and exposes each query's rows by the query's name, with the relations between queries.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.XtraReports.Expressions;
using DevExpress.XtraReports.UI;

namespace DevExpress.DataAccess.Sql
{
    public partial class SqlDataSource : Component, ICustomTypeDescriptor
    {
        private const string ExpressionParameterType = "DevExpress.DataAccess.Expression";
        private const string SqlServerProvider = "System.Data.SqlClient";
        private XElement otherElements = new XElement("Other");
        private DataSet result;

        public SqlDataSource()
        {
            Connection = new SqlDataConnection();
        }

        public SqlDataSource(DataConnectionParametersBase connectionParameters) : this()
        {
            Connection.ConnectionParameters = connectionParameters;
        }

        public string Name { get; set; }
        public SqlDataConnection Connection { get; private set; }
        public string ConnectionName { get => Connection.Name; set => Connection.Name = value; }
        public DataConnectionParametersBase ConnectionParameters { get => Connection.ConnectionParameters; set => Connection.ConnectionParameters = value; }
        public ConnectionOptions ConnectionOptions { get; private set; } = new ConnectionOptions();
        public List<CustomSqlQuery> Queries { get; } = new List<CustomSqlQuery>();

        /// <summary>The report whose parameters the query parameters' expressions read.</summary>
        public XtraReport Report { get; set; }

        public XElement SaveToXml()
        {
            var element = new XElement("SqlDataSource", new XAttribute("Name", Name ?? string.Empty),
                new XElement("Connection", new XAttribute("Name", ConnectionName ?? string.Empty), new XAttribute("FromAppConfig", "true")));
            foreach (CustomSqlQuery query in Queries)
            {
                element.Add(new XElement("Query", new XAttribute("Type", "CustomSqlQuery"), new XAttribute("Name", query.Name ?? string.Empty),
                    query.Parameters.Select(p => new XElement("Parameter", new XAttribute("Name", p.Name), new XAttribute("Type", p.Type ?? string.Empty), p.Value)),
                    new XElement("Sql", query.Sql)));
            }
            element.Add(otherElements.Elements());
            var options = new XElement("ConnectionOptions", new XAttribute("CloseConnection", ConnectionOptions.CloseConnection ? "true" : "false"));
            if (ConnectionOptions.DbCommandTimeout.HasValue)
            {
                options.Add(new XAttribute("DbCommandTimeout", ConnectionOptions.DbCommandTimeout.Value));
            }
            element.Add(options);
            return element;
        }

        public void LoadFromXml(XElement element)
        {
            Name = (string)element.Attribute("Name");
            Connection = new SqlDataConnection((string)element.Element("Connection")?.Attribute("Name"), ConnectionParameters);
            Queries.Clear();
            otherElements = new XElement("Other");
            foreach (XElement child in element.Elements())
            {
                // Only queries of type CustomSqlQuery are read into Queries. Any other query
                // element, such as the SelectQuery or StoredProcQuery kinds that DevExpress also
                // runs, goes into otherElements, is written back unchanged by SaveToXml and is
                // never run, so Load makes no table for it.
                if (child.Name == "Query" && (string)child.Attribute("Type") == "CustomSqlQuery")
                {
                    var query = new CustomSqlQuery { Name = (string)child.Attribute("Name"), Sql = (string)child.Element("Sql") };
                    query.Parameters.AddRange(child.Elements("Parameter").Select(p => new QueryParameter { Name = (string)p.Attribute("Name"), Type = (string)p.Attribute("Type"), Value = p.Value }));
                    Queries.Add(query);
                }
                else if (child.Name == "ConnectionOptions")
                {
                    ConnectionOptions = new ConnectionOptions
                    {
                        CloseConnection = (string)child.Attribute("CloseConnection") != "false",
                        DbCommandTimeout = (int?)child.Attribute("DbCommandTimeout")
                    };
                }
                else if (child.Name != "Connection")
                {
                    otherElements.Add(child);
                }
            }
            result = null;
        }

        /// <summary>Reads each query's columns without its rows and sets the relations (DevExpress rebuilds the schema the same way); the rows come with Fill.</summary>
        public void RebuildResultSchema()
        {
            result = Load(CommandBehavior.SchemaOnly);
        }

        /// <summary>Runs the queries with the current values of their parameters.</summary>
        public void Fill()
        {
            result = Load(CommandBehavior.Default);
        }

        private DataSet Load(CommandBehavior behavior)
        {
            var dataSet = new DataSet(Name ?? "SqlDataSource");
            // The provider is always the one registered as System.Data.SqlClient, whatever type
            // ConnectionParameters has, whereas DevExpress picks the provider from the connection
            // parameters. Other database servers therefore can't be reached through this stub.
            using (DbConnection connection = DbProviderFactories.GetFactory(SqlServerProvider).CreateConnection())
            {
                connection.ConnectionString = ConnectionParameters?.GetConnectionString();
                connection.Open();
                foreach (CustomSqlQuery query in Queries)
                {
                    using (DbCommand command = CreateCommand(connection, query))
                    using (DbDataReader reader = command.ExecuteReader(behavior))
                    {
                        DataTable table = dataSet.Tables.Add(query.Name);
                        if (behavior == CommandBehavior.SchemaOnly)
                        {
                            for (int i = 0; i < reader.FieldCount; i++)
                            {
                                table.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
                            }
                        }
                        else
                        {
                            table.Load(reader);
                        }
                    }
                }
            }
            // <Relation Master="Header" Detail="Positions"><KeyColumn Master="Id" Detail="HeaderId" /></Relation>, named "HeaderPositions" unless it has its own Name
            foreach (XElement relation in otherElements.Elements("Relation"))
            {
                DataTable master = dataSet.Tables[(string)relation.Attribute("Master")], detail = dataSet.Tables[(string)relation.Attribute("Detail")];
                List<XElement> keys = relation.Elements("KeyColumn").ToList();
                dataSet.Relations.Add((string)relation.Attribute("Name") ?? master.TableName + detail.TableName,
                    keys.Select(k => master.Columns[(string)k.Attribute("Master")]).ToArray(), keys.Select(k => detail.Columns[(string)k.Attribute("Detail")]).ToArray(), false);
            }
            return dataSet;
        }

        private DbCommand CreateCommand(DbConnection connection, CustomSqlQuery query)
        {
            DbCommand command = connection.CreateCommand();
            void AddParameter(string name, object value)
            {
                DbParameter dbParameter = command.CreateParameter();
                dbParameter.ParameterName = name;
                dbParameter.Value = value ?? DBNull.Value;
                command.Parameters.Add(dbParameter);
            }
            string sql = query.Sql;
            foreach (QueryParameter parameter in query.Parameters)
            {
                object value = GetParameterValue(parameter);
                if (value is IEnumerable values && !(value is string))
                {
                    var names = new List<string>();
                    foreach (object item in values)
                    {
                        string name = "@" + parameter.Name + "_" + names.Count;
                        names.Add(name);
                        AddParameter(name, item);
                    }
                    sql = sql.Replace("@" + parameter.Name, names.Count > 0 ? string.Join(", ", names) : "NULL");
                }
                else
                {
                    AddParameter("@" + parameter.Name, value);
                }
            }
            command.CommandText = sql;
            if (ConnectionOptions.DbCommandTimeout.HasValue)
            {
                command.CommandTimeout = ConnectionOptions.DbCommandTimeout.Value;
            }
            return command;
        }

        private object GetParameterValue(QueryParameter parameter)
        {
            string text = parameter.Value ?? string.Empty;
            if (parameter.Type == ExpressionParameterType)
            {
                // "(System.Int32[], DevExpress.DataAccess.v20.2)(?OidList)": the type prefix, then the expression
                if (text.StartsWith("(") && text.IndexOf(")(", StringComparison.Ordinal) > 0)
                {
                    text = text.Substring(text.IndexOf(")(", StringComparison.Ordinal) + 1);
                }
                return CriteriaEvaluator.Evaluate(Report, text, null);
            }
            Type type = string.IsNullOrEmpty(parameter.Type) ? typeof(string) : Type.GetType(parameter.Type) ?? typeof(string);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        /// <summary>Rows of a query (filled on first use).</summary>
        public DataView GetQueryRows(string queryName)
        {
            if (result == null)
            {
                Fill();
            }
            return result.Tables.Contains(queryName) ? result.Tables[queryName].DefaultView : null;
        }

        #region ICustomTypeDescriptor: one property per query
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() => ((ICustomTypeDescriptor)this).GetProperties(null);

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            var properties = TypeDescriptor.GetProperties(this, attributes, true).Cast<PropertyDescriptor>().ToList();
            properties.AddRange(Queries.Select(q => (PropertyDescriptor)new QueryPropertyDescriptor(q.Name)));
            return new PropertyDescriptorCollection(properties.ToArray());
        }

        AttributeCollection ICustomTypeDescriptor.GetAttributes() => TypeDescriptor.GetAttributes(this, true);
        string ICustomTypeDescriptor.GetClassName() => TypeDescriptor.GetClassName(this, true);
        string ICustomTypeDescriptor.GetComponentName() => TypeDescriptor.GetComponentName(this, true);
        TypeConverter ICustomTypeDescriptor.GetConverter() => TypeDescriptor.GetConverter(this, true);
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() => TypeDescriptor.GetDefaultEvent(this, true);
        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() => TypeDescriptor.GetDefaultProperty(this, true);
        object ICustomTypeDescriptor.GetEditor(Type editorBaseType) => TypeDescriptor.GetEditor(this, editorBaseType, true);
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents() => TypeDescriptor.GetEvents(this, true);
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) => TypeDescriptor.GetEvents(this, attributes, true);
        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) => this;

        private sealed class QueryPropertyDescriptor : PropertyDescriptor
        {
            public QueryPropertyDescriptor(string name) : base(name, null) { }
            public override Type ComponentType => typeof(SqlDataSource);
            public override bool IsReadOnly => true;
            public override Type PropertyType => typeof(DataView);
            public override bool CanResetValue(object component) => false;
            public override object GetValue(object component) => ((SqlDataSource)component).GetQueryRows(Name);
            public override void ResetValue(object component) { }
            public override void SetValue(object component, object value) { }
            public override bool ShouldSerializeValue(object component) => false;
        }
        #endregion
    }
}
