/*
 * Lets the user tune the device to a channel, search for a station, and add or delete named
 * channels in the capture's channel list. The constructor lists only the tuner modes the profile
 * supports. UpdateChannelList then filters channels against that combo box, so the combo must be
 * filled first. Choosing a list entry copies it into the edit controls and at once makes it the
 * device's current channel. The Tune button does the same with an untitled channel built from the
 * typed number. Handlers signal user errors by throwing RokuonsanFormException.
 */
using System;
using System.Windows.Forms;
using RokuonsanCore;

namespace Rokuonsan
{
	/// <summary>
	/// チャンネルを選局、登録するフォーム
	/// </summary>
	public partial class TunerDialog : Form
	{
		/// <summary>
		/// チャンネルの一覧を持つキャプチャ
		/// </summary>
		private RokuonsanCapture _capture;
		/// <summary>
		/// 選局するデバイス
		/// </summary>
		private RokuonsanDevice_Scheduler _device;

		/// <summary>
		/// <see cref="TunerDialog"/>の初期化を行います。
		/// </summary>
		/// <param name="capture">チャンネルの一覧を持つキャプチャ</param>
		/// <param name="device">選局するデバイス</param>
		/// <exception cref="ArgumentNullException">capture、deviceの値が<c>null</c>です。</exception>
		public TunerDialog(RokuonsanCapture capture, RokuonsanDevice_Scheduler device)
		{
			if (capture == null)
			{
				throw new ArgumentNullException("capture");
			}
			if (device == null)
			{
				throw new ArgumentNullException("device");
			}

			_capture = capture;
			_device = device;

			this.InitializeComponent();

			// プロファイルが対応する選局方法だけを並べる
			foreach (TunerModeType mode in Enum.GetValues(typeof(TunerModeType)))
			{
				// Each enum value is tested on its own, and Non is skipped, so only concrete
				// supported modes appear.
				if (mode != TunerModeType.Non && (_device.CurrentProfileSetting.AvailableTunerMode & mode) == mode)
				{
					this.comboBox_TunerMode.Items.Add(mode);
				}
			}
			// The profile's own mode is preferred. If no mode is offered, nothing is selected and
			// the TunerMode getter throws.
			if (this.comboBox_TunerMode.Items.Contains(_device.CurrentProfileSetting.TunerMode))
			{
				this.comboBox_TunerMode.SelectedItem = _device.CurrentProfileSetting.TunerMode;
			}
			else if (this.comboBox_TunerMode.Items.Count > 0)
			{
				this.comboBox_TunerMode.SelectedIndex = 0;
			}

			// The tuner's granularity becomes the step only when it is positive. Otherwise the
			// control's default increment stays.
			if (_device.Tuner.TuningGranularity > 0)
			{
				this.numericUpDown_Channel.Increment = _device.Tuner.TuningGranularity;
			}
			// A negative stored channel is clamped to 0, the control's Minimum.
			this.numericUpDown_Channel.Value = Math.Max(0, _device.CurrentProfileSetting.TunerChannel);

			this.UpdateChannelList();
		}

		/// <summary>
		/// 選ばれている選局方法を取得します。
		/// </summary>
		private TunerModeType TunerMode
		{
			get
			{
				if (this.comboBox_TunerMode.SelectedItem == null)
				{
					// This fires whenever the combo is empty, so Tune, Search and Add all fail
					// with this message on such devices.
					throw new RokuonsanFormException("このデバイスは選局出来ません。");
				}
				return (TunerModeType)this.comboBox_TunerMode.SelectedItem;
			}
		}

		/// <summary>
		/// デバイスで選局出来るチャンネルの一覧を作り直します。
		/// </summary>
		private void UpdateChannelList()
		{
			// The list is rebuilt from the capture each time, so additions and deletions show up.
			this.listBox_Channel.Items.Clear();
			foreach (RokuonsanChannel item in _capture.ChannelList)
			{
				// Filtering uses the exact mode values in the combo, not the bitwise test that
				// TimerDialog uses.
				if (this.comboBox_TunerMode.Items.Contains(item.TunerMode))
				{
					this.listBox_Channel.Items.Add(item);
				}
			}
		}

		#region Event

		/// <summary>
		/// チャンネルの一覧で選択が変わった時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		private void listBox_Channel_SelectedIndexChanged(object sender, EventArgs e)
		{
			var channel = this.listBox_Channel.SelectedItem as RokuonsanChannel;
			if (channel != null)
			{
				this.comboBox_TunerMode.SelectedItem = channel.TunerMode;
				this.numericUpDown_Channel.Value = channel.Channel;
				this.textBox_Title.Text = channel.Title;
				// Selecting an entry retunes the device immediately.
				_device.CurrentChannel = channel;
			}
		}
		/// <summary>
		/// 選局ボタンがクリックされた時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		private void button_Tune_Click(object sender, EventArgs e)
		{
			// The decimal value is truncated to int, and the channel built here has no title.
			_device.CurrentChannel = new RokuonsanChannel(this.TunerMode, (int)this.numericUpDown_Channel.Value);
		}
		/// <summary>
		/// 検索ボタンがクリックされた時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		/// <exception cref="RokuonsanFormException">チューナが検索に対応していません。</exception>
		private void button_Scan_Click(object sender, EventArgs e)
		{
			// 選ばれている選局方法で、今のチャンネルから上に向かって局のあるチャンネルを探す
			try
			{
				// The mode is set before scanning so that the search uses the selected mode.
				_device.Tuner.TunerMode = this.TunerMode;
				_device.Tuner.AutoScan(true, 1, null, null);
			}
			catch (ITuner.TunerException ex)
			{
				// The tuner failure is kept as the inner exception.
				throw new RokuonsanFormException("局を検索出来ませんでした。", ex);
			}
			// The channel found by the scan is read back into the control.
			this.numericUpDown_Channel.Value = _device.Tuner.Channel;
		}
		/// <summary>
		/// 追加ボタンがクリックされた時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		/// <exception cref="RokuonsanFormException">名前が入力されていません。</exception>
		private void button_Add_Click(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(this.textBox_Title.Text))
			{
				// Only null or empty names are rejected; a name of spaces is accepted.
				throw new RokuonsanFormException("名前を入力してください。");
			}
			var channel = new RokuonsanChannel(this.textBox_Title.Text, this.TunerMode, (int)this.numericUpDown_Channel.Value);
			_capture.AddNewChannel(channel);

			this.UpdateChannelList();
			// If the new channel appears in the list, selecting it fires SelectedIndexChanged,
			// which also tunes the device to it.
			this.listBox_Channel.SelectedItem = channel;
		}
		/// <summary>
		/// 削除ボタンがクリックされた時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		private void button_Delete_Click(object sender, EventArgs e)
		{
			var channel = this.listBox_Channel.SelectedItem as RokuonsanChannel;
			if (channel != null)
			{
				// Only the capture's list is changed; the device's current channel is left as it
				// is.
				_capture.ChannelList.Remove(channel);
				this.UpdateChannelList();
			}
		}

		#endregion
	}
}
