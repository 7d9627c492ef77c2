using System;

namespace DorteRa.Core
{
	/// <summary>
	/// 修飾キーです。値はRegisterHotKeyのfsModifiersと同じです
	/// </summary>
	[Flags]
	public enum ModKeys : int
	{
		/// <summary>なし</summary>
		None = 0,
		/// <summary>Altキー (MOD_ALT)</summary>
		Alt = 1,
		/// <summary>Ctrlキー (MOD_CONTROL)</summary>
		Control = 2,
		/// <summary>Shiftキー (MOD_SHIFT)</summary>
		Shift = 4,
		/// <summary>Windowsキー (MOD_WIN)</summary>
		Win = 8,
	}
}
