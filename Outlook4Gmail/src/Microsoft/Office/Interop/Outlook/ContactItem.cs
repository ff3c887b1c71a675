/*
 * Declares only the read-only EntryID of a contact, the id the add-in tracks and sends.
 */
namespace Microsoft.Office.Interop.Outlook
{
    using System.Runtime.InteropServices;

    [ComImport]
    [Guid("00063021-0000-0000-C000-000000000046")]
    public interface ContactItem
    {
        string EntryID
        {
            [DispId(61470)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
}
