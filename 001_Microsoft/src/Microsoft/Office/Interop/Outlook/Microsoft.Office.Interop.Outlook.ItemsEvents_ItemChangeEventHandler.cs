namespace Microsoft.Office.Interop.Outlook
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The event handler for the Items.ItemChange event.
    /// </summary>
    [global::System.Runtime.InteropServices.TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.ItemsEvents_ItemChangeEventHandler")]
    public delegate void ItemsEvents_ItemChangeEventHandler([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)] [global::System.Runtime.InteropServices.In] object Item);
}
