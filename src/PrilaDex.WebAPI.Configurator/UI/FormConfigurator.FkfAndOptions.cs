/*
 * Builds and wires the configurator's DevExpress grids for the Fkf user list, the Fkf connection
 * settings, experimental feature flags and licence info, and handles the Fkf user add/delete
 * buttons, the Fkf run checkbox and the currency-rate time editor. Each banded-grid initializer
 * follows the same sequence: detach the data source, BeginUpdate, clear the view with _devXHelper,
 * set options, add one or two bands and their columns, EndUpdate, attach the shared draw/style
 * handlers, then rebind to a form-level collection. The user list _fUsers is shared between the
 * grid and the add/delete handlers, which change it and then call RefreshDataSource so the grid
 * shows the change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using PrilaDex.WebAPI.Base.Enums;
using PrilaDex.WebAPI.Base.Objects;
using PrilaDex.WebAPI.Configurator.Helpers;
using PrilaDex.WebAPI.Configurator.Models;
using PrilaDex.WebAPI.XmlConfig;

namespace PrilaDex.WebAPI.Configurator.UI
{
    public partial class FormConfigurator : XtraForm
    {
        #region MultiUsers Configuration

        #region Methods Initialize

        /// <summary>
        /// Rebuilds the Fkf users grid from nothing. It can run again on a view that already has
        /// columns because CleanGrid clears the view first.
        /// </summary>
        private void initializeFkfGrid()
        {
            // The data source is detached before the view is cleared and rebuilt, and is only
            // rebound once all columns exist.
            gridControlFkfUsers.DataSource = null;
            advBandedGridViewFkfUsers.BeginUpdate();
            #region cleaning
            _devXHelper.CleanGrid(advBandedGridViewFkfUsers);
            #endregion


            advBandedGridViewFkfUsers.ViewCaption = "Użytkownicy Symfonii";
            advBandedGridViewFkfUsers.OptionsView.ShowViewCaption = true;

            // Bands are hidden, so the grid looks like a plain two-row column layout. Sorting is
            // switched off so rows keep list order, which the add handler relies on when it moves
            // to the last row.
            advBandedGridViewFkfUsers.OptionsView.ShowBands = false;
            advBandedGridViewFkfUsers.OptionsCustomization.AllowSort = false;

            advBandedGridViewFkfUsers.OptionsView.ShowAutoFilterRow = false;
            advBandedGridViewFkfUsers.OptionsView.ShowHorizontalLines = DefaultBoolean.False;
            advBandedGridViewFkfUsers.OptionsView.ShowVerticalLines = DefaultBoolean.False;
            advBandedGridViewFkfUsers.OptionsView.ShowGroupPanel = false;
            advBandedGridViewFkfUsers.ColumnPanelRowHeight = 15;


            #region Initialize Columns and Bands

            // A single band holds all four user columns. Its caption is hidden again just below,
            // since band headers are already off.
            var bandName = _devXHelper.AddBandColumnToGrid(advBandedGridViewFkfUsers, "0", true, 0, 1, 300);

            bandName.OptionsBand.ShowCaption = false;
            // Instance count editor accepts 1 up to Int32.MaxValue, so the grid cannot enter zero
            // or a negative count. The "n0" format shows whole numbers with no decimals.
            var repSpinEdit = _devXHelper.CreateRepositorySpinEdit(1, Int32.MaxValue, false, "n0");
            var repTextEdit = _devXHelper.CreateRepositoryTextEdit(true);
            // The token column is edited through a button edit with one glyph button. Clicking it
            // raises repToken_ButtonClick, which the tooltip describes as generating a new token.
            var edEvent = new EditorButton(ButtonPredefines.Glyph);
            edEvent.ToolTip = "Generuj nowy token";
            edEvent.ImageOptions.SvgImage = Properties.Resources.editnames;
            edEvent.ImageOptions.SvgImageSize = new Size(16, 16);
            var repToken = _devXHelper.CreateRepositoryButtonEdit(new EditorButton[] { edEvent }) ;
            repToken.ButtonClick += repToken_ButtonClick;

                       


            _devXHelper.AddColumnToBandedGrid(advBandedGridViewFkfUsers, bandName, "Login", "UserLogin", true, 0, true, columnMaxWidth:60);
            _devXHelper.AddColumnToBandedGrid(advBandedGridViewFkfUsers, bandName, "Hasło", "UserPassword", true, 1, true, repTextEdit, columnMaxWidth:60);
            _devXHelper.AddColumnToBandedGrid(advBandedGridViewFkfUsers, bandName, "Liczba instancji ITG", "InstanceNumber", true, 2, true, repSpinEdit, columnMaxWidth: 60);
            _devXHelper.AddColumnToBandedGrid(advBandedGridViewFkfUsers, bandName, "Token autoryzacji WebAPI", "Token", true, 3, true, repToken, columnMaxWidth: 60);

            // SetColumnPosition takes (column, row index, column index) inside the band. Login,
            // password and instance count share band row 0, and Token sits alone on row 1, below
            // them.
            advBandedGridViewFkfUsers.SetColumnPosition(advBandedGridViewFkfUsers.Columns["UserLogin"], 0, 0);
            advBandedGridViewFkfUsers.SetColumnPosition(advBandedGridViewFkfUsers.Columns["UserPassword"], 0, 1);
            advBandedGridViewFkfUsers.SetColumnPosition(advBandedGridViewFkfUsers.Columns["InstanceNumber"], 0, 2);
            advBandedGridViewFkfUsers.SetColumnPosition(advBandedGridViewFkfUsers.Columns["Token"], 1, 0);



            #endregion
            advBandedGridViewFkfUsers.OptionsView.ColumnAutoWidth = true;
            advBandedGridViewFkfUsers.OptionsBehavior.Editable = true;
            advBandedGridViewFkfUsers.Appearance.FocusedRow.BackColor = StyleHelper.Instance.FocusedRowColor;
            advBandedGridViewFkfUsers.Appearance.FocusedRow.ForeColor = StyleHelper.Instance.FocusedRowFontColor;

            advBandedGridViewFkfUsers.OptionsView.ShowFooter = false;
            advBandedGridViewFkfUsers.EndUpdate();
            // These handlers are attached after EndUpdate. The experimental features grid uses the
            // same three handlers, so a change to any of them affects both grids.
            advBandedGridViewFkfUsers.CustomDrawEmptyForeground += gridView_CustomDrawEmptyForeground;
            advBandedGridViewFkfUsers.RowStyle += gridView_RowStyle;
            advBandedGridViewFkfUsers.CustomDrawColumnHeader += gridView_CustomDrawColumnHeader;
            // _fUsers is a list the grid does not watch for changes. That is why every add or
            // remove below is followed by RefreshDataSource.
            gridControlFkfUsers.DataSource = _fUsers;
            gridControlFkfUsers.RefreshDataSource();
        }

        /// <summary>
        /// Adds the five settings rows to the vertical grid, keyed by the SERVER, DATABASE,
        /// DATABASE_LOGIN, DATABASE_PASSWORD and WORK_MODE constants. Unlike the banded grids,
        /// nothing is cleared first.
        /// </summary>
        private void initializeFkfVGrid()
        {
            var repText = _devXHelper.CreateRepositoryTextEdit(true);
            _devXHelper.AddRowToGrid(vGridControlFkfSettings, SERVER, "Serwer SQL", true, true);
            _devXHelper.AddRowToGrid(vGridControlFkfSettings, DATABASE, "Nazwa bazy danych", true, true);
            _devXHelper.AddRowToGrid(vGridControlFkfSettings, DATABASE_LOGIN, "Login użytkownika bazodanowego", true, true);
            _devXHelper.AddRowToGrid(vGridControlFkfSettings, DATABASE_PASSWORD, "Hasło użytkownika bazodanowego", true, true, repText);
            // The work mode row is a lookup over WebAPIValues.Instance.FKF_WorkModes. It shows
            // WorkModeModel.Name in a single column captioned "Tryb pracy" and stores
            // WorkModeModel.Id as the value.
            _devXHelper.AddRowToGrid<WorkModeModel>(vGridControlFkfSettings, WORK_MODE, "Tryb pracy", true, true, new DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit(), WebAPIValues.Instance.FKF_WorkModes, new[] { nameof(WorkModeModel.Name) }, new[] { "Tryb pracy" }, nameof(WorkModeModel.Id), nameof(WorkModeModel.Name));

            vGridControlFkfSettings.OptionsFilter.AllowFilter = false;
            vGridControlFkfSettings.OptionsBehavior.DragRowHeaders = false;
            vGridControlFkfSettings.OptionsBehavior.ResizeRowHeaders = false;
            vGridControlFkfSettings.OptionsBehavior.ResizeHeaderPanel = false;
            // Single-record layout shows one record with the rows as labelled fields. The header
            // panel is fixed at 125 pixels, and users cannot drag or resize the headers.
            vGridControlFkfSettings.LayoutStyle = DevExpress.XtraVerticalGrid.LayoutViewStyle.SingleRecordView;
            vGridControlFkfSettings.RowHeaderWidth = 125;
            vGridControlFkfSettings.OptionsView.FixRowHeaderPanelWidth = true;
        }

        #endregion



        /// <summary>
        /// Appends an empty MultiUserModel to _fUsers, refreshes the grid, then focuses the grid
        /// and moves to the last row. Because sorting is disabled, the last row is the record just
        /// added. Any exception is queued in _messageHelper, and ShowMessages runs in finally on
        /// both success and failure.
        /// </summary>
        private void simpleButtonAddFkfUser_Click(object sender, EventArgs e)
        {
            try
            {
                _fUsers.Add(new MultiUserModel());
                gridControlFkfUsers.RefreshDataSource();
                this.gridControlFkfUsers.Focus();
                advBandedGridViewFkfUsers.MoveLast();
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
        /// Deletes the focused user. FocusedRowHandle is negative when no data row is focused (for
        /// example an empty grid), and then nothing is removed.
        /// </summary>
        private void simpleButtonDeleteFkfUser_Click(object sender, EventArgs e)
        {
            try
            {
                var gridRow = advBandedGridViewFkfUsers.FocusedRowHandle;
                if (gridRow >= 0)
                {
                    var multiUser = advBandedGridViewFkfUsers.GetRow(gridRow) as MultiUserModel;
                    if (multiUser != null)
                    {
                        // Removal matches on Guid, not on the object reference, so every list
                        // entry that shares the focused row's Guid is removed.
                        _fUsers.RemoveAll(x => x.Guid.Equals(multiUser.Guid));
                        gridControlFkfUsers.RefreshDataSource();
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
        #endregion

        /// <summary>
        /// Toggles the Fkf module through enableFKF when the checkbox changes. isLoading makes the
        /// handler do nothing while the form is filling its controls, so loading saved values does
        /// not trigger enableFKF or the warning.
        /// </summary>
        private void checkEditRun_FKF_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (isLoading) return;

                var editBox = sender as CheckEdit;
                if (editBox != null)
                {
                    enableFKF(editBox.Checked);
                    // When both hRun and fRun are set after the toggle, only a warning box is
                    // shown. The checkbox change itself is not undone here.
                    if (this.hRun && this.fRun)
                        DevExpress.XtraEditors.XtraMessageBox.Show("Możliwość jednoczesnego uruchomienia modułów Handlu i FK jest niemożliwa.", "Ostrzeżenie", MessageBoxButtons.OK, MessageBoxIcon.Warning);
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

        private void timeSpanEditUpdateCurrencyRates_EditValueChanged(object sender, EventArgs e)
        {
            // A missing time is replaced by 12:05 before the tooltip check below runs.
            var timeEditor = sender as TimeSpanEdit;

            //ustawienie daty na 12:05 jeśli brak daty
            if (timeEditor.EditValue == null)
                timeEditor.EditValue = new TimeSpan(12, 5, 0);


            //ustawienie powiadomienia jeśli godzina mniejsza niż 12:00:00
            if (timeEditor.EditValue != null && ((TimeSpan)timeEditor.EditValue).Hours < 12)
            {
                toolTipControllerUpdateCurrencyRatesTime.SetTitle(timeEditor, "Kursy walut są publikowane o godzinie 12 przez NBP. " +
                    "W przypadku ustawienia wcześniejszej godziny niż 12:00 zostanie zaimportowany kurs z dnia poprzedzającego.");
            }
            else
                //usunięcie powiadomienia w innym przypadku
                toolTipControllerUpdateCurrencyRatesTime.SetTitle(timeEditor, timeEditor.EditValue?.ToString());
        }

        
        /// <summary>
        /// Builds the experimental features grid with column headers, bands, grouping and filter UI
        /// all hidden. Each feature is shown as a card-like row with a wide descriptive band and a
        /// narrow status band.
        /// </summary>
        private void InitializeExperimentalFeaturesVGrid()
        {
            gridControlExperimentalFeatures.DataSource = null;
            advBandedGridViewExperimentalFeatures.BeginUpdate();
            #region cleaning
            _devXHelper.CleanGrid(advBandedGridViewExperimentalFeatures);
            #endregion

            advBandedGridViewExperimentalFeatures.OptionsView.ShowColumnHeaders = false;

            advBandedGridViewExperimentalFeatures.OptionsView.ShowBands = false;
            advBandedGridViewExperimentalFeatures.OptionsCustomization.AllowSort = false;

            advBandedGridViewExperimentalFeatures.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
            advBandedGridViewExperimentalFeatures.OptionsView.ShowAutoFilterRow = false;
            advBandedGridViewExperimentalFeatures.OptionsView.ShowHorizontalLines = DefaultBoolean.False;
            advBandedGridViewExperimentalFeatures.OptionsView.ShowVerticalLines = DefaultBoolean.False;
            advBandedGridViewExperimentalFeatures.OptionsView.ShowGroupPanel = false;

            #region Initialize Columns and Bands

            // Band "0" holds name, availability date and description. Band "1" holds only the
            // status editor, which shows IsEnabled through an image combo typed by
            // ExperimentalFeatureStatus.
            var bandName = _devXHelper.AddBandColumnToGrid(advBandedGridViewExperimentalFeatures, "0", true, 0, 6, 300);

            var bandShowDetailsImgProd = _devXHelper.AddBandColumnToGrid(advBandedGridViewExperimentalFeatures, "1", true, 1, 1, 100);

            _devXHelper.AddColumnToBandedGrid(advBandedGridViewExperimentalFeatures, bandName, "Nazwa", nameof(FeatureFlag.Name), true, 0, false, columnMaxWidth: 60);
            _devXHelper.AddColumnToBandedGrid(advBandedGridViewExperimentalFeatures, bandName, "Dostępność", nameof(FeatureFlag.ReleaseDate), true, 1, false, columnMaxWidth: 60);
            _devXHelper.AddColumnToBandedGrid(advBandedGridViewExperimentalFeatures, bandName, "Opis", nameof(FeatureFlag.Description), true, 2, false, new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit(), 5, columnMaxWidth: 100);
            _devXHelper.AddColumnToBandedGrid<ExperimentalFeatureStatus>(advBandedGridViewExperimentalFeatures, bandShowDetailsImgProd, "Status", nameof(FeatureFlag.IsEnabled), true, 3, true, customRepositoryItem: new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox() , containTrueFalse: true, columnMaxWidth: 100);

            // Name and release date share row 0 of the wide band, and the description memo sits on
            // row 1 beneath them. IsEnabled is at position 0,0 because it is the only column in
            // its own band.
            advBandedGridViewExperimentalFeatures.SetColumnPosition(advBandedGridViewExperimentalFeatures.Columns[nameof(FeatureFlag.Name)], 0, 0);
            advBandedGridViewExperimentalFeatures.SetColumnPosition(advBandedGridViewExperimentalFeatures.Columns[nameof(FeatureFlag.ReleaseDate)], 0, 1);
            advBandedGridViewExperimentalFeatures.SetColumnPosition(advBandedGridViewExperimentalFeatures.Columns[nameof(FeatureFlag.Description)], 1, 0);
            advBandedGridViewExperimentalFeatures.SetColumnPosition(advBandedGridViewExperimentalFeatures.Columns[nameof(FeatureFlag.IsEnabled)], 0, 0);

            #endregion
            advBandedGridViewExperimentalFeatures.OptionsView.ColumnAutoWidth = true;
            advBandedGridViewExperimentalFeatures.OptionsBehavior.Editable = true;
            advBandedGridViewExperimentalFeatures.OptionsCustomization.AllowFilter = false;
            advBandedGridViewExperimentalFeatures.Appearance.FocusedRow.BackColor = StyleHelper.Instance.FocusedRowColor;
            advBandedGridViewExperimentalFeatures.Appearance.FocusedRow.ForeColor = StyleHelper.Instance.FocusedRowFontColor;

            advBandedGridViewExperimentalFeatures.OptionsView.ShowFooter = false;
            advBandedGridViewExperimentalFeatures.EndUpdate();
            advBandedGridViewExperimentalFeatures.CustomDrawEmptyForeground += gridView_CustomDrawEmptyForeground;
            advBandedGridViewExperimentalFeatures.RowStyle += gridView_RowStyle;
            advBandedGridViewExperimentalFeatures.CustomDrawColumnHeader += gridView_CustomDrawColumnHeader;
            gridControlExperimentalFeatures.DataSource = _experimentalFeatures;
            gridControlExperimentalFeatures.RefreshDataSource();
            // The filter is applied after binding and hides every feature whose Visible is false.
            // The filter panel and column filtering are switched off above, so the user cannot see
            // or clear this filter.
            advBandedGridViewExperimentalFeatures.ActiveFilterString = "[Visible] = true";
        }

        /// <summary>
        /// Builds the licence grid in the same way as the other banded grids. All seven licence
        /// columns sit on row 0 of one band, in positions 0 to 6 in the order they are added.
        /// Unlike the other two grids, it does not attach the shared custom-draw and row-style
        /// handlers.
        /// </summary>
        private void InitializeLicencingSelectionVGrid()
        {
            gridControlLicence.DataSource = null;
            advBandedGridViewLicenseSelection.BeginUpdate();
            #region cleaning
            _devXHelper.CleanGrid(advBandedGridViewLicenseSelection);
            #endregion


            advBandedGridViewLicenseSelection.ViewCaption = "Dostępne licencje modułów";
            advBandedGridViewLicenseSelection.OptionsView.ShowViewCaption = true;

            #region Initialize Columns and Bands
            var bandName = _devXHelper.AddBandColumnToGrid(advBandedGridViewLicenseSelection, "0", true, 0, 6, 300);

            _devXHelper.AddColumnToBandedGrid(advBandedGridViewLicenseSelection, bandName, "Numer", nameof(LicenceInfo.ModuleNumber), true, 0, false, columnMaxWidth: 100);
            _devXHelper.AddColumnToBandedGrid(advBandedGridViewLicenseSelection, bandName, "Wygasa", nameof(LicenceInfo.ExpirationDate), true, 1, false, columnMaxWidth: 100);
            _devXHelper.AddColumnToBandedGrid(advBandedGridViewLicenseSelection, bandName, "Limit użytkowników", nameof(LicenceInfo.UseLimit), true, 2, false, columnMaxWidth: 120);
            _devXHelper.AddColumnToBandedGrid(advBandedGridViewLicenseSelection, bandName, "Limit sesji", nameof(LicenceInfo.SessionLimit), true, 3, false, columnMaxWidth: 80);
            _devXHelper.AddColumnToBandedGrid(advBandedGridViewLicenseSelection, bandName, "Wielofirmowa", nameof(LicenceInfo.IsMulticompany), true, 4, false, columnMaxWidth: 80);
            _devXHelper.AddColumnToBandedGrid(advBandedGridViewLicenseSelection, bandName, "Używane licencje", nameof(LicenceInfo.UseLimitCount), true, 5, false, columnMaxWidth: 100);
            _devXHelper.AddColumnToBandedGrid(advBandedGridViewLicenseSelection, bandName, "Aktywne sesje", nameof(LicenceInfo.SessionLimitCount), true, 6, false, columnMaxWidth: 100);

            advBandedGridViewLicenseSelection.SetColumnPosition(advBandedGridViewLicenseSelection.Columns[nameof(LicenceInfo.ModuleNumber)], 0, 0);
            advBandedGridViewLicenseSelection.SetColumnPosition(advBandedGridViewLicenseSelection.Columns[nameof(LicenceInfo.ExpirationDate)], 0, 1);
            advBandedGridViewLicenseSelection.SetColumnPosition(advBandedGridViewLicenseSelection.Columns[nameof(LicenceInfo.UseLimit)], 0, 2);
            advBandedGridViewLicenseSelection.SetColumnPosition(advBandedGridViewLicenseSelection.Columns[nameof(LicenceInfo.SessionLimit)], 0, 3);
            advBandedGridViewLicenseSelection.SetColumnPosition(advBandedGridViewLicenseSelection.Columns[nameof(LicenceInfo.IsMulticompany)], 0, 4);
            advBandedGridViewLicenseSelection.SetColumnPosition(advBandedGridViewLicenseSelection.Columns[nameof(LicenceInfo.UseLimitCount)], 0, 5);
            advBandedGridViewLicenseSelection.SetColumnPosition(advBandedGridViewLicenseSelection.Columns[nameof(LicenceInfo.SessionLimitCount)], 0, 6);

            #endregion

            advBandedGridViewLicenseSelection.OptionsView.ShowBands = false;
            advBandedGridViewLicenseSelection.OptionsCustomization.AllowSort = false;

            advBandedGridViewLicenseSelection.OptionsView.ShowAutoFilterRow = false;
            advBandedGridViewLicenseSelection.OptionsView.ShowHorizontalLines = DefaultBoolean.False;
            advBandedGridViewLicenseSelection.OptionsView.ShowVerticalLines = DefaultBoolean.False;
            advBandedGridViewLicenseSelection.OptionsView.ShowGroupPanel = false;
            advBandedGridViewLicenseSelection.ColumnPanelRowHeight = 15;

            advBandedGridViewLicenseSelection.OptionsView.ShowFooter = false;
            advBandedGridViewLicenseSelection.EndUpdate();
            // The grid is bound to _licenceInfos only after EndUpdate, so the columns exist before
            // any licence rows are shown.
            gridControlLicence.DataSource = _licenceInfos;
            gridControlLicence.RefreshDataSource();
        }

    }
}
