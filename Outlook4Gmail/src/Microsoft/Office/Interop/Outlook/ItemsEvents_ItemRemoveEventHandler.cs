namespace Microsoft.Office.Interop.Outlook
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The event handler for the Items.ItemRemove event.
    /// </summary>
    public delegate void ItemsEvents_ItemRemoveEventHandler();
}
