/*
 * Checks that contact changes in a watched folder reach SyncManager only when real-time update is
 * on and an account's Folder points at that folder. TestHost.IsSent tells which changes were sent.
 */
using Addin.Common.Configuration;
using Shared.Core;
using Xunit;

namespace Outlook4Gmail.Tests
{
    public class RealTimeTests
    {
        [Fact]
        public void AChangeIsSentOnlyWithRealtimeOnAndToTheFolderOfAnAccount()
        {
            TestHost.ResetSettings();
            Settings.Instance.IsRealTimeUpdate = true;
            // Added after the watching began, so watched through FolderAdd.
            var folder = TestHost.App.Session.Contacts.SubFolders.Add("Friends");

            // Real-time is on, but no account names this folder yet, so the add is not sent.
            Assert.False(TestHost.IsSent(() => folder.Contacts.Add("Ann")));

            // The account is matched to the folder by its EntryID.
            Settings.Instance.GmailCredentials.Add(new GmailAccount("a@example.com", "", true) { Folder = new ContactsFolderInfo { Id = folder.EntryID } });
            // Now the folder matches, so only the real-time flag holds changes back.
            Settings.Instance.IsRealTimeUpdate = false;
            var bob = folder.Contacts.Add("Bob");
            // Bob was added while real-time was off, so its rename and removal test the flag
            // alone.
            Assert.False(TestHost.IsSent(() => folder.Contacts.Rename(bob, "Robert")));
            Assert.False(TestHost.IsSent(() => folder.Contacts.Remove(bob)));

            Settings.Instance.IsRealTimeUpdate = true;
            // With both conditions met, each of add, rename and remove is sent.
            Assert.True(TestHost.IsSent(() => folder.Contacts.Add("Carl")));
            Assert.True(TestHost.IsSent(() => folder.Contacts.Rename(folder.Contacts.List[0], "Anna")));
            Assert.True(TestHost.IsSent(() => folder.Contacts.Remove(folder.Contacts.List[0])));
        }
    }
}
