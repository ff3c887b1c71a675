/*
 * A COM add-in entry point for Outlook that wires the add-in into the host when Outlook connects.
 * OnConnection keeps the Application object, hands it to OutlookFactory, hooks the options dialog
 * and Quit events, loads the settings and adds a "sync" toolbar button that runs a contact sync.
 * Quitting Outlook shuts the sync application down.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Addin.Common.Configuration;
using Extensibility;
using Outlook4Gmail.Communication;
using Outlook4Gmail.Factories.Outlook;
using Outlook = Microsoft.Office.Interop.Outlook;
using Office = Microsoft.Office.Core;

namespace Outlook4Gmail.Connect
{
    [Guid("C377FB97-6DE2-47E6-A609-BAAC3820ED8D"), ProgId("Outlook4Gmail.Connect.IDTExt")]
    public partial class ol4gm : IDTExtensibility2
    {
        /// <summary>
        /// Holds the collection most recently passed to OptionsPagesAdd, so it becomes null if that
        /// call passed null.
        /// </summary>
        private Outlook.PropertyPages m_olPropertyPages;
        private Outlook.Application m_olApplication;
        // Kept in a field, so that its Click keeps coming.
        private Office.CommandBarButton m_toolBarButton;

        public ol4gm()
        {
        }

        private void toolBarButton_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            SyncManager.SyncContacts();
        }

        public void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom)
        {
            // The host passes its application as a plain object, so it must be cast before events
            // can be hooked.
            m_olApplication = (Outlook.Application)Application;
            OutlookFactory.Application = m_olApplication;
            m_olApplication.OptionsPagesAdd += AddOwnPropertyPage;
            m_olApplication.Quit += Application_Quit;

            // Loads the settings; an existing settings file also starts real-time handling.
            var settings = Settings.Instance;

            // Needs an open explorer window with a "Standard" command bar, and Temporary: true
            // means Office does not keep the button after this session.
            m_toolBarButton = m_olApplication.ActiveExplorer().CommandBars["Standard"].Controls.Add(Office.MsoControlType.msoControlButton, Temporary: true);
            m_toolBarButton.Caption = "sync";
            m_toolBarButton.Click += toolBarButton_Click;
        }

        public void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom)
        {
        }

        public void OnAddInsUpdate(ref Array custom)
        {
        }

        public void OnStartupComplete(ref Array custom)
        {
        }

        public void OnBeginShutdown(ref Array custom)
        {
        }

        internal void AddOwnPropertyPage(Outlook.PropertyPages propertyPages)
        {
            m_olPropertyPages = propertyPages;
            // When no page collection arrives, no page is added, but the field is still
            // overwritten.
            if (m_olPropertyPages != null)
            {
                m_olPropertyPages.Add(new AddinPropertyPage(), "Outlook4Gmail");
            }
        }

        /// <summary>
        /// Static, so it uses no instance state and depends only on SyncManager.
        /// </summary>
        private static void Application_Quit()
        {
            SyncManager.ShutdownSyncApplication();
        }
    }
}
