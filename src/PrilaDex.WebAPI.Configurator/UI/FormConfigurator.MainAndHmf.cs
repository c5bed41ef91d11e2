/*
 * Builds the endpoint grid, the user grid and two property grids of the configurator form, and
 * handles their buttons and check boxes. Each initialize method detaches the data source, rebuilds
 * columns or rows through _devXHelper inside BeginUpdate/EndUpdate, and then binds the form-level
 * list _endpoints or _hUsers. The add and remove handlers change those same lists and call
 * RefreshDataSource so the grids redraw. The certificate handlers need isElevated and act on the
 * focused endpoint row through _networkService. Every handler collects exceptions in
 * _messageHelper and shows them in finally, and the check-box handlers return early while
 * isLoading is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraVerticalGrid;
using Microsoft.Extensions.Configuration;
using PrilaDex.WebAPI.Configurator.Helpers;
using PrilaDex.WebAPI.Configurator.Models;
using PrilaDex.WebAPI.Configurator.Properties;
using PrilaDex.WebAPI.Configurator.Services;
using PrilaDex.WebAPI.DAL.MultiConnection;
using System.Configuration.Install;
using System.Drawing;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;

namespace PrilaDex.WebAPI.Configurator.UI
{
    public partial class FormConfigurator : XtraForm
    {
        /// <summary>
        /// Inicjalizacja siatki z konfiguracją głównego ustawienia
        /// </summary>
        private void initializeMainGrid()
        {

            // The addresses found here become the drop-down choices of the Address column;
            // simpleButtonRefreshAddresses_Click later replaces the same list of choices.
            _networkService.TryGetIPv4Addresses(out List<string> addresses);

            // The data source is detached while columns are removed and re-added, and it is bound
            // again only at the end, after the view is fully configured.
            gridControlUrls.DataSource = null;
            // BeginUpdate holds back redraws for every change up to the EndUpdate call below.
            gridViewUrls.BeginUpdate();
            _devXHelper.CleanGrid(gridViewUrls);
            // With sorting off, rows stay in the order of _endpoints, so MoveLast in
            // simpleButtonAdd_Click lands on the entry just appended.
            gridViewUrls.OptionsCustomization.AllowSort = false;

            _devXHelper.AddColumnToGrid(gridViewUrls, "Prefix", "Prefix", true, 0, new RepositoryItemComboBox(), new string[] { "http://", "https://" }, true, 50);
            _devXHelper.AddColumnToGrid(gridViewUrls, "Adres", "Address", true, 1, new RepositoryItemComboBox(), addresses.ToArray(), true, 100);
            _devXHelper.AddColumnToGrid(gridViewUrls, "Port", "Port", true, 2, true, 50);

            // The Address column takes the width left over after the fixed Prefix and Port
            // columns.
            gridViewUrls.AutoFillColumn = gridViewUrls.Columns["Address"];
            gridViewUrls.OptionsView.ColumnAutoWidth = true;
            gridViewUrls.OptionsBehavior.Editable = true;
            gridViewUrls.Appearance.FocusedRow.BackColor = StyleHelper.Instance.FocusedRowColor;
            gridViewUrls.Appearance.FocusedRow.ForeColor = StyleHelper.Instance.FocusedRowFontColor;
            gridViewUrls.OptionsView.ShowFooter = false;

            gridViewUrls.EndUpdate();
            // The drawing and row-style handlers are shared with the user grid, which attaches the
            // same three handlers in initializeHmfGrid.
            gridViewUrls.CustomDrawEmptyForeground += gridView_CustomDrawEmptyForeground;
            gridViewUrls.RowStyle += gridView_RowStyle;
            gridViewUrls.CustomDrawColumnHeader += gridView_CustomDrawColumnHeader;

            // The grid shows the same list that the add and remove handlers change, so calling
            // RefreshDataSource after a change is enough to show it.
            gridControlUrls.DataSource = _endpoints;
            gridControlUrls.RefreshDataSource();
        }

        /// <summary>
        /// Inicjalizacja siatki z konfiguracją głównych ustawień usługi
        /// </summary>
        private void initializeMainVGrid()
        {

            // Each minute field accepts whole values from 1 up to int.MaxValue, and its mask adds
            // the unit after the digits.
            var repSessionIdleTimeoutSettings = _devXHelper.CreateRepositorySpinEdit(1, int.MaxValue, false, "########## min");
            var repCachingSettings = _devXHelper.CreateRepositorySpinEdit(1, int.MaxValue, false, "########## min");
            var repClassificationSettings = _devXHelper.CreateRepositorySpinEdit(1, int.MaxValue, false, "########## min");
            var repSwaggerUiSettings = new RepositoryItemCheckEdit() { };
            var repExperimentalFeatures = new RepositoryItemCheckEdit() { };

            // Each row is keyed by a constant; the same kind of key is later used to find rows by
            // name, as repWatchdog_CheckedChanged does with Rows[...].
            _devXHelper.AddRowToGrid(vGridControlMainSettings, SERVICE_NAME, "Nazwa usługi", true, true);
            _devXHelper.AddRowToGrid(vGridControlMainSettings, SESSION_IDLE_TIMEOUT_MINUTES, "Czas bezczynności sesji", true, true, repSessionIdleTimeoutSettings);
            _devXHelper.AddRowToGrid(vGridControlMainSettings, DICTIONARY_BUFFER_REFRESH_RATE_MINUTES, "Odświeżanie słowników", true, true, repCachingSettings);
            _devXHelper.AddRowToGrid(vGridControlMainSettings, CLASSIFICATION_BUFFER_REFRESH_RATE_MINUTES, "Odświeżanie klasyfikacji", true, true, repClassificationSettings);
            _devXHelper.AddRowToGrid(vGridControlMainSettings, EnableSwaggerUi, "SwaggerUI dla WebAPI", true, true, repSwaggerUiSettings, "");
            _devXHelper.AddRowToGrid(vGridControlMainSettings, ShowExperimentalFeatures, "Funkcje testowe", true, true, repExperimentalFeatures, "");

            vGridControlMainSettings.OptionsFilter.AllowFilter = false;
            vGridControlMainSettings.OptionsBehavior.DragRowHeaders = false;
            vGridControlMainSettings.OptionsBehavior.ResizeRowHeaders = false;
            vGridControlMainSettings.OptionsBehavior.ResizeHeaderPanel = false;
            // SingleRecordView shows one settings record as a vertical list of rows, and the
            // header width is fixed at 125 with resizing and dragging switched off.
            vGridControlMainSettings.LayoutStyle = DevExpress.XtraVerticalGrid.LayoutViewStyle.SingleRecordView;
            vGridControlMainSettings.RowHeaderWidth = 125;
            vGridControlMainSettings.OptionsView.FixRowHeaderPanelWidth = true;
        }

        private void simpleButtonAdd_Click(object sender, EventArgs e)
        {
            try
            {
                _endpoints.Add(new EndpointModel()
                {
                    Prefix = "http://"
                });
                gridControlUrls.RefreshDataSource();
                gridControlUrls.Focus();
                gridViewUrls.MoveLast();
            }
            catch (Exception ex)
            {
                _messageHelper.AddMessage(ex);
            }
            finally
            {
                _messageHelper.ShowMessages();
            }
        }

        /// <summary>
        /// Removes the focused endpoint; a negative handle means no data row is focused, so nothing
        /// happens.
        /// </summary>
        private void simpleButtonRemove_Click(object sender, EventArgs e)
        {
            try
            {
                int rowHandle = gridViewUrls.FocusedRowHandle;
                if (rowHandle >= 0)
                {
                    EndpointModel ep = gridViewUrls.GetRow(rowHandle) as EndpointModel;
                    if (ep != null)
                    {
                        // Removal matches on Guid instead of the object reference, and RemoveAll
                        // drops every list entry that shares the focused row's Guid.
                        _endpoints.RemoveAll(x => x.Guid.Equals(ep.Guid));
                        gridControlUrls.RefreshDataSource();
                    }
                }
            }
            catch (Exception ex)
            {
                _messageHelper.AddMessage(ex);
            }
            finally
            {
                _messageHelper.ShowMessages();
            }
        }

        /// <summary>
        /// Binds a certificate to the focused endpoint. The checks run in order: elevation, a
        /// focused data row, an https prefix and a chosen certificate. Any failed check returns
        /// early, and the finally block still shows the collected messages.
        /// </summary>
        private void simpleButtonInstallCertificate_Click(object sender, EventArgs e)
        {
            try
            {
                if (!isElevated)
                {
                    XtraMessageBox.Show("Aplikacja musi być uruchomiona w jako Administrator systemu Windows.");
                    return;
                }

                int rowHandle = gridViewUrls.FocusedRowHandle;
                if (rowHandle < 0)
                {
                    return;
                }

                EndpointModel ep = gridViewUrls.GetRow(rowHandle) as EndpointModel;
                if (ep == null)
                {
                    return;
                }

                // A null Prefix would throw here, and the catch block below would report it
                // through _messageHelper.
                if (!ep.Prefix.StartsWith("https://"))
                {
                    XtraMessageBox.Show("Adres musi rozpoczynać się od https:// .");
                    return;
                }

                // The certificate is picked from the local machine's Root store; a null result
                // ends the handler without a message.
                X509Certificate2 certificate = _networkService.SelectCertificate(StoreName.Root, StoreLocation.LocalMachine, "Wybierz certyfikat", "Wybierz certyfikat dla adresu");
                if (certificate == null)
                {
                    return;
                }

                // The binding uses the endpoint's FullText together with its Port, so both values
                // must already be filled in on the row.
                _networkService.InstallCertificate(certificate, StoreName.Root, ep.FullText, ep.Port);
                XtraMessageBox.Show("Przypisano certyfikat.");

            }
            catch (Exception ex)
            {
                _messageHelper.AddMessage(ex);
            }
            finally
            {
                _messageHelper.ShowMessages();
            }
        }

        private void simpleButtonUninstallCertificate_Click(object sender, EventArgs e)
        {
            try
            {
                if (!isElevated)
                {
                    XtraMessageBox.Show("Aplikacja musi być uruchomiona w jako Administrator systemu Windows.");
                    return;
                }

                int rowHandle = gridViewUrls.FocusedRowHandle;
                if (rowHandle < 0)
                {
                    return;
                }

                EndpointModel ep = gridViewUrls.GetRow(rowHandle) as EndpointModel;
                if (ep == null)
                {
                    return;
                }

                _networkService.UninstallCertificate(ep.FullText, ep.Port);
                XtraMessageBox.Show("Usunięto przypisanie certyfikatu.");

            }
            catch (Exception ex)
            {
                _messageHelper.AddMessage(ex);
            }
            finally
            {
                _messageHelper.ShowMessages();
            }
        }

        /// <summary>
        /// Reloads the IPv4 address choices while a wait form is displayed.
        /// </summary>
        private void simpleButtonRefreshAddresses_Click(object sender, EventArgs e)
        {
            try
            {
                _waitFormHelper.ShowWaitForm();

                _networkService.TryGetIPv4Addresses(out List<string> addresses);
                ((RepositoryItemComboBox)gridViewUrls.Columns["Address"].ColumnEdit).Items.Clear();
                ((RepositoryItemComboBox)gridViewUrls.Columns["Address"].ColumnEdit).Items.AddRange(addresses);
            }
            catch (Exception ex)
            {
                _messageHelper.AddMessage(ex);
            }
            finally
            {
                // The wait form is closed before the messages are shown, and this also happens
                // when reading the addresses fails.
                _waitFormHelper.CloseWaitForm();
                _messageHelper.ShowMessages();
            }
        }

        /// <summary>
        /// Rebuilds the user grid as a banded view with one band whose caption is hidden. Login,
        /// password and instance count share the first row of each record, and the token sits alone
        /// on a second row. The grid is then bound to _hUsers.
        /// </summary>
        private void initializeHmfGrid()
        {           

            gridControlHmfUsers.DataSource = null;
            advBandedGridViewHmfUsers.BeginUpdate();
            _devXHelper.CleanGrid(advBandedGridViewHmfUsers);

            advBandedGridViewHmfUsers.ViewCaption = "Użytkownicy Symfonii";
            advBandedGridViewHmfUsers.OptionsView.ShowViewCaption = true;
            advBandedGridViewHmfUsers.OptionsView.ShowBands = false;
            advBandedGridViewHmfUsers.OptionsCustomization.AllowSort = false;
            advBandedGridViewHmfUsers.OptionsView.ShowAutoFilterRow = false;
            advBandedGridViewHmfUsers.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            advBandedGridViewHmfUsers.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            advBandedGridViewHmfUsers.OptionsView.ShowGroupPanel = false;
            // Each column header row is kept at height 15.
            advBandedGridViewHmfUsers.ColumnPanelRowHeight = 15;

            GridBand band = _devXHelper.AddBandColumnToGrid(advBandedGridViewHmfUsers, "0", true, 0, 1, 300);
            band.OptionsBand.ShowCaption = false;

            // The instance count is a whole number ("n0") of at least 1.
            var repInstanceNumber = _devXHelper.CreateRepositorySpinEdit(1, int.MaxValue, false, "n0");

            var repUserPassword = _devXHelper.CreateRepositoryTextEdit(true);

            // The token cell gets one glyph button with a 16x16 SVG image, and clicking it runs
            // repToken_ButtonClick.
            var repTokenButton = new EditorButton(ButtonPredefines.Glyph);
            repTokenButton.ToolTip = "Generuj nowy token";
            repTokenButton.ImageOptions.SvgImage = Resources.editnames;
            repTokenButton.ImageOptions.SvgImageSize = new Size(16, 16);
            var repToken = _devXHelper.CreateRepositoryButtonEdit(new EditorButton[] { repTokenButton });
            repToken.ButtonClick += repToken_ButtonClick;

            _devXHelper.AddColumnToBandedGrid(advBandedGridViewHmfUsers, band, "Login", "UserLogin", true, 0, true, 60);
            _devXHelper.AddColumnToBandedGrid(advBandedGridViewHmfUsers, band, "Hasło", "UserPassword", true, 1, true, repUserPassword, 60);
            _devXHelper.AddColumnToBandedGrid(advBandedGridViewHmfUsers, band, "Liczba instancji COM", "InstanceNumber", true, 2, true, repInstanceNumber, 60);
            _devXHelper.AddColumnToBandedGrid(advBandedGridViewHmfUsers, band, "Token autoryzacji WebAPI", "Token", true, 3, true, repToken, 60);
            advBandedGridViewHmfUsers.SetColumnPosition(advBandedGridViewHmfUsers.Columns["UserLogin"], 0, 0); //wiersz 1, pozycja 0
            advBandedGridViewHmfUsers.SetColumnPosition(advBandedGridViewHmfUsers.Columns["UserPassword"], 0, 1); //wiersz 1, pozycja 1
            advBandedGridViewHmfUsers.SetColumnPosition(advBandedGridViewHmfUsers.Columns["InstanceNumber"], 0, 2); //wiersz 1, pozycja 2
            advBandedGridViewHmfUsers.SetColumnPosition(advBandedGridViewHmfUsers.Columns["Token"], 1, 0); //wiersz 2, pozycja 0
            advBandedGridViewHmfUsers.OptionsView.ColumnAutoWidth = true;
            advBandedGridViewHmfUsers.OptionsBehavior.Editable = true;
            advBandedGridViewHmfUsers.Appearance.FocusedRow.BackColor = StyleHelper.Instance.FocusedRowColor;
            advBandedGridViewHmfUsers.Appearance.FocusedRow.ForeColor = StyleHelper.Instance.FocusedRowFontColor;
            advBandedGridViewHmfUsers.OptionsView.ShowFooter = false;

            advBandedGridViewHmfUsers.EndUpdate();
            advBandedGridViewHmfUsers.CustomDrawEmptyForeground += gridView_CustomDrawEmptyForeground;
            advBandedGridViewHmfUsers.RowStyle += gridView_RowStyle;
            advBandedGridViewHmfUsers.CustomDrawColumnHeader += gridView_CustomDrawColumnHeader;

            // The grid shows _hUsers directly, so the add and delete handlers below only need to
            // refresh after they change the list.
            gridControlHmfUsers.DataSource = _hUsers;
            gridControlHmfUsers.RefreshDataSource();
        }

        /// <summary>
        /// Builds the service property grid. The watchdog check box row is added to the grid, while
        /// its five timing and error rows are only created and then attached as its children. The
        /// check boxes get handlers that toggle those child rows or ask for confirmation.
        /// </summary>
        private void initializeHmfVGrid()
        {            
            var repDatabaseLogin = _devXHelper.CreateRepositoryTextEdit(true);
            var repWatchdog = new RepositoryItemCheckEdit() { };
            // The handlers are attached to repository items, so the sender is the cell's CheckEdit
            // editor; this is why each handler casts the sender to CheckEdit.
            repWatchdog.CheckedChanged += repWatchdog_CheckedChanged;
            var repDevelogic = new RepositoryItemCheckEdit() { };
            repDevelogic.CheckedChanged += repDevelogic_CheckedChanged;
            var repOss = new RepositoryItemCheckEdit() { };
            repOss.CheckedChanged += repOss_CheckedChanged;
            // All watchdog timings are whole seconds from 1 up to int.MaxValue.
            var repWatchdogIntervalSeconds = _devXHelper.CreateRepositorySpinEdit(1, int.MaxValue, false, "########## s");
            var repWatchdogMaxRealizationTimeSeconds = _devXHelper.CreateRepositorySpinEdit(1, int.MaxValue, false, "########## s");
            var repWatchdogMaxPingTimeSeconds = _devXHelper.CreateRepositorySpinEdit(1, int.MaxValue, false, "########## s");
            var repWatchdogRetryRunSeconds = _devXHelper.CreateRepositorySpinEdit(1, int.MaxValue, false, "########## s");
            var repSerpInstallDir = _devXHelper.CreateRepositoryButtonFolderBrowser("Katalog źródłowy instalacji Lorvomex SERP");

            _devXHelper.AddRowToGrid(vGridControlHmfSettings, SERVER, "Serwer SQL", true, true);
            _devXHelper.AddRowToGrid(vGridControlHmfSettings, DATABASE, "Nazwa bazy danych", true, true);
            _devXHelper.AddRowToGrid(vGridControlHmfSettings, DATABASE_LOGIN, "Login użytkownika bazodanowego", true, true);
            _devXHelper.AddRowToGrid(vGridControlHmfSettings, DATABASE_PASSWORD, "Hasło użytkownika bazodanowego", true, true, repDatabaseLogin);
            // The work-mode lookup lists WebAPIValues.Instance.HMF_WorkModes and shows a single
            // Name column with the caption "Typ".
            _devXHelper.AddRowToGrid<WorkModeModel>(vGridControlHmfSettings, WORK_MODE, "Tryb pracy", true, true, new RepositoryItemGridLookUpEdit(), WebAPIValues.Instance.HMF_WorkModes, new string[] { nameof(WorkModeModel.Name) }, new string[] { "Typ" }, nameof(WorkModeModel.Id), nameof(WorkModeModel.Name));
            _devXHelper.AddRowToGrid(vGridControlHmfSettings, LORVOMEX_SERP_INSTALL_DIR, "Lokalizacja folderu instalacji Lorvomex SERP", true, true, repSerpInstallDir);

            // Only rows built with AddRowToGrid are placed in the grid directly; the CreateRow
            // results show up only through rWatchdog.ChildRows below.
            var rWatchdog = _devXHelper.AddRowToGrid(vGridControlHmfSettings, WATCHDOG, "Uruchom Watchdog", true, true, repWatchdog, "");
            var rWatchdogIntervalSeconds = _devXHelper.CreateRow(WATCHDOG_INTERVAL_SECONDS, "Interwał weryfikacji", true, true, repWatchdogIntervalSeconds);
            var rWatchdogMaxRealizationTimeSeconds = _devXHelper.CreateRow(WATCHDOG_MAX_REALIZATION_TIME_SECONDS, "Maks. czas realizacji zadania", true, true, repWatchdogMaxRealizationTimeSeconds);
            var rWatchdogMaxPingTimeSeconds = _devXHelper.CreateRow(WATCHDOG_MAX_PING_TIME_SECONDS, "Maks. czas wykonania metody Ping", true, true, repWatchdogMaxPingTimeSeconds);
            var rWatchdogRetryRunSeconds = _devXHelper.CreateRow(WATCHDOG_RETRY_RUN_SECONDS, "Ponów próbę uruchomienia", true, true, repWatchdogRetryRunSeconds);
            // The BTRV row is given no editor argument, unlike the timing rows above it.
            var rWatchdogBtrvIsFaulty = _devXHelper.CreateRow(WATCHDOG_BTRV_IS_FAULTY, "Obsługuj błąd BTRV -1", true, true);
            var rDevelogic = _devXHelper.AddRowToGrid(vGridControlHmfSettings, DEVELOGIC, "Uruchom integrację z Develogic", true, true, repDevelogic, "");
            var rOss = _devXHelper.AddRowToGrid(vGridControlHmfSettings, OSS, "Uruchom mechanizm OSS", true, true, repOss, "");

            rWatchdog.ChildRows.Add(rWatchdogIntervalSeconds);
            rWatchdog.ChildRows.Add(rWatchdogMaxRealizationTimeSeconds);
            rWatchdog.ChildRows.Add(rWatchdogMaxPingTimeSeconds);
            rWatchdog.ChildRows.Add(rWatchdogRetryRunSeconds);
            rWatchdog.ChildRows.Add(rWatchdogBtrvIsFaulty);

            vGridControlHmfSettings.OptionsFilter.AllowFilter = false;
            vGridControlHmfSettings.OptionsBehavior.DragRowHeaders = false;
            vGridControlHmfSettings.OptionsBehavior.ResizeRowHeaders = false;
            vGridControlHmfSettings.OptionsBehavior.ResizeHeaderPanel = false;
            vGridControlHmfSettings.LayoutStyle = DevExpress.XtraVerticalGrid.LayoutViewStyle.SingleRecordView;
            vGridControlHmfSettings.RowHeaderWidth = 125;
            vGridControlHmfSettings.OptionsView.FixRowHeaderPanelWidth = true;
        }

        /// <summary>
        /// Appends an empty user to _hUsers and focuses it; the banded view has sorting off, so the
        /// last row is the new one.
        /// </summary>
        private void simpleButtonAddHmfUser_Click(object sender, EventArgs e)
        {
            try
            {
                _hUsers.Add(new MultiUserModel());
                gridControlHmfUsers.RefreshDataSource();
                gridControlHmfUsers.Focus();
                advBandedGridViewHmfUsers.MoveLast();
            }
            catch (Exception ex)
            {
                _messageHelper.AddMessage(ex);
            }
            finally
            {
                _messageHelper.ShowMessages();
            }
        }

        /// <summary>
        /// Deletes the focused user by Guid in the same way as simpleButtonRemove_Click, and skips
        /// the work when the focused handle is negative.
        /// </summary>
        private void simpleButtonDeleteHmfUser_Click(object sender, EventArgs e)
        {
            try
            {
                int rowHandle = advBandedGridViewHmfUsers.FocusedRowHandle;
                if (rowHandle >= 0)
                {
                    MultiUserModel mu = advBandedGridViewHmfUsers.GetRow(rowHandle) as MultiUserModel;
                    if (mu != null)
                    {
                        _hUsers.RemoveAll(x => x.Guid.Equals(mu.Guid));
                        gridControlHmfUsers.RefreshDataSource();
                    }
                }
            }
            catch (Exception ex)
            {
                _messageHelper.AddMessage(ex);
            }
            finally
            {
                _messageHelper.ShowMessages();
            }
        }

        /// <summary>
        /// Makes the watchdog child rows editable only while the watchdog box is checked. For
        /// example, unchecking the box sets ReadOnly to true on all five child rows, and checking
        /// it clears ReadOnly again.
        /// </summary>
        private void repWatchdog_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // While isLoading is set, values assigned during loading do not change ReadOnly;
                // that is left to whatever code loads the settings.
                if (isLoading)
                {
                    return;
                }
                CheckEdit chk = sender as CheckEdit;
                if (chk == null)
                {
                    return;
                }

                // PostEditor and UpdateFocusedRecord commit the new check value to the record
                // before the child rows are switched.
                vGridControlHmfSettings.PostEditor();
                vGridControlHmfSettings.UpdateFocusedRecord();

                vGridControlHmfSettings.Rows[WATCHDOG_INTERVAL_SECONDS].Properties.ReadOnly = !chk.Checked;
                vGridControlHmfSettings.Rows[WATCHDOG_MAX_REALIZATION_TIME_SECONDS].Properties.ReadOnly = !chk.Checked;
                vGridControlHmfSettings.Rows[WATCHDOG_MAX_PING_TIME_SECONDS].Properties.ReadOnly = !chk.Checked;
                vGridControlHmfSettings.Rows[WATCHDOG_RETRY_RUN_SECONDS].Properties.ReadOnly = !chk.Checked;
                vGridControlHmfSettings.Rows[WATCHDOG_BTRV_IS_FAULTY].Properties.ReadOnly = !chk.Checked;
            }
            catch (Exception ex)
            {
                _messageHelper.AddMessage(ex);
            }
            finally
            {
                _messageHelper.ShowMessages();
            }
        }

        /// <summary>
        /// Asks for confirmation when the integration box is checked, and unchecks the box if the
        /// user answers No.
        /// </summary>
        private void repDevelogic_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (isLoading)
                {
                    return;
                }
                CheckEdit chk = sender as CheckEdit;
                if (chk == null)
                {
                    return;
                }

                if (chk.Checked)
                {
                    if (XtraMessageBox.Show("Uruchomienie WebApi z tą funkcją założy dodatkowe wymiary i znacząco wpłynie na funkcjonowanie oprogramowania!\nCzy jesteś pewien, że chcesz skorzystać z integracji z Develogic?", "Ostrzeżenie", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        // Unchecking raises CheckedChanged again, but chk.Checked is now false, so
                        // the prompt is not repeated. Unchecking by hand never prompts.
                        chk.Checked = false;
                    }
                }
            }
            catch (Exception ex)
            {
                _messageHelper.AddMessage(ex);
            }
            finally
            {
                _messageHelper.ShowMessages();
            }
        }

        /// <summary>
        /// Asks for confirmation when the OSS box is checked and reverts it on No. Setting it back
        /// to false re-enters this handler without showing the prompt, as in
        /// repDevelogic_CheckedChanged.
        /// </summary>
        private void repOss_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (isLoading)
                {
                    return;
                }
                CheckEdit chk = sender as CheckEdit;
                if (chk == null)
                {
                    return;
                }

                if (chk.Checked)
                {
                    if (XtraMessageBox.Show("Uruchomienie WebApi z tą funkcją wymaga wgrania i skonfigurowania modułu OSS w programie Handel.\nWięcej szczegółów znajdziesz w dokumentacji WebApi.\nCzy jesteś pewien, że chcesz uruchomić mechanizm OSS?", "Ostrzeżenie", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        chk.Checked = false;
                    }
                }
            }
            catch (Exception ex)
            {
                _messageHelper.AddMessage(ex);
            }
            finally
            {
                _messageHelper.ShowMessages();
            }
        }

        /// <summary>
        /// Passes the new checked state to enableHMF and then warns when hRun and fRun are both
        /// set.
        /// </summary>
        private void checkEditRun_HMF_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (isLoading)
                {
                    return;
                }
                CheckEdit chk = sender as CheckEdit;
                if (chk == null)
                {
                    return;
                }

                enableHMF(chk.Checked);

                // The flags are read after enableHMF returns, so the check uses whatever state
                // that call left behind.
                if (hRun && fRun)
                {
                    XtraMessageBox.Show("Możliwość jednoczesnego uruchomienia modułów Handlu i FK jest niemożliwa.", "Ostrzeżenie", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                _messageHelper.AddMessage(ex);
            }
            finally
            {
                _messageHelper.ShowMessages();
            }
        }
    }
}
