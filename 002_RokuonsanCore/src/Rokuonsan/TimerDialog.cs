/*
 * Collects the settings for a timed recording (start time, duration, compressor, channel, tools to
 * run before and after, and tag text) and exposes them as properties that read and write the
 * form's controls directly. The constructor checks its arguments, fills the combo boxes from the
 * capture's lists and preselects the device's current compressor and channel. Only channels whose
 * tuner mode the device's profile supports are offered. The duration is kept as an offset from
 * DateTimePicker.MinimumDateTime, so it is always below one day. When the form closes with OK, the
 * input is checked and the close is cancelled if it is invalid.
 */
using System;
using System.Windows.Forms;
using RokuonsanCore;

namespace Rokuonsan
{
	/// <summary>
	/// 録音タイマーを設定するフォーム
	/// </summary>
	public partial class TimerDialog : Form
	{
		/// <summary>
		/// <see cref="TimerDialog"/>の初期化を行います。
		/// </summary>
		/// <param name="capture">コンプレッサ、チャンネル、外部ツールの一覧を持つキャプチャ</param>
		/// <param name="device">録音するデバイス</param>
		/// <exception cref="ArgumentNullException">capture、deviceの値が<c>null</c>です。</exception>
		public TimerDialog(RokuonsanCapture capture, RokuonsanDevice_Scheduler device)
		{
			if (capture == null)
			{
				throw new ArgumentNullException("capture");
			}
			if (device == null)
			{
				throw new ArgumentNullException("device");
			}

			this.InitializeComponent();

			// 録音時間は ScheduleDialog と同じく DateTimePicker.MinimumDateTime からの時間で持つ
			this.dateTimePicker_EndTime.MinDate = DateTimePicker.MinimumDateTime;
			// Because the maximum is 23:59:59 past the minimum, the duration can range from
			// 0:00:00 to 23:59:59.
			this.dateTimePicker_EndTime.MaxDate = DateTimePicker.MinimumDateTime.AddHours(23).AddMinutes(59).AddSeconds(59);
			// The BeginTime setter drops milliseconds, so for example 12:00:00.750 becomes
			// 12:00:00.
			this.BeginTime = DateTime.Now;
			// The default duration is one hour.
			this.EndTime = new TimeSpan(1, 0, 0);

			foreach (CompressorSetting item in capture.CompressorSettingList)
			{
				this.comboBox_Compressor.Items.Add(item);
			}
			// If nothing ends up selected here, Compressor returns null and FormClosing refuses
			// OK.
			this.comboBox_Compressor.SelectedItem = device.CurrentCompressorSetting;

			// デバイスのチューナーが対応するチャンネルだけを並べる
			if (device.CurrentProfileSetting.AvailableTunerMode != TunerModeType.Non)
			{
				foreach (RokuonsanChannel item in capture.ChannelList)
				{
					// A channel is kept only if every bit of its mode is available: with available
					// modes A|B, a channel of mode A gives (A|B)&A == A and is listed.
					if ((device.CurrentProfileSetting.AvailableTunerMode & item.TunerMode) == item.TunerMode)
					{
						this.comboBox_Channel.Items.Add(item);
					}
				}
			}
			// When the profile's mode is Non the list stays empty, and Channel then returns null.
			this.comboBox_Channel.SelectedItem = device.CurrentChannel;

			// 先頭の空の項目は外部ツールを使わないことを表す
			this.comboBox_BeforeExternalTool.Items.Add("");
			// The empty string is not an ExternalToolSetting, so the tool getters turn it into
			// null through their as casts.
			this.comboBox_ExternalTool.Items.Add("");
			foreach (ExternalToolSetting item in capture.ExternalToolSettingList)
			{
				this.comboBox_BeforeExternalTool.Items.Add(item);
				this.comboBox_ExternalTool.Items.Add(item);
			}
			// Index 0 is the empty entry, so both tools start out unused.
			this.comboBox_BeforeExternalTool.SelectedIndex = 0;
			this.comboBox_ExternalTool.SelectedIndex = 0;
		}

		/// <summary>
		/// 開始時刻を指定するかどうかを指定、または取得します。
		/// </summary>
		public bool AutoStart
		{
			get
			{
				return this.checkBox_AutoStart.Checked;
			}
			set
			{
				this.checkBox_AutoStart.Checked = value;
			}
		}
		/// <summary>
		/// 録音時間を指定するかどうかを指定、または取得します。
		/// </summary>
		public bool AutoStop
		{
			get
			{
				return this.checkBox_AutoStop.Checked;
			}
			set
			{
				this.checkBox_AutoStop.Checked = value;
			}
		}
		/// <summary>
		/// 開始時刻を指定、または取得します。
		/// </summary>
		public DateTime BeginTime
		{
			get
			{
				return this.dateTimePicker_BeginTime.Value;
			}
			set
			{
				// ミリ秒は切り捨てる
				this.dateTimePicker_BeginTime.Value = value.AddMilliseconds(-value.Millisecond);
			}
		}
		/// <summary>
		/// 録音時間を指定、または取得します。
		/// </summary>
		public TimeSpan EndTime
		{
			get
			{
				// The date part cancels out: a picker value of minimum plus 1:30:00 yields a
				// TimeSpan of 1:30:00.
				return this.dateTimePicker_EndTime.Value - DateTimePicker.MinimumDateTime;
			}
			set
			{
				// Only hours, minutes and seconds are kept, so days and milliseconds are dropped:
				// 1.02:00:00 becomes 2:00:00, which stays within MaxDate.
				this.dateTimePicker_EndTime.Value = DateTimePicker.MinimumDateTime + new TimeSpan(value.Hours, value.Minutes, value.Seconds);
			}
		}
		/// <summary>
		/// タイトルを指定、または取得します。
		/// </summary>
		public string Title
		{
			get
			{
				return this.textBox_Title.Text;
			}
			set
			{
				this.textBox_Title.Text = value;
			}
		}
		/// <summary>
		/// アーティスト名を指定、または取得します。
		/// </summary>
		public string Artist
		{
			get
			{
				return this.textBox_Artist.Text;
			}
			set
			{
				this.textBox_Artist.Text = value;
			}
		}
		/// <summary>
		/// アルバム名を取得します。
		/// </summary>
		public string Album
		{
			get
			{
				return this.textBox_Album.Text;
			}
		}
		/// <summary>
		/// ジャンル名を指定、または取得します。
		/// </summary>
		public string Genre
		{
			get
			{
				return this.textBox_Genre.Text;
			}
			set
			{
				this.textBox_Genre.Text = value;
			}
		}
		/// <summary>
		/// トラック番号を取得します。
		/// </summary>
		public string Track
		{
			get
			{
				return this.textBox_Track.Text;
			}
		}
		/// <summary>
		/// コメントを指定、または取得します。
		/// </summary>
		public string Comments
		{
			get
			{
				return this.textBox_Comments.Text;
			}
			set
			{
				this.textBox_Comments.Text = value;
			}
		}
		/// <summary>
		/// 選択されたコンプレッサを取得します。
		/// </summary>
		public CompressorSetting Compressor
		{
			get
			{
				// The as cast yields null when nothing is selected.
				return this.comboBox_Compressor.SelectedItem as CompressorSetting;
			}
		}
		/// <summary>
		/// 選択されたチャンネルを取得します。チャンネルが無い場合は<c>null</c>です。
		/// </summary>
		public RokuonsanChannel Channel
		{
			get
			{
				return this.comboBox_Channel.SelectedItem as RokuonsanChannel;
			}
		}
		/// <summary>
		/// 録音前ツールを取得します。使わない場合は<c>null</c>です。
		/// </summary>
		public ExternalToolSetting BeforeExternalTool
		{
			get
			{
				return this.comboBox_BeforeExternalTool.SelectedItem as ExternalToolSetting;
			}
		}
		/// <summary>
		/// 録音後ツールを取得します。使わない場合は<c>null</c>です。
		/// </summary>
		public ExternalToolSetting ExternalTool
		{
			get
			{
				return this.comboBox_ExternalTool.SelectedItem as ExternalToolSetting;
			}
		}

		#region Event

		/// <summary>
		/// 開始時刻を指定するチェックボックスが変わった時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		private void checkBox_AutoStart_CheckedChanged(object sender, EventArgs e)
		{
			// The start picker can only be edited while automatic start is checked.
			this.dateTimePicker_BeginTime.Enabled = this.checkBox_AutoStart.Checked;
		}
		/// <summary>
		/// 録音時間を指定するチェックボックスが変わった時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		private void checkBox_AutoStop_CheckedChanged(object sender, EventArgs e)
		{
			// The duration picker can only be edited while automatic stop is checked.
			this.dateTimePicker_EndTime.Enabled = this.checkBox_AutoStop.Checked;
		}
		/// <summary>
		/// フォームが閉じられる前に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		private void TimerDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			// OKボタンなら
			if (this.DialogResult == DialogResult.OK)
			{
				try
				{
					if (this.Compressor == null)
					{
						throw new RokuonsanFormException("コンプレッサを選択してください。");
					}
					// A zero duration is possible because MinDate is allowed. It is rejected only
					// when automatic stop is on.
					if (this.AutoStop && this.EndTime.TotalSeconds == 0)
					{
						throw new RokuonsanFormException("録音時間が0です。");
					}
				}
				catch (RokuonsanFormException ex)
				{
					// Cancelling keeps the dialog open, so the user can correct the input and
					// press OK again.
					e.Cancel = true;
					// FormClosing から投げると Mono ではフォームが二度と閉じられなくなるので、ここで知らせる
					MySettings.MyThreadException(ex, true);
				}
			}
		}

		#endregion
	}
}
