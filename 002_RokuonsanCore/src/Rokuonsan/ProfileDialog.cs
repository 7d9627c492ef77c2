/*
 * Edits the profiles held by a RokuonsanCapture. The list box holds RokuonsanDevice_Scheduler
 * items, the PropertyGrid shows the selected item's CurrentProfileSetting, and a combo box offers
 * the loaded tuner plugins. Changes go straight into the live profile objects, and deletions go
 * straight into ProfileSettingList, so closing the form rolls nothing back. UpdateTuner keeps the
 * combo and the settings button in step with the selected profile's TunerGuid after a selection
 * change, a property change or a deletion.
 */
using System;
using System.Windows.Forms;
using RokuonsanCore;

namespace Rokuonsan
{
	/// <summary>
	/// プロファイルを編集するフォーム
	/// </summary>
	public partial class ProfileDialog : Form
	{
		/// <summary>
		/// チューナーの選択肢。プラグインが<c>null</c>ならチューナー無し。
		/// </summary>
		private class TunerItem
		{
			/// <summary>
			/// A null Plugin stands for "no tuner" and maps to Guid.Empty when chosen.
			/// </summary>
			public ITunerPlugin Plugin;

			public TunerItem(ITunerPlugin plugin)
			{
				Plugin = plugin;
			}

			public override string ToString()
			{
				// The combo box shows items through ToString, so this is the label the user sees.
				return Plugin == null ? "(なし)" : Plugin.Title;
			}
		}

		/// <summary>
		/// プロファイルの一覧を持つキャプチャ
		/// </summary>
		private RokuonsanCapture _capture;

		/// <summary>
		/// <see cref="ProfileDialog"/>の初期化を行います。
		/// </summary>
		/// <param name="capture">プロファイルの一覧を持つキャプチャ</param>
		/// <exception cref="ArgumentNullException">captureの値が<c>null</c>です。</exception>
		public ProfileDialog(RokuonsanCapture capture)
		{
			if (capture == null)
			{
				throw new ArgumentNullException("capture");
			}

			_capture = capture;

			this.InitializeComponent();

			// The no-tuner entry must stay at index 0 because UpdateTuner resets to that index.
			this.comboBox_Tuner.Items.Add(new TunerItem(null));
			foreach (Type type in BaseTunerPlugin.LoadTunerPlugin())
			{
				// One instance is created per plugin type and reused for its settings dialog while
				// the form is open. Activator.CreateInstance throws if a type has no public
				// parameterless constructor.
				this.comboBox_Tuner.Items.Add(new TunerItem((ITunerPlugin)Activator.CreateInstance(type)));
			}

			foreach (RokuonsanDevice_Scheduler item in _capture.ProfileSettingList)
			{
				this.listBox_Profile.Items.Add(item);
			}
			if (this.listBox_Profile.Items.Count > 0)
			{
				// Setting SelectedIndex raises SelectedIndexChanged, which loads the PropertyGrid
				// and calls UpdateTuner.
				this.listBox_Profile.SelectedIndex = 0;
			}
			// This explicit call covers an empty list, where no selection event fires and the
			// combo must be disabled.
			this.UpdateTuner();
		}

		/// <summary>
		/// 選択されているプロファイルを取得します。
		/// </summary>
		private ProfileSetting SelectedProfile
		{
			get
			{
				var device = this.listBox_Profile.SelectedItem as RokuonsanDevice_Scheduler;
				// Returns null when nothing is selected, which disables the tuner controls.
				return device == null ? null : device.CurrentProfileSetting;
			}
		}

		/// <summary>
		/// 選択されているプロファイルのチューナーを選択肢に表示します。
		/// </summary>
		private void UpdateTuner()
		{
			var profile = this.SelectedProfile;

			this.comboBox_Tuner.Enabled = profile != null;
			// The combo is reset to no tuner first, so a TunerGuid that matches no loaded plugin
			// shows "(なし)". Setting SelectedItem in code does not raise SelectionChangeCommitted,
			// so the profile is not modified here.
			this.comboBox_Tuner.SelectedIndex = 0;
			if (profile != null)
			{
				foreach (TunerItem item in this.comboBox_Tuner.Items)
				{
					if (item.Plugin != null && item.Plugin.PluginGuid == profile.TunerGuid)
					{
						this.comboBox_Tuner.SelectedItem = item;
					}
				}
			}
			this.button_TunerSetting.Enabled = ((TunerItem)this.comboBox_Tuner.SelectedItem).Plugin != null;
		}

		#region Event

		/// <summary>
		/// プロファイルの一覧で選択が変わった時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		private void listBox_Profile_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.propertyGrid1.SelectedObject = this.SelectedProfile;
			this.UpdateTuner();
		}
		/// <summary>
		/// チューナーが選択された時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		private void comboBox_Tuner_SelectionChangeCommitted(object sender, EventArgs e)
		{
			var profile = this.SelectedProfile;
			var item = (TunerItem)this.comboBox_Tuner.SelectedItem;
			var guid = item.Plugin == null ? Guid.Empty : item.Plugin.PluginGuid;

			// チューナーが変わったら前のチューナーの接続情報は捨てる
			if (profile != null && profile.TunerGuid != guid)
			{
				profile.TunerGuid = guid;
				profile.TunerSetting = null;
				this.propertyGrid1.Refresh();
			}
			this.button_TunerSetting.Enabled = item.Plugin != null;
		}
		/// <summary>
		/// チューナーの設定ボタンがクリックされた時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		private void button_TunerSetting_Click(object sender, EventArgs e)
		{
			var profile = this.SelectedProfile;
			var plugin = ((TunerItem)this.comboBox_Tuner.SelectedItem).Plugin;

			if (profile != null && plugin != null)
			{
				// The plugin is given the profile's current text before its dialog opens, and the
				// result is saved back only when the dialog returns OK.
				plugin.SettingText = profile.TunerSetting;
				if (plugin.SettingTuner(this) == DialogResult.OK)
				{
					profile.TunerSetting = plugin.SettingText;
					this.propertyGrid1.Refresh();
				}
			}
		}
		/// <summary>
		/// プロパティの値が変わった時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			// 一覧に表示しているプロファイル名を更新する
			if (this.listBox_Profile.SelectedIndex >= 0)
			{
				// Assigning the same item back makes the list box redraw it, so a renamed profile
				// shows its new text.
				this.listBox_Profile.Items[this.listBox_Profile.SelectedIndex] = this.listBox_Profile.SelectedItem;
			}
			// Keeps the combo in line with a TunerGuid that was changed through the grid.
			this.UpdateTuner();
		}
		/// <summary>
		/// 削除ボタンがクリックされた時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		private void button_Delete_Click(object sender, EventArgs e)
		{
			var device = this.listBox_Profile.SelectedItem as RokuonsanDevice_Scheduler;
			if (device != null)
			{
				if (DialogResult.OK == MessageBox.Show(string.Format("プロファイル｢{0}｣を削除しますか?", device), MySettings.ApplicationVersionTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk))
				{
					// The profile leaves the capture's list at once, with no undo. SelectedProfile
					// is then read again, so the grid and combo follow whatever the list box now
					// selects, possibly nothing.
					_capture.ProfileSettingList.Remove(device);
					this.listBox_Profile.Items.Remove(device);
					this.propertyGrid1.SelectedObject = this.SelectedProfile;
					this.UpdateTuner();
				}
			}
		}

		#endregion
	}
}
