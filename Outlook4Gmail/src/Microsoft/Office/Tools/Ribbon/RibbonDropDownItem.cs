using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Ribbon
{
	/// <summary>
	/// Represents an item in a drop-down control.
	/// </summary>
	[ComImport]
	[TypeIdentifier]
	[Guid("e715f92b-e5a0-434e-b8d2-9c43f4a6c0c2")]
	public interface RibbonDropDownItem
	{
		/// <summary>
		/// The label shown in the drop-down control.
		/// </summary>
		string Label
		{
			// Label is only the text shown for the item. Selection is reported by index.
			get;
			set;
		}
	}
}
