using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace DorteRa.Core
{
	/// <summary>
	/// Win32APIを呼び出すクラス
	/// </summary>
	class NativeMethods
	{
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
