using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using PrilaDex.WebAPI.Configurator.Models;
using PrilaDex.WebAPI.Configurator.UI;

namespace PrilaDex.WebAPI.Configurator.Helpers
{
    /// <summary>
    /// Zbiera komunikaty i błędy, a następnie wyświetla je w oknie <see cref="UserControlErrors"/>
    /// </summary>
    public class MessageHelper
    {
        /// <summary>
        /// Every change to the list takes a lock on the list itself.
        /// </summary>
        private readonly List<MessageModel> messages = new List<MessageModel>();

        /// <summary>
        /// Komunikaty czekające na wyświetlenie
        /// </summary>
        public IReadOnlyList<MessageModel> Messages => messages;

        public void AddMessage(string message)
        {
            lock (messages)
            {
                messages.Add(new MessageModel { Message = message, Date = DateTime.Now });
            }
        }

        public void AddMessage(Exception exception)
        {
            lock (messages)
            {
                // The full exception is kept next to its message for the detail view.
                messages.Add(new MessageModel { Message = exception.Message, Exception = exception, Date = DateTime.Now });
            }
        }

        /// <summary>
        /// Nothing is shown when the list is empty. The snapshot and clearing happen under the
        /// lock, and the dialog is shown outside it, so threads adding messages are never blocked
        /// by an open dialog; their messages wait for the next call.
        /// </summary>
        public void ShowMessages()
        {
            List<MessageModel> toShow;
            lock (messages)
            {
                if (messages.Count == 0)
                {
                    return;
                }
                toShow = new List<MessageModel>(messages);
                messages.Clear();
            }

            using (var form = new XtraForm())
            {
                var userControl = new UserControlErrors(toShow) { Dock = DockStyle.Fill };
                form.Text = "Komunikaty";
                // The size is taken from the control's initial size, before docking makes it fill
                // the form.
                form.ClientSize = userControl.Size;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = false;
                form.Controls.Add(userControl);
                form.ShowDialog();
            }
        }
    }
}
