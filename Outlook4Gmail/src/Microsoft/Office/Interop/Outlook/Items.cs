namespace Microsoft.Office.Interop.Outlook
{
    using System.Collections;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The items of a folder. ItemRemove fires after the removal and names no item.
    /// </summary>
    [ComImport]
    [Guid("00063041-0000-0000-C000-000000000046")]
    public interface Items : IEnumerable, ItemsEvents_Event
    {
        [DispId(-4)]
        new IEnumerator GetEnumerator();
    }

    public interface ItemsEvents_Event
    {
        event ItemsEvents_ItemAddEventHandler ItemAdd;

        event ItemsEvents_ItemChangeEventHandler ItemChange;

        event ItemsEvents_ItemRemoveEventHandler ItemRemove;
    }
}
