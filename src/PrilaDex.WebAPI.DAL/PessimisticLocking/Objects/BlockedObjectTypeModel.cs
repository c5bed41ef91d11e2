using PrilaDex.WebAPI.DAL.Attributes;

namespace PrilaDex.WebAPI.DAL.PessimisticLocking.Objects
{
    /// <summary>
    /// Typ obiektu domeny, który może być blokowany (tabela dbo.WS_BlockedObjectTypes).
    /// </summary>
    [ClassDefinition(TableName = "WS_BlockedObjectTypes")]
    public class BlockedObjectTypeModel : IReadModel
    {
        public int Oid { get; set; }

        public string TypeName { get; set; }
    }
}
