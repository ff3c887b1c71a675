using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Ribbon
{
	/// <summary>
	/// Base of the Ribbon components.
	/// </summary>
	[TypeIdentifier("E7BFE8E2-64C8-468F-8C69-6DF607A67FE5", "Microsoft.Office.Tools.Ribbon.RibbonComponent")]
	public interface RibbonComponent : IComponent, IDisposable
	{
	}

	/// <summary>
	/// Event data of RibbonControl events.
	/// </summary>
	[TypeIdentifier("E7BFE8E2-64C8-468F-8C69-6DF607A67FE5", "Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs")]
	public interface RibbonControlEventArgs
	{
	}
}
