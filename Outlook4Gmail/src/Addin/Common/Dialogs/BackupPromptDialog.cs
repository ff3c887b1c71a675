/*
 * Builds the backup question; Yes and No close the dialog through their DialogResult, and Enter
 * and Esc press them.
 */
using System.Windows.Forms;
using Shared.Constants;

namespace Addin.Common.Dialogs
{
    /// <summary>
    /// Asks before a sync whether to back up the contacts first: OK backs up, Cancel syncs
    /// without a backup. It opens only while the prompt is on, so its check box starts checked.
    /// </summary>
    public class BackupPromptDialog : Form
    {
        private Label questionLabel;
        private CheckBox showAgainCheckBox;
        private Button okButton;
        private Button cancelButton;

        /// <summary>
        /// Comes straight from the check box, so it holds the user's choice once ShowDialog has
        /// returned.
        /// </summary>
        public bool ShowAgain
        {
            get { return showAgainCheckBox.Checked; }
        }

        public BackupPromptDialog()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.questionLabel = new Label();
            this.showAgainCheckBox = new CheckBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // questionLabel
            // 
            this.questionLabel.Location = new System.Drawing.Point(12, 12);
            this.questionLabel.Size = new System.Drawing.Size(300, 36);
            this.questionLabel.Text = "Back up the contacts before the sync?";
            // 
            // showAgainCheckBox
            // 
            this.showAgainCheckBox.Checked = true;
            this.showAgainCheckBox.Location = new System.Drawing.Point(12, 52);
            this.showAgainCheckBox.Size = new System.Drawing.Size(300, 24);
            this.showAgainCheckBox.Text = "Show this before each sync";
            // 
            // okButton
            // 
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(156, 86);
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.Text = "Yes";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(237, 86);
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Text = "No";
            // 
            // BackupPromptDialog
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(324, 121);
            this.Controls.AddRange(new Control[] { this.questionLabel, this.showAgainCheckBox, this.okButton, this.cancelButton });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = ProductInfo.GenerateDialogCaption("Backup");
            this.ResumeLayout(false);
        }
    }
}
