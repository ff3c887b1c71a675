/*
 * Tests drive the add-in through the connected TestHost application. They inspect and click the
 * toolbar button and the options page it registers, and raise host events. TestHost.IsSent reports
 * whether an action reached the sync layer by checking the stack trace of the exception it raised.
 * Tests that depend on settings reset them first, since settings and host are shared by the whole
 * process.
 */
using System.Linq;
using System.Windows.Forms;
using Addin.Common.Configuration;
using Addin.Common.Dialogs;
using Outlook4Gmail.Connect;
using Shared.Constants;
using Shared.Core;
using Xunit;

namespace Outlook4Gmail.Tests
{
    public class AddinTests
    {
        [Fact]
        public void ConnectingAddsTheSyncButtonAndTheOptionsPage()
        {
            TestHost.ResetSettings();

            // Assert.Single fails unless connecting added exactly one button, and returns it for
            // the caption check.
            var button = Assert.Single(TestHost.App.Explorer.Standard.Buttons);
            Assert.Equal("sync", button.Caption);
            // RaiseOptionsPagesAdd returns the pages the add-in filled in, and there must be
            // exactly one.
            var page = Assert.Single(TestHost.App.RaiseOptionsPagesAdd().Pages);
            Assert.IsType<AddinPropertyPage>(page.Value);
        }

        [Fact]
        public void TheSyncButtonSyncsTheEnabledAccount()
        {
            TestHost.ResetSettings();
            Settings.Instance.ShowBackupDialogBeforeSync = false;
            // The third argument enables the account, so the click has an account to sync.
            Settings.Instance.GmailCredentials.Add(new GmailAccount("a@example.com", "", true));

            // True only when the click threw from inside SyncManager, so the click got as far as
            // syncing.
            Assert.True(TestHost.IsSent(TestHost.App.Explorer.Standard.Buttons.Single().PerformClick));
        }

        [Fact]
        public void QuittingTheHostClosesTheHelper()
        {
            Assert.True(TestHost.IsSent(TestHost.App.RaiseQuit));
        }

        [Fact]
        public void AboutShowsTheDialogAgainOnceItIsClosed()
        {
            // Value is cast to Control so its child buttons can be searched by text.
            var page = (Control)TestHost.App.RaiseOptionsPagesAdd().Pages.Single().Value;
            var about = page.Controls.OfType<Button>().Single(x => x.Text == "About...");

            about.PerformClick();
            var dialog = AboutDialog.Instance;
            Assert.True(dialog.Visible);
            dialog.Close();

            about.PerformClick();
            // After Close, Instance is a new dialog rather than the closed one reused.
            Assert.NotSame(dialog, AboutDialog.Instance);
            Assert.True(AboutDialog.Instance.Visible);
            // Closed so that no dialog stays open into later tests.
            AboutDialog.Instance.Close();
        }

        [Fact]
        public void ComboTextsStandInValueOrderAndLeaveSingleContactOut()
        {
            // Exact key arrays check both the ascending order and that no other value is listed.
            Assert.Equal(new[] { 0, 1, 2 }, EnumUtility.GetAllTexts<EnumContactsSourceTypes>().Keys.ToArray());
            Assert.Equal(new[] { 0, 1, 2 }, EnumUtility.GetAllTexts<EnumConflictTypes>().Keys.ToArray());
        }
    }
}
