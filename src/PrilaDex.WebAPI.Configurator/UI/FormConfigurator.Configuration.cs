/*
 * Validates, saves and loads the WebAPI service configuration behind the configurator form, moving
 * values between form fields and an XML RootElement. loadConfiguration reads the XML file into
 * rootElement, fills the form fields and binds the user, endpoint and feature lists to their
 * grids, and hands module settings to each entry in _modules. saveConfiguration commits pending
 * grid edits, runs validate, builds a new RootElement from the fields, carries over unmatched
 * module settings from the previous one, writes the file and then replaces rootElement.
 * validateRun works on the saved rootElement, so it sees endpoints as last saved or loaded, not
 * unsaved grid edits.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceProcess;
using DevExpress.XtraEditors;
using Microsoft.Extensions.Configuration;
using PrilaDex.WebAPI.Configurator.Interfaces;
using PrilaDex.WebAPI.Configurator.Models;
using PrilaDex.WebAPI.Core.Helpers;
using PrilaDex.WebAPI.XmlConfig.Objects;

namespace PrilaDex.WebAPI.Configurator.UI
{
    /// <summary>
    /// Konfigurator WebApi
    /// </summary>
    public partial class FormConfigurator : XtraForm
    {
        #region Validation

        /// <summary>
        /// Checks every rule and queues a message for each failure rather than stopping at the
        /// first, so the user sees all problems at once; returns true only when no rule failed and
        /// every module's own Validate returned true.
        /// </summary>
        private bool validate()
        {
            // Cleared by any failed check and never set back to true.
            bool valid = true;

            //Wspólne wymagane pola
            if (_endpoints == null || _endpoints.Count == 0 || _endpoints.Any(x => string.IsNullOrEmpty(x.Address)))
            {
                valid = false;
                _messageHelper.AddMessage("[WebAPI] Wymagane jest wskazanie przynajmniej jednego aresu sieciowego (endpoint), na którym ma zostać uruchomiona usługa WebAPI.");
            }
            if (string.IsNullOrEmpty(mServiceName))
            {
                valid = false;
                _messageHelper.AddMessage("[WebAPI] Pole 'Nazwa usługi' jest wymagane.");
            }
            // Handel and FK are mutually exclusive; this is reported here, and the per-module
            // checks below still run for whichever flags are set.
            if (hRun && fRun)
            {
                valid = false;
                _messageHelper.AddMessage("[WebAPI] Uruchomienie jednocześnie modułu Handel i FK jest niemożliwe.");
            }

            //HM
            if (hRun)
            {
                if (string.IsNullOrEmpty(hServer))
                {
                    valid = false;
                    _messageHelper.AddMessage("[Handel] Pole 'Serwer SQL' jest wymagane.");
                }
                if (string.IsNullOrEmpty(hDatabase))
                {
                    valid = false;
                    _messageHelper.AddMessage("[Handel] Pole 'Nazwa bazy danych' jest wymagane.");
                }
                if (string.IsNullOrEmpty(hDatabaseLogin))
                {
                    valid = false;
                    _messageHelper.AddMessage("[Handel] Pole 'Login użytkownika bazodanowego' jest wymagane.");
                }
                if (string.IsNullOrEmpty(hDatabasePassword))
                {
                    valid = false;
                    _messageHelper.AddMessage("[Handel] Pole 'Hasło użytkownika bazodanowego' jest wymagane.");
                }
                // A null or empty list is reported once; the uniqueness and per-user checks below
                // run only when at least one user exists.
                if (_hUsers == null || _hUsers.Count == 0)
                {
                    valid = false;
                    _messageHelper.AddMessage("[Handel] Wymagane jest wskazanie przynajmniej jednego użytkownika Symfonii przeznaczonego do uruchomienia COM Handlu przez WebAPI.");
                }
                else
                {
                    // Tokens are grouped case-insensitively, so "abc" and "ABC" count as
                    // duplicates; users with a null token form one group with a null key, so two
                    // such users are also reported here.
                    if (_hUsers.GroupBy(x => x.Token?.ToUpperInvariant()).Any(x => x.Count() > 1))
                    {
                        valid = false;
                        _messageHelper.AddMessage("[Handel] Wartość pola 'Token autoryzacji WebAPI' musi być unikalna dla każdego ze wskazanych użytkowników Symfonii.");
                    }
                    // One-based position of the user in the grid, used only to name the offending
                    // row in the message, e.g. the third row is reported as "nr 3".
                    int userLp = 1;
                    foreach (var user in _hUsers)
                    {
                        if (string.IsNullOrEmpty(user.UserLogin))
                        {
                            valid = false;
                            _messageHelper.AddMessage(string.Format("[Handel] Użytkownik nr {0} - pole 'Login' jest wymagane.", userLp));
                        }
                        // A token must parse as a GUID; the parsed value itself is not used.
                        if (string.IsNullOrEmpty(user.Token) || !Guid.TryParse(user.Token, out Guid tokenGuid))
                        {
                            valid = false;
                            _messageHelper.AddMessage(string.Format("[Handel] Użytkownik nr {0} - wartość pola 'Token autoryzacji WebAPI' nie jest poprawnym numerem GUID.", userLp));
                        }
                        userLp++;
                    }
                }
                // The install folder is required only when Handel is enabled; loadConfiguration
                // pre-fills it from _hmInstallPath when the file has no value.
                if (string.IsNullOrEmpty(LorvomexSerpInstallDirProperty))
                {
                    valid = false;
                    _messageHelper.AddMessage("[Handel] Pole 'Lokalizacja folderu instalacji Lorvomex SERP' jest wymagane.");
                }
            }

            //FK
            if (fRun)
            {
                if (string.IsNullOrEmpty(fServer))
                {
                    valid = false;
                    _messageHelper.AddMessage("[FK] Pole 'Serwer SQL' jest wymagane.");
                }
                if (string.IsNullOrEmpty(fDatabase))
                {
                    valid = false;
                    _messageHelper.AddMessage("[FK] Pole 'Nazwa bazy danych' jest wymagane.");
                }
                if (string.IsNullOrEmpty(fDatabaseLogin))
                {
                    valid = false;
                    _messageHelper.AddMessage("[FK] Pole 'Login użytkownika bazodanowego' jest wymagane.");
                }
                if (string.IsNullOrEmpty(fDatabasePassword))
                {
                    valid = false;
                    _messageHelper.AddMessage("[FK] Pole 'Hasło użytkownika bazodanowego' jest wymagane.");
                }
                if (_fUsers == null || _fUsers.Count == 0)
                {
                    valid = false;
                    _messageHelper.AddMessage("[FK] Wymagane jest wskazanie przynajmniej jednego użytkownika Symfonii przeznaczonego do uruchomienia ITG przez WebAPI.");
                }
                else
                {
                    if (_fUsers.GroupBy(x => x.Token?.ToUpperInvariant()).Any(x => x.Count() > 1))
                    {
                        valid = false;
                        _messageHelper.AddMessage("[FK] Wartość pola 'Token autoryzacji WebAPI' musi być unikalna dla każdego ze wskazanych użytkowników Symfonii.");
                    }
                    int userLp = 1;
                    foreach (var user in _fUsers)
                    {
                        if (string.IsNullOrEmpty(user.UserLogin))
                        {
                            valid = false;
                            _messageHelper.AddMessage(string.Format("[FK] Użytkownik nr {0} - pole 'Login' jest wymagane.", userLp));
                        }
                        if (string.IsNullOrEmpty(user.Token) || !Guid.TryParse(user.Token, out Guid tokenGuid))
                        {
                            valid = false;
                            _messageHelper.AddMessage(string.Format("[FK] Użytkownik nr {0} - wartość pola 'Token autoryzacji WebAPI' nie jest poprawnym numerem GUID.", userLp));
                        }
                        userLp++;
                    }
                }
            }
            foreach (var module in _modules)
            {
                // Validate is called before the && so that each module runs its own checks and
                // adds its messages even after an earlier failure.
                valid = module.Value.Validate() && valid;
            }

            return valid;
        }

        #region Options validation

        /// <summary>
        /// Returns false only when some endpoint is an IP literal not found among the machine's
        /// IPv4 addresses and the user answers No; "localhost" and addresses that do not parse as
        /// IP, such as host names, are never questioned.
        /// </summary>
        private bool validateRun()
        {
            // valid records whether every checked endpoint is local; result is what the caller
            // gets and changes only through the user's answer.
            bool valid = true;
            bool result = true;

            //Jeżeli endpoint nie jest adresem IP należacym do interfejsu sieciowego, to wyswietl zapytanie

            _networkService.TryGetIPv4Addresses(out List<string> ip4Addresses);
            // Endpoints come from rootElement, so this reflects the configuration as last loaded
            // or saved.
            var localEndpoints = _configuratorService.GetEndpoints(ref rootElement);
            foreach (var localEndpoint in localEndpoints)
            {
                if (!("localhost".Equals(localEndpoint.Address)))
                {
                    if (System.Net.IPAddress.TryParse(localEndpoint.Address, out _))
                    {
                        valid = valid && ip4Addresses.Contains(localEndpoint.Address);
                    }
                }
            }
            if (!valid)
            {
                if (XtraMessageBox.Show("W konfiguracji znajdują się endpoint'y, które nie są adresami interfejsów sieciowych maszyny. Czy chcesz uruchomić WebAPI?", "Pytanie", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                {
                    result = false;
                }
            }
            return result;
        }

        #endregion

        #endregion

        #region Configuration

        /// <summary>
        /// Returns false without writing anything when validate fails; otherwise writes the file,
        /// makes the new element current and returns true.
        /// </summary>
        private bool saveConfiguration()
        {
            // PostEditor commits any value still open in a cell editor to the bound data, so the
            // fields and lists that validate reads include the last edit; without it a value typed
            // but not yet confirmed would be ignored.
            gridViewUrls.PostEditor();
            advBandedGridViewFkfUsers.PostEditor();
            advBandedGridViewHmfUsers.PostEditor();
            advBandedGridViewExperimentalFeatures.PostEditor();
            advBandedGridViewLicenseSelection.PostEditor();
            vGridControlFkfSettings.PostEditor();
            vGridControlHmfSettings.PostEditor();
            vGridControlMainSettings.PostEditor();
            // The queued validation messages are left for the caller to show.
            if (!validate())
            {
                return false;
            }

            // The task is stored in a field and not awaited here, so it runs while the XML is
            // built and written.
            _saveDefaultCurrencyRatesTask = SaveDefaultCurrencyRatesAsync();

            // Built from scratch rather than edited in place, so settings no longer present in the
            // form disappear unless carried over below.
            RootElement newRootElement = new RootElement()
            {
                MainSettings = new List<SettingBase>(),
                ModuleSettings = new List<SettingBase>(),
                ApplicationUsers = new List<ApplicationUser>(),
                ExperimentalFeatures = new List<FeatureFlagSetting>()
            };

            // Each endpoint row becomes a separate "AddressMapping" main setting holding its full
            // text.
            newRootElement.MainSettings.AddRange(_endpoints.ConvertAll(x => new Setting() { Key = "AddressMapping", Value = x.FullText }));
            _configuratorService.AddMainSettings(ref newRootElement, SERVICE_NAME, mServiceName);
            // Numeric, boolean and time values are stored as their ToString text.
            _configuratorService.AddMainSettings(ref newRootElement, SESSION_IDLE_TIMEOUT_MINUTES, mSessionLength.ToString());
            _configuratorService.AddMainSettings(ref newRootElement, DICTIONARY_BUFFER_REFRESH_RATE_MINUTES, mDictionaryBufferRefreshRate.ToString());
            _configuratorService.AddMainSettings(ref newRootElement, CLASSIFICATION_BUFFER_REFRESH_RATE_MINUTES, mClassificationBufferRefreshRate.ToString());
            _configuratorService.AddMainSettings(ref newRootElement, EnableSwaggerUi, EnableSwaggerUiProperty.ToString());
            _configuratorService.AddMainSettings(ref newRootElement, IS_UPDATE_CURRENCY_RATES_ENABLED, IsUpdateCurrencyRatesEnabledProperty.ToString());
            _configuratorService.AddMainSettings(ref newRootElement, UPDATE_CURRENCY_RATES_TIME, UpdateCurrencyRatesTimeProperty.ToString());
            _configuratorService.AddMainSettings(ref newRootElement, ShowExperimentalFeatures, ShowExperimentalFeaturesProperty.ToString());

            // Both Handel and FK settings are written whatever the Run flags are, so a disabled
            // module keeps its connection data.
            _configuratorService.AddModuleSettings(ref newRootElement, HMF, SERVER, hServer);
            _configuratorService.AddModuleSettings(ref newRootElement, HMF, DATABASE, hDatabase);
            _configuratorService.AddModuleSettings(ref newRootElement, HMF, DATABASE_LOGIN, hDatabaseLogin);
            // Database passwords are passed through _passwordEncrypter before storage;
            // loadConfiguration reverses this with Decrypt.
            _configuratorService.AddModuleSettings(ref newRootElement, HMF, DATABASE_PASSWORD, _passwordEncrypter.Encrypt(hDatabasePassword));
            _configuratorService.AddModuleSettings(ref newRootElement, HMF, WATCHDOG, hWatchdog.ToString());
            _configuratorService.AddModuleSettings(ref newRootElement, HMF, WORK_MODE, hWorkMode.ToString());
            _configuratorService.AddModuleSettings(ref newRootElement, HMF, WATCHDOG_INTERVAL_SECONDS, hWatchdogInterval.ToString());
            _configuratorService.AddModuleSettings(ref newRootElement, HMF, WATCHDOG_MAX_REALIZATION_TIME_SECONDS, hMaxRealizationTime.ToString());
            _configuratorService.AddModuleSettings(ref newRootElement, HMF, WATCHDOG_MAX_PING_TIME_SECONDS, hMaxPingTime.ToString());
            _configuratorService.AddModuleSettings(ref newRootElement, HMF, WATCHDOG_RETRY_RUN_SECONDS, hRetryRun.ToString());
            _configuratorService.AddModuleSettings(ref newRootElement, HMF, WATCHDOG_BTRV_IS_FAULTY, hBtrvIsFaulty.ToString());
            _configuratorService.AddModuleSettings(ref newRootElement, HMF, DEVELOGIC, hDevelogic.ToString());
            _configuratorService.AddModuleSettings(ref newRootElement, HMF, OSS, hOss.ToString());
            _configuratorService.AddModuleSettings(ref newRootElement, HMF, LORVOMEX_SERP_INSTALL_DIR, LorvomexSerpInstallDirProperty);
            _configuratorService.AddModuleSettings(ref newRootElement, HMF, RUN, hRun.ToString());

            _configuratorService.AddModuleSettings(ref newRootElement, FKF, SERVER, fServer);
            _configuratorService.AddModuleSettings(ref newRootElement, FKF, DATABASE, fDatabase);
            _configuratorService.AddModuleSettings(ref newRootElement, FKF, DATABASE_LOGIN, fDatabaseLogin);
            _configuratorService.AddModuleSettings(ref newRootElement, FKF, DATABASE_PASSWORD, _passwordEncrypter.Encrypt(fDatabasePassword));
            _configuratorService.AddModuleSettings(ref newRootElement, FKF, WORK_MODE, fWorkMode.ToString());
            _configuratorService.AddModuleSettings(ref newRootElement, FKF, RUN, fRun.ToString());
            // The user password is replaced with an empty string when null, so Encrypt is always
            // given a string.
            foreach (var user in _hUsers)
            {
                _configuratorService.AddMultiUser(ref newRootElement, HMF, user.UserLogin, _passwordEncrypter.Encrypt(user.UserPassword ?? string.Empty), user.Token, user.InstanceNumber);
            }
            foreach (var user in _fUsers)
            {
                _configuratorService.AddMultiUser(ref newRootElement, FKF, user.UserLogin, _passwordEncrypter.Encrypt(user.UserPassword ?? string.Empty), user.Token, user.InstanceNumber);
            }

            // Save may return null, in which case that module contributes no settings.
            foreach (var module in _modules)
            {
                var settings = module.Value.Save();
                if (settings != null)
                {
                    newRootElement.ModuleSettings.AddRange(settings);
                }
            }
            // Feature flags come from the list bound to the experimental features grid.
            _configuratorService.AddExperimentalFeatures(newRootElement, _experimentalFeatures);

            //Przypisanie brakujących ustawień e-Nota
            var missingModuleSettings = rootElement.ModuleSettings
                .Where(x => !newRootElement.ModuleSettings.Exists(y => y.Key.Equals(x.Key) && y.Module.Equals(x.Module)))
                ?.ToList();
            // The Where/ToList chain already yields a list, possibly empty.
            if (missingModuleSettings != null)
            {
                // Handel and FK Login, Password and InstancesNumber entries are dropped from the
                // carried-over set, so those keys in the new element come only from what was
                // written above.
                missingModuleSettings.RemoveAll(x => (HMF.Equals(x.Module) || FKF.Equals(x.Module)) && ("Login".Equals(x.Key) || "Password".Equals(x.Key) || "InstancesNumber".Equals(x.Key)));
                // Carried-over entries are settings from the previous rootElement whose Key and
                // Module pair has no match in the new element; they are copied as they are.
                foreach (var eNotaSetting in missingModuleSettings)
                {
                    newRootElement.ModuleSettings.Add(eNotaSetting);
                }
            }

            // Writes to the path supplied by ConfigurationHelper.
            _xmlWriter.SaveDataToXml(newRootElement, ConfigurationHelper.Instance.ConfigurationFileFullPath);

            // rootElement changes only after the write returns, so if the write throws, the
            // previous element stays current.
            rootElement = newRootElement;
            return true;
        }


        /// <summary>
        /// Always leaves rootElement non-null: a missing file or a read error yields an empty
        /// RootElement, and the fields then take the defaults passed to the getters below.
        /// </summary>
        private void loadConfiguration()
        {
            rootElement = null;
            try
            {
                if (!File.Exists(ConfigurationHelper.Instance.ConfigurationFileFullPath))
                {
                    rootElement = null;
                }
                else
                {
                    // Read errors are caught below and turned into queued messages rather than
                    // propagated to the caller.
                    rootElement = _xmlReader.LoadDataFromXml<RootElement>(ConfigurationHelper.Instance.ConfigurationFileFullPath);
                }
            }
            catch (Exception ex)
            {
                _messageHelper.AddMessage("Wystąpił błąd podczas odczytu konfiguracji WebAPI.");
                _messageHelper.AddMessage(ex);
                rootElement = null;
            }
            if (rootElement == null)
            {
                // This fallback sets MainSettings, ModuleSettings and ApplicationUsers to empty
                // lists.
                rootElement = new RootElement()
                {
                    MainSettings = new List<SettingBase>(),
                    ModuleSettings = new List<SettingBase>(),
                    ApplicationUsers = new List<ApplicationUser>()
                };
            }

            // The literal passed with a key is the default argument for that setting, e.g. a
            // session length of 60 and buffer refresh rates of 7 and 8 minutes.
            mServiceName = _configuratorService.GetMainSettings(ref rootElement, SERVICE_NAME);
            mSessionLength = _configuratorService.GetMainSettings(ref rootElement, SESSION_IDLE_TIMEOUT_MINUTES, 60);
            mClassificationBufferRefreshRate = _configuratorService.GetMainSettings(ref rootElement, CLASSIFICATION_BUFFER_REFRESH_RATE_MINUTES, 7);
            mDictionaryBufferRefreshRate = _configuratorService.GetMainSettings(ref rootElement, DICTIONARY_BUFFER_REFRESH_RATE_MINUTES, 8);
            EnableSwaggerUiProperty = _configuratorService.GetMainSettings(ref rootElement, EnableSwaggerUi, false);
            ShowExperimentalFeaturesProperty = _configuratorService.GetMainSettings(ref rootElement, ShowExperimentalFeatures, false);
            IsUpdateCurrencyRatesEnabledProperty = _configuratorService.GetMainSettings(ref rootElement, IS_UPDATE_CURRENCY_RATES_ENABLED, false);
            // Default time for the currency rate update, 12:05.
            var time = new TimeSpan(12, 05, 00);
            UpdateCurrencyRatesTimeProperty = _configuratorService.GetMainSettings(ref rootElement, UPDATE_CURRENCY_RATES_TIME, time);

            hServer = _configuratorService.GetModuleSettings(ref rootElement, HMF, SERVER);
            hDatabase = _configuratorService.GetModuleSettings(ref rootElement, HMF, DATABASE);
            hDatabaseLogin = _configuratorService.GetModuleSettings(ref rootElement, HMF, DATABASE_LOGIN);
            var test = _configuratorService.GetModuleSettings(ref rootElement, HMF, DATABASE_PASSWORD);
            // Decrypt is called only for a non-empty stored value; an absent or empty password
            // becomes an empty string.
            hDatabasePassword = !string.IsNullOrEmpty(test) ? _passwordEncrypter.Decrypt(test) : string.Empty;
            // Handel is passed true as its Run default, while FK below is passed false.
            hRun = _configuratorService.GetModuleSettings(ref rootElement, HMF, RUN, true);

            hWatchdog = _configuratorService.GetModuleSettings(ref rootElement, HMF, WATCHDOG, false);
            hDevelogic = _configuratorService.GetModuleSettings(ref rootElement, HMF, DEVELOGIC, false);
            hOss = _configuratorService.GetModuleSettings(ref rootElement, HMF, OSS, false);
            hWorkMode = _configuratorService.GetModuleSettings(ref rootElement, HMF, WORK_MODE, 1);
            hWatchdogInterval = _configuratorService.GetModuleSettings(ref rootElement, HMF, WATCHDOG_INTERVAL_SECONDS, 10);
            hMaxRealizationTime = _configuratorService.GetModuleSettings(ref rootElement, HMF, WATCHDOG_MAX_REALIZATION_TIME_SECONDS, 300);
            hMaxPingTime = _configuratorService.GetModuleSettings(ref rootElement, HMF, WATCHDOG_MAX_PING_TIME_SECONDS, 10);
            hRetryRun = _configuratorService.GetModuleSettings(ref rootElement, HMF, WATCHDOG_RETRY_RUN_SECONDS, 60);
            hBtrvIsFaulty = _configuratorService.GetModuleSettings(ref rootElement, HMF, WATCHDOG_BTRV_IS_FAULTY, true);

            LorvomexSerpInstallDirProperty = _configuratorService.GetModuleSettings(ref rootElement, HMF, LORVOMEX_SERP_INSTALL_DIR);
            if (string.IsNullOrEmpty(LorvomexSerpInstallDirProperty))
            {
                // The install folder falls back to the value from _hmInstallPath when none is
                // stored.
                LorvomexSerpInstallDirProperty = _hmInstallPath.Get();
            }

            fServer = _configuratorService.GetModuleSettings(ref rootElement, FKF, SERVER);
            fDatabase = _configuratorService.GetModuleSettings(ref rootElement, FKF, DATABASE);
            fDatabaseLogin = _configuratorService.GetModuleSettings(ref rootElement, FKF, DATABASE_LOGIN);
            test = _configuratorService.GetModuleSettings(ref rootElement, FKF, DATABASE_PASSWORD);
            fDatabasePassword = !string.IsNullOrEmpty(test) ? _passwordEncrypter.Decrypt(test) : string.Empty;
            fRun = _configuratorService.GetModuleSettings(ref rootElement, FKF, RUN, false);
            fWorkMode = _configuratorService.GetModuleSettings(ref rootElement, FKF, WORK_MODE, 1);

            _hUsers = _configuratorService.GetMultiUserHm(ref rootElement);
            // The grids are bound to these lists, so grid edits change _hUsers, _fUsers,
            // _experimentalFeatures and _endpoints directly, and saveConfiguration and validate
            // read them from there.
            gridControlHmfUsers.DataSource = _hUsers;
            gridControlHmfUsers.RefreshDataSource();

            _fUsers = _configuratorService.GetMultiUserFk(ref rootElement);
            gridControlFkfUsers.DataSource = _fUsers;
            gridControlFkfUsers.RefreshDataSource();

            _experimentalFeatures = _configuratorService.GetExperimentalFeatures(rootElement);
            gridControlExperimentalFeatures.DataSource = _experimentalFeatures;
            gridControlExperimentalFeatures.RefreshDataSource();

            // Endpoints are read from the same AddressMapping entries that saveConfiguration
            // writes from this list.
            _endpoints = _configuratorService.GetEndpoints(ref rootElement);
            gridControlUrls.DataSource = _endpoints;
            gridControlUrls.RefreshDataSource();

            // Snapshot of the connection values as loaded, with null turned into an empty string.
            _previousHServer = hServer ?? string.Empty;
            _previousHDatabase = hDatabase ?? string.Empty;
            _previousHDatabaseLogin = hDatabaseLogin ?? string.Empty;
            _previousHDatabasePassword = hDatabasePassword ?? string.Empty;

            _previousFServer = fServer ?? string.Empty;
            _previousFDatabase = fDatabase ?? string.Empty;
            _previousFDatabaseLogin = fDatabaseLogin ?? string.Empty;
            _previousFDatabasePassword = fDatabasePassword ?? string.Empty;

            // Each module reads its own values from ModuleSettings of the current rootElement.
            foreach (var module in _modules)
            {
                module.Value.Load(rootElement.ModuleSettings);
            }
        }

        #endregion

        #region Inherited methods

        /// <summary>
        /// Depends on ShowExperimentalFeaturesProperty, so it reflects the loaded value only when
        /// called after loadConfiguration.
        /// </summary>
        private void SetInitialViewState()
        {
            xtraTabPageExperimentalFeatures.PageVisible = ShowExperimentalFeaturesProperty;
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit dispose, not when called from a
            // finalizer, and the base class always gets the call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
