using Microsoft.Office.Interop.Outlook;
using Shared.Core;

namespace Outlook4Gmail.Factories.Outlook
{
    /// <summary>
    /// What the add-in reads from the host. The add-in hands the host's Application over when
    /// it connects, before anything here is read.
    /// </summary>
    public static class OutlookFactory
    {
        public static Application Application { get; set; }

        private static NameSpace Session
        {
            get { return Application.GetNamespace("MAPI"); }
        }

        /// <summary>
        /// The part of the host's version before the first dot: 16 for "16.0.0.0".
        /// </summary>
        public static int MajorVersion
        {
            get { return int.Parse(Application.Version.Split('.')[0]); }
        }

        public static string CurrentProfileName
        {
            get { return Session.CurrentProfileName; }
        }

        public static MAPIFolder DefaultContactsFolder
        {
            get { return Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts); }
        }

        /// <summary>
        /// Lets the user pick a folder in the host; null when the user cancels.
        /// </summary>
        public static ContactsFolderInfo PickFolder()
        {
            MAPIFolder folder = Session.PickFolder();
            if (folder == null)
                return null;
            return new ContactsFolderInfo { FolderPath = folder.FolderPath, Name = folder.Name, Id = folder.EntryID };
        }
    }
}
