using System;

namespace PrilaDex.WebAPI.Attributes
{
    /// <summary>
    /// Wskazuje tabelę (schemat.tabela), na której założony jest trigger synchronizacji przyrostowej o nazwie wartości enuma.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class SyncTriggerAttribute : Attribute
    {
        public SyncTriggerAttribute(string schemeName, string tableName)
        {
            SchemeName = schemeName;
            TableName = tableName;
        }

        public string SchemeName { get; }

        public string TableName { get; }
    }
}
