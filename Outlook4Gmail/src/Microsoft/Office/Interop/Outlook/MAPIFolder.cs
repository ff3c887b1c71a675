namespace Microsoft.Office.Interop.Outlook
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// MAPIFolder object represents a Microsoft Exchange public, shared, or private folder. 
    /// </summary>
    /// 
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.Guid("00063006-0000-0000-C000-000000000046")]
    public interface MAPIFolder
    {

        /// <summary>
        /// Only the members the add-in uses are declared. The Guid lets the runtime match this
        /// interface to the host's type.
        /// </summary>
        string EntryID
        {
            // The DispId values must match the host's type library, or the call reaches a
            // different member.
            [DispId(61470)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        Microsoft.Office.Interop.Outlook.Folders Folders
        {
            [DispId(8451)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        Microsoft.Office.Interop.Outlook.Items Items
        {
            [DispId(12544)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        string Name
        {
            [DispId(12289)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // Getter and setter share DispId 12289 as the get and put of one dispatch property.
            [DispId(12289)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        string FolderPath
        {
            [DispId(64120)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

    }

}
