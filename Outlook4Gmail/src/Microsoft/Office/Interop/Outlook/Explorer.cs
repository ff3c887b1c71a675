namespace Microsoft.Office.Interop.Outlook
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The window that shows a folder; the add-in puts its button on its command bars.
    /// </summary>
    [ComImport]
    [Guid("00063003-0000-0000-C000-000000000046")]
    public interface Explorer
    {
        Microsoft.Office.Core.CommandBars CommandBars
        {
            [DispId(8448)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
