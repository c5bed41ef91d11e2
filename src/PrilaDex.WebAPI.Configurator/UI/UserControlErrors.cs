/*
 * Shows a list of message models in a read-only grid with Message and Date columns, and offers two
 * buttons: one copies every message, with exception details, to the clipboard as plain text, and
 * one closes the hosting form. The constructor keeps the caller's list, lets the designer code
 * build the controls, then defines the columns and binds the list. The grid and the clipboard text
 * both read that same list instance.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using PrilaDex.WebAPI.Configurator.Models;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PrilaDex.WebAPI.Configurator.UI
{
    public partial class UserControlErrors : XtraUserControl
    {
        /// <summary>
        /// Kept by reference, not copied, so the clipboard text is built from the list's contents
        /// at the moment of the click.
        /// </summary>
        private readonly List<MessageModel> messages;
        public UserControlErrors(List<MessageModel> messages)
        {
            this.messages = messages;
            // Must run before prepareGridObject, which uses the grid fields this call creates.
            InitializeComponent();
            prepareGridObject();
            // Binding comes last because prepareGridObject sets DataSource to null and clears the
            // columns.
            loadGrid();
        }

        #region Props

        /// <summary>
        /// Formularz z kontrolkami
        /// </summary>
        PanelControl panelControlMessages;
        /// <summary>
        /// Siatka
        /// </summary>
        DevExpress.XtraGrid.GridControl gridControlMessages;
        /// <summary>
        /// Widok siatki
        /// </summary>
        DevExpress.XtraGrid.Views.Grid.GridView gridViewMessages;
        private PanelControl panelControlMessage;
        private LabelControl labelControlMessage;
        private PanelControl panelControlButtons;
        private SimpleButton simpleButtonOkYes;
        private SimpleButton simpleButtonClipboard;
        #endregion

        private void simpleButtonClipboard_Click(object sender, EventArgs e)
        {
            try
            {
                // Each message adds four parts: a message line, a date line, the exception text
                // and a blank separator line.
                var message = string.Empty;
                foreach (var messageModel in messages)
                {
                    message += "Komunikat: " + messageModel.Message + Environment.NewLine;
                    message += string.Format("Data: {0}{1}", messageModel.Date, Environment.NewLine);
                    // Returns an empty string for a null exception, so such a message contributes
                    // only its two lines.
                    message += getExceptionText(messageModel.Exception);
                    message += Environment.NewLine;
                }

                // Any exception thrown here, including Clipboard.SetText rejecting an empty string
                // from an empty list, is caught below and shown to the user instead of
                // propagating.
                Clipboard.SetText(message);
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Wystąpił błąd podczas kopiowania komunikatów." + Environment.NewLine + "Błąd: " + ex.Message, "Błąd");
                return;
            }
        }

        /// <summary>
        /// Button 'Ok'
        /// </summary>
        private void simpleButtonOkYes_Click(object sender, EventArgs e)
        {
            ParentForm.Close();
        }

        #region Methods

        /// <summary>
        /// preaparowanie obiektu siatki
        /// </summary>
        private void prepareGridObject()
        {
            try
            {
                // BeginUpdate pauses redrawing while columns are rebuilt, and the finally block
                // always calls EndUpdate so the view resumes even if setup throws.
                gridViewMessages.BeginUpdate();
                gridControlMessages.DataSource = null;
                gridViewMessages.Columns.Clear();
                // With auto width the fixed widths become proportions: 400 and 105 give the
                // message column about 79 percent of the grid width.
                gridViewMessages.OptionsView.ColumnAutoWidth = true;
                this.addColumn(ref this.gridViewMessages, "Wiadomość", "Message", true, 1, false, 400);
                
                // The "G" format shows the culture's short date followed by its long time.
                this.addColumn(ref this.gridViewMessages, "Czas", "Date", true, 2, false, 105).DisplayFormat.FormatString = "G"; //G - pełny czas
                gridViewMessages.OptionsView.ShowGroupPanel = false;
                gridViewMessages.OptionsBehavior.AutoExpandAllGroups = true;
                gridViewMessages.OptionsBehavior.Editable = false;
            }
            finally
            {
                gridViewMessages.EndUpdate();

            }
        }

        /// <summary>
        /// Wypełnienie siatki danymi z listy
        /// </summary>
        private void loadGrid()
        {
            gridControlMessages.DataSource = this.messages;
            // Makes the grid reread the bound list after the assignment.
            gridControlMessages.RefreshDataSource();
        }

        /// <summary>
        /// Dodanie widocznej kolumny w siatce
        /// </summary>
        /// <param name="gridView">siatka</param>
        /// <param name="caption">caption kolumny</param>
        /// <param name="fieldName">nazwa pola obiektu zródlowego do pobrania danych z siatki</param>
        /// <param name="isVisible">widocznosc kolumny</param>
        /// <param name="allowEdit">czy kolumna ma być edytowana (czy użytkownik może odczytywać przez Duble Click</param>
        /// <param name="width">srelokretlona szerokości kolumny</param>
        /// <returns>utworzona kolumna</returns>
        private GridColumn addColumn(ref GridView gridView, string caption, string fieldName, bool isVisible, int index, bool allowEdit = false, int width = 100)
        {
            GridColumn gridColumn = new GridColumn();
            gridColumn.Caption = caption;
            gridColumn.FieldName = fieldName;
            // Builds a name from the view name and the field name, for example
            // "gridViewMessages_gridColumn_Date".
            gridColumn.Name = string.Format("{0}_gridColumn_{1}", gridView.Name, fieldName);
            gridColumn.OptionsColumn.AllowEdit = allowEdit;
            gridColumn.Visible = isVisible;
            // VisibleIndex sets the left-to-right order, so Message (1) comes before Date (2).
            gridColumn.VisibleIndex = index;
            gridColumn.Width = width;
            gridColumn.AppearanceCell.Options.UseTextOptions = true;
            gridColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Default;
            gridColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Default;
            gridView.Columns.Add(gridColumn);
            return gridColumn;
        }
        /// <summary>
        /// Adds the outer stack trace and, when present, the message and stack trace of the first
        /// inner exception only. The outer exception's own message is left out, since the caller
        /// writes the model's message separately.
        /// </summary>
        private string getExceptionText(Exception exc)
        {
            var message = string.Empty;
            if (exc == null)
            {
                return message;
            }
            message += "StackTrace: " + exc.StackTrace + Environment.NewLine;
            if (exc.InnerException != null)
            {
                message += "====Początek InnerException===" + Environment.NewLine;
                message += "Komunikat: " + exc.InnerException.Message + Environment.NewLine;
                message += "StackTrace: " + exc.InnerException.StackTrace + Environment.NewLine;
                message += "====Koniec InnerException===" + Environment.NewLine;
            }
            return message;
        }


        #endregion
    }
}
