/*
 * A COM-visible Windows Forms page for the mail client's Options dialog. InitializeComponent
 * creates and places two labels, two drop-down lists, six check boxes and eight buttons. The
 * constructor then passes each of these controls to the shared AddinActionsManager instance. Dirty
 * and Apply, the host's page members, keep no state of their own.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Addin.Common.Managers;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Outlook4Gmail.Connect
{
    /// <summary>
    /// The add-in's page in the host's Options dialog: the sync options and the add-in's actions.
    /// Each control is wired by AddinActionsManager, and options are saved as they change, so
    /// Apply has nothing left to do and the page is never dirty.
    /// </summary>
    [ComVisible(true)]
    public class AddinPropertyPage : UserControl, Outlook.PropertyPage
    {
        private Label sourceLabel;
        private ComboBox sourceCombo;
        private Label conflictsLabel;
        private ComboBox conflictsCombo;
        private CheckBox realtimeCheckBox;
        private CheckBox backupBeforeSyncCheckBox;
        private CheckBox showDeletePromptCheckBox;
        private CheckBox deleteContactsResultCheckBox;
        private CheckBox filterByEmailCheckBox;
        private CheckBox filterByPhoneCheckBox;
        private Button syncButton;
        private Button backupButton;
        private Button restoreButton;
        private Button accountsButton;
        private Button eventsButton;
        private Button aboutButton;
        private Button manualButton;
        private Button onlineButton;

        public AddinPropertyPage()
        {
            // InitializeComponent must run first, because every control field is null until it
            // does and each Setup call below receives one of those fields.
            InitializeComponent();

            var actions = AddinActionsManager.Instance;
            actions.SetupConflictsCombo(conflictsCombo, null);
            actions.SetupRealtimeCheckBox(realtimeCheckBox);
            // Sets the conflicts combo's index and the real-time box, so both are set up first.
            actions.SetupSourceCombo(sourceCombo, conflictsCombo, null, realtimeCheckBox);
            actions.SetupBackupBeforeSyncCheckBox(backupBeforeSyncCheckBox);
            actions.SetupShowDeletePromptCheckBox(showDeletePromptCheckBox);
            actions.SetupDeleteContactsResultCheckBox(deleteContactsResultCheckBox);
            actions.SetupFilterContactsByEmailCheckBox(filterByEmailCheckBox);
            actions.SetupFilterContactsByPhoneCheckBox(filterByPhoneCheckBox);
            actions.SetupSyncContactsButton(syncButton);
            actions.SetupBackupButton(backupButton);
            actions.SetupRestoreButton(restoreButton);
            actions.SetupAccountsButton(accountsButton);
            actions.SetupEventsButton(eventsButton);
            actions.SetupAboutButton(aboutButton);
            actions.SetupManualButton(manualButton);
            actions.SetupOnlineButton(onlineButton);
        }

        public bool Dirty
        {
            get { return false; }
        }

        public void Apply()
        {
        }

        /// <summary>
        /// Places and sizes are in pixels. The combos start at x 120 and are 280 wide, and the
        /// check boxes start at x 8 and are 392 wide. The four 95-pixel buttons of each row sit 99
        /// apart, at 8, 107, 206 and 305. So every row ends at x 400, inside the page's width of
        /// 410.
        /// </summary>
        private void InitializeComponent()
        {
            this.sourceLabel = new Label();
            this.sourceCombo = new ComboBox();
            this.conflictsLabel = new Label();
            this.conflictsCombo = new ComboBox();
            this.realtimeCheckBox = new CheckBox();
            this.backupBeforeSyncCheckBox = new CheckBox();
            this.showDeletePromptCheckBox = new CheckBox();
            this.deleteContactsResultCheckBox = new CheckBox();
            this.filterByEmailCheckBox = new CheckBox();
            this.filterByPhoneCheckBox = new CheckBox();
            this.syncButton = new Button();
            this.backupButton = new Button();
            this.restoreButton = new Button();
            this.accountsButton = new Button();
            this.eventsButton = new Button();
            this.aboutButton = new Button();
            this.manualButton = new Button();
            this.onlineButton = new Button();
            this.SuspendLayout();
            // 
            // sourceLabel, sourceCombo
            // 
            this.sourceLabel.Location = new System.Drawing.Point(8, 11);
            this.sourceLabel.Size = new System.Drawing.Size(110, 20);
            this.sourceLabel.Text = "Contacts source:";
            this.sourceCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.sourceCombo.Location = new System.Drawing.Point(120, 8);
            this.sourceCombo.Name = "sourceCombo";
            this.sourceCombo.Size = new System.Drawing.Size(280, 21);
            // 
            // conflictsLabel, conflictsCombo
            // 
            this.conflictsLabel.Location = new System.Drawing.Point(8, 40);
            this.conflictsLabel.Size = new System.Drawing.Size(110, 20);
            this.conflictsLabel.Text = "On conflicts:";
            this.conflictsCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.conflictsCombo.Location = new System.Drawing.Point(120, 37);
            this.conflictsCombo.Name = "conflictsCombo";
            this.conflictsCombo.Size = new System.Drawing.Size(280, 21);
            // 
            // check boxes
            // 
            this.realtimeCheckBox.Location = new System.Drawing.Point(8, 68);
            this.realtimeCheckBox.Name = "realtimeCheckBox";
            this.realtimeCheckBox.Size = new System.Drawing.Size(392, 22);
            this.realtimeCheckBox.Text = "Send contact changes at once (real-time update)";
            this.backupBeforeSyncCheckBox.Location = new System.Drawing.Point(8, 92);
            this.backupBeforeSyncCheckBox.Size = new System.Drawing.Size(392, 22);
            this.backupBeforeSyncCheckBox.Text = "Offer a backup before each sync";
            this.showDeletePromptCheckBox.Location = new System.Drawing.Point(8, 116);
            this.showDeletePromptCheckBox.Size = new System.Drawing.Size(392, 22);
            this.showDeletePromptCheckBox.Text = "Ask before deleting contacts";
            this.deleteContactsResultCheckBox.Location = new System.Drawing.Point(8, 140);
            this.deleteContactsResultCheckBox.Size = new System.Drawing.Size(392, 22);
            this.deleteContactsResultCheckBox.Text = "Delete contacts that were deleted on the other side";
            this.filterByEmailCheckBox.Location = new System.Drawing.Point(8, 164);
            this.filterByEmailCheckBox.Size = new System.Drawing.Size(392, 22);
            this.filterByEmailCheckBox.Text = "Filter contacts by e-mail address";
            this.filterByPhoneCheckBox.Location = new System.Drawing.Point(8, 188);
            this.filterByPhoneCheckBox.Size = new System.Drawing.Size(392, 22);
            this.filterByPhoneCheckBox.Text = "Filter contacts by phone number";
            // 
            // buttons
            // 
            this.syncButton.Location = new System.Drawing.Point(8, 222);
            this.syncButton.Size = new System.Drawing.Size(95, 23);
            this.syncButton.Text = "Sync contacts";
            this.backupButton.Location = new System.Drawing.Point(107, 222);
            this.backupButton.Size = new System.Drawing.Size(95, 23);
            this.backupButton.Text = "Backup...";
            this.restoreButton.Location = new System.Drawing.Point(206, 222);
            this.restoreButton.Size = new System.Drawing.Size(95, 23);
            this.restoreButton.Text = "Restore...";
            this.accountsButton.Location = new System.Drawing.Point(305, 222);
            this.accountsButton.Size = new System.Drawing.Size(95, 23);
            this.accountsButton.Text = "Accounts...";
            this.eventsButton.Location = new System.Drawing.Point(8, 251);
            this.eventsButton.Size = new System.Drawing.Size(95, 23);
            this.eventsButton.Text = "Events...";
            this.aboutButton.Location = new System.Drawing.Point(107, 251);
            this.aboutButton.Size = new System.Drawing.Size(95, 23);
            this.aboutButton.Text = "About...";
            this.manualButton.Location = new System.Drawing.Point(206, 251);
            this.manualButton.Size = new System.Drawing.Size(95, 23);
            this.manualButton.Text = "User manual";
            this.onlineButton.Location = new System.Drawing.Point(305, 251);
            this.onlineButton.Size = new System.Drawing.Size(95, 23);
            this.onlineButton.Text = "Online";
            // 
            // AddinPropertyPage
            // 
            this.Controls.AddRange(new Control[] {
                this.sourceLabel, this.sourceCombo, this.conflictsLabel, this.conflictsCombo,
                this.realtimeCheckBox, this.backupBeforeSyncCheckBox, this.showDeletePromptCheckBox,
                this.deleteContactsResultCheckBox, this.filterByEmailCheckBox, this.filterByPhoneCheckBox,
                this.syncButton, this.backupButton, this.restoreButton, this.accountsButton,
                this.eventsButton, this.aboutButton, this.manualButton, this.onlineButton});
            this.Size = new System.Drawing.Size(410, 285);
            this.ResumeLayout(false);
        }
    }
}
