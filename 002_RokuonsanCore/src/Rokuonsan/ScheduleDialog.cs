/*
 * Edits one recording schedule: title, profile, compressor and channel, a start and end time of
 * day, either a single date or a set of weekdays, audio tags, a save folder, and tools to run
 * before and after recording. Callers read and write everything through the public properties,
 * which map onto the controls. The time properties convert between TimeSpan values and two pickers
 * whose date is fixed at DateTimePicker.MinimumDateTime. Choosing a profile rebuilds the channel
 * list, and changing either time picker refreshes the read-only duration box. Pressing OK runs
 * validation in FormClosing, which keeps the dialog open at the first failed check.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using DorteRa.Core;
using DorteRa.Core.Radio;
using RokuonsanCore;

namespace Rokuonsan
{
	/// <summary>
	/// スケジュールを表すフォーム
	/// </summary>
	public partial class ScheduleDialog : Form
	{
		/// <summary>
		/// ルオンさんのプロファイル
		/// </summary>
		private RokuonsanProfile _rokuonsanProfile;

		/// <summary>
		/// 空の<see cref="ScheduleDialog"/>の初期化を行います。
		/// </summary>
		public ScheduleDialog()
		{
			// Builds only the controls: no profile, lists or time limits are set, so the combo
			// boxes start empty.
			InitializeComponent();
		}
		/// <summary>
		/// <see cref="ScheduleDialog"/>の初期化を行います。
		/// </summary>
		/// <param name="rokuonsanProfile">ルオンさんのプロファイル</param>
		/// <exception cref="ArgumentNullException">rokuonsanProfileの値が<c>null</c>です。</exception>
		public ScheduleDialog(RokuonsanProfile rokuonsanProfile)
		{
			// The check comes before InitializeComponent, so a null profile fails before any
			// control is built.
			if (rokuonsanProfile == null)
			{
				throw new ArgumentNullException("rokuonsanProfile ");
			}
			
			_rokuonsanProfile = rokuonsanProfile;

			this.InitializeComponent();

			// Both time pickers hold only a time of day: their date is pinned to MinimumDateTime,
			// and their range ends at 23:59:59 of that day. These limits must be set before
			// BeginTime and RecordingTime are assigned, because those setters write picker values
			// on that date.
			this.dateTimePicker_BeginTime.MinDate = DateTimePicker.MinimumDateTime;
			
			this.dateTimePicker_BeginTime.MaxDate = DateTimePicker.MinimumDateTime.AddHours(23).AddMinutes(59).AddSeconds(59);
			
			// BeginTime has to be set before RecordingTime, because the RecordingTime setter adds
			// the duration to the begin picker's current value.
			this.BeginTime = DateTime.Now.TimeOfDay;

			this.dateTimePicker_RecordingTime.MinDate = DateTimePicker.MinimumDateTime;

			this.dateTimePicker_RecordingTime.MaxDate = DateTimePicker.MinimumDateTime.AddHours(23).AddMinutes(59).AddSeconds(59);
			
			// Default length of one hour: the end picker becomes the start time plus 1:00, wrapped
			// past midnight if needed.
			this.RecordingTime = new TimeSpan(1, 0, 0);

			// Profile returns the device list's item text, and the selected ProfileSetting decides
			// which channels comboBox_Channel offers.
			this.comboBox_Device.DataSource = _rokuonsanProfile.ProfileList;
			this.comboBox_Compressor.DataSource = _rokuonsanProfile.CompressorList;
			
			// An empty first entry, selected by default, lets a schedule have no tool;
			// BeforeExternalTool then returns empty text.
			this.comboBox_BeforeExternalTool.Items.Add("");
			this.comboBox_BeforeExternalTool.SelectedIndex = 0;
			foreach (var item in _rokuonsanProfile.ExternalToolList)
			{
				this.comboBox_BeforeExternalTool.Items.Add(item);
			}
			
			// Same layout as the before-recording list: a blank entry at index 0, then each
			// configured tool.
			this.comboBox_ExternalTool.Items.Add("");
			this.comboBox_ExternalTool.SelectedIndex = 0;
			foreach (ExternalToolSetting item in _rokuonsanProfile.ExternalToolList)
			{
				this.comboBox_ExternalTool.Items.Add(item);
			}
		}

		/// <summary>
		/// タイトルを指定、または取得します。
		/// </summary>
		public string Title
		{
			get
			{
				string retvalue = this.textBox_Title.Text;
				return retvalue;
			}
			set
			{
				this.textBox_Title.Text = value;
			}
		}
		/// <summary>
		/// プロファイルを指定、または取得します。
		/// </summary>
		public string Profile
		{
			get
			{
				string retvalue = this.comboBox_Device.Text;
				return retvalue;
			}
			set
			{
				// If the text differs after assignment, no entry took it, and the box is cleared
				// instead of being left on an earlier choice. The compressor, channel and tool
				// setters use the same pattern.
				this.comboBox_Device.Text = value;
				if (comboBox_Device.Text != value)
				{
					this.comboBox_Device.Text = null;
				}
			}
		}
		/// <summary>
		/// コンプレッサを指定、または取得します。
		/// </summary>
		public string Compressor
		{
			get
			{
				string retvalue = this.comboBox_Compressor.Text;
				return retvalue;
			}
			set
			{
				this.comboBox_Compressor.Text = value;
				if (comboBox_Compressor.Text != value)
				{
					this.comboBox_Compressor.Text = null;
				}
			}
		}
		/// <summary>
		/// チューナーモードを取得します。
		/// </summary>
		public TunerModeType TunerMode
		{
			get
			{
				TunerModeType retvalue;
				// Falls back to TunerModeType.Non when no channel is selected, as happens with a
				// profile that has no tuner.
				if (this.SelectedChannelSetting != null)
				{
					retvalue = this.SelectedChannelSetting.TunerMode;
				}
				else
				{
					retvalue = TunerModeType.Non;
				}
				return retvalue;
			}
		}
		/// <summary>
		/// 周波数を取得します。
		/// </summary>
		public int Freq
		{
			get
			{
				int retvalue;
				// Reads the channel setting's Channel value; 0 stands for no selected channel.
				if (this.SelectedChannelSetting != null)
				{
					retvalue = this.SelectedChannelSetting.Channel;
				}
				else
				{
					retvalue = 0;
				}
				return retvalue;
			}
		}
		/// <summary>
		/// 選択されているチャンネルを取得します。
		/// </summary>
		private ChannelSetting SelectedChannelSetting
		{
			get
			{
				// The as-cast gives null both when nothing is selected and when the selected item
				// is not a ChannelSetting.
				var retvalue = comboBox_Channel.SelectedItem as ChannelSetting;
				return retvalue;
			}
		}
		/// <summary>
		/// チャンネルを指定、または取得します。
		/// </summary>
		public string Channel
		{
			get
			{
				string retvalue = this.comboBox_Channel.Text;
				return retvalue;
			}
			set
			{
				this.comboBox_Channel.Text = value;
				if (comboBox_Channel.Text != value)
				{
					this.comboBox_Channel.Text = null;
				}
			}
		}
		/// <summary>
		/// 開始時刻を指定、または取得します。
		/// </summary>
		public System.TimeSpan BeginTime
		{
			get
			{
				// The picker's date is MinimumDateTime, so subtracting it leaves just the time of
				// day, e.g. 21:30:00.
				var retvalue = this.dateTimePicker_BeginTime.Value - DateTimePicker.MinimumDateTime;
				return retvalue;
			}
			set
			{
				// Days and milliseconds are dropped, so 1.02:03:04.500 becomes 02:03:04. This
				// keeps the value inside the picker's 23:59:59 limit.
				var time = new TimeSpan(value.Hours, value.Minutes, value.Seconds);

				var dt = DateTimePicker.MinimumDateTime + time;

				this.dateTimePicker_BeginTime.Value = dt;
			}
		}
		/// <summary>
		/// 録音時間を指定、または取得します。
		/// </summary>
		public System.TimeSpan RecordingTime
		{
			get
			{
				TimeSpan retvalue;

				// The end picker holds an end time of day, not a length, so the duration is
				// derived from both pickers. Equal times count as a full 24 hours. This is how a
				// 24-hour duration survives the setter: its Hours part is 0, so the setter leaves
				// the end equal to the start.
				if (this.dateTimePicker_RecordingTime.Value == this.dateTimePicker_BeginTime.Value)
				{
					retvalue = new TimeSpan(1, 0, 0, 0);
				}
				// 5月21日４時から1時間 => 5月21日5時
				else if (this.dateTimePicker_RecordingTime.Value > this.dateTimePicker_BeginTime.Value)
				{
					retvalue = this.dateTimePicker_RecordingTime.Value - this.dateTimePicker_BeginTime.Value;
				}
				else
				{
					// The end is earlier than the start, so recording runs past midnight. The
					// duration is the time left until the next day plus the end's time of day. For
					// a start of 23:00 and an end of 01:00, that is 1 hour + 1 hour = 2 hours.
					var unit = (DateTimePicker.MinimumDateTime.AddDays(1) - this.dateTimePicker_BeginTime.Value);

					var time = (this.dateTimePicker_RecordingTime.Value - DateTimePicker.MinimumDateTime);

					retvalue = unit + time;
				}

				return retvalue;
			}
			set
			{
				// A時B分C秒
				var time = new TimeSpan(value.Hours, value.Minutes, value.Seconds);

				// Only the hours, minutes and seconds of the value count, so a duration of a day
				// or more wraps. Adding to the begin value can run into the next day: a 23:00
				// start plus 2 hours gives 01:00 on the day after MinimumDateTime.
				var dt = this.dateTimePicker_BeginTime.Value + time;

				// 今日の最後の時間にRecordingTimeの周期を足すと日付が変わるとき以外は
				if (dt <= this.dateTimePicker_RecordingTime.MaxDate)
				{
					// 基準日からRecordingTimeの周期を足した時刻
					this.dateTimePicker_RecordingTime.Value = dt;
				}
				else
				{
					// 基準日からちょうど24時間
					var unit = new TimeSpan(1, 0, 0, 0);

					// Pulls the end back onto the picker's single day, so 01:00 on the next day
					// becomes 01:00. The getter then reads it as crossing midnight.
					var value2 = dt - unit;

					// 日付が変わった時、dtがnowより次の日になってる
					this.dateTimePicker_RecordingTime.Value = value2;
				}
			}
		}
		/// <summary>
		/// 日付を指定、または取得します。
		/// </summary>
		public System.DateTime Date
		{
			get
			{
				// Time of day is dropped both ways; only the calendar date is kept.
				var retvalue = this.dateTimePicker_Date.Value.Date;
				return retvalue;
			}
			set
			{
				var dt = value.Date;
				this.dateTimePicker_Date.Value = dt;
			}
		}
		/// <summary>
		/// 曜日を指定、または取得します。
		/// </summary>
		public DorteRa.Core.DayOfWeekFlag Week
		{
			get
			{
				// Starts from no days and ORs in one flag per ticked box. A result of 0 means no
				// weekday is chosen, which FormClosing rejects for weekly schedules.
				DayOfWeekFlag day = (DayOfWeekFlag)0;
				// 月
				day = day | (checkBox_Week_Monday.Checked ? DayOfWeekFlag.Monday : (DayOfWeekFlag)0);
				// 火
				day = day | (checkBox_Week_Tuesday.Checked ? DayOfWeekFlag.Tuesday : (DayOfWeekFlag)0);
				// 水
				day = day | (checkBox_Week_Wednesday.Checked ? DayOfWeekFlag.Wednesday : (DayOfWeekFlag)0);
				// 木
				day = day | (checkBox_Week_Thursday.Checked ? DayOfWeekFlag.Thursday : (DayOfWeekFlag)0);
				// 金
				day = day | (checkBox_Week_Friday.Checked ? DayOfWeekFlag.Friday : (DayOfWeekFlag)0);
				// 土
				day = day | (checkBox_Week_Saturday.Checked ? DayOfWeekFlag.Saturday : (DayOfWeekFlag)0);
				// 日
				day = day | (checkBox_Week_Sunday.Checked ? DayOfWeekFlag.Sunday : (DayOfWeekFlag)0);

				return day;
			}
			set
			{
				// Each box is ticked only when its whole flag is contained in the value; other
				// bits are ignored.
				this.checkBox_Week_Monday.Checked = ((value & DayOfWeekFlag.Monday) == DayOfWeekFlag.Monday);
				this.checkBox_Week_Tuesday.Checked = ((value & DayOfWeekFlag.Tuesday) == DayOfWeekFlag.Tuesday);
				this.checkBox_Week_Wednesday.Checked = ((value & DayOfWeekFlag.Wednesday) == DayOfWeekFlag.Wednesday);
				this.checkBox_Week_Thursday.Checked = ((value & DayOfWeekFlag.Thursday) == DayOfWeekFlag.Thursday);
				this.checkBox_Week_Friday.Checked = ((value & DayOfWeekFlag.Friday) == DayOfWeekFlag.Friday);
				this.checkBox_Week_Saturday.Checked = ((value & DayOfWeekFlag.Saturday) == DayOfWeekFlag.Saturday);
				this.checkBox_Week_Sunday.Checked = ((value & DayOfWeekFlag.Sunday) == DayOfWeekFlag.Sunday);
			}
		}
		/// <summary>
		/// アーティスト名を指定、または取得します。
		/// </summary>
		public string Artist
		{
			get
			{
				string retvalue = this.textBox_Artist.Text;
				return retvalue;
			}
			set
			{
				this.textBox_Artist.Text = value;
			}
		}
		/// <summary>
		/// アルバム名を指定、または取得します。
		/// </summary>
		public string Album
		{
			get
			{
				string retvalue = this.textBox_Album.Text;
				return retvalue;
			}
			set
			{
				this.textBox_Album.Text = value;
			}
		}
		/// <summary>
		/// ジャンル名を指定、または取得します。
		/// </summary>
		public string Genre
		{
			get
			{
				string retvalue = this.textBox_Genre.Text;
				return retvalue;
			}
			set
			{
				this.textBox_Genre.Text = value;
			}
		}
		/// <summary>
		/// トラック番号を指定、または取得します。
		/// </summary>
		public string TrackText
		{
			get
			{
				string retvalue = this.textBox_Track.Text;
				return retvalue;
			}
			set
			{
				this.textBox_Track.Text = value;
			}
		}
		/// <summary>
		/// トラック番号を指定、または取得します。
		/// </summary>
		public int? Track
		{
			get
			{
				int retvalue;
				// Returns null for empty or non-numeric text such as "abc", and for numbers
				// outside int range. TrackText still holds the raw text.
				if (int.TryParse(this.TrackText, out retvalue))
				{
					return retvalue;
				}
				return null;
			}
			set
			{
				if (value != null)
				{
					this.TrackText = value.ToString();
				}
				else
				{
					// Null clears the box, which the Validating handler accepts as no track
					// number.
					this.TrackText = null;
				}
			}
		}
		/// <summary>
		/// コメントを指定、または取得します。
		/// </summary>
		public string Comment
		{
			get
			{
				string retvalue = this.textBox_Comment.Text;
				return retvalue;
			}
			set
			{
				this.textBox_Comment.Text = value;
			}
		}
		/// <summary>
		/// 保存先ディレクトリを指定、または取得します。
		/// </summary>
		public string Directory
		{
			get
			{
				// Leading and trailing spaces are trimmed on read only; the box itself keeps them.
				string retvalue = this.textBox_Directory.Text.Trim();
				return retvalue;
			}
			set
			{
				this.textBox_Directory.Text = value;
			}
		}
		/// <summary>
		/// 録音前ツールを指定、または取得します。
		/// </summary>
		public string BeforeExternalTool
		{
			get
			{
				string retvalue = this.comboBox_BeforeExternalTool.Text;
				return retvalue;
			}
			set
			{
				this.comboBox_BeforeExternalTool.Text = value;
				if (comboBox_BeforeExternalTool.Text != value)
				{
					this.comboBox_BeforeExternalTool.Text = null;
				}
			}
		}
		/// <summary>
		/// 録音後ツールを指定、または取得します。
		/// </summary>
		public string ExternalTool
		{
			get
			{
				string retvalue = this.comboBox_ExternalTool.Text;
				return retvalue;
			}
			set
			{
				this.comboBox_ExternalTool.Text = value;
				if (comboBox_ExternalTool.Text != value)
				{
					this.comboBox_ExternalTool.Text = null;
				}
			}
		}
		/// <summary>
		/// 日付を指定するかどうかを指定、または取得します。
		/// </summary>
		public bool IsSetDate
		{
			get
			{
				bool retvalue = this.radioButton1.Checked;
				return retvalue;
			}
			set
			{
				// Both radio buttons are written, so the pair stays opposite. Each write fires its
				// CheckedChanged handler, which enables the date or weekday controls.
				this.radioButton1.Checked = value;
				this.radioButton2.Checked = !value;
			}
		}
		/// <summary>
		/// 週を指定するかどうかを指定、または取得します。
		/// </summary>
		public bool IsSetWeek
		{
			get
			{
				// Weekly mode is simply the opposite of single-date mode; there is no third state.
				bool retvalue = !this.IsSetDate;
				return retvalue;
			}
			set
			{
				this.IsSetDate = !value;
			}
		}

		#region Event

		/// <summary>
		/// フォームが閉じられる前に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		/// <exception cref="RokuonsanFormException">入力した情報が不正です。</exception>
		private void ScheduleDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Checks run only when closing with OK; any other DialogResult skips them. The first
			// failing check throws, and the catch turns it into a cancelled close plus a message.
			ProfileSetting p = null;
			// OKボタンなら
			if (this.DialogResult == DialogResult.OK)
			{
				try
				{
					p = comboBox_Device.SelectedItem as ProfileSetting;
					if (p == null)
					{
						throw new RokuonsanFormException("プロファイルを選択してください。");
					}
					if (string.IsNullOrEmpty(this.Title))
					{
						throw new RokuonsanFormException("タイトルを入力してください。");
					}
					if (string.IsNullOrEmpty(this.Profile))
					{
						throw new RokuonsanFormException("プロファイルを選択してください。");
					}
					if (string.IsNullOrEmpty(this.Compressor))
					{
						throw new RokuonsanFormException("コンプレッサを選択してください。");
					}
					// A channel is required only when the chosen profile supports a tuner mode;
					// otherwise the channel list is left empty.
					if(p.AvailableTunerMode != TunerModeType.Non)
					{
						if (string.IsNullOrEmpty(this.Channel))
						{
							throw new RokuonsanFormException("チャンネルを選択してください。");
						}
					}
					// 録音時間が0分なら
					if (this.RecordingTime.TotalMinutes == 0)
					{
						throw new RokuonsanFormException("録音時間が0です。");
					}
					// Weekday mode needs at least one ticked day; single-date mode ignores the
					// boxes.
					if(this.IsSetWeek && this.Week == (DayOfWeekFlag)0)
					{
						throw new RokuonsanFormException("最低一つの曜日にチェックを入れてください。");
					}
				}
				catch (RokuonsanFormException ex)
				{
					// Cancel keeps the dialog open. The message is shown here: thrown out of
					// FormClosing, it leaves the dialog unable to close at all under Mono.
					e.Cancel = true;
					MySettings.MyThreadException(ex, true);
				}
			}
			return;
		}

		/// <summary>
		/// 現在時刻に設定ボタンがクリックされた時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス。</param>
		private void button_SetNow_Click(object sender, EventArgs e)
		{
			// The duration is captured before the start moves and reapplied afterwards. The end
			// time shifts with the start, and the length stays the same.
			var recordingTime = this.RecordingTime;

			var beginTime = DateTime.Now;
			// Milliseconds are removed before the time of day is taken, so 10:15:30.742 becomes
			// 10:15:30.
			beginTime = beginTime.AddMilliseconds(-beginTime.Millisecond);
			this.BeginTime = beginTime.TimeOfDay;

			this.RecordingTime = recordingTime;
		}
		/// <summary>
		/// 1分単位で切り上げボタンがクリックされた時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス。</param>
		private void button_SetMinutes_Click(object sender, EventArgs e)
		{
			var time = this.RecordingTime;
			var beginTime = this.BeginTime;
			// Rounds up to the next whole minute and always advances: 10:15:30 and 10:15:00 both
			// become 10:16:00. TotalHours keeps the hour, and Minutes + 1 = 60 carries into it. So
			// 23:59:30 gives 24:00:00, a full day, which is wrapped to 00:00:00 below.
			beginTime = new TimeSpan((int)beginTime.TotalHours, beginTime.Minutes + 1,0);
			if (beginTime.Days > 0)
			{
				beginTime = new TimeSpan(0);
			}

			this.BeginTime = beginTime;
			
			// Reapplying the saved duration moves the end time so the length stays the same.
			this.RecordingTime = time;
		}
		/// <summary>
		/// 1時間単位で切り上げボタンがクリックされた時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		private void button_Set_Click(object sender, EventArgs e)
		{
			var time = this.RecordingTime;
			var beginTime = this.BeginTime;
			// Moves to the next full hour: 10:15:30 and 10:00:00 both become 11:00:00. Any time in
			// hour 23 gives 24:00:00, which is wrapped to midnight below.
			beginTime = new TimeSpan((int)beginTime.TotalHours + 1, 0, 0);
			if (beginTime.Days > 0)
			{
				beginTime = new TimeSpan(0);
			}

			this.BeginTime = beginTime;

			this.RecordingTime = time;
		}
		/// <summary>
		/// 今日に設定ボタンがクリックされた時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス。</param>
		private void button_Today_Click(object sender, EventArgs e)
		{
			// Only the single-date picker changes; its time part is midnight, and the Date getter
			// drops it anyway.
			this.dateTimePicker_Date.Value = DateTime.Today;
		}
		
		/// <summary>
		/// タイトルの変数名一覧表を無ボタンがクリックされた時に発生するイベント。
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		private void button_Macro_Click(object sender, EventArgs e)
		{
			using (var dlg = new DorteRa.Controls.ReplaceMacroDialog())
			{
				// The macro is built from fixed sample values so the dialog has something to show
				// for each variable. The edited text replaces the title only on OK, and the using
				// block disposes the dialog either way.
				dlg.Macro = new RokuonsanCore.TitleReplaceMacro(DateTime.Now, "プロファイル名", new RokuonsanChannel("チャンネル名", TunerModeType.AM, 954000), new AudioTag("タイトル名", "アーティスト名", "アルバム名", "ジャンル名", "トラック番号", "コメント文"), new RadioProgram("番組タイトル名", "番組ジャンル名", "番組パーソナリティ名", "番組コメント文", "番組URL"));
				dlg.MacroText = this.Title;
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					this.Title = dlg.MacroText;
				}
			}
		}
		/// <summary>
		/// コメントの変数名一覧表を表示ボタンがクリックされた時に発生するイベント。
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		private void button_CommentMacro_Click(object sender, EventArgs e)
		{
			using (var dlg = new DorteRa.Controls.ReplaceMacroDialog())
			{
				// Uses the same sample values and macro type as the title button.
				dlg.Macro = new RokuonsanCore.TitleReplaceMacro(DateTime.Now, "プロファイル名", new RokuonsanChannel("チャンネル名", TunerModeType.AM, 954000), new AudioTag("タイトル名", "アーティスト名", "アルバム名", "ジャンル名", "トラック番号", "コメント文"), new RadioProgram("番組タイトル名", "番組ジャンル名", "番組パーソナリティ名", "番組コメント文", "番組URL"));
				dlg.MacroText = this.Comment;
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					this.Comment = dlg.MacroText;
				}
			}
		}
		/// <summary>
		/// アーティストの変数名一覧表を無ボタンがクリックされた時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		private void button_ArtistMacro_Click(object sender, EventArgs e)
		{
			using (var dlg = new DorteRa.Controls.ReplaceMacroDialog())
			{
				// Unlike the title and comment buttons, this macro is built without an AudioTag
				// sample.
				dlg.Macro = new RokuonsanCore.ArtistReplaceMacro(DateTime.Now, "プロファイル名", new RokuonsanChannel("チャンネル名", TunerModeType.AM, 954000), new RadioProgram("番組タイトル名", "番組ジャンル名", "番組パーソナリティ名", "番組コメント文", "番組URL"));
				dlg.MacroText = this.Artist;
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					this.Artist = dlg.MacroText;
				}
			}
		}
		/// <summary>
		/// コンボボックスのインデックスが変わった時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス。</param>
		private void comboBox_Device_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The channel list is rebuilt from scratch on every profile change, so an earlier
			// channel choice is lost. A profile with TunerModeType.Non leaves the list empty.
			this.comboBox_Channel.Items.Clear();
			var select = this.comboBox_Device.SelectedItem as ProfileSetting;
			if (select != null)
			{
				if (TunerModeType.Non != select.AvailableTunerMode)
				{
					foreach (ChannelSetting item in this._rokuonsanProfile.ChannelList)
					{
						// A channel is offered only when every one of its tuner-mode bits is among
						// the profile's available modes. A channel needing a flag the profile
						// lacks is skipped.
						if ((select.AvailableTunerMode & item.TunerMode) == item.TunerMode)
						{
							this.comboBox_Channel.Items.Add(item);
						}
					}
					if (this.comboBox_Channel.Items.Count > 0)
					{
						// The first matching channel is preselected. With no matches the selection
						// stays empty, and Channel reads as empty text.
						this.comboBox_Channel.SelectedIndex = 0;
					}
				}
			}
		}
		/// <summary>
		/// 日付指定のラジオボタンがクリックされた時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		private void radioButton1_CheckedChanged(object sender, EventArgs e)
		{
			// The date controls follow the single-date button. The designer starts in this mode,
			// with the weekday boxes disabled.
			this.dateTimePicker_Date.Enabled = this.radioButton1.Checked;
			this.button_Today.Enabled = this.radioButton1.Checked;
		}
		/// <summary>
		/// 週指定のラジオボタンがクリックされた時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		private void radioButton2_CheckedChanged(object sender, EventArgs e)
		{
			// All seven weekday boxes follow the weekly button. Their ticks are kept while
			// disabled, but FormClosing checks Week only in weekly mode.
			this.checkBox_Week_Monday.Enabled = this.radioButton2.Checked;
			this.checkBox_Week_Tuesday.Enabled = this.radioButton2.Checked;
			this.checkBox_Week_Wednesday.Enabled = this.radioButton2.Checked;
			this.checkBox_Week_Thursday.Enabled = this.radioButton2.Checked;
			this.checkBox_Week_Friday.Enabled = this.radioButton2.Checked;
			this.checkBox_Week_Saturday.Enabled = this.radioButton2.Checked;
			this.checkBox_Week_Sunday.Enabled = this.radioButton2.Checked;
		}
		/// <summary>
		/// <see cref="dateTimePicker_BeginTime"/>の値が変わった時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス。</param>
		private void dateTimePicker_BeginTime_ValueChanged(object sender, EventArgs e)
		{
			var record = this.RecordingTime;
			// Whole hours come from TotalHours, so a full-day duration shows as 24 hours rather
			// than 0. For example, 23:00 to 01:00 shows 02時間 00分 00秒.
			this.textBox_RecordingTime.Text = string.Format("{0:d2}時間 {1:d2}分 {2:d2}秒", (int)record.TotalHours, record.Minutes,record.Seconds);
		}
		/// <summary>
		/// <see cref="dateTimePicker_RecordingTime"/>の値が変わった時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス。</param>
		private void dateTimePicker_RecordingTime_ValueChanged(object sender, EventArgs e)
		{
			var record = this.RecordingTime;
			// Shows the same text as the start picker's handler. The duration depends on both
			// pickers, so a change to either one must refresh it.
			this.textBox_RecordingTime.Text = string.Format("{0:d2}時間 {1:d2}分 {2:d2}秒", (int)record.TotalHours, record.Minutes, record.Seconds);
		}
		/// <summary>
		/// 値の検証が終わった時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		private void textBox_Track_Validating(object sender, CancelEventArgs e)
		{
			// Empty text is allowed and means no track number; anything else must parse as an int.
			if (!string.IsNullOrEmpty(this.textBox_Track.Text))
			{
				// 正しい数字列を入力しているか
				e.Cancel = (this.Track == null);
			}

			// Setting Cancel keeps focus in the box until the value is corrected. A valid value
			// clears any earlier error icon.
			if (!e.Cancel)
			{
				this.errorProvider1.SetError(this.textBox_Track, null);
			}
			else
			{
				errorProvider1.SetError(this.textBox_Track, "数字を入力してください。");
				errorProvider1.SetIconAlignment(this.textBox_Track, ErrorIconAlignment.TopLeft);
			}
			return;
		}
		/// <summary>
		/// 値の検証が終わった時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		private void textBox_Directory_Validating(object sender, CancelEventArgs e)
		{
			if (!string.IsNullOrEmpty(this.textBox_Directory.Text))
			{
				// Only characters allowed in a single file name are accepted, so path separators
				// are rejected and the value names one folder.
				int idx = this.textBox_Directory.Text.IndexOfAny(System.IO.Path.GetInvalidFileNameChars());
				if (idx >= 0)
				{
					e.Cancel = true;
				}
			}

			// Same error-icon handling as the track box.
			if (!e.Cancel)
			{
				this.errorProvider1.SetError(this.textBox_Directory, null);
			}
			else
			{
				errorProvider1.SetError(this.textBox_Directory, "ファイル名に使える文字のみ入力してください。");
				errorProvider1.SetIconAlignment(this.textBox_Directory, ErrorIconAlignment.TopLeft);
			}
			return;
		}
		#endregion
	}
}
