/*
 * A serializable record of one key binding: whether it is enabled, its action key, the Guid of its
 * listener plugin and that listener's parameter text. The parameterless constructor and public
 * setters allow it to be built one property at a time.
 */
using System;

namespace DorteRa.Core
{
	/// <summary>
	/// <see cref="KeyBindManager.KeyBind"/>を保存するための設定です
	/// </summary>
	[Serializable]
	public class KeyBindSetting
	{
		public bool Enabled { get; set; }
		public string BindActionKey { get; set; }
		public Guid ListenerGUID { get; set; }
		public string ListenerParam { get; set; }

		public KeyBindSetting() { }
		public KeyBindSetting(bool enabled, string bindActionKey, Guid listenerGUID, string listenerParam)
		{
			Enabled = enabled;
			BindActionKey = bindActionKey;
			ListenerGUID = listenerGUID;
			ListenerParam = listenerParam;
		}
	}
}
