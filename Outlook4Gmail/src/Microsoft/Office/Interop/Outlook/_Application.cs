using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Microsoft.Office.Interop.Outlook
{
	/// <summary>
	/// use the Outlook object model to work with each core Outlook feature-Mail, Calendar, Contacts, Tasks, and Notes.
	/// 
	/// </summary>
	///
	[global::System.Runtime.InteropServices.ComImport]
	[global::System.Runtime.InteropServices.Guid("00063001-0000-0000-C000-000000000046")]
	public interface _Application
	{
        //
		// Summary:
		//     Returns the NameSpace object of the specified type for the current profile.
		//     The only currently available namespace type is MAPI.
		//
		// Parameters:
		//   Type:
		//     Specifies the type of namespace to return. Currently, the only valid value is 
		//     Messaging API (MAPI).
		//
		// Returns:
		//     NameSpace Interface
		[DispId(272)]
		[return: MarshalAs(UnmanagedType.Interface)]
		NameSpace GetNamespace([In][MarshalAs(UnmanagedType.BStr)] string Type);

		[DispId(273)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Explorer ActiveExplorer();

		string Version
		{
			[DispId(278)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
	}

}
