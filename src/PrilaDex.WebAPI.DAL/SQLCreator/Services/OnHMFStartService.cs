/*
 * Handel variant of the startup user check. It only supplies "HMF" as the prefix of warning
 * messages; the checking itself lives in the base class.
 */
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.DAL.SQLCreator.DataAdapters;

namespace PrilaDex.WebAPI.DAL.SQLCreator.Services
{
    /// <summary>Czynności startowe bazy danych programu Handel.</summary>
    public class OnHMFStartService : OnStartService
    {
        public OnHMFStartService(UserDataAdapter userDataAdapter, ILogService logService)
            : base(userDataAdapter, logService)
        {
        }

        protected override string ModuleCode => "HMF";
    }
}
