namespace Microsoft.Office.Interop.Outlook
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The MAPI namespace of the current profile.
    /// </summary>
    [ComImport]
    [Guid("00063002-0000-0000-C000-000000000046")]
    public interface NameSpace
    {
        string CurrentProfileName
        {
            [DispId(64232)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(8459)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MAPIFolder GetDefaultFolder([In] OlDefaultFolders FolderType);

        /// <summary>
        /// Shows the host's folder picker; null when the user cancels.
        /// </summary>
        [DispId(8462)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MAPIFolder PickFolder();
    }

    public enum OlDefaultFolders
    {
        olFolderContacts = 10
    }
}
