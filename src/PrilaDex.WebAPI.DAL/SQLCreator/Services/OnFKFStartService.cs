/*
 * Finanse i Księgowość variant of the startup user check. It only supplies "FKF" as the prefix of
 * warning messages; the base class does all the checking.
 */
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.DAL.SQLCreator.DataAdapters;

namespace PrilaDex.WebAPI.DAL.SQLCreator.Services
{
    /// <summary>Czynności startowe bazy danych programu Finanse i Księgowość.</summary>
    public class OnFKFStartService : OnStartService
    {
        public OnFKFStartService(UserDataAdapter userDataAdapter, ILogService logService)
            : base(userDataAdapter, logService)
        {
        }

        protected override string ModuleCode => "FKF";
    }
}
