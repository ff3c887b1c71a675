namespace Microsoft.Office.Interop.Outlook
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The pages of the Options dialog, handed to OptionsPagesAdd.
    /// </summary>
    [ComImport]
    [Guid("00063080-0000-0000-C000-000000000046")]
    public interface PropertyPages
    {
        [DispId(95)]
        void Add([In] [MarshalAs(UnmanagedType.Struct)] object Page, [In] [MarshalAs(UnmanagedType.BStr)] string Title);
    }

    /// <summary>
    /// What a page added to the Options dialog implements; the host calls Apply when the user
    /// confirms the dialog.
    /// </summary>
    [ComImport]
    [Guid("0006307E-0000-0000-C000-000000000046")]
    public interface PropertyPage
    {
        bool Dirty
        {
            [DispId(8449)]
            get;
        }

        [DispId(8450)]
        void Apply();
    }
}
