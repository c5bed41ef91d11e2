// Stand-in for DevExpress.DataAccess.Sql.SqlDataSource (DevExpress, not served): reads/writes its XML, runs its custom SQL queries on SQL Server (SqlClient) and exposes each query's rows by the query's name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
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

        /// <summary>Runs the queries again (DevExpress rebuilds the schema by executing them).</summary>
        public void RebuildResultSchema()
        {
            Fill();
        }

        public void Fill()
        {
            var dataSet = new DataSet(Name ?? "SqlDataSource");
            using (var connection = new SqlConnection(ConnectionParameters?.GetConnectionString()))
            {
                connection.Open();
                foreach (CustomSqlQuery query in Queries)
                {
                    using (SqlCommand command = CreateCommand(connection, query))
                    using (var adapter = new SqlDataAdapter(command))
                    {
                        adapter.Fill(dataSet, query.Name);
                    }
                }
            }
            result = dataSet;
        }

        private SqlCommand CreateCommand(SqlConnection connection, CustomSqlQuery query)
        {
            var command = connection.CreateCommand();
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
                        command.Parameters.AddWithValue(name, item ?? DBNull.Value);
                    }
                    sql = sql.Replace("@" + parameter.Name, names.Count > 0 ? string.Join(", ", names) : "NULL");
                }
                else
                {
                    command.Parameters.AddWithValue("@" + parameter.Name, value ?? DBNull.Value);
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
