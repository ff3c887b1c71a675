using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Extensibility;
using Outlook4Gmail.Communication;
using Outlook = Microsoft.Office.Interop.Outlook;
using Office = Microsoft.Office.Core;

namespace Outlook4Gmail.Connect
{
    [Guid("C377FB97-6DE2-47E6-A609-BAAC3820ED8D"), ProgId("Outlook4Gmail.Connect.IDTExt")]
    public partial class ol4gm : IDTExtensibility2
    {
        private Outlook.PropertyPages m_olPropertyPages;
        private Outlook.Application m_olApplication;

        public ol4gm()
        {
        }

        /// <summary>
        /// Each click runs a full contact sync on the calling thread.
        /// </summary>
        private void toolBarButton_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            SyncManager.SyncContacts();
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
            // A null page collection is skipped here, so no page is added and the field stays
            // null.
            if (m_olPropertyPages != null)
            {
                m_olPropertyPages.Add(new AddinPropertyPage(), "Outlook4Gmail");
            }
        }

        /// <summary>
        /// Runs when the host quits, so the sync application stops with it.
        /// </summary>
        private static void Application_Quit()
        {
            SyncManager.ShutdownSyncApplication();
        }
    }
}
