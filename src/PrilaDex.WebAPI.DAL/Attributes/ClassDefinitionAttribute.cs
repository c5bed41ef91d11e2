using System;

namespace PrilaDex.WebAPI.DAL.Attributes
{
    /// <summary>
    /// Definicja tabeli modelu: schemat (domyślnie dbo) i nazwa tabeli, z których budowane są nazwy procedur
    /// {Schema}.essp_{TableName}_*.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public class ClassDefinitionAttribute : Attribute
    {
        public const string DefaultSchema = "dbo";

        private string schema = DefaultSchema;

        public string TableName { get; set; }

        public string Schema
        {
            get { return schema; }
            set { schema = string.IsNullOrWhiteSpace(value) ? DefaultSchema : value; }
        }
    }
}
