using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using PrilaDex.WebAPI.DAL.Attributes;
using PrilaDex.WebAPI.DAL.Interfaces;
using Unity;

namespace PrilaDex.WebAPI.DAL.Adapters
{
    /// <summary>
    /// Bazowy adapter odczytu danych: wywołuje procedury składowane / polecenia SQL przez <see cref="ISQLHelper"/>
    /// i wypełnia modele z wierszy wyniku po nazwach kolumn.
    /// </summary>
    public class BaseReadOnlyDataAdapter
    {
        private const string TableName = "A";

        public BaseReadOnlyDataAdapter(IUnityContainer unityContainer, ISQLHelper sqlHelper)
        {
            UnityContainer = unityContainer;
            SQLHelper = sqlHelper;
        }

        protected IUnityContainer UnityContainer { get; }

        protected ISQLHelper SQLHelper { get; }

        /// <summary>
        /// Lista modeli z wyniku procedury składowanej (pusta lista gdy brak wierszy).
        /// </summary>
        protected List<T> GetList<T>(string storedProcedureName, List<SqlParameter> parameters)
        {
            return Load<T>(SQLHelper.GetDataSet(storedProcedureName, parameters ?? new List<SqlParameter>(), TableName));
        }

        /// <summary>
        /// Lista modeli z wyniku polecenia SQL (wsadu lub samej nazwy procedury bez parametrów).
        /// </summary>
        protected List<T> GetList<T>(string sqlText)
        {
            return Load<T>(SQLHelper.GetDataSetCommand(sqlText, TableName));
        }

        /// <summary>
        /// Model z pierwszego wiersza wyniku procedury składowanej lub null, gdy brak wierszy.
        /// </summary>
        protected T GetObject<T>(string storedProcedureName, List<SqlParameter> parameters)
        {
            var list = GetList<T>(storedProcedureName, parameters);
            return list.Count > 0 ? list[0] : default(T);
        }

        /// <summary>
        /// Tworzy model i wypełnia jego właściwości wartościami kolumn wiersza o tej samej nazwie
        /// (lub nazwie z <see cref="PropertyDefinitionAttribute.FieldName"/>). Brakujące kolumny i wartości NULL są pomijane.
        /// </summary>
        protected T CreateAndLoad<T>(DataRow row)
        {
            var result = Activator.CreateInstance<T>();
            object boxed = result;
            foreach (var property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanWrite || property.GetIndexParameters().Length > 0)
                {
                    continue;
                }

                var definition = property.GetCustomAttribute<PropertyDefinitionAttribute>(true);
                var columnName = string.IsNullOrEmpty(definition?.FieldName) ? property.Name : definition.FieldName;
                if (!row.Table.Columns.Contains(columnName))
                {
                    continue;
                }

                var value = row[columnName];
                if (value == null || value == DBNull.Value)
                {
                    continue;
                }

                property.SetValue(boxed, ConvertValue(value, property.PropertyType));
            }
            return (T)boxed;
        }

        private List<T> Load<T>(DataSet dataSet)
        {
            var result = new List<T>();
            using (dataSet)
            {
                if (dataSet == null || !dataSet.Tables.Contains(TableName))
                {
                    return result;
                }

                foreach (DataRow row in dataSet.Tables[TableName].Rows)
                {
                    result.Add(CreateAndLoad<T>(row));
                }
            }
            return result;
        }

        private static object ConvertValue(object value, Type type)
        {
            var targetType = Nullable.GetUnderlyingType(type) ?? type;
            if (targetType.IsInstanceOfType(value))
            {
                return value;
            }
            if (targetType.IsEnum)
            {
                return value is string text
                    ? Enum.Parse(targetType, text, true)
                    : Enum.ToObject(targetType, Convert.ChangeType(value, Enum.GetUnderlyingType(targetType)));
            }
            if (targetType == typeof(Guid))
            {
                return value is byte[] bytes ? new Guid(bytes) : Guid.Parse(value.ToString());
            }
            if (targetType == typeof(bool) && value is string boolText)
            {
                return boolText.Trim() == "1" || (boolText.Trim() != "0" && bool.Parse(boolText));
            }
            if (value is IConvertible)
            {
                return Convert.ChangeType(value, targetType, System.Globalization.CultureInfo.InvariantCulture);
            }
            return TypeDescriptor.GetConverter(targetType).ConvertFrom(value);
        }
    }
}
