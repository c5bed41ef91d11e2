/*
 * Registers lock type names for one database kind. Initialize walks every IBlockedTypesModule
 * resolved from the container and skips modules bound to the other kind. It stores each remaining
 * type's full name through BlockedObjectTypesDataAdapter.
 */
using System.Linq;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.DAL.PessimisticLocking.DataAdapters;
using PrilaDex.WebAPI.DAL.PessimisticLocking.Interfaces;
using PrilaDex.WebAPI.DAL.SQLCreator.Interfaces;
using Unity;

namespace PrilaDex.WebAPI.DAL.PessimisticLocking.Services
{
    /// <summary>
    /// Uzupełnia tabelę typów blokad typami zgłoszonymi przez zarejestrowane moduły (<see cref="IBlockedTypesModule"/>).
    /// </summary>
    public class BlockedObjectsModuleLoader
    {
        private readonly IUnityContainer unityContainer;
        private readonly BlockedObjectTypesDataAdapter blockedObjectTypesDataAdapter;
        private readonly ILogService logService;

        public BlockedObjectsModuleLoader(IUnityContainer unityContainer, BlockedObjectTypesDataAdapter blockedObjectTypesDataAdapter, ILogService logService)
        {
            this.unityContainer = unityContainer;
            this.blockedObjectTypesDataAdapter = blockedObjectTypesDataAdapter;
            this.logService = logService;
        }

        public void Initialize(enumSQLModuleType type)
        {
            foreach (var module in unityContainer.ResolveAll<IBlockedTypesModule>())
            {
                // Only a module that is also an ISQLModule of type HM or FK is filtered; modules
                // without ISQLModule or of another type are always processed. With type FK, for
                // example, an HM module is skipped, while an FK module and a plain module are
                // processed.
                if (module is ISQLModule sqlModule && (sqlModule.Type == enumSQLModuleType.HM || sqlModule.Type == enumSQLModuleType.FK) && sqlModule.Type != type)
                {
                    continue;
                }

                // A null BlockedTypes counts as empty. Duplicate names are harmless because
                // Register skips names already stored.
                foreach (var blockedType in module.BlockedTypes ?? Enumerable.Empty<System.Type>())
                {
                    logService?.Debug($"Rejestracja typu blokad {blockedType.FullName}");
                    blockedObjectTypesDataAdapter.Register(blockedType.FullName);
                }
            }
        }
    }
}
