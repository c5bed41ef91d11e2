/*
 * Lists the application users of the running module as ApplicationInformation entries.
 * SessionsController checks incoming GUIDs against this list. The module is HMF when HMF_Run is
 * set, otherwise FKF.
 */
using System.Collections.Generic;
using System.Linq;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Base.Objects;
using PrilaDex.WebAPI.Core.Interfaces;
using PrilaDex.WebAPI.Objects;

namespace PrilaDex.WebAPI.Services
{
    /// <summary>
    /// Użytkownicy aplikacji (login, ApplicationGUID) uruchomionego modułu ERP (HMF albo FKF) z sekcji ApplicationUsers WebAPI.config.
    /// </summary>
    public class ApplicationInformationProvider : IApplicationInformationProvider
    {
        private readonly ISettingsProvider _settingsProvider;
        private readonly ICommonSettingsProvider _commonSettingsProvider;

        public ApplicationInformationProvider(ISettingsProvider settingsProvider, ICommonSettingsProvider commonSettingsProvider)
        {
            _settingsProvider = settingsProvider;
            _commonSettingsProvider = commonSettingsProvider;
        }

        public IEnumerable<ApplicationInformation> AppsInfo()
        {
            var module = _commonSettingsProvider.HMF_Run ? "HMF" : "FKF";
            // A null result from the settings provider gives an empty list. Every call builds
            // fresh entries, and each gets a new random Id in the ApplicationUserInformation
            // constructor, so the Ids differ from one call to the next.
            return (_settingsProvider.GetUserInformations(module) ?? new List<UserInformation>())
                .Select(x => new ApplicationUserInformation(x.Login, x.ApplicationGuid))
                .ToList();
        }
    }
}
