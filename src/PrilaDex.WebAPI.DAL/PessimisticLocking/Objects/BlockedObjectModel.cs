/*
 * A row of the lock table, filled by the base adapter from columns of the same name.
 */
using System;
using PrilaDex.WebAPI.DAL.Attributes;

namespace PrilaDex.WebAPI.DAL.PessimisticLocking.Objects
{
    /// <summary>
    /// Blokada obiektu domeny założona przez sesję (tabela dbo.WS_BlockedObjects).
    /// </summary>
    [ClassDefinition(TableName = "WS_BlockedObjects")]
    public class BlockedObjectModel : IReadModel
    {
        public int Oid { get; set; }

        public int TypeOid { get; set; }

        public int ObjectOid { get; set; }

        /// <summary>
        /// Nullable because a NULL column is skipped when loading. Rows with a value are the ones
        /// DeleteSessionLocks removes.
        /// </summary>
        public Guid? SessionGuid { get; set; }

        public DateTime BlockedAt { get; set; }
    }
}
