using DevExpress.Data.Filtering;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraVerticalGrid.Data;
using DevExpress.XtraVerticalGrid.Rows;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Configuration.Json;
using PrilaDex.WebAPI.Configurator.Properties;
using System;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Drawing;
using System.ServiceProcess;
using System.Windows.Forms;
using Unity;

namespace PrilaDex.WebAPI.Configurator.UI
{
    public partial class FormConfigurator : XtraForm
    {
        private void InitializeComponent()
        {
            components = new global::System.ComponentModel.Container();
            this.panelControlAll = new global::DevExpress.XtraEditors.PanelControl();
            this.xtraTabControl = new global::DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPageBase = new global::DevExpress.XtraTab.XtraTabPage();
            this.panelControlBase = new global::DevExpress.XtraEditors.PanelControl();
            this.vGridControlMainSettings = new global::DevExpress.XtraVerticalGrid.VGridControl();
            this.panelControlTop = new global::DevExpress.XtraEditors.PanelControl();
            this.gridControlUrls = new global::DevExpress.XtraGrid.GridControl();
            this.gridViewUrls = new global::DevExpress.XtraGrid.Views.Grid.GridView();
            this.panelControlMenu = new global::DevExpress.XtraEditors.PanelControl();
            this.simpleButtonRefreshAddresses = new global::DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonUninstallCertificate = new global::DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonInstallCertificate = new global::DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonAdd = new global::DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonRemove = new global::DevExpress.XtraEditors.SimpleButton();
            this.xtraTabPageHMF = new global::DevExpress.XtraTab.XtraTabPage();
            this.panelControlHMF = new global::DevExpress.XtraEditors.PanelControl();
            this.vGridControlHmfSettings = new global::DevExpress.XtraVerticalGrid.VGridControl();
            this.panelControl1 = new global::DevExpress.XtraEditors.PanelControl();
            this.gridControlHmfUsers = new global::DevExpress.XtraGrid.GridControl();
            this.advBandedGridViewHmfUsers = new global::DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.barManager = new global::DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new global::DevExpress.XtraBars.Bar();
            this.barButtonItemSaveInstall = new global::DevExpress.XtraBars.BarButtonItem();
            this.popupMenu = new global::DevExpress.XtraBars.PopupMenu(this.components);
            this.barButtonItemSave = new global::DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemRunConsole = new global::DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemStartStopService = new global::DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemUninstall = new global::DevExpress.XtraBars.BarButtonItem();
            this.bar2 = new global::DevExpress.XtraBars.Bar();
            this.barStaticItemServiceState = new global::DevExpress.XtraBars.BarStaticItem();
            this.barDockControlTop = new global::DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new global::DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new global::DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new global::DevExpress.XtraBars.BarDockControl();
            this.panelControl2 = new global::DevExpress.XtraEditors.PanelControl();
            this.simpleButtonDeleteHmfUser = new global::DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonAddHmfUser = new global::DevExpress.XtraEditors.SimpleButton();
            this.checkEditRun_HMF = new global::DevExpress.XtraEditors.CheckEdit();
            this.xtraTabPageFKF = new global::DevExpress.XtraTab.XtraTabPage();
            this.panelControlFKF = new global::DevExpress.XtraEditors.PanelControl();
            this.vGridControlFkfSettings = new global::DevExpress.XtraVerticalGrid.VGridControl();
            this.panelControl3 = new global::DevExpress.XtraEditors.PanelControl();
            this.gridControlFkfUsers = new global::DevExpress.XtraGrid.GridControl();
            this.advBandedGridViewFkfUsers = new global::DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.panelControl4 = new global::DevExpress.XtraEditors.PanelControl();
            this.simpleButtonDeleteFkfUser = new global::DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonAddFkfUser = new global::DevExpress.XtraEditors.SimpleButton();
            this.checkEditRun_FKF = new global::DevExpress.XtraEditors.CheckEdit();
            this.xtraTabPageExperimentalFeatures = new global::DevExpress.XtraTab.XtraTabPage();
            this.panelControlExperimentalFeatures = new global::DevExpress.XtraEditors.PanelControl();
            this.advBandedGridViewExperimentalFeatures = new global::DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridControlExperimentalFeatures = new global::DevExpress.XtraGrid.GridControl();
            this.xtraTabPageUpdateCurrencyRates = new global::DevExpress.XtraTab.XtraTabPage();
            this.panelControlUpdateCurrencyRates = new global::DevExpress.XtraEditors.PanelControl();
            this.panelControlUpdateCurrencyRatesTime = new global::DevExpress.XtraEditors.PanelControl();
            this.labelControlUpdateCurrencyRates = new global::DevExpress.XtraEditors.LabelControl();
            this.checkEditUpdateCurrencyRates = new global::DevExpress.XtraEditors.CheckEdit();
            this.timeSpanEditUpdateCurrencyRates = new global::DevExpress.XtraEditors.TimeSpanEdit();
            this.toolTipControllerUpdateCurrencyRatesTime = new global::DevExpress.Utils.ToolTipController();
            this.panelControlDefaultCurrencyRatesButtons = new global::DevExpress.XtraEditors.PanelControl();
            this.simpleButtonRemoveDefaultCurrencyRates = new global::DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonAddDefaultCurrencyRate = new global::DevExpress.XtraEditors.SimpleButton();
            this.gridControlDefalutCurrencyRates = new global::DevExpress.XtraGrid.GridControl();
            this.gridViewDefaultCurrencyRates = new global::DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.lookUpEditDefaultCurrencyRates = new global::DevExpress.XtraEditors.LookUpEdit();
            this.popupContainerControlDefaultCurrencyRates = new global::DevExpress.XtraEditors.PopupContainerControl();
            this.popupContainerEditDefaultCurrencyRates = new global::DevExpress.XtraEditors.PopupContainerEdit();
            this.simpleButtonAddDefaultCurrencyRates = new global::DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonCloseDefaultCurrencyRates = new global::DevExpress.XtraEditors.SimpleButton();
            this.xtraTabPageLicence = new global::DevExpress.XtraTab.XtraTabPage();
            this.panelControlLicensce = new global::DevExpress.XtraEditors.PanelControl();
            this.gridControlLicence = new global::DevExpress.XtraGrid.GridControl();
            this.advBandedGridViewLicenseSelection = new global::DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.panelControlLicencesButtons = new global::DevExpress.XtraEditors.PanelControl();
            this.simpleButtonRefreshLicences = new global::DevExpress.XtraEditors.SimpleButton();
            ((global::System.ComponentModel.ISupportInitialize)this.panelControlAll).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.xtraTabControl).BeginInit();
            this.xtraTabControl.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)this.panelControlBase).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.vGridControlMainSettings).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.panelControlTop).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.gridControlUrls).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.gridViewUrls).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.panelControlMenu).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.panelControlHMF).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.vGridControlHmfSettings).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.panelControl1).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.gridControlHmfUsers).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.advBandedGridViewHmfUsers).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.barManager).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.popupMenu).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.panelControl2).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.checkEditRun_HMF.Properties).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.panelControlFKF).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.vGridControlFkfSettings).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.panelControl3).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.gridControlFkfUsers).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.advBandedGridViewFkfUsers).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.panelControl4).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.checkEditRun_FKF.Properties).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.panelControlExperimentalFeatures).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.gridControlExperimentalFeatures).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.advBandedGridViewExperimentalFeatures).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.panelControlUpdateCurrencyRates).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.panelControlUpdateCurrencyRatesTime).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.gridControlDefalutCurrencyRates).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.gridViewDefaultCurrencyRates).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.panelControlLicensce).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.gridControlLicence).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.advBandedGridViewLicenseSelection).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.panelControlLicencesButtons).BeginInit();
            this.SuspendLayout();

            this.panelControlAll.Appearance.BackColor = global::System.Drawing.Color.White;
            this.panelControlAll.Appearance.Options.UseBackColor = true;
            this.panelControlAll.Controls.Add((global::System.Windows.Forms.Control)this.xtraTabControl);
            this.panelControlAll.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.panelControlAll.Location = new global::System.Drawing.Point(0, 0);
            this.panelControlAll.Name = "panelControlAll";
            this.panelControlAll.Size = new global::System.Drawing.Size(400, 548);
            this.panelControlAll.TabIndex = 0;

            this.xtraTabControl.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl.Location = new global::System.Drawing.Point(2, 2);
            this.xtraTabControl.Name = "xtraTabControl";
            this.xtraTabControl.SelectedTabPage = this.xtraTabPageBase;
            this.xtraTabControl.Size = new global::System.Drawing.Size(396, 544);
            this.xtraTabControl.TabIndex = 6;

            this.xtraTabControl.TabPages.AddRange(new global::DevExpress.XtraTab.XtraTabPage[] {
                this.xtraTabPageBase,
                this.xtraTabPageLicence,
                this.xtraTabPageHMF,
                this.xtraTabPageFKF,
                this.xtraTabPageExperimentalFeatures,
                this.xtraTabPageUpdateCurrencyRates});

            this.xtraTabPageBase.Controls.Add((global::System.Windows.Forms.Control)this.panelControlBase);
            this.xtraTabPageBase.Enabled = true;
            this.xtraTabPageBase.Name = "xtraTabPageBase";
            this.xtraTabPageBase.Size = new global::System.Drawing.Size(394, 519);
            this.xtraTabPageBase.Text = "WebAPI";

            this.panelControlBase.Controls.Add((global::System.Windows.Forms.Control)this.vGridControlMainSettings);
            this.panelControlBase.Controls.Add((global::System.Windows.Forms.Control)this.panelControlTop);
            this.panelControlBase.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.panelControlBase.Location = new global::System.Drawing.Point(0, 0);
            this.panelControlBase.Name = "panelControlBase";
            this.panelControlBase.Size = new global::System.Drawing.Size(394, 519);
            this.panelControlBase.TabIndex = 0;

            this.vGridControlMainSettings.Cursor = global::System.Windows.Forms.Cursors.Default;
            this.vGridControlMainSettings.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.vGridControlMainSettings.Location = new global::System.Drawing.Point(2, 228);
            this.vGridControlMainSettings.Name = "vGridControlMainSettings";
            this.vGridControlMainSettings.OptionsView.AllowReadOnlyRowAppearance = global::DevExpress.Utils.DefaultBoolean.False;
            this.vGridControlMainSettings.Size = new global::System.Drawing.Size(390, 289);
            this.vGridControlMainSettings.TabIndex = 7;
            this.vGridControlMainSettings.OptionsHint.ShowCellHints = true;

            this.panelControlTop.BorderStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlTop.Controls.Add((global::System.Windows.Forms.Control)this.gridControlUrls);
            this.panelControlTop.Controls.Add((global::System.Windows.Forms.Control)this.panelControlMenu);
            this.panelControlTop.Dock = global::System.Windows.Forms.DockStyle.Top;
            this.panelControlTop.Location = new global::System.Drawing.Point(2, 2);
            this.panelControlTop.Name = "panelControlTop";
            this.panelControlTop.Size = new global::System.Drawing.Size(390, 226);
            this.panelControlTop.TabIndex = 6;

            this.gridControlUrls.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.gridControlUrls.Location = new global::System.Drawing.Point(0, 0);
            this.gridControlUrls.MainView = this.gridViewUrls;
            this.gridControlUrls.Name = "gridControlUrls";
            this.gridControlUrls.Size = new global::System.Drawing.Size(354, 226);
            this.gridControlUrls.TabIndex = 0;
            this.gridControlUrls.ViewCollection.AddRange(new global::DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridViewUrls });

            this.gridViewUrls.GridControl = this.gridControlUrls;
            this.gridViewUrls.Name = "gridViewUrls";

            this.panelControlMenu.Controls.Add((global::System.Windows.Forms.Control)this.simpleButtonRefreshAddresses);
            this.panelControlMenu.Controls.Add((global::System.Windows.Forms.Control)this.simpleButtonUninstallCertificate);
            this.panelControlMenu.Controls.Add((global::System.Windows.Forms.Control)this.simpleButtonInstallCertificate);
            this.panelControlMenu.Controls.Add((global::System.Windows.Forms.Control)this.simpleButtonAdd);
            this.panelControlMenu.Controls.Add((global::System.Windows.Forms.Control)this.simpleButtonRemove);
            this.panelControlMenu.Dock = global::System.Windows.Forms.DockStyle.Right;
            this.panelControlMenu.Location = new global::System.Drawing.Point(354, 0);
            this.panelControlMenu.Name = "panelControlMenu";
            this.panelControlMenu.Size = new global::System.Drawing.Size(36, 226);
            this.panelControlMenu.TabIndex = 1;

            this.simpleButtonRefreshAddresses.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right;
            this.simpleButtonRefreshAddresses.ImageOptions.Location = global::DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.simpleButtonRefreshAddresses.ImageOptions.SvgImage = global::PrilaDex.WebAPI.Configurator.Properties.Resources.changeview;
            this.simpleButtonRefreshAddresses.ImageOptions.SvgImageSize = new global::System.Drawing.Size(18, 18);
            this.simpleButtonRefreshAddresses.Location = new global::System.Drawing.Point(3, 115);
            this.simpleButtonRefreshAddresses.Name = "simpleButtonRefreshAddresses";
            this.simpleButtonRefreshAddresses.Size = new global::System.Drawing.Size(29, 25);
            this.simpleButtonRefreshAddresses.TabIndex = 4;
            this.simpleButtonRefreshAddresses.ToolTip = "Odśwież dostępne adresy";
            this.simpleButtonRefreshAddresses.Click += new global::System.EventHandler(this.simpleButtonRefreshAddresses_Click);

            this.simpleButtonUninstallCertificate.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right;
            this.simpleButtonUninstallCertificate.ImageOptions.Location = global::DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.simpleButtonUninstallCertificate.ImageOptions.SvgImage = global::PrilaDex.WebAPI.Configurator.Properties.Resources.unprotectdocument;
            this.simpleButtonUninstallCertificate.ImageOptions.SvgImageSize = new global::System.Drawing.Size(18, 18);
            this.simpleButtonUninstallCertificate.Location = new global::System.Drawing.Point(3, 87);
            this.simpleButtonUninstallCertificate.Name = "simpleButtonUninstallCertificate";
            this.simpleButtonUninstallCertificate.Size = new global::System.Drawing.Size(29, 25);
            this.simpleButtonUninstallCertificate.TabIndex = 2;
            this.simpleButtonUninstallCertificate.ToolTip = "Usuń certyfikat";
            this.simpleButtonUninstallCertificate.Click += new global::System.EventHandler(this.simpleButtonUninstallCertificate_Click);

            this.simpleButtonInstallCertificate.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right;
            this.simpleButtonInstallCertificate.ImageOptions.Location = global::DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.simpleButtonInstallCertificate.ImageOptions.SvgImage = global::PrilaDex.WebAPI.Configurator.Properties.Resources.protectdocument;
            this.simpleButtonInstallCertificate.ImageOptions.SvgImageSize = new global::System.Drawing.Size(18, 18);
            this.simpleButtonInstallCertificate.Location = new global::System.Drawing.Point(3, 59);
            this.simpleButtonInstallCertificate.Name = "simpleButtonInstallCertificate";
            this.simpleButtonInstallCertificate.Size = new global::System.Drawing.Size(29, 25);
            this.simpleButtonInstallCertificate.TabIndex = 1;
            this.simpleButtonInstallCertificate.ToolTip = "Dodaj certyfikat";
            this.simpleButtonInstallCertificate.Click += new global::System.EventHandler(this.simpleButtonInstallCertificate_Click);

            this.simpleButtonAdd.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right;
            this.simpleButtonAdd.ImageOptions.Location = global::DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.simpleButtonAdd.ImageOptions.SvgImage = global::PrilaDex.WebAPI.Configurator.Properties.Resources.actions_add;
            this.simpleButtonAdd.ImageOptions.SvgImageSize = new global::System.Drawing.Size(18, 18);
            this.simpleButtonAdd.Location = new global::System.Drawing.Point(3, 3);
            this.simpleButtonAdd.Name = "simpleButtonAdd";
            this.simpleButtonAdd.Size = new global::System.Drawing.Size(29, 25);
            this.simpleButtonAdd.TabIndex = 3;
            this.simpleButtonAdd.ToolTip = "Dodaj endpoint";
            this.simpleButtonAdd.Click += new global::System.EventHandler(this.simpleButtonAdd_Click);

            this.simpleButtonRemove.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right;
            this.simpleButtonRemove.ImageOptions.Location = global::DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.simpleButtonRemove.ImageOptions.SvgImage = global::PrilaDex.WebAPI.Configurator.Properties.Resources.delete;
            this.simpleButtonRemove.ImageOptions.SvgImageSize = new global::System.Drawing.Size(18, 18);
            this.simpleButtonRemove.Location = new global::System.Drawing.Point(3, 31);
            this.simpleButtonRemove.Name = "simpleButtonRemove";
            this.simpleButtonRemove.Size = new global::System.Drawing.Size(29, 25);
            this.simpleButtonRemove.TabIndex = 0;
            this.simpleButtonRemove.ToolTip = "Usuń endpoint";
            this.simpleButtonRemove.Click += new global::System.EventHandler(this.simpleButtonRemove_Click);

            this.xtraTabPageHMF.Controls.Add((global::System.Windows.Forms.Control)this.panelControlHMF);
            this.xtraTabPageHMF.Enabled = true;
            this.xtraTabPageHMF.Name = "xtraTabPageHMF";
            this.xtraTabPageHMF.Size = new global::System.Drawing.Size(394, 477);
            this.xtraTabPageHMF.Text = "Handel";

            this.panelControlHMF.Controls.Add((global::System.Windows.Forms.Control)this.vGridControlHmfSettings);
            this.panelControlHMF.Controls.Add((global::System.Windows.Forms.Control)this.panelControl1);
            this.panelControlHMF.Controls.Add((global::System.Windows.Forms.Control)this.checkEditRun_HMF);
            this.panelControlHMF.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.panelControlHMF.Location = new global::System.Drawing.Point(0, 0);
            this.panelControlHMF.Name = "panelControlHMF";
            this.panelControlHMF.Size = new global::System.Drawing.Size(394, 477);
            this.panelControlHMF.TabIndex = 0;

            this.vGridControlHmfSettings.Cursor = global::System.Windows.Forms.Cursors.Default;
            this.vGridControlHmfSettings.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.vGridControlHmfSettings.Location = new global::System.Drawing.Point(2, 228);
            this.vGridControlHmfSettings.Name = "vGridControlHmfSettings";
            this.vGridControlHmfSettings.OptionsView.AllowReadOnlyRowAppearance = global::DevExpress.Utils.DefaultBoolean.False;
            this.vGridControlHmfSettings.Size = new global::System.Drawing.Size(390, 247);
            this.vGridControlHmfSettings.TabIndex = 38;

            this.panelControl1.BorderStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add((global::System.Windows.Forms.Control)this.gridControlHmfUsers);
            this.panelControl1.Controls.Add((global::System.Windows.Forms.Control)this.panelControl2);
            this.panelControl1.Dock = global::System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new global::System.Drawing.Point(2, 22);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new global::System.Drawing.Size(390, 206);
            this.panelControl1.TabIndex = 37;

            this.gridControlHmfUsers.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.gridControlHmfUsers.Location = new global::System.Drawing.Point(0, 0);
            this.gridControlHmfUsers.MainView = this.advBandedGridViewHmfUsers;
            this.gridControlHmfUsers.MenuManager = this.barManager;
            this.gridControlHmfUsers.Name = "gridControlHmfUsers";
            this.gridControlHmfUsers.Size = new global::System.Drawing.Size(354, 206);
            this.gridControlHmfUsers.TabIndex = 36;
            this.gridControlHmfUsers.ViewCollection.AddRange(new global::DevExpress.XtraGrid.Views.Base.BaseView[] { this.advBandedGridViewHmfUsers });

            this.advBandedGridViewHmfUsers.GridControl = this.gridControlHmfUsers;
            this.advBandedGridViewHmfUsers.Name = "advBandedGridViewHmfUsers";

            this.barManager.Bars.AddRange(new global::DevExpress.XtraBars.Bar[] { this.bar1, this.bar2 });
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = (global::System.Windows.Forms.Control)this;
            this.barManager.Items.AddRange(new global::DevExpress.XtraBars.BarItem[] {
                this.barButtonItemSaveInstall,
                this.barButtonItemRunConsole,
                this.barButtonItemStartStopService,
                this.barButtonItemUninstall,
                this.barStaticItemServiceState,
                this.barButtonItemSave});
            this.barManager.MaxItemId = 8;
            this.barManager.StatusBar = this.bar2;

            this.bar1.BarName = "Custom 2";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = global::DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new global::DevExpress.XtraBars.LinkPersistInfo[] {
                new global::DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSaveInstall),
                new global::DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRunConsole),
                new global::DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemStartStopService),
                new global::DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemUninstall)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = "Menu";

            this.barButtonItemSaveInstall.ButtonStyle = global::DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.barButtonItemSaveInstall.Caption = "Zapisz i zainstaluj";
            this.barButtonItemSaveInstall.DropDownControl = this.popupMenu;
            this.barButtonItemSaveInstall.Id = 2;
            this.barButtonItemSaveInstall.Name = "barButtonItemSaveInstall";
            this.barButtonItemSaveInstall.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemSaveInstall_ItemClick);

            this.popupMenu.LinksPersistInfo.AddRange(new global::DevExpress.XtraBars.LinkPersistInfo[] { new global::DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSave) });
            this.popupMenu.Manager = this.barManager;
            this.popupMenu.Name = "popupMenu";

            this.barButtonItemSave.Caption = "Zapisz";
            this.barButtonItemSave.Id = 7;
            this.barButtonItemSave.Name = "barButtonItemSave";
            this.barButtonItemSave.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemSave_ItemClick);

            this.barButtonItemRunConsole.Caption = "Uruchom w konsoli";
            this.barButtonItemRunConsole.Id = 3;
            this.barButtonItemRunConsole.Name = "barButtonItemRunConsole";
            this.barButtonItemRunConsole.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemRunConsole_ItemClick);

            this.barButtonItemStartStopService.Caption = "Zatrzymaj";
            this.barButtonItemStartStopService.Id = 4;
            this.barButtonItemStartStopService.Name = "barButtonItemStartStopService";
            this.barButtonItemStartStopService.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemStartStopService_ItemClick);

            this.barButtonItemUninstall.Caption = "Usuń usługę";
            this.barButtonItemUninstall.Id = 5;
            this.barButtonItemUninstall.Name = "barButtonItemUninstall";
            this.barButtonItemUninstall.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemUninstall_ItemClick);

            this.bar2.BarName = "Custom 3";
            this.bar2.CanDockStyle = global::DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = global::DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar2.LinksPersistInfo.AddRange(new global::DevExpress.XtraBars.LinkPersistInfo[] { new global::DevExpress.XtraBars.LinkPersistInfo(this.barStaticItemServiceState) });
            this.bar2.OptionsBar.AllowQuickCustomization = false;
            this.bar2.OptionsBar.DrawDragBorder = false;
            this.bar2.OptionsBar.UseWholeRow = true;
            this.bar2.Text = "Custom 3";

            this.barStaticItemServiceState.Caption = "Niezainstalowana";
            this.barStaticItemServiceState.Id = 6;
            this.barStaticItemServiceState.Name = "barStaticItemServiceState";

            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = global::System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new global::System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager;
            this.barDockControlTop.Size = new global::System.Drawing.Size(400, 0);

            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = global::System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new global::System.Drawing.Point(0, 548);
            this.barDockControlBottom.Manager = this.barManager;
            this.barDockControlBottom.Size = new global::System.Drawing.Size(400, 0);

            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = global::System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new global::System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager;
            this.barDockControlLeft.Size = new global::System.Drawing.Size(0, 548);

            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = global::System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new global::System.Drawing.Point(400, 0);
            this.barDockControlRight.Manager = this.barManager;
            this.barDockControlRight.Size = new global::System.Drawing.Size(0, 548);

            this.panelControl2.Controls.Add((global::System.Windows.Forms.Control)this.simpleButtonDeleteHmfUser);
            this.panelControl2.Controls.Add((global::System.Windows.Forms.Control)this.simpleButtonAddHmfUser);
            this.panelControl2.Dock = global::System.Windows.Forms.DockStyle.Right;
            this.panelControl2.Location = new global::System.Drawing.Point(354, 0);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new global::System.Drawing.Size(36, 206);
            this.panelControl2.TabIndex = 37;

            this.simpleButtonDeleteHmfUser.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right;
            this.simpleButtonDeleteHmfUser.ImageOptions.Location = global::DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.simpleButtonDeleteHmfUser.ImageOptions.SvgImage = global::PrilaDex.WebAPI.Configurator.Properties.Resources.delete;
            this.simpleButtonDeleteHmfUser.ImageOptions.SvgImageSize = new global::System.Drawing.Size(18, 18);
            this.simpleButtonDeleteHmfUser.Location = new global::System.Drawing.Point(3, 31);
            this.simpleButtonDeleteHmfUser.Name = "simpleButtonDeleteHmfUser";
            this.simpleButtonDeleteHmfUser.Size = new global::System.Drawing.Size(29, 25);
            this.simpleButtonDeleteHmfUser.TabIndex = 5;
            this.simpleButtonDeleteHmfUser.ToolTip = "Usuń użytkownika";
            this.simpleButtonDeleteHmfUser.Click += new global::System.EventHandler(this.simpleButtonDeleteHmfUser_Click);

            this.simpleButtonAddHmfUser.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right;
            this.simpleButtonAddHmfUser.ImageOptions.Location = global::DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.simpleButtonAddHmfUser.ImageOptions.SvgImage = global::PrilaDex.WebAPI.Configurator.Properties.Resources.actions_add;
            this.simpleButtonAddHmfUser.ImageOptions.SvgImageSize = new global::System.Drawing.Size(18, 18);
            this.simpleButtonAddHmfUser.Location = new global::System.Drawing.Point(3, 3);
            this.simpleButtonAddHmfUser.Name = "simpleButtonAddHmfUser";
            this.simpleButtonAddHmfUser.Size = new global::System.Drawing.Size(29, 25);
            this.simpleButtonAddHmfUser.TabIndex = 4;
            this.simpleButtonAddHmfUser.ToolTip = "Dodaj użytkownika";
            this.simpleButtonAddHmfUser.Click += new global::System.EventHandler(this.simpleButtonAddHmfUser_Click);

            this.checkEditRun_HMF.Dock = global::System.Windows.Forms.DockStyle.Top;
            this.checkEditRun_HMF.Location = new global::System.Drawing.Point(2, 2);
            this.checkEditRun_HMF.MenuManager = this.barManager;
            this.checkEditRun_HMF.Name = "checkEditRun_HMF";
            this.checkEditRun_HMF.Properties.Caption = "Uruchom WebAPI Handel";
            this.checkEditRun_HMF.Size = new global::System.Drawing.Size(390, 20);
            this.checkEditRun_HMF.TabIndex = 18;
            this.checkEditRun_HMF.CheckedChanged += new global::System.EventHandler(this.checkEditRun_HMF_CheckedChanged);

            this.xtraTabPageFKF.Controls.Add((global::System.Windows.Forms.Control)this.panelControlFKF);
            this.xtraTabPageFKF.Enabled = true;
            this.xtraTabPageFKF.Name = "xtraTabPageFKF";
            this.xtraTabPageFKF.Size = new global::System.Drawing.Size(394, 477);
            this.xtraTabPageFKF.Text = "FK";

            this.panelControlFKF.Controls.Add((global::System.Windows.Forms.Control)this.vGridControlFkfSettings);
            this.panelControlFKF.Controls.Add((global::System.Windows.Forms.Control)this.panelControl3);
            this.panelControlFKF.Controls.Add((global::System.Windows.Forms.Control)this.checkEditRun_FKF);
            this.panelControlFKF.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.panelControlFKF.Location = new global::System.Drawing.Point(0, 0);
            this.panelControlFKF.Name = "panelControlFKF";
            this.panelControlFKF.Size = new global::System.Drawing.Size(394, 477);
            this.panelControlFKF.TabIndex = 0;

            this.vGridControlFkfSettings.Cursor = global::System.Windows.Forms.Cursors.Default;
            this.vGridControlFkfSettings.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.vGridControlFkfSettings.Location = new global::System.Drawing.Point(2, 228);
            this.vGridControlFkfSettings.Name = "vGridControlFkfSettings";
            this.vGridControlFkfSettings.OptionsView.AllowReadOnlyRowAppearance = global::DevExpress.Utils.DefaultBoolean.False;
            this.vGridControlFkfSettings.Size = new global::System.Drawing.Size(390, 247);
            this.vGridControlFkfSettings.TabIndex = 39;

            this.panelControl3.BorderStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl3.Controls.Add((global::System.Windows.Forms.Control)this.gridControlFkfUsers);
            this.panelControl3.Controls.Add((global::System.Windows.Forms.Control)this.panelControl4);
            this.panelControl3.Dock = global::System.Windows.Forms.DockStyle.Top;
            this.panelControl3.Location = new global::System.Drawing.Point(2, 22);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Size = new global::System.Drawing.Size(390, 206);
            this.panelControl3.TabIndex = 38;

            this.gridControlFkfUsers.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.gridControlFkfUsers.Location = new global::System.Drawing.Point(0, 0);
            this.gridControlFkfUsers.MainView = this.advBandedGridViewFkfUsers;
            this.gridControlFkfUsers.MenuManager = this.barManager;
            this.gridControlFkfUsers.Name = "gridControlFkfUsers";
            this.gridControlFkfUsers.Size = new global::System.Drawing.Size(354, 206);
            this.gridControlFkfUsers.TabIndex = 36;
            this.gridControlFkfUsers.ViewCollection.AddRange(new global::DevExpress.XtraGrid.Views.Base.BaseView[] { this.advBandedGridViewFkfUsers });

            this.advBandedGridViewFkfUsers.GridControl = this.gridControlFkfUsers;
            this.advBandedGridViewFkfUsers.Name = "advBandedGridViewFkfUsers";

            this.panelControl4.Controls.Add((global::System.Windows.Forms.Control)this.simpleButtonDeleteFkfUser);
            this.panelControl4.Controls.Add((global::System.Windows.Forms.Control)this.simpleButtonAddFkfUser);
            this.panelControl4.Dock = global::System.Windows.Forms.DockStyle.Right;
            this.panelControl4.Location = new global::System.Drawing.Point(354, 0);
            this.panelControl4.Name = "panelControl4";
            this.panelControl4.Size = new global::System.Drawing.Size(36, 206);
            this.panelControl4.TabIndex = 37;

            this.simpleButtonDeleteFkfUser.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right;
            this.simpleButtonDeleteFkfUser.ImageOptions.Location = global::DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.simpleButtonDeleteFkfUser.ImageOptions.SvgImage = global::PrilaDex.WebAPI.Configurator.Properties.Resources.delete;
            this.simpleButtonDeleteFkfUser.ImageOptions.SvgImageSize = new global::System.Drawing.Size(18, 18);
            this.simpleButtonDeleteFkfUser.Location = new global::System.Drawing.Point(3, 31);
            this.simpleButtonDeleteFkfUser.Name = "simpleButtonDeleteFkfUser";
            this.simpleButtonDeleteFkfUser.Size = new global::System.Drawing.Size(29, 25);
            this.simpleButtonDeleteFkfUser.TabIndex = 5;
            this.simpleButtonDeleteFkfUser.ToolTip = "Usuń użytkownika";
            this.simpleButtonDeleteFkfUser.Click += new global::System.EventHandler(this.simpleButtonDeleteFkfUser_Click);

            this.simpleButtonAddFkfUser.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right;
            this.simpleButtonAddFkfUser.ImageOptions.Location = global::DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.simpleButtonAddFkfUser.ImageOptions.SvgImage = global::PrilaDex.WebAPI.Configurator.Properties.Resources.actions_add;
            this.simpleButtonAddFkfUser.ImageOptions.SvgImageSize = new global::System.Drawing.Size(18, 18);
            this.simpleButtonAddFkfUser.Location = new global::System.Drawing.Point(3, 3);
            this.simpleButtonAddFkfUser.Name = "simpleButtonAddFkfUser";
            this.simpleButtonAddFkfUser.Size = new global::System.Drawing.Size(29, 25);
            this.simpleButtonAddFkfUser.TabIndex = 4;
            this.simpleButtonAddFkfUser.ToolTip = "Dodaj użytkownika";
            this.simpleButtonAddFkfUser.Click += new global::System.EventHandler(this.simpleButtonAddFkfUser_Click);

            this.checkEditRun_FKF.Dock = global::System.Windows.Forms.DockStyle.Top;
            this.checkEditRun_FKF.Location = new global::System.Drawing.Point(2, 2);
            this.checkEditRun_FKF.MenuManager = this.barManager;
            this.checkEditRun_FKF.Name = "checkEditRun_FKF";
            this.checkEditRun_FKF.Properties.Caption = "Uruchom WebAPI FK";
            this.checkEditRun_FKF.Size = new global::System.Drawing.Size(390, 20);
            this.checkEditRun_FKF.TabIndex = 31;
            this.checkEditRun_FKF.CheckedChanged += new global::System.EventHandler(this.checkEditRun_FKF_CheckedChanged);

            this.xtraTabPageExperimentalFeatures.Controls.Add((global::System.Windows.Forms.Control)this.panelControlExperimentalFeatures);
            this.xtraTabPageExperimentalFeatures.Enabled = true;
            this.xtraTabPageExperimentalFeatures.Name = "xtraTabPageExperimentalFeatures";
            this.xtraTabPageExperimentalFeatures.Size = new global::System.Drawing.Size(394, 477);
            this.xtraTabPageExperimentalFeatures.Text = "Funkcje testowe";
            this.xtraTabPageExperimentalFeatures.PageVisible = ShowExperimentalFeaturesProperty;
            this.xtraTabPageExperimentalFeatures.Tooltip = ExperimentalFeaturesToolTip;

            this.panelControlExperimentalFeatures.Controls.Add((global::System.Windows.Forms.Control)this.gridControlExperimentalFeatures);
            this.panelControlExperimentalFeatures.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.panelControlExperimentalFeatures.Location = new global::System.Drawing.Point(0, 0);
            this.panelControlExperimentalFeatures.Name = "panelControlExperimentalFeatures";
            this.panelControlExperimentalFeatures.Size = new global::System.Drawing.Size(394, 477);
            this.panelControlExperimentalFeatures.TabIndex = 0;

            this.gridControlExperimentalFeatures.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.gridControlExperimentalFeatures.Location = new global::System.Drawing.Point(0, 0);
            this.gridControlExperimentalFeatures.MainView = this.advBandedGridViewExperimentalFeatures;
            this.gridControlExperimentalFeatures.MenuManager = this.barManager;
            this.gridControlExperimentalFeatures.Name = "gridControlExperimentalFeatures";
            this.gridControlExperimentalFeatures.Size = new global::System.Drawing.Size(354, 206);
            this.gridControlExperimentalFeatures.TabIndex = 36;
            this.gridControlExperimentalFeatures.ViewCollection.AddRange(new global::DevExpress.XtraGrid.Views.Base.BaseView[] { this.advBandedGridViewExperimentalFeatures });

            this.advBandedGridViewExperimentalFeatures.GridControl = this.gridControlExperimentalFeatures;
            this.advBandedGridViewExperimentalFeatures.Name = "advBandedGridViewExperimentalFeatures";

            this.xtraTabPageUpdateCurrencyRates.Controls.Add((global::System.Windows.Forms.Control)this.gridControlDefalutCurrencyRates);
            this.xtraTabPageUpdateCurrencyRates.Controls.Add((global::System.Windows.Forms.Control)this.panelControlDefaultCurrencyRatesButtons);
            this.xtraTabPageUpdateCurrencyRates.Controls.Add((global::System.Windows.Forms.Control)this.panelControlUpdateCurrencyRates);
            this.xtraTabPageUpdateCurrencyRates.Name = "xtraTabPageUpdateCurrencyRates";
            this.xtraTabPageUpdateCurrencyRates.Size = new global::System.Drawing.Size(394, 519);
            this.xtraTabPageUpdateCurrencyRates.Text = "Kursy walut";

            this.panelControlUpdateCurrencyRates.Controls.Add((global::System.Windows.Forms.Control)this.panelControlUpdateCurrencyRatesTime);
            this.panelControlUpdateCurrencyRates.Controls.Add((global::System.Windows.Forms.Control)this.checkEditUpdateCurrencyRates);
            this.panelControlUpdateCurrencyRates.Dock = global::System.Windows.Forms.DockStyle.Top;
            this.panelControlUpdateCurrencyRates.Location = new global::System.Drawing.Point(0, 0);
            this.panelControlUpdateCurrencyRates.Name = "panelControlUpdateCurrencyRates";
            this.panelControlUpdateCurrencyRates.Size = new global::System.Drawing.Size(394, 70);
            this.panelControlUpdateCurrencyRates.TabIndex = 0;

            this.panelControlUpdateCurrencyRatesTime.Controls.Add((global::System.Windows.Forms.Control)this.timeSpanEditUpdateCurrencyRates);
            this.panelControlUpdateCurrencyRatesTime.Controls.Add((global::System.Windows.Forms.Control)this.labelControlUpdateCurrencyRates);
            this.panelControlUpdateCurrencyRatesTime.Dock = global::System.Windows.Forms.DockStyle.Top;
            this.panelControlUpdateCurrencyRatesTime.Location = new global::System.Drawing.Point(0, 0);
            this.panelControlUpdateCurrencyRatesTime.Name = "panelControlUpdateCurrencyRatesTime";
            this.panelControlUpdateCurrencyRatesTime.Size = new global::System.Drawing.Size(394, 80);
            this.panelControlUpdateCurrencyRatesTime.TabIndex = 0;

            this.checkEditUpdateCurrencyRates.Dock = global::System.Windows.Forms.DockStyle.Top;
            this.checkEditUpdateCurrencyRates.Location = new global::System.Drawing.Point(2, 2);
            this.checkEditUpdateCurrencyRates.MenuManager = this.barManager;
            this.checkEditUpdateCurrencyRates.Name = "checkEditUpdateCurrencyRates";
            this.checkEditUpdateCurrencyRates.Properties.Caption = " \n Automatyczne pobieranie kursów walut z NBP \n ";

            this.labelControlUpdateCurrencyRates.Dock = global::System.Windows.Forms.DockStyle.Left;
            this.labelControlUpdateCurrencyRates.Location = new global::System.Drawing.Point(22, 40);
            this.labelControlUpdateCurrencyRates.Size = new global::System.Drawing.Size(220, 13);
            this.labelControlUpdateCurrencyRates.Name = "labelControlUpdateCurrencyRates";
            this.labelControlUpdateCurrencyRates.Text = "Aktualizuj kursy walut codziennie o godzinie: ";

            this.timeSpanEditUpdateCurrencyRates.Dock = global::System.Windows.Forms.DockStyle.Left;
            this.timeSpanEditUpdateCurrencyRates.Location = new global::System.Drawing.Point(300, 40);
            this.timeSpanEditUpdateCurrencyRates.Size = new global::System.Drawing.Size(150, 20);
            this.timeSpanEditUpdateCurrencyRates.Name = "timeSpanEditUpdateCurrencyRates";
            this.timeSpanEditUpdateCurrencyRates.Properties.MaskSettings.Set("mask", "hh:mm");
            this.timeSpanEditUpdateCurrencyRates.Properties.MaxValue = TimeSpan.Parse("23:59:00");
            this.timeSpanEditUpdateCurrencyRates.Properties.MinValue = TimeSpan.Parse("00:00:00");
            this.timeSpanEditUpdateCurrencyRates.Properties.UseMaskAsDisplayFormat = true;
            this.timeSpanEditUpdateCurrencyRates.EditValueChanged += new global::System.EventHandler(this.timeSpanEditUpdateCurrencyRates_EditValueChanged);

            this.panelControlDefaultCurrencyRatesButtons.Controls.Add((global::System.Windows.Forms.Control)this.popupContainerEditDefaultCurrencyRates);
            this.panelControlDefaultCurrencyRatesButtons.Controls.Add((global::System.Windows.Forms.Control)this.simpleButtonRemoveDefaultCurrencyRates);
            this.panelControlDefaultCurrencyRatesButtons.Controls.Add((global::System.Windows.Forms.Control)this.simpleButtonAddDefaultCurrencyRate);
            this.panelControlDefaultCurrencyRatesButtons.Controls.Add((global::System.Windows.Forms.Control)this.lookUpEditDefaultCurrencyRates);
            this.panelControlDefaultCurrencyRatesButtons.Dock = global::System.Windows.Forms.DockStyle.Left;
            this.panelControlDefaultCurrencyRatesButtons.Location = new global::System.Drawing.Point(0, 0);
            this.panelControlDefaultCurrencyRatesButtons.Name = "panelControlDefaultCurrencyRatesButtons";
            this.panelControlDefaultCurrencyRatesButtons.Size = new global::System.Drawing.Size(36, 541);

            this.simpleButtonAddDefaultCurrencyRate.ImageOptions.Location = global::DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.simpleButtonAddDefaultCurrencyRate.ImageOptions.SvgImage = global::PrilaDex.WebAPI.Configurator.Properties.Resources.actions_add;
            this.simpleButtonAddDefaultCurrencyRate.ImageOptions.SvgImageSize = new global::System.Drawing.Size(18, 18);
            this.simpleButtonAddDefaultCurrencyRate.Location = new global::System.Drawing.Point(3, 5);
            this.simpleButtonAddDefaultCurrencyRate.Name = "simpleButtonAddDefaultCurrencyRate";
            this.simpleButtonAddDefaultCurrencyRate.Size = new global::System.Drawing.Size(29, 25);
            this.simpleButtonAddDefaultCurrencyRate.TabIndex = 2;
            this.simpleButtonAddDefaultCurrencyRate.ToolTip = "Dodaj typ dokumentu";
            this.simpleButtonAddDefaultCurrencyRate.Click += new global::System.EventHandler(this.simpleButtonAddDefaultCurrencyRate_Click_Async);

            this.simpleButtonRemoveDefaultCurrencyRates.ImageOptions.Location = global::DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.simpleButtonRemoveDefaultCurrencyRates.ImageOptions.SvgImage = global::PrilaDex.WebAPI.Configurator.Properties.Resources.delete;
            this.simpleButtonRemoveDefaultCurrencyRates.ImageOptions.SvgImageSize = new global::System.Drawing.Size(18, 18);
            this.simpleButtonRemoveDefaultCurrencyRates.Location = new global::System.Drawing.Point(3, 33);
            this.simpleButtonRemoveDefaultCurrencyRates.Name = "simpleButtonRemoveDefaultCurrencyRates";
            this.simpleButtonRemoveDefaultCurrencyRates.Size = new global::System.Drawing.Size(29, 25);
            this.simpleButtonRemoveDefaultCurrencyRates.TabIndex = 3;
            this.simpleButtonRemoveDefaultCurrencyRates.ToolTip = "Usuń typ dokumentu";
            this.simpleButtonRemoveDefaultCurrencyRates.Click += new global::System.EventHandler(this.simpleButtonRemoveDefaultCurrencyRates_Click_Async);

            this.gridControlDefalutCurrencyRates.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.gridControlDefalutCurrencyRates.Location = new global::System.Drawing.Point(0, 0);
            this.gridControlDefalutCurrencyRates.MainView = this.gridViewDefaultCurrencyRates;
            this.gridControlDefalutCurrencyRates.MenuManager = this.barManager;
            this.gridControlDefalutCurrencyRates.Name = "gridControlDefalutCurrencyRates";
            this.gridControlDefalutCurrencyRates.Size = new global::System.Drawing.Size(354, 206);
            this.gridControlDefalutCurrencyRates.TabIndex = 36;
            this.gridControlDefalutCurrencyRates.ViewCollection.AddRange(new global::DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridViewDefaultCurrencyRates });

            this.gridViewDefaultCurrencyRates.GridControl = this.gridControlDefalutCurrencyRates;
            this.gridViewDefaultCurrencyRates.Name = "gridViewDefaultCurrencyRates";

            this.lookUpEditDefaultCurrencyRates.Properties.ImmediatePopup = true;
            this.lookUpEditDefaultCurrencyRates.Dock = global::System.Windows.Forms.DockStyle.Fill;

            this.popupContainerControlDefaultCurrencyRates.Controls.Add((global::System.Windows.Forms.Control)this.lookUpEditDefaultCurrencyRates);
            this.popupContainerControlDefaultCurrencyRates.Controls.Add((global::System.Windows.Forms.Control)this.simpleButtonAddDefaultCurrencyRates);
            this.popupContainerControlDefaultCurrencyRates.Controls.Add((global::System.Windows.Forms.Control)this.simpleButtonCloseDefaultCurrencyRates);

            this.popupContainerEditDefaultCurrencyRates.Properties.PopupControl = this.popupContainerControlDefaultCurrencyRates;
            this.popupContainerEditDefaultCurrencyRates.Properties.TextEditStyle = global::DevExpress.XtraEditors.Controls.TextEditStyles.Disabled;
            this.popupContainerEditDefaultCurrencyRates.Visible = false;

            this.simpleButtonAddDefaultCurrencyRates.Text = "Dodaj";
            this.simpleButtonAddDefaultCurrencyRates.Click += new global::System.EventHandler(this.simpleButtonDefaultCurrencyRatesAdd_Click_Async);
            this.simpleButtonAddDefaultCurrencyRates.Dock = global::System.Windows.Forms.DockStyle.Bottom;

            this.simpleButtonCloseDefaultCurrencyRates.Text = "Zamknij";
            this.simpleButtonCloseDefaultCurrencyRates.Click += new global::System.EventHandler(this.simpleButtonDefaultCurrencyRatesClose_Click);
            this.simpleButtonCloseDefaultCurrencyRates.Dock = global::System.Windows.Forms.DockStyle.Bottom;

            this.xtraTabPageLicence.Controls.Add(this.panelControlLicensce);
            this.xtraTabPageLicence.Name = "xtraTabPageLicenceSelection";
            this.xtraTabPageLicence.Size = new global::System.Drawing.Size(394, 477);
            this.xtraTabPageLicence.Text = "Licencje";

            this.panelControlLicensce.Controls.Add(this.gridControlLicence);
            this.panelControlLicensce.Controls.Add(this.panelControlLicencesButtons);
            this.panelControlLicensce.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.panelControlLicensce.Name = "panelControlLicensce";
            this.panelControlLicensce.Size = new global::System.Drawing.Size(394, 477);

            this.gridControlLicence.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.gridControlLicence.MainView = this.advBandedGridViewLicenseSelection;
            this.gridControlLicence.MenuManager = this.barManager;
            this.gridControlLicence.Name = "gridControlLicence";
            this.gridControlLicence.Size = new global::System.Drawing.Size(358, 477);
            this.gridControlLicence.ViewCollection.AddRange(new global::DevExpress.XtraGrid.Views.Base.BaseView[] { this.advBandedGridViewLicenseSelection });

            this.simpleButtonRefreshLicences.ImageOptions.Location = global::DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.simpleButtonRefreshLicences.ImageOptions.SvgImage = global::PrilaDex.WebAPI.Configurator.Properties.Resources.changeview;
            this.simpleButtonRefreshLicences.ImageOptions.SvgImageSize = new global::System.Drawing.Size(18, 18);
            this.simpleButtonRefreshLicences.Location = new global::System.Drawing.Point(3, 3);
            this.simpleButtonRefreshLicences.Name = "simpleButtonRefreshLicences";
            this.simpleButtonRefreshLicences.Size = new global::System.Drawing.Size(29, 25);
            this.simpleButtonRefreshLicences.ToolTip = "Odśwież listę licencji";
            this.simpleButtonRefreshLicences.Click += new global::System.EventHandler(this.simpleButtonRefreshLicences_Click);
            
            this.advBandedGridViewLicenseSelection.GridControl = this.gridControlLicence;
            this.advBandedGridViewLicenseSelection.Name = "advBandedGridViewLicenseSelection";

            this.panelControlLicencesButtons.Controls.Add(this.simpleButtonRefreshLicences);
            this.panelControlLicencesButtons.Dock = global::System.Windows.Forms.DockStyle.Right;
            this.panelControlLicencesButtons.Location = new global::System.Drawing.Point(358, 0);
            this.panelControlLicencesButtons.Name = "panelControlLicencesButtons";
            this.panelControlLicencesButtons.Size = new global::System.Drawing.Size(36, 477);

            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new global::System.Drawing.Size(400, 548);
            this.Controls.Add((global::System.Windows.Forms.Control)this.panelControlAll);
            this.Controls.Add((global::System.Windows.Forms.Control)this.barDockControlLeft);
            this.Controls.Add((global::System.Windows.Forms.Control)this.barDockControlRight);
            this.Controls.Add((global::System.Windows.Forms.Control)this.barDockControlBottom);
            this.Controls.Add((global::System.Windows.Forms.Control)this.barDockControlTop);
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimumSize = new global::System.Drawing.Size(402, 550);
            this.Name = "FormConfigurator";
            this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new global::System.EventHandler(this.userControlConfigurator_Load);
            ((global::System.ComponentModel.ISupportInitialize)this.panelControlAll).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.xtraTabControl).EndInit();
            this.xtraTabControl.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)this.panelControlBase).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.vGridControlMainSettings).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.panelControlTop).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.gridControlUrls).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.gridViewUrls).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.panelControlMenu).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.panelControlHMF).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.vGridControlHmfSettings).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.panelControl1).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.gridControlHmfUsers).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.advBandedGridViewHmfUsers).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.barManager).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.popupMenu).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.panelControl2).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.checkEditRun_HMF.Properties).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.panelControlFKF).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.vGridControlFkfSettings).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.panelControl3).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.gridControlFkfUsers).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.advBandedGridViewFkfUsers).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.panelControl4).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.checkEditRun_FKF.Properties).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.panelControlExperimentalFeatures).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.gridControlExperimentalFeatures).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.advBandedGridViewExperimentalFeatures).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.panelControlUpdateCurrencyRates).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.panelControlUpdateCurrencyRatesTime).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.gridControlDefalutCurrencyRates).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.gridViewDefaultCurrencyRates).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.panelControlLicensce).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.gridControlLicence).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.panelControlLicencesButtons).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
