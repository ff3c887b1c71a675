/*
 * Hosts the accounts control in a resizable dialog; Close ends a modal showing with a Cancel
 * result.
 */
using System.Windows.Forms;
using Addin.Common.Managers;
using Outlook4Gmail.Factories.DialogsAndControls;
using Shared.Constants;

namespace Addin.Common.Dialogs
{
    /// <summary>
    /// The accounts, in a GoogleAccounts control; each change is saved as it is made.
    /// </summary>
    public class GmailAccountsDialog : Form
    {
        private GoogleAccounts googleAccounts;
        private Button closeButton;

        public GmailAccountsDialog()
        {
            InitializeComponent();
            // Called after InitializeComponent, since the control it sets up exists only once that
            // has run.
            AddinActionsManager.Instance.SetupAccountsControl(googleAccounts);
        }

        private void InitializeComponent()
        {
            this.googleAccounts = new GoogleAccounts();
            this.closeButton = new Button();
            this.SuspendLayout();
            // 
            // googleAccounts
            // 
            this.googleAccounts.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.googleAccounts.Location = new System.Drawing.Point(12, 12);
            this.googleAccounts.Size = new System.Drawing.Size(460, 220);
            // 
            // closeButton
            // 
            this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.closeButton.DialogResult = DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(397, 242);
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.Text = "Close";
            // 
            // GmailAccountsDialog
            // 
            this.ClientSize = new System.Drawing.Size(484, 277);
            this.Controls.AddRange(new Control[] { this.googleAccounts, this.closeButton });
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = ProductInfo.GenerateDialogCaption("Accounts");
            this.ResumeLayout(false);
        }
    }
}
