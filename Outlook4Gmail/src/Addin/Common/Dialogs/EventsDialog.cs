/*
 * Lists logged sync sessions on the left, newest first, and shows the lines of the selected
 * session on the right.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Addin.Common.Core;
using Shared.Constants;

namespace Addin.Common.Dialogs
{
    /// <summary>
    /// The sync sessions, newest first, each shown by its first line; the lines of the selected
    /// one beside them.
    /// </summary>
    public class EventsDialog : Form
    {
        private ListBox sessionsList;
        private ListBox linesList;
        private Button closeButton;

        public EventsDialog(List<LogSession> logSessions)
        {
            InitializeComponent();
            // Enumerable.Reverse is used because the log is oldest first, and it leaves the
            // caller's list in its order.
            foreach (var session in Enumerable.Reverse(logSessions))
            {
                sessionsList.Items.Add(session);
            }
            sessionsList.SelectedIndexChanged += (s, e) =>
            {
                linesList.Items.Clear();
                var session = sessionsList.SelectedItem as LogSession;
                if (session != null)
                    linesList.Items.AddRange(session.Lines.ToArray());
            };
            // Set after the handler is attached so the newest session's lines show on open; an
            // empty log leaves both lists empty.
            if (sessionsList.Items.Count > 0)
                sessionsList.SelectedIndex = 0;
        }

        private void InitializeComponent()
        {
            this.sessionsList = new ListBox();
            this.linesList = new ListBox();
            this.closeButton = new Button();
            this.SuspendLayout();
            // 
            // sessionsList
            // 
            this.sessionsList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.sessionsList.Format += (s, e) => e.Value = ((LogSession)e.ListItem).Lines.FirstOrDefault();
            this.sessionsList.FormattingEnabled = true;
            this.sessionsList.Location = new System.Drawing.Point(12, 12);
            this.sessionsList.Size = new System.Drawing.Size(260, 290);
            // 
            // linesList
            // 
            this.linesList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.linesList.HorizontalScrollbar = true;
            this.linesList.Location = new System.Drawing.Point(280, 12);
            this.linesList.Size = new System.Drawing.Size(340, 290);
            // 
            // closeButton
            // 
            this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.closeButton.DialogResult = DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(545, 312);
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.Text = "Close";
            // 
            // EventsDialog
            // 
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(632, 347);
            this.Controls.AddRange(new Control[] { this.sessionsList, this.linesList, this.closeButton });
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = ProductInfo.GenerateDialogCaption("Events");
            this.ResumeLayout(false);
        }
    }
}
