/*
 * Maps the configurator form's editors to typed properties and starts or stops the Windows
 * service. Most properties read or write column 0 of a row in one of three vertical grids (HMF,
 * FKF, main), picked by a row-name constant. Reads cast the cell and fall back to a fixed default
 * when it is empty or holds another type. stopService and runService call the service installer
 * with a timeout and branch on the status it returns. On success they queue a caption change and
 * loadServiceState on the UI thread; on failure they close the wait form and show a message.
 */
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using System;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;

namespace PrilaDex.WebAPI.Configurator.UI
{
    public partial class FormConfigurator : XtraForm
    {
        #region Properties

        /// <summary>
        /// String cells are read with `as string`, so an empty or non-string cell gives null
        /// instead of throwing, and callers must expect null.
        /// </summary>
        private string hServer
        {
            get => vGridControlHmfSettings.GetCellValue(vGridControlHmfSettings.Rows[SERVER], 0) as string;
            set => vGridControlHmfSettings.SetCellValue(vGridControlHmfSettings.Rows[SERVER], 0, value);
        }

        private string hDatabase
        {
            get => vGridControlHmfSettings.GetCellValue(vGridControlHmfSettings.Rows[DATABASE], 0) as string;
            set => vGridControlHmfSettings.SetCellValue(vGridControlHmfSettings.Rows[DATABASE], 0, value);
        }

        private string hDatabaseLogin
        {
            get => vGridControlHmfSettings.GetCellValue(vGridControlHmfSettings.Rows[DATABASE_LOGIN], 0) as string;
            set => vGridControlHmfSettings.SetCellValue(vGridControlHmfSettings.Rows[DATABASE_LOGIN], 0, value);
        }

        private string hDatabasePassword
        {
            get => vGridControlHmfSettings.GetCellValue(vGridControlHmfSettings.Rows[DATABASE_PASSWORD], 0) as string;
            set => vGridControlHmfSettings.SetCellValue(vGridControlHmfSettings.Rows[DATABASE_PASSWORD], 0, value);
        }

        /// <summary>
        /// `as bool? ?? false` makes an empty cell, or one holding anything other than a boxed
        /// bool, read as false; the other HMF flags below follow the same rule.
        /// </summary>
        private bool hWatchdog
        {
            get => vGridControlHmfSettings.GetCellValue(vGridControlHmfSettings.Rows[WATCHDOG], 0) as bool? ?? false;
            set => vGridControlHmfSettings.SetCellValue(vGridControlHmfSettings.Rows[WATCHDOG], 0, value);
        }

        private bool hDevelogic
        {
            get => vGridControlHmfSettings.GetCellValue(vGridControlHmfSettings.Rows[DEVELOGIC], 0) as bool? ?? false;
            set => vGridControlHmfSettings.SetCellValue(vGridControlHmfSettings.Rows[DEVELOGIC], 0, value);
        }

        private bool hOss
        {
            get => vGridControlHmfSettings.GetCellValue(vGridControlHmfSettings.Rows[OSS], 0) as bool? ?? false;
            set => vGridControlHmfSettings.SetCellValue(vGridControlHmfSettings.Rows[OSS], 0, value);
        }

        private bool hB2BCStore
        {
            get => vGridControlHmfSettings.GetCellValue(vGridControlHmfSettings.Rows[B2BCSTORE], 0) as bool? ?? false;
            set => vGridControlHmfSettings.SetCellValue(vGridControlHmfSettings.Rows[B2BCSTORE], 0, value);
        }

        /// <summary>
        /// Backed by the HMF run check editor rather than a grid cell; the getter reads Checked
        /// while the setter assigns EditValue.
        /// </summary>
        private bool hRun
        {
            get => checkEditRun_HMF.Checked;
            set => checkEditRun_HMF.EditValue = value;
        }

        /// <summary>
        /// `as int?` only matches a boxed int, so an empty cell or one holding a long, decimal or
        /// string reads as 1, not 0.
        /// </summary>
        private int hWorkMode
        {
            get => vGridControlHmfSettings.GetCellValue(vGridControlHmfSettings.Rows[WORK_MODE], 0) as int? ?? 1;
            set => vGridControlHmfSettings.SetCellValue(vGridControlHmfSettings.Rows[WORK_MODE], 0, value);
        }

        /// <summary>
        /// The watchdog timing rows share the fallback of 1 when their cell is empty or not a boxed
        /// int.
        /// </summary>
        private int hWatchdogInterval
        {
            get => vGridControlHmfSettings.GetCellValue(vGridControlHmfSettings.Rows[WATCHDOG_INTERVAL_SECONDS], 0) as int? ?? 1;
            set => vGridControlHmfSettings.SetCellValue(vGridControlHmfSettings.Rows[WATCHDOG_INTERVAL_SECONDS], 0, value);
        }

        private int hMaxRealizationTime
        {
            get => vGridControlHmfSettings.GetCellValue(vGridControlHmfSettings.Rows[WATCHDOG_MAX_REALIZATION_TIME_SECONDS], 0) as int? ?? 1;
            set => vGridControlHmfSettings.SetCellValue(vGridControlHmfSettings.Rows[WATCHDOG_MAX_REALIZATION_TIME_SECONDS], 0, value);
        }

        private int hMaxPingTime
        {
            get => vGridControlHmfSettings.GetCellValue(vGridControlHmfSettings.Rows[WATCHDOG_MAX_PING_TIME_SECONDS], 0) as int? ?? 1;
            set => vGridControlHmfSettings.SetCellValue(vGridControlHmfSettings.Rows[WATCHDOG_MAX_PING_TIME_SECONDS], 0, value);
        }

        private int hRetryRun
        {
            get => vGridControlHmfSettings.GetCellValue(vGridControlHmfSettings.Rows[WATCHDOG_RETRY_RUN_SECONDS], 0) as int? ?? 1;
            set => vGridControlHmfSettings.SetCellValue(vGridControlHmfSettings.Rows[WATCHDOG_RETRY_RUN_SECONDS], 0, value);
        }

        private bool hBtrvIsFaulty
        {
            get => vGridControlHmfSettings.GetCellValue(vGridControlHmfSettings.Rows[WATCHDOG_BTRV_IS_FAULTY], 0) as bool? ?? false;
            set => vGridControlHmfSettings.SetCellValue(vGridControlHmfSettings.Rows[WATCHDOG_BTRV_IS_FAULTY], 0, value);
        }

        /// <summary>
        /// The FKF grid is indexed with the same row-name constants as the HMF grid, so both grids
        /// need rows under these names for the lookups to find them.
        /// </summary>
        private string fServer
        {
            get => vGridControlFkfSettings.GetCellValue(vGridControlFkfSettings.Rows[SERVER], 0) as string;
            set => vGridControlFkfSettings.SetCellValue(vGridControlFkfSettings.Rows[SERVER], 0, value);
        }

        private string fDatabase
        {
            get => vGridControlFkfSettings.GetCellValue(vGridControlFkfSettings.Rows[DATABASE], 0) as string;
            set => vGridControlFkfSettings.SetCellValue(vGridControlFkfSettings.Rows[DATABASE], 0, value);
        }

        private string fDatabaseLogin
        {
            get => vGridControlFkfSettings.GetCellValue(vGridControlFkfSettings.Rows[DATABASE_LOGIN], 0) as string;
            set => vGridControlFkfSettings.SetCellValue(vGridControlFkfSettings.Rows[DATABASE_LOGIN], 0, value);
        }

        private string fDatabasePassword
        {
            get => vGridControlFkfSettings.GetCellValue(vGridControlFkfSettings.Rows[DATABASE_PASSWORD], 0) as string;
            set => vGridControlFkfSettings.SetCellValue(vGridControlFkfSettings.Rows[DATABASE_PASSWORD], 0, value);
        }

        private bool fRun
        {
            get => checkEditRun_FKF.Checked;
            set => checkEditRun_FKF.EditValue = value;
        }

        private int fWorkMode
        {
            get => vGridControlFkfSettings.GetCellValue(vGridControlFkfSettings.Rows[WORK_MODE], 0) as int? ?? 1;
            set => vGridControlFkfSettings.SetCellValue(vGridControlFkfSettings.Rows[WORK_MODE], 0, value);
        }

        /// <summary>
        /// The name passed to the service installer by both stopService and runService; it reads as
        /// null when the cell is empty.
        /// </summary>
        private string mServiceName
        {
            get => vGridControlMainSettings.GetCellValue(vGridControlMainSettings.Rows[SERVICE_NAME], 0) as string;
            set => vGridControlMainSettings.SetCellValue(vGridControlMainSettings.Rows[SERVICE_NAME], 0, value);
        }

        /// <summary>
        /// Integers on the main grid fall back to 0, unlike the HMF and FKF integers, which fall
        /// back to 1.
        /// </summary>
        private int mSessionLength
        {
            get => vGridControlMainSettings.GetCellValue(vGridControlMainSettings.Rows[SESSION_IDLE_TIMEOUT_MINUTES], 0) as int? ?? 0;
            set => vGridControlMainSettings.SetCellValue(vGridControlMainSettings.Rows[SESSION_IDLE_TIMEOUT_MINUTES], 0, value);
        }

        private int mDictionaryBufferRefreshRate
        {
            get => vGridControlMainSettings.GetCellValue(vGridControlMainSettings.Rows[DICTIONARY_BUFFER_REFRESH_RATE_MINUTES], 0) as int? ?? 0;
            set => vGridControlMainSettings.SetCellValue(vGridControlMainSettings.Rows[DICTIONARY_BUFFER_REFRESH_RATE_MINUTES], 0, value);
        }

        private int mClassificationBufferRefreshRate
        {
            get => vGridControlMainSettings.GetCellValue(vGridControlMainSettings.Rows[CLASSIFICATION_BUFFER_REFRESH_RATE_MINUTES], 0) as int? ?? 0;
            set => vGridControlMainSettings.SetCellValue(vGridControlMainSettings.Rows[CLASSIFICATION_BUFFER_REFRESH_RATE_MINUTES], 0, value);
        }

        private bool EnableSwaggerUiProperty
        {
            get => vGridControlMainSettings.GetCellValue(vGridControlMainSettings.Rows[EnableSwaggerUi], 0) as bool? ?? false;
            set => vGridControlMainSettings.SetCellValue(vGridControlMainSettings.Rows[EnableSwaggerUi], 0, value);
        }

        /// <summary>
        /// Read from the HMF grid even though the property carries no h prefix.
        /// </summary>
        private string LorvomexSerpInstallDirProperty
        {
            get => vGridControlHmfSettings.GetCellValue(vGridControlHmfSettings.Rows[LORVOMEX_SERP_INSTALL_DIR], 0) as string;
            set => vGridControlHmfSettings.SetCellValue(vGridControlHmfSettings.Rows[LORVOMEX_SERP_INSTALL_DIR], 0, value);
        }

        private bool ShowExperimentalFeaturesProperty
        {
            get => vGridControlMainSettings.GetCellValue(vGridControlMainSettings.Rows[ShowExperimentalFeatures], 0)
                as bool? ?? false;
            set => vGridControlMainSettings.SetCellValue(vGridControlMainSettings.Rows[ShowExperimentalFeatures], 0, value);
        }

        /// <summary>
        /// Backed directly by a check editor; both getter and setter go through Checked.
        /// </summary>
        private bool IsUpdateCurrencyRatesEnabledProperty
        {
            get => checkEditUpdateCurrencyRates.Checked;
            set => checkEditUpdateCurrencyRates.Checked = value;
        }

        /// <summary>
        /// A null EditValue becomes TimeSpan.Zero, but a non-null value that is not a boxed
        /// TimeSpan makes the unboxing cast throw InvalidCastException.
        /// </summary>
        private TimeSpan UpdateCurrencyRatesTimeProperty
        {
            get => (TimeSpan)(timeSpanEditUpdateCurrencyRates.EditValue ?? TimeSpan.Zero);
            set => timeSpanEditUpdateCurrencyRates.EditValue = value;
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Stops the service named in the main grid and updates the status bar when it stops; any
        /// exception is passed to the message helper instead of propagating.
        /// </summary>
        private void stopService()
        {
            try
            {
                // Sets the default look-and-feel to the skinned Bezier style before any message
                // box in this method can be shown.
                UserLookAndFeel.Default.SetSkinStyle(SkinStyle.Bezier);
                UserLookAndFeel.Default.SetStyle(LookAndFeelStyle.Skin, false, true);
                // Waits up to 60 seconds; only a Stopped status counts as success, and any other
                // returned status takes the failure branch.
                var status = _windowsServiceInstaller.StopService(mServiceName, TimeSpan.FromSeconds(60));
                if (status == ServiceControllerStatus.Stopped)
                {
                    // BeginInvoke queues the caption change and the state reload on the form's UI
                    // thread, so this method can run off that thread without touching controls
                    // directly.
                    BeginInvoke(new MethodInvoker(() =>
                    {
                        barStaticItemServiceState.Caption = "Zatrzymana";
                        loadServiceState();
                    }));
                }
                else
                {
                    // The wait form is closed before the modal message box is shown.
                    _waitFormHelper.CloseWaitForm();
                    XtraMessageBox.Show("Nie udało się zatrzymać usługi.", "Informacja");
                }
            }
            catch (Exception ex)
            {
                _messageHelper.AddMessage(ex);
            }
        }

        /// <summary>
        /// Starts the service, allowing 90 seconds per configured instance of whichever module is
        /// flagged to run.
        /// </summary>
        private void runService()
        {
            try
            {
                UserLookAndFeel.Default.SetSkinStyle(SkinStyle.Bezier);
                UserLookAndFeel.Default.SetStyle(LookAndFeelStyle.Skin, false, true);

                // The run flags come from the configuration in rootElement, not from the run check
                // editors, so they reflect what is held there and not unsaved edits in the form.
                bool runHmf = _configuratorService.GetModuleSettings<bool>(ref rootElement, HMF, RUN, true);
                bool runFkf = _configuratorService.GetModuleSettings<bool>(ref rootElement, FKF, RUN, false);

                // HMF and FKF cannot both run in the service, so when both flags are set the wait
                // form is closed, the user is told, and nothing is started.
                if (runHmf && runFkf)
                {
                    _waitFormHelper.CloseWaitForm();
                    XtraMessageBox.Show("Zarówno moduł HMF i FKF zostały wybrane do uruchomienia! Nie można uruchomić usługi.", "Informacja");
                    return;
                }

                // The instance count is the sum of InstanceNumber over the flagged module's users,
                // but never below 1. For example, HMF users with 2 and 3 instances give 5, while
                // an empty user list or a sum of 0 gives 1. It also stays 1 when neither module is
                // flagged.
                int numberOfInstances = 1;
                if (runHmf)
                {
                    numberOfInstances = Math.Max(1, _hUsers.Sum(x => x.InstanceNumber));
                }
                else if (runFkf)
                {
                    numberOfInstances = Math.Max(1, _fUsers.Sum(x => x.InstanceNumber));
                }

                // The timeout grows linearly with the instance count, for example 5 instances give
                // 450 seconds; only a Running status counts as success.
                var status = _windowsServiceInstaller.RunService(mServiceName, TimeSpan.FromSeconds(90 * numberOfInstances));
                if (status == ServiceControllerStatus.Running)
                {
                    // On success the caption change and state reload are queued on the UI thread,
                    // as in stopService.
                    BeginInvoke(new MethodInvoker(() =>
                    {
                        barStaticItemServiceState.Caption = "Uruchomiona";
                        loadServiceState();
                    }));
                }
                else
                {
                    _waitFormHelper.CloseWaitForm();
                    XtraMessageBox.Show("Nie udało się uruchomić usługi.", "Informacja");
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including any thrown while reading settings or summing users, are
                // handed to the message helper and not rethrown.
                _messageHelper.AddMessage(ex);
            }
        }
        #endregion Methods
    }
}
