using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Ribbon
{
	/// <summary>
	/// Represents the method to handle RibbonControl events.
	/// </summary>
	/// <param name="sender">The object that raised the event.</param>
	/// <param name="e">A RibbonControlEventArgs that contains the event data.</param>
	[TypeIdentifier("E7BFE8E2-64C8-468F-8C69-6DF607A67FE5", "Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler")]
	public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);
}
