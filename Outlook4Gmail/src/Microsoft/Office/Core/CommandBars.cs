/*
 * Declares the few command bar members that are reached: look up a bar by name, get its controls,
 * add a button, set its caption and handle its Click.
 */
namespace Microsoft.Office.Core
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The command bars of a host window, found by name.
    /// </summary>
    [ComImport]
    [Guid("000C0302-0000-0000-C000-000000000046")]
    public interface CommandBars
    {
        /// <summary>
        /// Index is marshalled as a VARIANT, so it can be a bar's name or its position.
        /// </summary>
        CommandBar this[[In] [MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    [ComImport]
    [Guid("000C0304-0000-0000-C000-000000000046")]
    public interface CommandBar
    {
        /// <summary>
        /// Read-only; the getter returns the bar's controls collection, to which buttons are added.
        /// </summary>
        CommandBarControls Controls
        {
            [DispId(1610874882)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    [ComImport]
    [Guid("000C0306-0000-0000-C000-000000000046")]
    public interface CommandBarControls
    {
        /// <summary>
        /// Omitted arguments go as Type.Missing; a Temporary control is gone when the host closes.
        /// </summary>
        [DispId(1610809348)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CommandBarButton Add([Optional] [In] [MarshalAs(UnmanagedType.Struct)] object Type, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] object Id, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] object Parameter, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] object Before, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] object Temporary);
    }

    /// <summary>
    /// Click comes through the inherited event interface, so a handler is attached with += directly
    /// on the button.
    /// </summary>
    [ComImport]
    [Guid("000C030E-0000-0000-C000-000000000046")]
    public interface CommandBarButton : _CommandBarButtonEvents_Event
    {
        string Caption
        {
            [DispId(1610874884)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // Getter and setter share one DispId, as the get and put of a COM property do.
            [DispId(1610874884)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }

    public interface _CommandBarButtonEvents_Event
    {
        event _CommandBarButtonEvents_ClickEventHandler Click;
    }

    /// <summary>
    /// CancelDefault set to true stops the control's built-in action.
    /// </summary>
    public delegate void _CommandBarButtonEvents_ClickEventHandler([In] [MarshalAs(UnmanagedType.Interface)] CommandBarButton Ctrl, [In] [Out] ref bool CancelDefault);

    /// <summary>
    /// Only the plain button type is declared, for passing as the Type argument of Add.
    /// </summary>
    public enum MsoControlType
    {
        msoControlButton = 1
    }
}
