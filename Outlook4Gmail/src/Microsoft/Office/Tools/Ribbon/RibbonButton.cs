using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Ribbon
{
	/// <summary>
	/// RibbonButton component.
	/// </summary>
	[ComImport]
	[Guid("b57e6217-33f2-46bf-9625-c313526de60c")]
	[TypeIdentifier]
	public interface RibbonButton : RibbonControl, RibbonComponent, IComponent, IDisposable
	{
		/// <summary>
		/// The Click event occurs when the button is clicked (pressed and released).
		/// </summary>
		event RibbonControlEventHandler Click;
	}
}
