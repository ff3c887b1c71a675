using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Ribbon
{
	/// <summary>
	/// RibbonControl component, which represents a control on the Ribbon.
	/// </summary>
	[ComImport]
	[TypeIdentifier]
	[Guid("19509b89-9091-4063-a495-f688299c8c3a")]
	public interface RibbonControl : RibbonComponent, IComponent, System.IDisposable
	{
		/// <summary>
		/// Determines whether the control is enabled and responds to user interface 
		/// (UI) events.
		/// </summary>
		bool Enabled
		{
			// While false, the control does not respond to user interface events, so its Click
			// handlers are not reached.
			get;
			set;
		}
	}
}
