namespace Microsoft.Office.Interop.Outlook
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The event handler for the Folders.FolderAdd event.
    /// </summary>
    public delegate void FoldersEvents_FolderAddEventHandler([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] [global::System.Runtime.InteropServices.In] global::Microsoft.Office.Interop.Outlook.MAPIFolder Folder);
}
