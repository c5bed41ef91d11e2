/*
 * Reads and adds lock type names with direct SQL on the bracket-quoted table from
 * BlockedObjectTypeModel's class definition, instead of using the essp_ procedures.
 */
using System.Collections.Generic;
using PrilaDex.WebAPI.DAL.Adapters;
using PrilaDex.WebAPI.DAL.Interfaces;
using PrilaDex.WebAPI.DAL.PessimisticLocking.Objects;
using Unity;

namespace PrilaDex.WebAPI.DAL.PessimisticLocking.DataAdapters
{
    /// <summary>
    /// Typy obiektów domeny zarejestrowane do blokowania.
    /// </summary>
    public class BlockedObjectTypesDataAdapter : BaseReadOnlyDataAdapter<BlockedObjectTypeModel>
    {
        public BlockedObjectTypesDataAdapter(IUnityContainer unityContainer, ISQLHelper sqlHelper)
            : base(unityContainer, sqlHelper)
        {
        }

        private string Table => "[" + ClassDefinition.Schema + "].[" + ClassDefinition.TableName + "]";

        public override List<BlockedObjectTypeModel> GetList()
        {
            // Replaces the RetrieveAll procedure call. The selected columns map onto the model's
            // properties by name.
            return GetList<BlockedObjectTypeModel>($"SELECT [Oid], [TypeName] FROM {Table};");
        }

        /// <summary>Dodaje typ do tabeli typów blokad, jeśli jeszcze go nie ma.</summary>
        public void Register(string typeName)
        {
            // Doubling each apostrophe keeps the name inside the N'' literal, so A'B is written as
            // A''B.
            var name = typeName.Replace("'", "''");
            // IF NOT EXISTS keeps one row per type name when Register is called repeatedly.
            SQLHelper.ExecuteCommand($"IF NOT EXISTS (SELECT 1 FROM {Table} WHERE [TypeName] = N'{name}') INSERT INTO {Table} ([TypeName]) VALUES (N'{name}');");
        }
    }
}
