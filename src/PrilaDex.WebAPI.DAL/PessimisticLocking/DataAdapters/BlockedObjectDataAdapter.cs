/*
 * Runs raw SQL against the lock table named by BlockedObjectModel's class definition, by default
 * dbo.WS_BlockedObjects.
 */
using PrilaDex.WebAPI.DAL.Adapters;
using PrilaDex.WebAPI.DAL.Interfaces;
using PrilaDex.WebAPI.DAL.PessimisticLocking.Objects;
using Unity;

namespace PrilaDex.WebAPI.DAL.PessimisticLocking.DataAdapters
{
    /// <summary>
    /// Blokady obiektów domeny.
    /// </summary>
    public class BlockedObjectDataAdapter : BaseReadOnlyDataAdapter<BlockedObjectModel>
    {
        public BlockedObjectDataAdapter(IUnityContainer unityContainer, ISQLHelper sqlHelper)
            : base(unityContainer, sqlHelper)
        {
        }

        /// <summary>Usuwa wszystkie blokady założone przez sesje WebAPI.</summary>
        public void DeleteSessionLocks()
        {
            // The OBJECT_ID check turns the batch into a no-op when the table does not exist yet.
            // Rows with a NULL SessionGuid are kept.
            SQLHelper.ExecuteCommand($"IF OBJECT_ID(N'[{ClassDefinition.Schema}].[{ClassDefinition.TableName}]', N'U') IS NOT NULL " +
                $"DELETE FROM [{ClassDefinition.Schema}].[{ClassDefinition.TableName}] WHERE [SessionGuid] IS NOT NULL;");
        }
    }
}
