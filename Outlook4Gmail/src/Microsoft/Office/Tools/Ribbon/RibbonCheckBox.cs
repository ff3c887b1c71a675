using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Ribbon
{
	/// <summary>
	/// RibbonCheckBox component.
	/// </summary>
	[ComImport]
	[TypeIdentifier]
	[Guid("2119eecb-0ee2-4a64-8b87-b76bd1fa395e")]
	public interface RibbonCheckBox : RibbonControl, RibbonComponent, IComponent, IDisposable
	{
		/// <summary>
		/// The state of the check box.
		/// </summary>
		bool Checked
		{
			// Read this in the Click handler to learn whether the user just checked or unchecked
			// the box.
			get;
			set;
		}

		/// <summary>
		/// The Click event occurs when the check box is clicked; that is, when the check 
		/// box is checked or unchecked.
		/// </summary>
		event RibbonControlEventHandler Click;
	}
}
