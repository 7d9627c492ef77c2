/*
 * Shared base for device-index tuner plugins. The device number is edited through a tuner dialog,
 * and it is saved and restored through the Settings dictionary under the key DeviceNumber.
 */
using System;
using System.Collections.Generic;

namespace RokuonsanCore
{
	/// <summary>
	/// DeviceIOTunerプラグインのベース
	/// </summary>
	public abstract class DeviceIOTunerPlugin : BaseTunerPlugin
	{
		/// <summary>
		/// デバイスのナンバーを得る、又は設定します
		/// </summary>
		protected int DeviceNumber
		{
			get
			{
				return this._deviceNumber;
			}
			set
			{
				this._deviceNumber = value;
			}
		}	int _deviceNumber;

		/// <summary>
		/// チューナーを設定するフォームを表示します。
		/// </summary>
		/// <param name="dialogOwner">ダイアログのオーナー</param>
		/// <returns>okを押した場合はDialogResult.Ok、他はDialogResult.Cancel</returns>
		public override System.Windows.Forms.DialogResult SettingTuner(System.Windows.Forms.IWin32Window dialogOwner)
		{
			Rokuonsan.HIDTunerDialog dialog = null;


			dialog = new Rokuonsan.HIDTunerDialog();

			dialog.TunerNumber = this.DeviceNumber;
			// The dialog starts from the current number, which changes only when the user confirms
			// with OK.
			if (System.Windows.Forms.DialogResult.OK == dialog.ShowDialog(dialogOwner))
			{
				this.DeviceNumber = dialog.TunerNumber;
				
				return System.Windows.Forms.DialogResult.OK;
			}
			else
			{
				return System.Windows.Forms.DialogResult.Cancel;
			}
		}

		/// <summary>
		/// プラグインに設定すべき値が入ったDicitionaryを得る、または設定します
		/// </summary>
		protected override Dictionary<string, string> Settings
		{
			get
			{
				Dictionary<string, string> img = null;
				img = new Dictionary<string, string>();

				// The getter builds a new one-entry dictionary on each call, so edits a caller
				// makes to it do not reach the plugin.
				img["DeviceNumber"] = this.DeviceNumber.ToString();

				return img;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("Settings");
				}

				int deviceNumber;
				string exportValue;

				// A missing key, or a value that does not parse as an int, leaves the current
				// device number unchanged.
				if (value.TryGetValue("DeviceNumber", out exportValue))
				{
					deviceNumber = 0;

					if (int.TryParse(exportValue, out deviceNumber))
					{
						this.DeviceNumber = deviceNumber;
					}
				}
			}
		}
	}
}
