/*
 * Checks at startup that each configured application login maps to a program user. The base class
 * holds the user adapter and log service and runs the whole loop. Derived classes provide only
 * ModuleCode, which tags each warning with the module it belongs to.
 */
using System.Collections.Generic;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.DAL.SQLCreator.DataAdapters;
using PrilaDex.WebAPI.DAL.SQLCreator.Interfaces;

namespace PrilaDex.WebAPI.DAL.SQLCreator.Services
{
    /// <summary>
    /// Weryfikacja przy starcie, że każdy użytkownik aplikacji z WebAPI.config jest użytkownikiem programu.
    /// </summary>
    public abstract class OnStartService : IOnStartService
    {
        private readonly UserDataAdapter userDataAdapter;
        private readonly ILogService logService;

        protected OnStartService(UserDataAdapter userDataAdapter, ILogService logService)
        {
            this.userDataAdapter = userDataAdapter;
            this.logService = logService;
        }

        /// <summary>Kod modułu w komunikatach.</summary>
        protected abstract string ModuleCode { get; }

        public void CheckPermissions(IEnumerable<string> loginNames)
        {
            foreach (var loginName in loginNames)
            {
                // An id of zero or below counts as "no such user". The check only logs a warning
                // and never throws, so one bad login does not stop the loop or the startup.
                if (userDataAdapter.GetUserIdByLoginName(loginName) <= 0)
                {
                    // When no log service was injected, the warning is dropped silently.
                    logService?.Warn($"[{ModuleCode}] Użytkownik '{loginName}' nie istnieje w programie lub nie ma uprawnień do pracy przez WebAPI.");
                }
            }
        }
    }
}
