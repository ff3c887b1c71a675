namespace Microsoft.Office.Interop.Outlook
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The host's Application object: its methods and the events that the add-in hooks.
    /// </summary>
    [ComImport]
    [Guid("00063001-0000-0000-C000-000000000046")]
    public interface Application : _Application, ApplicationEvents_11_Event
    {
    }

    /// <summary>
    /// The Application events that the add-in hooks.
    /// </summary>
    public interface ApplicationEvents_11_Event
    {
        event ApplicationEvents_11_OptionsPagesAddEventHandler OptionsPagesAdd;

        event ApplicationEvents_11_QuitEventHandler Quit;
    }

    /// <summary>
    /// Raised when the Options dialog opens, so that add-ins can add their own pages.
    /// </summary>
    public delegate void ApplicationEvents_11_OptionsPagesAddEventHandler([MarshalAs(UnmanagedType.Interface)] [In] PropertyPages Pages);

    public delegate void ApplicationEvents_11_QuitEventHandler();
}
