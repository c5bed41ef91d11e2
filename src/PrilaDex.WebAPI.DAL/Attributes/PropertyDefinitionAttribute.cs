using System;
using System.Data;

namespace PrilaDex.WebAPI.DAL.Attributes
{
    /// <summary>
    /// Definicja kolumny dla właściwości modelu, gdy nazwa kolumny różni się od nazwy właściwości.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class PropertyDefinitionAttribute : Attribute
    {
        public string FieldName { get; set; }

        public SqlDbType Type { get; set; } = SqlDbType.Variant;
    }
}
