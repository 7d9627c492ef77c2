using System;
using System.Windows.Forms;

namespace DorteRa.Core
{
	/// <summary>
	/// BaseMessageFilterListenerクラスを継承し、MOD_KEYとKeyを扱うための機能をさらに提供した抽象クラスです
	/// </summary>
	public abstract class BaseHtokeyListener : BaseMessageFilterListener
	{
		/// <summary>
		/// KeyListenerを示すパラメータを取得します
		/// </summary>
		public override string KeyListenerParam
		{
			// The same "mod+key" format as the plugin's Param, so the two can be compared.
			get
			{
				return BaseHotkeyListenerPlugin.Keys2Param(ModKey, Key);
			}
		}

		/// <summary>
		/// ModKeyを取得します。
		/// </summary>
		public ModKeys ModKey { get; private set; }
		/// <summary>
		/// Keyを取得します。
		/// </summary>
		public Keys Key { get; private set; }

		/// <summary>
		/// 新しくBaseHotKeyListenerクラスの新しいインスタンスを初期化します
		/// </summary>
		/// <param name="mod">修飾キー</param>
		/// <param name="key">キー</param>
		public BaseHtokeyListener(ModKeys mod, Keys key)
		{
			Initialize(mod, key, null);
		}

		/// <summary>
		/// 新しくBaseHotKeyListenerクラスの新しいインスタンスを初期化します
		/// </summary>
		/// <param name="mod">修飾キー</param>
		/// <param name="key">キー</param>
		/// <param name="handler">KeyPressedイベント</param>
		public BaseHtokeyListener(ModKeys mod, Keys key, EventHandler handler)
		{
			Initialize(mod, key, handler);
		}

		void Initialize(ModKeys mod, Keys key, EventHandler handler)
		{
			// Keys.None is refused; a modifier alone cannot be a hotkey.
			if (key == 0) throw new ArgumentNullException("key");

			ModKey = mod;
			Key = key;
			// The handler is attached before derived constructors run, so it is in place by the
			// time the key is registered.
			if (handler != null)
			{
				KeyPressed += handler;
			}
		}

		/// <summary>
		/// このインスタンスの文字表現を取得します
		/// </summary>
		/// <returns>インスタンスの文字表現</returns>
		public override string ToString()
		{
			// This " + " form has spaces and is for display only, not the Param format.
			return string.Format("{0} + {1}", ModKey, Key);
		}
	}
}
