/*
 * Manages an editable grid of default currency exchange rates, and sets which parts of the form
 * can be edited from the state of the installed Windows service. The grid is bound to the
 * in-memory list _defaultExchangeRates. That list is loaded from _defaultExchangeRatesService, and
 * the add and remove buttons change it directly. SaveDefaultCurrencyRatesAsync later compares the
 * list by Name with what the service returns, then sends additions, removals and value updates.
 * The lookup of currencies that can be added is the service's available list minus names already
 * in the grid. loadServiceState picks button states from whether the service is installed and
 * running, then calls enableEdits, which locks or unlocks the settings grids, the HMF and FKF
 * sections and every entry in _modules.
 */
using DevExpress.Utils.Extensions;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraVerticalGrid.Rows;
using PrilaDex.WebAPI.Base.Configurator;
using PrilaDex.WebAPI.Configurator.Helpers;
using PrilaDex.WebAPI.Configurator.Interfaces;
using PrilaDex.WebAPI.Configurator.Models;
using PrilaDex.WebAPI.XmlConfig;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Authentication;
using System.ServiceProcess;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace PrilaDex.WebAPI.Configurator.UI
{
    public partial class FormConfigurator : XtraForm
    {
        /// <summary>
        /// Rebuilds the grid's layout from scratch and then reloads the rates. If no service is
        /// set, it returns before touching the grid, so the current layout and data stay as they
        /// were.
        /// </summary>
        private async Task initializeDefaultCurencyRatesGridAsync()
        {
            if (_defaultExchangeRatesService is null)
            {
                return;
            }

            // Unbinding first means the old data is not shown against columns that are being
            // cleared and recreated.
            gridControlDefalutCurrencyRates.DataSource = null;
            // BeginUpdate and EndUpdate batch the layout changes below into one repaint.
            gridViewDefaultCurrencyRates.BeginUpdate();
            _devXHelper.CleanGrid(gridViewDefaultCurrencyRates);
            gridViewDefaultCurrencyRates.ViewCaption = "Domyślne kursy walut";
            gridViewDefaultCurrencyRates.OptionsView.ShowViewCaption = true;
            gridViewDefaultCurrencyRates.OptionsView.ShowBands = false;
            gridViewDefaultCurrencyRates.OptionsCustomization.AllowSort = false;
            gridViewDefaultCurrencyRates.OptionsView.ShowAutoFilterRow = false;
            gridViewDefaultCurrencyRates.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            gridViewDefaultCurrencyRates.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            gridViewDefaultCurrencyRates.OptionsView.ShowGroupPanel = false;
            gridViewDefaultCurrencyRates.ColumnPanelRowHeight = 15;

            // A single band holds both columns. Bands and the band caption are hidden, so the grid
            // looks like a plain two-column table.
            var baseBand = _devXHelper.AddBandColumnToGrid(gridViewDefaultCurrencyRates, "0", true, 0, 1, 300);
            baseBand.OptionsBand.ShowCaption = false;

            _devXHelper.AddColumnToBandedGrid(gridViewDefaultCurrencyRates, baseBand, "Nazwa", nameof(DefaultExchangeRate.Name), true, 0, false, 60);
            _devXHelper.AddColumnToBandedGrid(gridViewDefaultCurrencyRates, baseBand, "Wartość domyślna", nameof(DefaultExchangeRate.DefaultValue), true, 1, true, 60);

            // Places Name at row 0, column 0 and DefaultValue at row 0, column 1 inside the banded
            // layout.
            gridViewDefaultCurrencyRates.SetColumnPosition(gridViewDefaultCurrencyRates.Columns[nameof(DefaultExchangeRate.Name)], 0, 0);
            gridViewDefaultCurrencyRates.SetColumnPosition(gridViewDefaultCurrencyRates.Columns[nameof(DefaultExchangeRate.DefaultValue)], 0, 1);

            gridViewDefaultCurrencyRates.OptionsView.ColumnAutoWidth = true;
            gridViewDefaultCurrencyRates.OptionsBehavior.Editable = true;
            gridViewDefaultCurrencyRates.Appearance.FocusedRow.BackColor = StyleHelper.Instance.FocusedRowColor;
            gridViewDefaultCurrencyRates.Appearance.FocusedRow.ForeColor = StyleHelper.Instance.FocusedRowFontColor;
            gridViewDefaultCurrencyRates.OptionsView.ShowFooter = false;
            gridViewDefaultCurrencyRates.EndUpdate();
            gridViewDefaultCurrencyRates.CustomDrawEmptyForeground += gridView_CustomDrawEmptyForeground;
            gridViewDefaultCurrencyRates.RowStyle += gridView_RowStyle;
            gridViewDefaultCurrencyRates.CustomDrawColumnHeader += gridView_CustomDrawColumnHeader;

            // Clearing before AddRange makes a reload replace the rows instead of appending to
            // them. The same list instance is kept, so the add, remove and save code still works
            // on what the grid shows. The default token means the load cannot be cancelled.
            _defaultExchangeRates.Clear();
            _defaultExchangeRates.AddRange(await _defaultExchangeRatesService.GetDefaultExchangeRatesAsync(default(CancellationToken)));

            gridControlDefalutCurrencyRates.DataSource = _defaultExchangeRates;
            gridControlDefalutCurrencyRates.RefreshDataSource();
        }
        /// <summary>
        /// Fills the button editor with a new GUID in its hyphenated 36-character form with
        /// uppercase hex digits. If the sender is not a ButtonEdit, nothing happens.
        /// </summary>
        private void repToken_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            var button = sender as ButtonEdit;
            if (button is not null)
                button.EditValue = Guid.NewGuid().ToString().ToUpperInvariant();
        }
        /// <summary>
        /// Loads the current choices and preselects one before opening the popup, so the popup
        /// never shows a stale list.
        /// </summary>
        private async void simpleButtonAddDefaultCurrencyRate_Click_Async(object sender, EventArgs e)
        {
            await SelectFirstItemAsync();
            popupContainerEditDefaultCurrencyRates.ShowPopup();
        }

        /// <summary>
        /// EditValue is emptied first, so when every currency is already in the grid the lookup
        /// stays blank, and the add handler then rejects it.
        /// </summary>
        private async Task SelectFirstItemAsync()
        {
            RepositoryItemLookUpEdit lookUpSubItems = lookUpEditDefaultCurrencyRates.Properties;
            lookUpSubItems.DataSource = await GetAvailableExchangeRatesAsync();
            lookUpEditDefaultCurrencyRates.Refresh();
            lookUpEditDefaultCurrencyRates.EditValue = string.Empty;
            // The cast works because GetAvailableExchangeRatesAsync returns a List<string>. For
            // example, if EUR, USD and GBP are available and EUR is already in the grid, USD is
            // preselected.
            var availableRatesList = lookUpEditDefaultCurrencyRates.Properties.DataSource as IEnumerable<string>;
            if (availableRatesList is not null && availableRatesList.Any())
                lookUpEditDefaultCurrencyRates.EditValue = availableRatesList.First();
        }

        /// <summary>
        /// Rejects a null or blank selection with an error box. Otherwise it appends the currency
        /// with DefaultValue 0.0 to the in-memory list only; nothing reaches the service until
        /// SaveDefaultCurrencyRatesAsync runs.
        /// </summary>
        private async void simpleButtonDefaultCurrencyRatesAdd_Click_Async(object sender, EventArgs e)
        {
            var selectedValue = lookUpEditDefaultCurrencyRates.EditValue;
            if (string.IsNullOrWhiteSpace(selectedValue?.ToString()))
            {
                XtraMessageBox.Show("Nie wybrano waluty do dodania.",
                            "Błąd",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                return;
            }
            var defaultRateToAdd = new DefaultExchangeRate
            {
                Name = selectedValue.ToString(),
                DefaultValue = 0.0
            };
            _defaultExchangeRates.Add(defaultRateToAdd);
            // The list does not notify the grid of changes, so the data source, view and control
            // are refreshed to show the new row.
            gridControlDefalutCurrencyRates.RefreshDataSource();
            gridViewDefaultCurrencyRates.RefreshData();
            gridControlDefalutCurrencyRates.Refresh();

            // Reloads the choices so the currency just added drops out of the lookup, then
            // preselects the next one still available.
            RepositoryItemLookUpEdit lookUpSubItems = lookUpEditDefaultCurrencyRates.Properties;
            lookUpSubItems.DataSource = await GetAvailableExchangeRatesAsync();
            await SelectFirstItemAsync();
            lookUpEditDefaultCurrencyRates.Refresh();
        }

        /// <summary>
        /// Keeps only available names with no exact, case-sensitive Name match in the grid list.
        /// ToList materializes the result before it is bound as the lookup's data source.
        /// </summary>
        private async Task<IEnumerable<string>> GetAvailableExchangeRatesAsync()
        {
            return (await _defaultExchangeRatesService.GetAvailableCurrencyRatesAsync(default(CancellationToken)))
                                                       .Where(a => !_defaultExchangeRates.Any(g => g.Name == a))
                                                       .ToList();
        }

        /// <summary>
        /// Removes the selected rows from the in-memory list; the service is only updated on save.
        /// Row handles that do not resolve to a DefaultExchangeRate are skipped. With no selection,
        /// nothing changes and the grid is not refreshed.
        /// </summary>
        private void simpleButtonRemoveDefaultCurrencyRates_Click_Async(object sender, EventArgs e)
        {
            int[] rowsToRemove = gridViewDefaultCurrencyRates.GetSelectedRows();
            if (rowsToRemove.Any())
            {
                List<DefaultExchangeRate> currencyRatesToRemove = new List<DefaultExchangeRate>();
                rowsToRemove.ForEach(selectedRow =>
                {
                    if (gridViewDefaultCurrencyRates.GetRow(selectedRow) is DefaultExchangeRate currencyRate)
                    {
                        currencyRatesToRemove.Add(currencyRate);
                        _defaultExchangeRates.Remove(currencyRate);
                    }
                });
                gridControlDefalutCurrencyRates.RefreshDataSource();
            }
        }


        /// <summary>
        /// Works out the changes by comparing Name values. For example, if EUR 4.3 and USD 4.0 are
        /// saved and the grid holds EUR 4.5 and GBP 0, GBP is added, USD is removed and EUR is
        /// updated. The calls run in that order, and each runs only when its set is non-empty.
        /// </summary>
        private async Task SaveDefaultCurrencyRatesAsync()
        {
            if (_defaultExchangeRatesService is null)
            {
                return;
            }

            gridViewDefaultCurrencyRates.RefreshData();
            // A token created this way can never be cancelled.
            var cancellationToken = new CancellationToken();

            var savedDefaultExchangeRates = await _defaultExchangeRatesService.GetDefaultExchangeRatesAsync(cancellationToken);
            // These queries are deferred. Each Any() call, and any enumeration done by the
            // service, runs the comparison again against the two lists as they are at that moment.
            var exchangeRatesToAdd = _defaultExchangeRates.Where(d => !savedDefaultExchangeRates.Any(s => s.Name == d.Name));
            var exchangeRatesToRemove = savedDefaultExchangeRates.Where(s => !_defaultExchangeRates.Any(d => s.Name == d.Name));
            // A rate counts as updated only when the name exists in both lists and the values
            // differ under exact double comparison.
            var exchangeRatesToUpdate = _defaultExchangeRates.Where(d => savedDefaultExchangeRates.Any(s => s.Name == d.Name && s.DefaultValue != d.DefaultValue));
            if (exchangeRatesToAdd.Any())
            {
                await _defaultExchangeRatesService.AddDefaultExchangeRatesAsync(exchangeRatesToAdd, cancellationToken);
            }
            if (exchangeRatesToRemove.Any())
            {
                await _defaultExchangeRatesService.RemoveDefaultExchangeRatesAsync(exchangeRatesToRemove, cancellationToken);
            }
            if (exchangeRatesToUpdate.Any())
            {
                await _defaultExchangeRatesService.UpdateDefaultExchangeRatesAsync(exchangeRatesToUpdate, cancellationToken);
            }
        }

        private void simpleButtonDefaultCurrencyRatesClose_Click(object sender, EventArgs e)
        {
            popupContainerEditDefaultCurrencyRates.ClosePopup();
        }

        /// <summary>
        /// Starts the licence refresh without awaiting it, so the click handler returns at once.
        /// </summary>
        private void simpleButtonRefreshLicences_Click(object sender, EventArgs e)
        {
            RefreshLicenceTabAsync();
        }

        /// <summary>
        /// Sorts the service into three states. Not installed: the save button also installs, and
        /// the service name can be edited. Installed and running: editing, saving and console run
        /// are locked. Installed and not running: everything can be edited.
        /// </summary>
        private void loadServiceState()
        {
            if (_windowsServiceInstaller.IsServiceInstalled(mServiceName))
            {
                ServiceControllerStatus? status = _windowsServiceInstaller.GetServiceStatus(mServiceName);
                // A null status is not equal to Running, so a missing status, like Stopped or any
                // pending state, takes the not-running branch.
                if (status == System.ServiceProcess.ServiceControllerStatus.Running)
                {
                    barStaticItemServiceState.Caption = "Uruchomiona";
                    barButtonItemStartStopService.Caption = "Zatrzymaj";
                    barButtonItemRunConsole.Enabled = false;
                    barButtonItemSaveInstall.Enabled = false;
                    enableEdits(false);
                }
                else
                {
                    barStaticItemServiceState.Caption = "Zatrzymana";
                    barButtonItemStartStopService.Caption = "Uruchom";
                    barButtonItemRunConsole.Enabled = true;
                    barButtonItemSaveInstall.Enabled = true;
                    enableEdits(true);
                };

                // Once the service is installed, save no longer installs it, and uninstall and
                // start/stop become available whatever the running state is.
                barButtonItemSaveInstall.Caption = "Zapisz";
                barButtonItemSaveInstall.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Default;
                barButtonItemUninstall.Enabled = true;
                barButtonItemStartStopService.Enabled = true;
                // The service name is locked while a service is installed under it.
                vGridControlMainSettings.Rows[SERVICE_NAME].Properties.ReadOnly = true;
            }
            else
            {
                barStaticItemServiceState.Caption = "Niezainstalowana";
                barButtonItemSaveInstall.Enabled = true;
                barButtonItemSaveInstall.Caption = "Zapisz i zainstaluj";
                barButtonItemSaveInstall.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
                barButtonItemUninstall.Enabled = false;
                barButtonItemRunConsole.Enabled = true;
                barButtonItemStartStopService.Enabled = false;
                // The name becomes editable again only when no service is installed.
                vGridControlMainSettings.Rows[SERVICE_NAME].Properties.ReadOnly = false;
                enableEdits(true);
            }
        }

        /// <summary>
        /// A mode of true unlocks editing and false locks it. The main settings rows, the URL grid
        /// columns, the URL and certificate buttons and each module all follow mode directly.
        /// </summary>
        private void enableEdits(bool mode)
        {
            vGridControlMainSettings.Rows[SESSION_IDLE_TIMEOUT_MINUTES].Properties.ReadOnly = !mode;
            vGridControlMainSettings.Rows[DICTIONARY_BUFFER_REFRESH_RATE_MINUTES].Properties.ReadOnly = !mode;
            vGridControlMainSettings.Rows[CLASSIFICATION_BUFFER_REFRESH_RATE_MINUTES].Properties.ReadOnly = !mode;
            vGridControlMainSettings.Rows[EnableSwaggerUi].Properties.ReadOnly = !mode;
            vGridControlMainSettings.Rows[ShowExperimentalFeatures].Properties.ReadOnly = !mode;

            // The HMF and FKF sections are unlocked only when mode and their own run flag (hRun or
            // fRun) are both true. Their run checkboxes follow mode alone, so a section can still
            // be switched on. Non-short-circuit & on two bools gives the same result as &&.
            enableHMF(mode & hRun);
            checkEditRun_HMF.ReadOnly = !mode;

            enableFKF(mode & fRun);
            checkEditRun_FKF.ReadOnly = !mode;

            GridColumn column;

            foreach (var o in gridViewUrls.Columns)
            {
                column = (GridColumn)o;
                column.OptionsColumn.ReadOnly = !mode;
            }

            simpleButtonAdd.Enabled = mode;
            simpleButtonRemove.Enabled = mode;

            simpleButtonInstallCertificate.Enabled = mode;
            simpleButtonUninstallCertificate.Enabled = mode;
            simpleButtonRefreshAddresses.Enabled = mode;


            // Each module's Edit receives the same mode, so module pages lock and unlock together
            // with the main form.
            foreach (var module in _modules)
            {
                module.Value.Edit(mode);
            }
        }

        /// <summary>
        /// First sets every HMF user column and settings row from mode, then locks the watchdog
        /// rows again unless hWatchdog is also true. The order matters: with mode true and
        /// hWatchdog false, the loop unlocks the watchdog rows and the later lines lock them again.
        /// </summary>
        private void enableHMF(bool mode)
        {
            foreach (var o in advBandedGridViewHmfUsers.Columns)
            {
                var column = (BandedGridColumn)o;
                column.OptionsColumn.ReadOnly = !mode;
            }

            foreach (BaseRow row in vGridControlHmfSettings.Rows)
            {
                row.Properties.ReadOnly = !mode;
            }

            simpleButtonAddHmfUser.Enabled = mode;
            simpleButtonDeleteHmfUser.Enabled = mode;

            vGridControlHmfSettings.Rows[WATCHDOG_INTERVAL_SECONDS].Properties.ReadOnly = !(hWatchdog && mode);
            vGridControlHmfSettings.Rows[WATCHDOG_MAX_REALIZATION_TIME_SECONDS].Properties.ReadOnly = !(hWatchdog && mode);
            vGridControlHmfSettings.Rows[WATCHDOG_MAX_PING_TIME_SECONDS].Properties.ReadOnly = !(hWatchdog && mode);
            vGridControlHmfSettings.Rows[WATCHDOG_RETRY_RUN_SECONDS].Properties.ReadOnly = !(hWatchdog && mode);
            vGridControlHmfSettings.Rows[WATCHDOG_BTRV_IS_FAULTY].Properties.ReadOnly = !(hWatchdog && mode);
        }

        /// <summary>
        /// Works like enableHMF for the FKF user grid, settings rows and buttons, but has no
        /// watchdog rows to override.
        /// </summary>
        private void enableFKF(bool mode)
        {
            foreach (var o in advBandedGridViewFkfUsers.Columns)
            {
                var column = (BandedGridColumn)o;
                column.OptionsColumn.ReadOnly = !mode;
            }

            foreach (BaseRow row in vGridControlFkfSettings.Rows)
            {
                row.Properties.ReadOnly = !mode;
            }

            simpleButtonAddFkfUser.Enabled = mode;
            simpleButtonDeleteFkfUser.Enabled = mode;
        }
    }
}
