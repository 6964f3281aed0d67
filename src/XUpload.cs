/*
 * Declares COM interop bindings for a native file upload and download control, so managed code can
 * create the download control, call its methods and receive its events. Every member is extern
 * with InternalCall, so the runtime forwards each call to the underlying COM object and no managed
 * body runs. DownloadCtl shares its GUID with IDownloadCtl and names DownloadCtlClass as its
 * coclass, so new DownloadCtl() in C# creates the registered class by its CLSID and hands it back
 * through that interface. Events flow the other way: the native object calls the
 * _IDownloadCtlEvents dispatch methods, and the add_ and remove_ accessors in DownloadCtlClass
 * attach managed delegates to them. ISelectedFiles exposes a file list as a COM collection of
 * ISelectedFile items, and IUploadCtl with _IUploadCtlEvents declare the upload control's calls
 * and callbacks by dispatch ID.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XUPLOADLib
{
	/// <summary>
	/// DownloadCtlClass
	/// </summary>
	[ComImport, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("70E6CD54-8979-4977-9321-48DA55439F6C"), ComSourceInterfaces("XUPLOADLib._IDownloadCtlEvents\0\0")]
	public class DownloadCtlClass : IDownloadCtl, DownloadCtl, _IDownloadCtlEvents_Event
	{
		/// <summary>
		///  - DispId: 3 
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
		public virtual extern void AddFile([In, MarshalAs(UnmanagedType.BStr)] string Source, [In, MarshalAs(UnmanagedType.BStr)] string Destination);

		/// <summary>
		///  - DispId: 4 
		/// </summary>
		[DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Download();

		/// <summary>
		///  - DispId: 7 
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
		public virtual extern void Stop();

		/// <summary>
		///  - DispId: 15 
		/// </summary>
		[DispId(15), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Remove([In] short Index);

		/// <summary>
		///  - DispId: 16 
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(16)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object ToUTF8([In, MarshalAs(UnmanagedType.BStr)] string Text);

		/// <summary>
		///  - DispId: 19 
		/// </summary>
		[DispId(19), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SelectFolder();

		/// <summary>
		///  - DispId: 22 
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(22)]
		public virtual extern void RemoveAll();

		/// <summary>
		///  - DispId: 23 
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(23)]
		public virtual extern void RemoveHighlighted();

		/// <summary>
		/// Subscribes a delegate to the DownloadProgress callback (DispId 1) of
		/// _IDownloadCtlEvents, which ComSourceInterfaces names as the source interface; the
		/// runtime hooks the delegate to the native object's connection point, so the handler runs
		/// with the two short arguments whenever the control raises that callback.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void add_DownloadProgress([In] _IDownloadCtlEvents_DownloadProgressEventHandler handler);

		/// <summary>
		/// Detaches a handler attached through add_DownloadProgress, so later progress callbacks
		/// from the control no longer reach it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void remove_DownloadProgress([In] _IDownloadCtlEvents_DownloadProgressEventHandler handler);

		/// <summary>
		/// Subscribes a delegate to the Done callback (DispId 2), which carries no arguments; the
		/// handler runs on the control's call, not as a result of any managed method returning.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void add_Done([In] _IDownloadCtlEvents_DoneEventHandler handler);

		/// <summary>
		/// Detaches a handler attached through add_Done.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void remove_Done([In] _IDownloadCtlEvents_DoneEventHandler handler);

		/// <summary>
		/// Subscribes a delegate to the Error callback (DispId 3), which passes three strings, each
		/// marshaled from a BSTR into a managed string before the handler sees it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void add_Error([In] _IDownloadCtlEvents_ErrorEventHandler handler);

		/// <summary>
		/// Detaches a handler attached through add_Error.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void remove_Error([In] _IDownloadCtlEvents_ErrorEventHandler handler);

		/// <summary>
		/// Accessor for the Stop event (DispId 4 in _IDownloadCtlEvents), which the control raises
		/// toward managed code; it is separate from the Stop method (DispId 7) that managed code
		/// calls on the control, even though both share the name.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void add_Stop([In] _IDownloadCtlEvents_StopEventHandler handler);

		/// <summary>
		/// Detaches a handler attached through add_Stop; the Stop method stays callable either way.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void remove_Stop([In] _IDownloadCtlEvents_StopEventHandler handler);

		/// <summary>
		/// Subscribes a delegate to the SelectFolder callback (DispId 5), which passes one string;
		/// like Stop, the event and the SelectFolder method (DispId 19) share a name but travel in
		/// opposite directions.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void add_SelectFolder([In] _IDownloadCtlEvents_SelectFolderEventHandler handler);

		/// <summary>
		/// Detaches a handler attached through add_SelectFolder.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void remove_SelectFolder([In] _IDownloadCtlEvents_SelectFolderEventHandler handler);
	}

	/// <summary>
	/// DownloadCtl
	/// </summary>
	[ComImport, Guid("C7CD04F1-5CDE-40F2-A35B-916CDE579441"), CoClass(typeof(DownloadCtlClass))]
	public interface DownloadCtl : IDownloadCtl, _IDownloadCtlEvents_Event
	{
	}

	/// <summary>
	/// IDownloadCtl
	/// </summary>
	[ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("C7CD04F1-5CDE-40F2-A35B-916CDE579441")]
	public interface IDownloadCtl
	{
		/// <summary>
		///  - DispId: 3 
		/// </summary>
		[DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
		void AddFile([In, MarshalAs(UnmanagedType.BStr)] string Source, [In, MarshalAs(UnmanagedType.BStr)] string Destination);

		/// <summary>
		///  - DispId: 4 
		/// </summary>
		[DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
		void Download();

		/// <summary>
		///  - DispId: 7 
		/// </summary>
		[DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
		void Stop();

		/// <summary>
		///  - DispId: 15 
		/// </summary>
		[DispId(15), MethodImpl(MethodImplOptions.InternalCall)]
		void Remove([In] short Index);

		/// <summary>
		///  - DispId: 16 
		/// </summary>
		[DispId(16), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object ToUTF8([In, MarshalAs(UnmanagedType.BStr)] string Text);

		/// <summary>
		///  - DispId: 19 
		/// </summary>
		[DispId(19), MethodImpl(MethodImplOptions.InternalCall)]
		void SelectFolder();

		/// <summary>
		///  - DispId: 22 
		/// </summary>
		[DispId(22), MethodImpl(MethodImplOptions.InternalCall)]
		void RemoveAll();

		/// <summary>
		///  - DispId: 23 
		/// </summary>
		[DispId(23), MethodImpl(MethodImplOptions.InternalCall)]
		void RemoveHighlighted();
	}

	/// <summary>
	/// ISelectedFile
	/// </summary>
	[ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("6DB92716-1B5B-11D3-BF00-009027438003")]
	public interface ISelectedFile
	{
		/// <summary>
		///  - DispId: 1 
		/// </summary>
		[DispId(1)]
		int Size
		{
			// The interface declares only getters, so each property read is a call into the COM
			// object; Size is a 32-bit signed int, so no value above int.MaxValue can come back
			// through this signature.
			[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		///  - DispId: 2 
		/// </summary>
		[DispId(2)]
		string Path
		{
			// The BStr return is converted into a new managed string on every read, and a null
			// BSTR arrives as null, so callers handle null as well as empty.
			[MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		///  - DispId: 3 
		/// </summary>
		[DispId(3)]
		int Index
		{
			// Declared as int, whereas the Remove methods of both controls take a short Index;
			// converting between them needs an explicit cast, which in unchecked code wraps any
			// value above 32767 into a negative short.
			[DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		///  - DispId: 4 
		/// </summary>
		[DispId(4)]
		bool Selected
		{
			// With no MarshalAs, a bool in a COM interface marshals as VARIANT_BOOL, the two-byte
			// COM boolean, and arrives here as a managed bool.
			[MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
			get;
		}

		/// <summary>
		///  - DispId: 5 
		/// </summary>
		[DispId(5)]
		string Url
		{
			// Returned as a BStr and converted to a managed string on each read; no setter is
			// declared, so the value can only be read from managed code.
			[DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		///  - DispId: 6 
		/// </summary>
		[DispId(6)]
		int DownloadSuccess
		{
			// Typed as int rather than bool, so callers compare the number themselves; this
			// declaration gives no meaning to any particular value.
			[MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
			get;
		}

		/// <summary>
		///  - DispId: 7 
		/// </summary>
		[DispId(7)]
		string DownloadStatus
		{
			// Read the same way as Url: a BStr converted to a managed string per call, possibly
			// null.
			[MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
	}

	/// <summary>
	/// ISelectedFiles
	/// </summary>
	[ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("6DB92718-1B5B-11D3-BF00-009027438003")]
	public interface ISelectedFiles : System.Collections.IEnumerable
	{
		/// <summary>
		///  - DispId: 1 
		/// </summary>
		[DispId(1)]
		int Count
		{
			// Count, GetEnumerator and the indexer are the three ways this collection is read;
			// GetEnumerator uses DispId -4, the standard COM new-enum ID, and
			// EnumeratorToEnumVariantMarshaler wraps the returned IEnumVARIANT as an IEnumerator
			// so foreach works over the files.
			[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		///  - DispId: -4 
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted), DispId(-4), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new System.Collections.IEnumerator GetEnumerator();

		/// <summary>
		///  - DispId: 0 
		/// </summary>
		[DispId(0)]
		ISelectedFile this[[In] int nIndex]
		{
			// DispId 0 makes this the COM default member, so late-bound callers can index the
			// collection without naming the property; the declaration does not say whether nIndex
			// starts at 0 or 1, so a loop bounded by Count should be checked against the control's
			// behavior before relying on either base.
			[DispId(0), MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}

	/// <summary>
	/// IUploadCtl
	/// </summary>
	[ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("E87F6C8D-16C0-11D3-BEF7-009027438003")]
	public interface IUploadCtl
	{
		/// <summary>
		///  - DispId: 3 
		/// </summary>
		[DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
		void Upload();

		/// <summary>
		///  - DispId: 9 
		/// </summary>
		[DispId(9), MethodImpl(MethodImplOptions.InternalCall)]
		void Select();

		/// <summary>
		///  - DispId: 10 
		/// </summary>
		[DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
		void Remove([In] short Index);

		/// <summary>
		///  - DispId: 11 
		/// </summary>
		[DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
		void RemoveHighlighted();

		/// <summary>
		///  - DispId: 12 
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
		void RemoveAll();

		/// <summary>
		///  - DispId: 16 
		/// </summary>
		[DispId(16), MethodImpl(MethodImplOptions.InternalCall)]
		void AddFile([In, MarshalAs(UnmanagedType.BStr)] string Path);

		/// <summary>
		///  - DispId: 21 
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(21)]
		void AddFormItem([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.BStr)] string Value);

		/// <summary>
		///  - DispId: 22 
		/// </summary>
		[DispId(22), MethodImpl(MethodImplOptions.InternalCall)]
		void RemoveAllFormItems();

		/// <summary>
		///  - DispId: 27 
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(27)]
		void DisplayProperties();

		/// <summary>
		///  - DispId: 28 
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(28), TypeLibFunc(TypeLibFuncFlags.FRestricted)]
		void UpdateTotals();

		/// <summary>
		///  - DispId: 32 
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(32)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string MakeHttpRequest([In, MarshalAs(UnmanagedType.BStr)] string Method, [In, MarshalAs(UnmanagedType.BStr)] string Params, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object UserAgent, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Headers);

		/// <summary>
		///  - DispId: 33 
		/// </summary>
		[DispId(33), MethodImpl(MethodImplOptions.InternalCall)]
		void AddCookie([In, MarshalAs(UnmanagedType.BStr)] string Url, [In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.BStr)] string Data);

		/// <summary>
		///  - DispId: 37 
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(37)]
		void AddFolder([In, MarshalAs(UnmanagedType.BStr)] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Recursive);

		/// <summary>
		///  - DispId: 38 
		/// </summary>
		[DispId(38), MethodImpl(MethodImplOptions.InternalCall)]
		void SelectFolder();

		/// <summary>
		///  - DispId: 45 
		/// </summary>
		[DispId(45), MethodImpl(MethodImplOptions.InternalCall)]
		void Stop();

		/// <summary>
		///  - DispId: 54 
		/// </summary>
		[DispId(54), MethodImpl(MethodImplOptions.InternalCall)]
		void RemoveFormItem([In, MarshalAs(UnmanagedType.BStr)] string Name);

		/// <summary>
		///  - DispId: -552 
		/// </summary>
		[DispId(-552), MethodImpl(MethodImplOptions.InternalCall)]
		void ShowAboutBox();
	}

	/// <summary>
	/// _IDownloadCtlEvents
	/// </summary>
	[ComImport, Guid("26D12077-64A8-4189-A7F4-34BF92116324"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _IDownloadCtlEvents
	{
		/// <summary>
		///  - DispId: 1 
		/// </summary>
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
		void DownloadProgress([In] short a, [In] short b);

		/// <summary>
		///  - DispId: 2 
		/// </summary>
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
		void Done();

		/// <summary>
		///  - DispId: 3 
		/// </summary>
		[DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
		void Error([In, MarshalAs(UnmanagedType.BStr)] string a, [In, MarshalAs(UnmanagedType.BStr)] string b, [In, MarshalAs(UnmanagedType.BStr)] string c);

		/// <summary>
		///  - DispId: 4 
		/// </summary>
		[DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
		void Stop();

		/// <summary>
		///  - DispId: 5 
		/// </summary>
		[DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
		void SelectFolder([In, MarshalAs(UnmanagedType.BStr)] string a);
	}

	/// <summary>
	/// _IUploadCtlEvents
	/// </summary>
	[ComImport, Guid("8972E663-1864-11D3-BEFC-009027438003"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _IUploadCtlEvents
	{
		/// <summary>
		///  - DispId: 1 
		/// </summary>
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
		void Sort([In] short a);

		/// <summary>
		///  - DispId: 2 
		/// </summary>
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
		void AddFiles([In] short a, [In] int b);

		/// <summary>
		///  - DispId: 3 
		/// </summary>
		[DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
		void RemoveFiles([In] short a, [In] int b);

		/// <summary>
		///  - DispId: 4 
		/// </summary>
		[DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
		void UploadStart();

		/// <summary>
		///  - DispId: 5 
		/// </summary>
		[DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
		void UploadFinish();

		/// <summary>
		///  - DispId: 6 
		/// </summary>
		[DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
		void UploadProgress([In] short a, [In] short b);

		/// <summary>
		///  - DispId: 7 
		/// </summary>
		[DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
		void UploadFile([In, MarshalAs(UnmanagedType.BStr)] string a);

		/// <summary>
		///  - DispId: 8 
		/// </summary>
		[DispId(8), MethodImpl(MethodImplOptions.InternalCall)]
		void ServerReply([In, MarshalAs(UnmanagedType.BStr)] string a);

		/// <summary>
		///  - DispId: 9 
		/// </summary>
		[DispId(9), MethodImpl(MethodImplOptions.InternalCall)]
		void Error([In] int a, [In, MarshalAs(UnmanagedType.BStr)] string b);

		/// <summary>
		///  - DispId: 10 
		/// </summary>
		[DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
		void DropFiles([In] short a);

		/// <summary>
		///  - DispId: 11 
		/// </summary>
		[DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
		void WaitingForReply();
	}
}
