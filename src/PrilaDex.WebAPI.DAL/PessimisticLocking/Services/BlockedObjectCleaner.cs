using PrilaDex.WebAPI.DAL.PessimisticLocking.DataAdapters;

namespace PrilaDex.WebAPI.DAL.PessimisticLocking.Services
{
    /// <summary>
    /// Usuwa blokady obiektów domeny pozostawione przez sesje (przy starcie WebAPI żadna sesja jeszcze nie istnieje).
    /// </summary>
    public class BlockedObjectCleaner
    {
        private readonly BlockedObjectDataAdapter blockedObjectDataAdapter;

        public BlockedObjectCleaner(BlockedObjectDataAdapter blockedObjectDataAdapter)
        {
            this.blockedObjectDataAdapter = blockedObjectDataAdapter;
        }

        public void Clean()
        {
            blockedObjectDataAdapter.DeleteSessionLocks();
        }
    }
}
