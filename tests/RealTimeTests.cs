using System;
using Addin.Common.Configuration;
using Shared.Core;
using Xunit;

namespace Outlook4Gmail.Tests
{
    public class RealTimeTests
    {
        /// <summary>
        /// A change that is sent reaches SyncManager, which under Mono stops at the helper's mutex;
        /// one that is not sent raises nothing.
        /// </summary>
        private static bool IsSent(Action change)
        {
            Exception e = Record.Exception(change);
            Assert.True(e == null || e.StackTrace.Contains("Outlook4Gmail.Communication.SyncManager"), e == null ? null : e.ToString());
            return e != null;
        }

        [Fact]
        public void AChangeIsSentOnlyWithRealtimeOnAndToTheFolderOfAnAccount()
        {
            TestHost.ResetSettings();
            Settings.Instance.IsRealTimeUpdate = true;
            // Added after the watching began, so watched through FolderAdd.
            var folder = TestHost.App.Session.Contacts.SubFolders.Add("Friends");

            Assert.False(IsSent(() => folder.Contacts.Add("Ann")));

            Settings.Instance.GmailCredentials.Add(new GmailAccount("a@example.com", "", true) { Folder = new ContactsFolderInfo { Id = folder.EntryID } });
            Settings.Instance.IsRealTimeUpdate = false;
            var bob = folder.Contacts.Add("Bob");
            Assert.False(IsSent(() => folder.Contacts.Rename(bob, "Robert")));
            Assert.False(IsSent(() => folder.Contacts.Remove(bob)));

            Settings.Instance.IsRealTimeUpdate = true;
            Assert.True(IsSent(() => folder.Contacts.Add("Carl")));
            Assert.True(IsSent(() => folder.Contacts.Rename(folder.Contacts.List[0], "Anna")));
            Assert.True(IsSent(() => folder.Contacts.Remove(folder.Contacts.List[0])));
        }
    }
}
