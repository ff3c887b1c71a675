/*
 * Lays out the accounts list beside Add, Delete and Folder buttons; each acts through the list,
 * and a folder picked in the host is applied to the current row unless the user cancels.
 */
using System.Windows.Forms;
using Outlook4Gmail.Factories.Outlook;
using Shared.Core;

namespace Outlook4Gmail.Factories.DialogsAndControls
{
    /// <summary>
    /// The accounts list with buttons to add an account, delete the selected one and pick its
    /// contacts folder in the host. Delete and Folder are enabled while a row is selected.
    /// </summary>
    public class GoogleAccounts : UserControl
    {
        private AccountsList accountsList;
        private Button addButton;
        private Button deleteButton;
        private Button folderButton;

        public AccountsList AccountsList
        {
            get { return accountsList; }
        }

        public GoogleAccounts()
        {
            InitializeComponent();
            // Hooked after InitializeComponent, once the list exists; both buttons stay disabled
            // until the list reports a selection.
            accountsList.SelectedItemChanged += (s, e) =>
            {
                deleteButton.Enabled = e.selected;
                folderButton.Enabled = e.selected;
            };
        }

        private void InitializeComponent()
        {
            this.accountsList = new AccountsList();
            this.addButton = new Button();
            this.deleteButton = new Button();
            this.folderButton = new Button();
            this.SuspendLayout();
            // 
            // accountsList
            // 
            this.accountsList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.accountsList.Location = new System.Drawing.Point(0, 0);
            this.accountsList.Size = new System.Drawing.Size(370, 220);
            // 
            // addButton
            // 
            this.addButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.addButton.Location = new System.Drawing.Point(380, 0);
            this.addButton.Size = new System.Drawing.Size(80, 23);
            this.addButton.Text = "Add";
            this.addButton.Click += (s, e) => accountsList.AddAndEditNewItem();
            // 
            // deleteButton
            // 
            this.deleteButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.deleteButton.Enabled = false;
            this.deleteButton.Location = new System.Drawing.Point(380, 29);
            this.deleteButton.Size = new System.Drawing.Size(80, 23);
            this.deleteButton.Text = "Delete";
            this.deleteButton.Click += (s, e) => accountsList.DeleteCurrentItem();
            // 
            // folderButton
            // 
            this.folderButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.folderButton.Enabled = false;
            this.folderButton.Location = new System.Drawing.Point(380, 58);
            this.folderButton.Size = new System.Drawing.Size(80, 23);
            this.folderButton.Text = "Folder...";
            this.folderButton.Click += (s, e) =>
            {
                ContactsFolderInfo folder = OutlookFactory.PickFolder();
                if (folder != null)
                    accountsList.UpdateFolderForCurrentItem(folder);
            };
            // 
            // GoogleAccounts
            // 
            this.Controls.AddRange(new Control[] { this.accountsList, this.addButton, this.deleteButton, this.folderButton });
            this.Size = new System.Drawing.Size(460, 220);
            this.ResumeLayout(false);
        }
    }
}
