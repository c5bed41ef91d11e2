namespace PrilaDex.WebAPI.Configurator.UI
{
    public partial class UserControlErrors
    {
        /// <summary> 
        /// Variable needed by desisgner
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean resources
        /// </summary>
        /// <param name="disposing">TRUE dispose</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            panelControlMessages = new DevExpress.XtraEditors.PanelControl();
            gridControlMessages = new DevExpress.XtraGrid.GridControl();
            gridViewMessages = new DevExpress.XtraGrid.Views.Grid.GridView();
            panelControlMessage = new DevExpress.XtraEditors.PanelControl();
            labelControlMessage = new DevExpress.XtraEditors.LabelControl();
            panelControlButtons = new DevExpress.XtraEditors.PanelControl();
            simpleButtonOkYes = new DevExpress.XtraEditors.SimpleButton();
            simpleButtonClipboard = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)panelControlMessages).BeginInit();
            panelControlMessages.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)gridControlMessages).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridViewMessages).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelControlMessage).BeginInit();
            panelControlMessage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)panelControlButtons).BeginInit();
            panelControlButtons.SuspendLayout();
            SuspendLayout();
            // 
            // panelControlMessages
            // 
            panelControlMessages.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelControlMessages.Controls.Add(gridControlMessages);
            panelControlMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            panelControlMessages.Location = new System.Drawing.Point(0, 26);
            panelControlMessages.Name = "panelControlMessages";
            panelControlMessages.Size = new System.Drawing.Size(600, 244);
            panelControlMessages.TabIndex = 22;
            // 
            // gridControlMessages
            // 
            gridControlMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            gridControlMessages.Location = new System.Drawing.Point(0, 0);
            gridControlMessages.MainView = gridViewMessages;
            gridControlMessages.Name = "gridControlMessages";
            gridControlMessages.Size = new System.Drawing.Size(600, 244);
            gridControlMessages.TabIndex = 0;
            gridControlMessages.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridViewMessages });
            // 
            // gridViewMessages
            // 
            gridViewMessages.GridControl = gridControlMessages;
            gridViewMessages.Name = "gridViewMessages";
            gridViewMessages.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            gridViewMessages.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            gridViewMessages.OptionsBehavior.AutoPopulateColumns = false;
            gridViewMessages.OptionsBehavior.AutoSelectAllInEditor = false;
            gridViewMessages.OptionsBehavior.AutoUpdateTotalSummary = false;
            gridViewMessages.OptionsBehavior.Editable = false;
            gridViewMessages.OptionsCustomization.AllowFilter = false;
            gridViewMessages.OptionsCustomization.AllowGroup = false;
            gridViewMessages.OptionsCustomization.AllowRowSizing = true;
            gridViewMessages.OptionsCustomization.AllowSort = false;
            gridViewMessages.OptionsView.RowAutoHeight = true;
            gridViewMessages.OptionsView.ShowDetailButtons = false;
            gridViewMessages.OptionsView.ShowGroupExpandCollapseButtons = false;
            gridViewMessages.OptionsView.ShowGroupPanel = false;
            gridViewMessages.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            // 
            // panelControlMessage
            // 
            panelControlMessage.Controls.Add(labelControlMessage);
            panelControlMessage.Dock = System.Windows.Forms.DockStyle.Top;
            panelControlMessage.Location = new System.Drawing.Point(0, 0);
            panelControlMessage.Name = "panelControlMessage";
            panelControlMessage.Size = new System.Drawing.Size(600, 26);
            panelControlMessage.TabIndex = 24;
            // 
            // labelControlMessage
            // 
            labelControlMessage.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 238);
            labelControlMessage.Appearance.ForeColor = System.Drawing.Color.White;
            labelControlMessage.Appearance.Options.UseFont = true;
            labelControlMessage.Appearance.Options.UseForeColor = true;
            labelControlMessage.Appearance.Options.UseTextOptions = true;
            labelControlMessage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            labelControlMessage.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControlMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            labelControlMessage.Location = new System.Drawing.Point(2, 2);
            labelControlMessage.Name = "labelControlMessage";
            labelControlMessage.Size = new System.Drawing.Size(596, 22);
            labelControlMessage.TabIndex = 1;
            // 
            // panelControlButtons
            // 
            panelControlButtons.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelControlButtons.Controls.Add(simpleButtonOkYes);
            panelControlButtons.Controls.Add(simpleButtonClipboard);
            panelControlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            panelControlButtons.Location = new System.Drawing.Point(0, 270);
            panelControlButtons.Name = "panelControlButtons";
            panelControlButtons.Size = new System.Drawing.Size(600, 30);
            panelControlButtons.TabIndex = 23;
            // 
            // simpleButtonOkYes
            // 
            simpleButtonOkYes.Anchor = System.Windows.Forms.AnchorStyles.None;
            simpleButtonOkYes.DialogResult = System.Windows.Forms.DialogResult.OK;
            simpleButtonOkYes.Location = new System.Drawing.Point(231, 3);
            simpleButtonOkYes.Name = "simpleButtonOkYes";
            simpleButtonOkYes.Size = new System.Drawing.Size(112, 23);
            simpleButtonOkYes.TabIndex = 0;
            simpleButtonOkYes.Text = "OK";
            simpleButtonOkYes.Click += simpleButtonOkYes_Click;
            // 
            // simpleButtonClipboard
            // 
            simpleButtonClipboard.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            simpleButtonClipboard.Location = new System.Drawing.Point(485, 3);
            simpleButtonClipboard.Name = "simpleButtonClipboard";
            simpleButtonClipboard.Size = new System.Drawing.Size(112, 23);
            simpleButtonClipboard.TabIndex = 2;
            simpleButtonClipboard.Text = "Kopiuj do schowka";
            simpleButtonClipboard.Click += simpleButtonClipboard_Click;
            // 
            // UserControlErrors
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(panelControlMessages);
            Controls.Add(panelControlMessage);
            Controls.Add(panelControlButtons);
            Name = "UserControlErrors";
            Size = new System.Drawing.Size(600, 300);
            ((System.ComponentModel.ISupportInitialize)panelControlMessages).EndInit();
            panelControlMessages.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)gridControlMessages).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridViewMessages).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelControlMessage).EndInit();
            panelControlMessage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)panelControlButtons).EndInit();
            panelControlButtons.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
