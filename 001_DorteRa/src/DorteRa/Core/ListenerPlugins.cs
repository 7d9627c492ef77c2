/*
 * Plugins that store a hotkey as the text Param and create HotkeyListener instances from it. Param
 * has the form "Mod+Key" built from the two enum names; ModKey and Key are views over that string,
 * and the edit dialog reads and writes it. CreateKeyListener parses Param again at call time, so
 * later edits affect only listeners created afterwards.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DorteRa.Core
{
	public abstract class BaseHotkeyListenerPlugin : IKeyListenerPlugin
	{
		public abstract string Name { get; }

		public abstract string Description { get; }

		public abstract Guid Guid { get; }

		public abstract IKeyListener CreateKeyListener();

		public string Param { get; set; }

		/// <summary>
		/// The dialog starts from the current Param and writes it back only on OK; any other result
		/// is reported as Cancel and leaves Param unchanged.
		/// </summary>
		public DialogResult ShowEditParamDialog(IWin32Window parent)
		{
			HotkeyListenerDialog dialog = new HotkeyListenerDialog();
			dialog.ModKey = Param2ModKeys(Param);
			dialog.Key = Param2Keys(Param);

			if (dialog.ShowDialog(parent) == DialogResult.OK)
			{
				Param = Keys2Param(dialog.ModKey, dialog.Key);
				return DialogResult.OK;
			}
			return DialogResult.Cancel;
		}

		public ModKeys ModKey
		{
			get
			{
				return Param2ModKeys(Param);
			}
			set
			{
				// Each setter rebuilds the whole string from the new half and the other half read
				// back from Param, so on an unset Param the other half becomes None.
				Param = Keys2Param(value, Key);
			}
		}
		public Keys Key
		{
			get
			{
				return Param2Keys(Param);
			}
			set
			{
				Param = Keys2Param(ModKey, value);
			}
		}

		public static string Keys2Param(ModKeys mod, Keys key)
		{
			// Example: ModKeys.None and Keys.F5 give "None+F5", which Param2ModKeys and Param2Keys
			// read back.
			return string.Format("{0}+{1}", mod, key);
		}

		public static ModKeys Param2ModKeys(string param)
		{
			// Null, a string without "+" or an unknown name ends in the catch and yields None
			// instead of an exception.
			try
			{
				string[] args = param.Split('+');
				return (ModKeys)Enum.Parse(typeof(ModKeys), args[0]);
			}
			catch (Exception)
			{
				return DorteRa.Core.ModKeys.None;
			}
		}

		public static Keys Param2Keys(string param)
		{
			try
			{
				string[] args = param.Split('+');
				return (Keys)Enum.Parse(typeof(Keys), args[1]);
			}
			catch (Exception)
			{
				return Keys.None;
			}
		}
	}

	/// <summary>
	/// ホットキーを扱うためのKeyListenerプラグインです。
	/// </summary>
	[Guid("934ECA9D-3A44-4dd7-86F1-751B05D991DC")]
	public class HotkeyListenerPlugin : BaseHotkeyListenerPlugin
	{
		public override string Name
		{
			get
			{
				return "グローバルホットキー";
			}
		}

		public override string Description
		{
			get
			{
				return "グローバルホットキーでのイベントをサポートします";
			}
		}

		public override Guid Guid
		{
			get
			{
				// Type.GUID returns the value of the Guid attribute on the class.
				return this.GetType().GUID;
			}
		}

		public static Guid ListenerPluginGuid
		{
			get
			{
				return typeof(HotkeyListenerPlugin).GUID;
			}
		}

		public override IKeyListener CreateKeyListener()
		{
			ModKeys mod = Param2ModKeys(Param);
			Keys key = Param2Keys(Param);

			// Only the key is required; modifiers of None are passed through, and the new listener
			// registers the hotkey at once and may itself throw.
			if (key == Keys.None) throw new KeyListenerException("キーが設定されていません。");

			return new DorteRa.Core.HotkeyListener(mod, key);
		}
	}
}
