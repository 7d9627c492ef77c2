/*
 * Checks key-down messages passed through its message filter and raises KeyPressed when the key
 * and the held Alt, Ctrl and Shift state match the binding exactly. It consumes that message so it
 * is not dispatched further.
 */
using System;
using System.Windows.Forms;

namespace DorteRa.Core
{
	/// <summary>
	/// アプリケーションがアクティブな間のキー入力での操作をサポートするKeyListenerクラスです。
	/// </summary>
	public class LocalHotkeyListener : BaseHtokeyListener
	{
		private const int WM_KEYDOWN = 0x0100;
		private const int WM_SYSKEYDOWN = 0x0104;

		/// <summary>
		/// 新しくLocalHotkeyListenerクラスの新しいインスタンスを初期化します
		/// </summary>
		/// <param name="mod">修飾キー</param>
		/// <param name="key">キー</param>
		public LocalHotkeyListener(ModKeys mod, Keys key)
			: base(mod, key)
		{
		}

		/// <summary>
		/// 押されたキーと修飾キーが一致したらKeyPressedイベントを発生させます
		/// </summary>
		public override bool PreFilterMessage(ref Message m)
		{
			// Keys pressed together with Alt arrive as WM_SYSKEYDOWN, so both messages are
			// checked.
			if (m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN)
			{
				// The low 16 bits of wParam hold the virtual-key code, which is what Keys values
				// use.
				Keys key = (Keys)(m.WParam.ToInt32() & 0xFFFF);
				ModKeys mod = ModKeys.None;
				if ((Control.ModifierKeys & Keys.Alt) != 0) mod |= ModKeys.Alt;
				if ((Control.ModifierKeys & Keys.Control) != 0) mod |= ModKeys.Control;
				if ((Control.ModifierKeys & Keys.Shift) != 0) mod |= ModKeys.Shift;
				// The match is exact: Ctrl+Shift+S does not fire a binding for Ctrl+S.
				if (key == Key && mod == ModKey)
				{
					OnKeyPressed();
					return true;
				}
			}
			return false;
		}
	}
}
