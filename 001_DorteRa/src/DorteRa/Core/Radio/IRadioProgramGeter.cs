using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Shell32;

namespace DorteRa.Core.Radio
{
	/// <summary>ステーションアプロ確認プログラム取得子</summary>
	public interface IRadioProgramGeter
	{
		/// <summary>オンエアプログラムの配列を取得します。</summary>
		RadioProgram[] GetPrograms(string arg, DateTime date);
		/// <summary>オンエアプログラムを取得します。</summary>
		RadioProgram GetProgram(string arg, DateTime date);
		/// <summary>局アプロ確認プログラム編集ダイアログを表示します。</summary>
		/// <returns>OKならDialogResult.OK、キャンセル則DialogResult.Cancel。</returns>
		DialogResult EditRadioStation(IWin32Window dialogOwner, ref string arg);
	}
}

namespace Shell32
{
	/// <summary>
	/// A COM import is bound by GUID and dispatch IDs, so these must match the shell type library.
	/// </summary>
	[ComImport, Guid("BBCBDE60-C3FF-11CE-8350-444553540000"), TypeLibType((short)0x1040), DefaultMember("Title")]
	public interface Folder
	{
		[DispId(0x0)]
		string Title
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x00000000)]
			get;
		}
		[DispId(0x60020001)]
		object Application
		{
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020001)]
			get;
		}
		[DispId(0x60020002)]
		object Parent
		{
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020002)]
			get;
		}
		[DispId(0x60020003)]
		Folder ParentFolder
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020003)]
			get;
		}
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020004)]
		[return: MarshalAs(UnmanagedType.Interface)]
		FolderItems Items();
		[DispId(0x60020005)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		FolderItem ParseName([In, MarshalAs(UnmanagedType.BStr)] string bName);
		/// <summary>
		/// vOptions is optional and may be left missing. It is passed as a VARIANT.
		/// </summary>
		[DispId(0x60020006)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void NewFolder([In, MarshalAs(UnmanagedType.BStr)] string bName, [Optional, In, MarshalAs(UnmanagedType.Struct)] object vOptions);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020007)]
		void MoveHere([In, MarshalAs(UnmanagedType.Struct)] object vItem, [Optional, In, MarshalAs(UnmanagedType.Struct)] object vOptions);
		[DispId(0x60020008)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void CopyHere([In, MarshalAs(UnmanagedType.Struct)] object vItem, [Optional, In, MarshalAs(UnmanagedType.Struct)] object vOptions);
		/// <summary>
		/// The iColumn value selects which detail column of vItem is returned.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020009)]
		string GetDetailsOf([In, MarshalAs(UnmanagedType.Struct)] object vItem, [In] int iColumn);
	}
}
