/*
 * Registers a system-wide hotkey for the calling thread through user32 and raises KeyPressed when
 * Windows reports it. The base constructors run first, subscribing any handler and adding this
 * object as an application message filter; then RegisterHotKey runs under a fresh ID. WM_HOTKEY
 * arrives in the thread's message queue and is matched in PreFilterMessage by comparing its wParam
 * with HotkeyID. Dispose removes the filter and unregisters the hotkey.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DorteRa.Core
{
	/// <summary>
	/// グローバルホットキーでの操作をサポートするKeyListenerクラスです。
	/// </summary>
	public class HotkeyListener : BaseHtokeyListener
	{
		public static int WM_HOTKEY = 0x0312;
		private static object _hotkeyIDGuard = new object();
		private static int _hotkeyID = 0;

		[DllImport("user32.dll")]
		private static extern int RegisterHotKey(IntPtr hWnd, int id, int modKey, int key);

		[DllImport("user32.dll")]
		private static extern int UnregisterHotKey(IntPtr hWnd, int id);

		/// <summary>
		/// 新しくHotkeyListenerクラスの新しいインスタンスを初期化します
		/// </summary>
		/// <param name="mod">修飾キー</param>
		/// <param name="key">キー</param>
		public HotkeyListener(ModKeys mod, Keys key)
			: base (mod, key)
		{
			Initialize();
		}

		/// <summary>
		/// 新しくHotkeyListenerクラスの新しいインスタンスを初期化します
		/// </summary>
		/// <param name="mod">修飾キー</param>
		/// <param name="key">キー</param>
		/// <param name="handler">KeyPressedイベント</param>
		public HotkeyListener(ModKeys mod, Keys key, EventHandler handler)
			: base(mod, key, handler)
		{
			Initialize();
		}

		void Initialize()
		{
			try
			{
				lock (_hotkeyIDGuard)
				{
					// The shared counter under the lock gives every instance a distinct ID across
					// threads; IDs are never reused after disposal.
					int hotkeyID = ++_hotkeyID;
					// A null window handle ties the hotkey to this thread, so WM_HOTKEY only
					// reaches a message loop on the constructing thread; a return of 0 means
					// registration failed.
					if (RegisterHotKey(IntPtr.Zero, hotkeyID, (int)ModKey, (int)Key) == 0)
					{
						throw new KeyListenerException(new Win32Exception());
					}
					// HotkeyID is set only on success, so the Dispose in the catch skips
					// UnregisterHotKey but still removes the message filter.
					HotkeyID = hotkeyID;
				}
			}
			catch
			{
				Dispose();
				throw;
			}
		}

		/// <summary>
		/// HotKeyのIDを取得します
		/// </summary>
		public int HotkeyID { get; private set; }
		
		/// <summary>
		/// <see cref="DorteRa.Core.HotkeyListener.Dispose"/>メソッドのオーバーロードです
		/// </summary>
		/// <param name="disposed"></param>
		public override void Dispose(bool disposed)
		{
			base.Dispose(disposed);

			// Resetting to 0 makes later calls, including the finalizer's, skip this; unlike
			// removing the filter, this also runs when disposed is false.
			if (HotkeyID != 0)
			{
				UnregisterHotKey(IntPtr.Zero, HotkeyID);
				HotkeyID = 0;
			}
		}

		/// <summary>
		/// IMessageFilterインターフェイスの実装に必要な、<see cref="System.Windows.Forms.IMessageFilter.PreFilterMessage"/>メソッドのオーバーロードです。
		/// </summary>
		/// <param name="m">メッセージ</param>
		/// <returns>処理済みなら<c>true</c>、それ以外の場合は<c>false</c></returns>
		public override bool PreFilterMessage(ref Message m)
		{
			if (HotkeyID != 0 && m.Msg == WM_HOTKEY)
			{
				if (m.WParam.ToInt32() == HotkeyID)
				{
					OnKeyPressed();
					// Returning true consumes the message; hotkeys with other IDs return false and
					// stay visible to other filters.
					return true;
				}
			}
			return false;
		}
	}
}
