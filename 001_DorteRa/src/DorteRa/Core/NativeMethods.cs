/*
 * Holds Win32 constants for the shutdown-query and power-broadcast window messages with their
 * suspend codes. It also declares a P/Invoke to kernel32's GetShortPathName, which writes the
 * short form of a path into a StringBuilder the caller sizes with cchBuffer.
 */
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace DorteRa.Core
{
	/// <summary>
	/// Win32APIを呼び出すクラス
	/// </summary>
	public class NativeMethods
	{
		//-----ウィンドウメッセージ-----
		public const int WM_QUERYENDSESSION = 0x0011;
		public const int WM_POWERBROADCAST = 0x0218;
		public const int PBT_APMQUERYSUSPEND = 0x0000;
		public const int PBT_APMSUSPEND = 0x0004;
		//--------------------
		//-----ファイル関係-----
		/// <summary>
		/// 長いファイル名を短いファイル名に変換
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint="GetShortPathName",CharSet=CharSet.Auto)]
		public static extern uint GetShortPathName(
			[MarshalAs(UnmanagedType.LPTStr)]string lpszLongPath,
			[MarshalAs(UnmanagedType.LPTStr)]StringBuilder lpszShortPath,
			uint cchBuffer
			);
		//--------------------
	}
}
