using System;
using System.IO;
using System.Reflection;
using Addin.Common.Configuration;
using Extensibility;
using Outlook4Gmail.Connect;
using OutlookStandIn;
using Xunit;

// Settings and the host are shared by the whole process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Outlook4Gmail.Tests
{
    /// <summary>
    /// The host stand-in with the add-in connected as the host connects it, under a profile of
    /// the tests' own.
    /// </summary>
    static class TestHost
    {
        public static readonly HostApplication App = Connect();

        private static HostApplication Connect()
        {
            var app = new HostApplication("Outlook4GmailTests");
            Array custom = new object[0];
            ((IDTExtensibility2)new ol4gm()).OnConnection(app, ext_ConnectMode.ext_cm_Startup, null, ref custom);
            return app;
        }

        /// <summary>
        /// Starts from an empty profile folder: no settings file and no events log.
        /// </summary>
        public static void ResetSettings()
        {
            // Reading App first connects the add-in, which sets the profile folder.
            string profileName = App.Session.CurrentProfileName;
            Directory.Delete(Settings.GetFullPathForFile(string.Empty), true);
            Settings.SetCurrentProfileName(profileName);
            ReloadSettings();
        }

        /// <summary>
        /// A change or call that is sent reaches SyncManager, which under Mono stops at the helper's mutex;
        /// one that is not sent raises nothing.
        /// </summary>
        public static bool IsSent(Action change)
        {
            Exception e = Record.Exception(change);
            Assert.True(e == null || e.StackTrace.Contains("Outlook4Gmail.Communication.SyncManager"), e == null ? null : e.ToString());
            return e != null;
        }

        /// <summary>
        /// Drops the loaded settings, so that Settings.Instance reads the file again.
        /// </summary>
        public static void ReloadSettings()
        {
            typeof(Settings).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
    }
}
