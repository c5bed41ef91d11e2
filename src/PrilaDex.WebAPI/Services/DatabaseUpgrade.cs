/*
 * Runs start-up database preparation through three separate entry points. There is one entry point
 * each for the HM and FK module groups. Each of those loads SQL module schemas, then registers
 * lockable class definitions, then clears locks held by session users. The third, common entry
 * point applies trigger settings for incremental synchronisation and then checks permissions for
 * the configured application logins. Every step is wrapped in start and finish log entries. The
 * two module methods differ only in the module type they pass and in the log prefix.
 */
namespace PrilaDex.WebAPI.Services
{
    using System.Linq;
    using PrilaDex.WebAPI.Base.Interfaces;
    using PrilaDex.WebAPI.DAL.PessimisticLocking.Services;
    using PrilaDex.WebAPI.DAL.SQLCreator.Interfaces;
    using PrilaDex.WebAPI.Interfaces; 
    using PrilaDex.WebAPI.DAL.SQLCreator.Services;
    using Microsoft.Extensions.Logging;
    using PrilaDex.WebAPI.Base.Helpers;
    using PrilaDex.WebAPI.Core.Exceptions;
    using System.Collections.Generic;
    using PrilaDex.WebAPI.Base.Objects;

    class DatabaseUpgrade
    {        
                  
        private readonly ILogger logger; 
        private readonly SQLModuleLoader sqlModuleLoader;
        private readonly BlockedObjectsModuleLoader blockedObjectsModuleLoader;
        private readonly BlockedObjectCleaner blockedObjectCleaner;       
        private readonly IEnumerable<IModuleTriggerManager> triggers;
        private readonly IOnStartService onStartService;
        private readonly IApplicationInformationProvider applicationInformationProvider;
        public DatabaseUpgrade(ILogger logger,
            SQLModuleLoader sqlModuleLoader,
            BlockedObjectsModuleLoader blockedObjectsModuleLoader,            
            BlockedObjectCleaner blockedObjectCleaner,            
            IEnumerable<IModuleTriggerManager> triggers,
            IOnStartService onStartService,
            IApplicationInformationProvider applicationInformationProvider)
        {
            this.logger = logger;
            this.sqlModuleLoader = sqlModuleLoader;
            this.blockedObjectsModuleLoader = blockedObjectsModuleLoader;
            this.blockedObjectCleaner = blockedObjectCleaner;            
            this.triggers = triggers;
            this.onStartService = onStartService;
            this.applicationInformationProvider = applicationInformationProvider;
        }


        public void UpgradeHmDbSchema()
        {
            logger.LogInformation($"Rozpoczęto weryfikację wersji bazy danych modułów WebAPI HMF");            
            // The order is fixed: schema verification first, then the lock-table class
            // definitions, then lock cleaning.
            sqlModuleLoader.InitalizeDatabases(enumSQLModuleType.HM);
            logger.LogInformation($"Zakończono");

            logger.LogInformation($"Rozpoczęto uzupełnianie definicji klas w tabeli blokad");
            blockedObjectsModuleLoader.Initialize(enumSQLModuleType.HM);
            logger.LogInformation($"Zakończono");

            logger.LogInformation($"Rozpoczęto usuwanie blokad obiektów domeny założonych przez użytkowników sesyjnych");
            // The cleaner takes no module type, so the HM and FK paths make exactly the same call
            // here.
            blockedObjectCleaner.Clean();
            logger.LogInformation($"[HMF] Usunięto blokady obiektów domeny założone przez użytkowników sesyjnych");
            logger.LogInformation($"Zakończono");

        }

        public void UpgradeFkDbSchema()
        {
            logger.LogInformation($"Rozpoczęto weryfikację wersji bazy danych modułów WebAPI FKF");            
            sqlModuleLoader.InitalizeDatabases(enumSQLModuleType.FK);
            logger.LogInformation($"Zakończono");

            logger.LogInformation($"Rozpoczęto uzupełnianie definicji klas w tabeli blokad");
            blockedObjectsModuleLoader.Initialize(enumSQLModuleType.FK);
            logger.LogInformation($"Zakończono");

            logger.LogInformation($"Rozpoczęto usuwanie blokad obiektów domeny założonych przez użytkowników sesyjnych");
            blockedObjectCleaner.Clean();
            logger.LogInformation($"[FKF] Usunięto blokady obiektów domeny założone przez użytkowników sesyjnych");
            logger.LogInformation($"Zakończono");

        }

        public void UpgradeCommonDbSchema()
        {
            // Distinct keeps one entry per login when several applications share it. The query is
            // deferred, so Any and CheckPermissions each enumerate it again.
            var usersLoginsName = applicationInformationProvider.AppsInfo()?.Select(x => x.Login).Distinct();
            // A missing or empty application list aborts the method before any trigger or
            // permission work.
            if (usersLoginsName == null || !usersLoginsName.Any())
            {
                throw new ApplicationUsersNotDefinedException();
            }


            logger.LogInformation($"Rozpoczęto weryfikację ustawień synchronizacji przyrostowej");
            // Trigger managers run one after another, and an exception from one skips the rest and
            // the permission check.
            foreach (var trigger in triggers)
            {
                trigger.EnableDisableTriggers();   
            }
            logger.LogInformation($"Zakończono");                

            logger.LogInformation($"Rozpoczęto weryfikację uprawnień użytkowników");
            if (usersLoginsName != null)
            {
                onStartService.CheckPermissions(usersLoginsName);
                }
            logger.LogInformation($"Zakończono");
        }
    }
}
