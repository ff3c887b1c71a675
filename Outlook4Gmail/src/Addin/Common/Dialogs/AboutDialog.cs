/*
 * Builds a fixed-size About dialog, centered on screen, whose OK button and the Enter key both
 * close it.
 */
using System.Windows.Forms;
using Shared.Constants;

namespace Addin.Common.Dialogs
{
    /// <summary>
    /// The version and the support address, in one shared modeless dialog. Closing it disposes
    /// it, so Instance makes a new one for the next click.
    /// </summary>
    public class AboutDialog : Form
    {
        private static AboutDialog instance;

        private Label versionLabel;
        private Label supportLabel;
        private Button okButton;

        public static AboutDialog Instance
        {
            get
            {
                // IsDisposed matters because the static field still points at a closed form, and
                // showing a disposed form throws ObjectDisposedException.
                if (instance == null || instance.IsDisposed)
                {
                    instance = new AboutDialog();
                }
                return instance;
            }
        }

        /// <summary>
        /// Private, so callers reach the shared form only through Instance.
        /// </summary>
        private AboutDialog()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.versionLabel = new Label();
            this.supportLabel = new Label();
            this.okButton = new Button();
            this.SuspendLayout();
            // 
            // versionLabel
            // 
            this.versionLabel.Location = new System.Drawing.Point(12, 12);
            this.versionLabel.Size = new System.Drawing.Size(280, 20);
            this.versionLabel.Text = "Version " + ProductInfo.VersionNumber;
            // 
            // supportLabel
            // 
            this.supportLabel.Location = new System.Drawing.Point(12, 36);
            this.supportLabel.Size = new System.Drawing.Size(280, 20);
            this.supportLabel.Text = "Support: " + ProductInfo.EmailAddress;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(217, 66);
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.Click += (s, e) => Close();
            // 
            // AboutDialog
            // 
            this.AcceptButton = this.okButton;
            this.ClientSize = new System.Drawing.Size(304, 101);
            this.Controls.AddRange(new Control[] { this.versionLabel, this.supportLabel, this.okButton });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = ProductInfo.GenerateDialogCaption("About");
            this.ResumeLayout(false);
        }
    }
}
