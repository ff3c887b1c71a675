/*
 * Declares subfolder enumeration and the FolderAdd event; GetEnumerator is bound to DispId -4, the
 * standard COM enumerator, so foreach works.
 */
namespace Microsoft.Office.Interop.Outlook
{
    using System.Collections;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The subfolders of a folder.
    /// </summary>
    [ComImport]
    [Guid("00063040-0000-0000-C000-000000000046")]
    public interface Folders : IEnumerable, FoldersEvents_Event
    {
        [DispId(-4)]
        new IEnumerator GetEnumerator();
    }

    public interface FoldersEvents_Event
    {
        event FoldersEvents_FolderAddEventHandler FolderAdd;
    }
}
