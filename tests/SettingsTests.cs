/*
 * Tests cover the round trip of settings through Settings.xml, the options page that links source,
 * conflict rule and real-time box, and the accounts list whose edits AddinActionsManager carries
 * into GmailCredentials. Each test starts from ResetSettings. ReloadSettings clears the cached
 * instance so the next Settings.Instance reads the file again. GmailCredentials holds passwords
 * encrypted, while GetActiveCredentials gives them back decrypted.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Addin.Common.Configuration;
using Addin.Common.Managers;
using Outlook4Gmail.Connect;
using Outlook4Gmail.Factories.DialogsAndControls;
using Shared.Constants;
using Shared.Core;
using Xunit;

namespace Outlook4Gmail.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SettingsSurviveAReloadWithThePasswordEncryptedInTheFile()
        {
            TestHost.ResetSettings();
            Settings.Instance.FilterContactsByPhone = false;
            Settings.Instance.GmailCredentials.Add(new GmailAccount("a@example.com", CryptographyManager.Encrypt("secret"), true));

            // ReadAllText would throw on a missing file, so the settings were written without any
            // explicit save call.
            Assert.DoesNotContain("secret", File.ReadAllText(Settings.GetFullPathForFile("Settings.xml")));
            TestHost.ReloadSettings();

            Assert.False(Settings.Instance.FilterContactsByPhone);
            var account = Assert.Single(Settings.Instance.GetActiveCredentials());
            Assert.Equal("a@example.com", account.Username);
            // GetActiveCredentials hands back the password decrypted, while the stored value stays
            // encrypted.
            Assert.Equal("secret", account.Password);
        }

        [Fact]
        public void TheSourceSetsAndLocksTheConflictRuleAndTheRealtimeBox()
        {
            TestHost.ResetSettings();
            var page = new AddinPropertyPage();
            // Find with true also searches nested controls, and Single fails if the name is
            // missing or repeated.
            var source = (ComboBox)page.Controls.Find("sourceCombo", true).Single();
            var conflicts = (ComboBox)page.Controls.Find("conflictsCombo", true).Single();
            var realtime = (CheckBox)page.Controls.Find("realtimeCheckBox", true).Single();

            // The default source, Gmail account only, locks both.
            Assert.Equal(EnumConflictTypes.ReplaceOutlook, Settings.Instance.ConflictType);
            // The combo index equals the enum value because the items are listed in value order.
            Assert.Equal((int)EnumConflictTypes.ReplaceOutlook, conflicts.SelectedIndex);
            Assert.False(conflicts.Enabled);
            Assert.False(realtime.Enabled);

            // Setting SelectedIndex runs the same handler as a user's pick, which stores the
            // source and forces a conflict rule.
            source.SelectedIndex = (int)EnumContactsSourceTypes.OutlookOnly;
            Assert.Equal(EnumConflictTypes.LeaveOutlook, Settings.Instance.ConflictType);
            Assert.Equal((int)EnumConflictTypes.LeaveOutlook, conflicts.SelectedIndex);
            Assert.False(conflicts.Enabled);
            Assert.True(realtime.Enabled);

            // With both sources the rule becomes SaveUpdates and the combo unlocks for the user.
            source.SelectedIndex = (int)EnumContactsSourceTypes.BothGmailAndOutlook;
            Assert.Equal(EnumConflictTypes.SaveUpdates, Settings.Instance.ConflictType);
            Assert.True(conflicts.Enabled);

            // With both sources the user's own rule stays when the page opens again.
            conflicts.SelectedIndex = (int)EnumConflictTypes.ReplaceOutlook;
            // A new page runs the source logic again, and with both sources it keeps
            // ReplaceOutlook instead of resetting to SaveUpdates.
            page = new AddinPropertyPage();
            Assert.Equal(EnumContactsSourceTypes.BothGmailAndOutlook, Settings.Instance.SourceType);
            Assert.Equal(EnumConflictTypes.ReplaceOutlook, Settings.Instance.ConflictType);
        }

        [Fact]
        public void AccountChangesFromTheListReachTheSettings()
        {
            TestHost.ResetSettings();
            var accounts = new GoogleAccounts();
            // Links the list's edit events to the settings.
            AddinActionsManager.Instance.SetupAccountsControl(accounts);
            var list = accounts.AccountsList;

            // Matching old and new names for an unknown account add it, with an empty password and
            // disabled.
            list.OnAccountChanged(list, new AccountsList.EditedAccountArgs { account = "a@example.com", newAccount = "a@example.com" });
            var account = Assert.Single(Settings.Instance.GmailCredentials);
            Assert.Equal("", account.Password);
            Assert.False(account.IsEnabled);

            list.OnAccountChanged(list, new AccountsList.EditedAccountArgs { account = "A@example.com", newAccount = "b@example.com" });
            // newPasswordSet marks the password as changed, and it is stored encrypted.
            list.OnAccountChanged(list, new AccountsList.EditedAccountArgs { account = "b@example.com", newPassword = "secret", newPasswordSet = true });
            account = Assert.Single(Settings.Instance.GmailCredentials);
            Assert.Equal("b@example.com", account.Username);
            Assert.NotEqual("secret", account.Password);
            Assert.Equal("secret", CryptographyManager.Decrypt(account.Password));

            // deleted removes the account named in account.
            list.OnAccountChanged(list, new AccountsList.EditedAccountArgs { account = "b@example.com", deleted = true });
            Assert.Empty(Settings.Instance.GmailCredentials);

            // A new account that comes with its password stores it encrypted too.
            list.OnAccountChanged(list, new AccountsList.EditedAccountArgs { account = "c@example.com", newPassword = "secret", newPasswordSet = true });
            Assert.Equal("secret", CryptographyManager.Decrypt(Assert.Single(Settings.Instance.GmailCredentials).Password));
        }

        [Fact]
        public void ScrollingWhileANewAccountIsEditedDropsItsRow()
        {
            TestHost.ResetSettings();
            using (var form = new Form())
            {
                var accounts = new GoogleAccounts();
                form.Controls.Add(accounts);
                AddinActionsManager.Instance.SetupAccountsControl(accounts);
                // Showing the form creates the window handle that the scroll message is sent to.
                form.Show();
                var list = accounts.AccountsList;

                // Starts a new, unsaved row in edit mode.
                list.AddAndEditNewItem();
                // WM_VSCROLL, as the list's scroll bar sends it.
                typeof(AccountsList).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(list, new object[] { Message.Create(list.Handle, 0x115, IntPtr.Zero, IntPtr.Zero) });

                // The scroll ends the edit, and the new row is removed rather than kept empty.
                Assert.Empty(list.Items);
            }
        }

        [Fact]
        public void AMalformedSettingsFileFailsItsLoadButNotTheSavesAfterIt()
        {
            TestHost.ResetSettings();
            // Truncated XML, so deserializing it fails.
            File.WriteAllText(Settings.GetFullPathForFile("Settings.xml"), "<Settings><SourceType>");
            TestHost.ReloadSettings();
            // The failure appears on the first access to Instance, not when the settings are
            // reloaded.
            Assert.Throws<InvalidOperationException>(() => Settings.Instance);

            // The reset deletes the bad file; later saves and reloads must work, so the failure
            // left nothing that blocks writing.
            TestHost.ResetSettings();
            Settings.Instance.FilterContactsByPhone = false;
            TestHost.ReloadSettings();
            Assert.False(Settings.Instance.FilterContactsByPhone);
        }

        [Fact]
        public void CheckingAnAccountEnablesItAlone()
        {
            TestHost.ResetSettings();
            Settings.Instance.GmailCredentials.Add(new GmailAccount("a@example.com", "", true));
            Settings.Instance.GmailCredentials.Add(new GmailAccount("b@example.com", "", false));
            var accounts = new GoogleAccounts();
            AddinActionsManager.Instance.SetupAccountsControl(accounts);

            // Checking the second item enables it and unchecks the first, so exactly one account
            // stays active.
            accounts.AccountsList.Items[1].Checked = true;

            Assert.Equal("b@example.com", Assert.Single(Settings.Instance.GetActiveCredentials()).Username);
        }
    }
}
