using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Ribbon
{
	/// <summary>
	/// RibbonDropDown component.
	/// </summary>
	[ComImport]
	[TypeIdentifier]
	[Guid("dbee9dd2-d9b1-4d37-bb31-099fd6d64a68")]
	public interface RibbonDropDown : RibbonControl, RibbonComponent, IComponent, IDisposable
	{
		/// <summary>
		/// The SelectionChanged event occurs when the index of the selected item 
		/// changes.
		/// </summary>
		event RibbonControlEventHandler SelectionChanged;

		/// <summary>
		/// The items in the drop down control.
		/// </summary>
		IList<RibbonDropDownItem> Items
		{
			 get;
		}

		/// <summary>
		/// The selected item index, -1 for none.
		/// </summary>
		int SelectedItemIndex
		{
			// -1 means nothing is selected. Check for it before using the value as an index into
			// Items, or the lookup is out of range.
			get;
			set;
		}

	}
}
