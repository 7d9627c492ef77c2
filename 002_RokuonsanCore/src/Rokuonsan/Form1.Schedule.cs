/*
 * Form1 gets the schedule and recording commands from this part. These cover the status-bar menu
 * for the shown program, the schedule grid, the scheduler's callbacks, the file list column menu,
 * and actions such as preview, recording, timers and settings dialogs. A schedule item is built
 * from a ScheduleDialog and added to _scheduler.Items. SaveSchedule then writes _scheduler.Setting
 * to MySettings.ScheduleFilePath. Edit, delete and enable toggles set _scheduler.Enabled to false
 * while they change items, and restore it in a finally block. When the scheduler raises a margin
 * event, SetSchedule resolves the item's profile device, compressor, channel and external tools
 * into one SetRecordTimer call on that device. It then advances the track number and saves again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Drawing;
using System.ComponentModel;

using DorteRa;

using DorteRa.Controls;
using DorteRa.Core;
using DorteRa.Core.Radio;

using RokuonsanCore;


namespace Rokuonsan {
	/// <summary>
	/// メインフォーム
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form {

		#region イベントハンドラ

		/// <summary>
		/// 放送局表示位置のコンテキストメニュー表示前のイベントハンドラ
		/// </summary>
		private void toolStripStatusLabel_CurrentProgram_MouseUp(object sender, MouseEventArgs e) {
			// The menu opens only on a right-button release and only while a program is shown. The
			// recording item is enabled only when a current device exists and reports
			// IsEnabledAction. Cursor.Position is in screen coordinates, which is what
			// ContextMenuStrip.Show(Point) expects.
			if((e.Button & MouseButtons.Right) == MouseButtons.Right && GetShowRadioProgram() != null) {
				toolStripMenuItem_CurrentProgram_Recoding.Enabled = Model.Capture.CurrentDevice != null && Model.Capture.CurrentDevice.IsEnabledAction;
				Point p = Cursor.Position;
				contextMenuStrip_CurrentProgram.Show(p);
			}
		}

		/// <summary>
		/// 放送局表示位置のクリックのイベントハンドラ
		/// </summary>
		private void toolStripStatusLabel_CurrentProgram_Click(object sender, EventArgs e) {
			// A click flips the ShowNextProgram setting. BindRadioProgram then redraws the label
			// from the new value, so each click alternates between the two modes.
			MySettings.Instance.ShowNextProgram = !MySettings.Instance.ShowNextProgram;

			BindRadioProgram();
		}

		/// <summary>
		/// 放送局表示位置のダブルクリックのイベントハンドラ
		/// </summary>
		private void toolStripStatusLabel_CurrentProgram_DoubleClick(object sender, EventArgs e) {
		}

		/// <summary>
		/// 録音メニューのクリックのイベントハンドラ
		/// </summary>
		private void toolStripMenuItem_CurrentProgram_Recoding_Click(object sender, EventArgs e) {
			// The device state is checked again at click time because it may have changed since
			// the menu opened. Nothing happens when no program is shown.
			RadioProgram radioProgram = null;
			if(Model.Capture.CurrentDevice != null && Model.Capture.CurrentDevice.IsEnabledAction){
				radioProgram = GetShowRadioProgram();
				if(radioProgram != null) {
					this.RadioProgramRecStart(radioProgram);
				}
			}
		}

		/// <summary>
		/// Copies the shown program's title to the clipboard. A null or empty title leaves the
		/// clipboard untouched, because Clipboard.SetText rejects null and empty strings.
		/// </summary>
		private void toolStripMenuItem_CurrentProgram_Copy_Click(object sender, EventArgs e) {
			string text = null;
			RadioProgram p = null;

			text = null;
			p = GetShowRadioProgram();
			if(p != null) {
				text = p.Title;
				if(!String.IsNullOrEmpty(text)) {
					Clipboard.SetText(text);
				}
			}
		}

		/// <summary>
		/// 関連ページを開くメニューのクリックのイベントハンドラ
		/// </summary>
		private void toolStripMenuItem_CurrentProgram_Open_Click(object sender, EventArgs e) {
			RadioProgram p = null;

			p = GetShowRadioProgram();
			// An empty or missing URL is ignored. Any failure to start the shell handler is
			// rethrown as RokuonsanFormException with the original as its inner exception.
			if(p != null && !String.IsNullOrEmpty(p.URL)) {
				try {
					System.Diagnostics.Process.Start(p.URL);
				} catch(Exception ex) {
					throw new RokuonsanFormException("関連ページを開けませんでした。", ex);
				}
			}
		}

		#region スケジュール表

		private void dataGridView2_CellClick(object sender, DataGridViewCellEventArgs e) {
			List<RokuonsanSchedulerItem> ll = null;
			RokuonsanSchedulerItem item = null;

			ll = null;
			// The click counts only on a real data row (the header row has index -1) and only in
			// the column bound to Enable. The clicked item is passed to EnableSchedule as a
			// one-element list, so it is flipped and saved immediately.
			if(e.RowIndex >= 0 && e.RowIndex < dataGridView2.Rows.Count && e.ColumnIndex >= 0 && dataGridView2.Columns[e.ColumnIndex].DataPropertyName == "Enable") {
				item = (RokuonsanSchedulerItem)dataGridView2.Rows[e.RowIndex].DataBoundItem;

				ll = new List<RokuonsanSchedulerItem>();
				ll.Add(item);
				EnableSchedule(ll);
			}
		}

		/// <summary>
		/// ヘッダークリック
		/// </summary>
		private void dataGridView2_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e) {
		}


		/// <summary>
		/// ダブルクリック
		/// </summary>
		private void dataGridView2_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e) {
			// A row index of 0 or more excludes the header row. The item edited is whatever
			// SelectScheduleItem returns, and nothing happens when that is null.
			if(e.RowIndex >= 0 && SelectScheduleItem != null) {
				this.EditSchedule(SelectScheduleItem);
			}
		}

		/// <summary>
		/// スケジュールメニューのクリック
		/// </summary>
		private void toolStripMenuItem_Schedule_Click(object sender, EventArgs e) {
			this.AddSchedule();
		}
		/// <summary>
		/// 追加メニューのクリック
		/// </summary>
		private void toolStripMenuItem_AddSchedule_Click(object sender, EventArgs e) {
			this.AddSchedule();
		}

		/// <summary>
		/// 編集メニューのクリック
		/// </summary>
		private void toolStripMenuItem_EditSchedule_Click(object sender, EventArgs e) {
			if(SelectScheduleItem != null) {
				this.EditSchedule(SelectScheduleItem);
			}
		}
		/// <summary>
		/// 削除メニューのクリック
		/// </summary>
		private void toolStripMenuItem_DeleteSchedule_Click(object sender, EventArgs e) {
			// Gathers the bound item of every selected row. With no selection the list is empty,
			// so DeleteSchedule removes nothing but still saves.
			List<RokuonsanSchedulerItem> ll = null;

			ll = null;
			ll = new List<RokuonsanSchedulerItem>();
			foreach(DataGridViewRow row in dataGridView2.SelectedRows) {
				ll.Add((RokuonsanSchedulerItem)row.DataBoundItem);
			}
			this.DeleteSchedule(ll);
		}

		private void toolStripButton_AddSchedule_Click(object sender, EventArgs e) {
			this.AddSchedule();
		}

		/// <summary>
		/// 有効化メニューのクリック
		/// </summary>
		private void toolStripMenuItem_EnableSchedule_Click(object sender, EventArgs e) {
			// Each selected item is flipped on its own. In a mixed selection, enabled items become
			// disabled and disabled ones become enabled.
			List<RokuonsanSchedulerItem> ll = null;

			ll = null;
			ll = new List<RokuonsanSchedulerItem>();
			foreach(DataGridViewRow row in dataGridView2.SelectedRows) {
				ll.Add((RokuonsanSchedulerItem)row.DataBoundItem);
			}
			this.EnableSchedule(ll);
		}

		/// <summary>
		/// Turns raw bound values into display text, chosen by the column's DataPropertyName. Any
		/// exception, such as a failed cast when the value is null, sets the cell value to null so
		/// the cell shows nothing instead of failing.
		/// </summary>
		private void dataGridView2_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
			string text = null;
			Color color = Color.Empty;
			bool duplicate;

			RokuonsanSchedulerItem item;
			RokuonsanSchedulerItem item1;
			RokuonsanSchedulerItem item2;

			item = null;
			item2 = null;
			item1 = null;

			try {
				//スケジュールの表示のフォーマット
				if(dataGridView2.Columns[e.ColumnIndex].DataPropertyName == "Week") {
					DayOfWeekFlag tmp = (DayOfWeekFlag)e.Value;
					e.Value = tmp.ToStringEx();
				} else if(dataGridView2.Columns[e.ColumnIndex].DataPropertyName == "Begin") {
					// Begin is a time of day, for example 14:05:09, shown as "14時 05分 09秒".
					TimeSpan tmp = (TimeSpan)e.Value;
					e.Value = string.Format("{0:d2}時 {1:d2}分 {2:d2}秒", tmp.Hours, tmp.Minutes, tmp.Seconds);
				} else if(dataGridView2.Columns[e.ColumnIndex].DataPropertyName == "Length") {
					TimeSpan time = new TimeSpan();
					// Length is read from the bound item, not from e.Value. (int)TotalHours is
					// used so that a 25.5-hour length shows "25時間 30分 00秒"; Hours would wrap to 1.
					item = (RokuonsanSchedulerItem)dataGridView2.Rows[e.RowIndex].DataBoundItem;
					time = item.Length;
					e.Value = string.Format("{0:d2}時間 {1:d2}分 {2:d2}秒", (int)time.TotalHours, time.Minutes, time.Seconds);
				} else if(dataGridView2.Columns[e.ColumnIndex].DataPropertyName == "Waiting") {
					bool value = (bool)e.Value;
					if(value) {
						text = "待機中";
					} else {
						text = "";
					}
					e.Value = text;
				} else if(dataGridView2.Columns[e.ColumnIndex].DataPropertyName == "Duplicate") {
					duplicate = (bool)e.Value;
					if(duplicate) {
						text = "重複予約";
					} else {
						text = "";
					}
					e.Value = text;
					// A duplicate reservation is painted red. Otherwise the grid's default fore
					// color is set explicitly, so a cell style is never left red once the flag
					// clears.
					if(duplicate) {
						color = System.Drawing.Color.Red;
					} else {
						color = dataGridView2.DefaultCellStyle.ForeColor;
					}
					e.CellStyle.ForeColor = color;
				} else if(dataGridView2.Columns[e.ColumnIndex].DataPropertyName == "Profile") {
					// Profile, Compressor and Channel are taken from the bound item directly,
					// which replaces whatever value the grid passed in.
					item = (RokuonsanSchedulerItem)dataGridView2.Rows[e.RowIndex].DataBoundItem;
					e.Value = item.Profile;
				} else if(dataGridView2.Columns[e.ColumnIndex].DataPropertyName == "Compressor") {
					item1 = (RokuonsanSchedulerItem)dataGridView2.Rows[e.RowIndex].DataBoundItem;
					e.Value = item1.Compressor;
				} else if(dataGridView2.Columns[e.ColumnIndex].DataPropertyName == "Channel") {
					item2 = (RokuonsanSchedulerItem)dataGridView2.Rows[e.RowIndex].DataBoundItem;
					e.Value = item2.Channel;
				}
			} catch(Exception) {
				e.Value = null;
			}
		}
		#endregion


		/// <summary>
		/// A SettingSerializerException is swallowed. A failed write leaves the in-memory schedule
		/// as it is but unsaved, and the user gets no message.
		/// </summary>
		public void SaveSchedule() {
			try {
				SettingSerializer.Save<SchedulerSetting>(MySettings.ScheduleFilePath, _scheduler.Setting);
			} catch(SettingSerializerException) {}
		}

		/// <summary>
		/// スケジュールを追加する。
		/// </summary>
		/// <param name="program"></param>
		public void AddSchedule(RadioProgram program) {
			ScheduleDialog dialog = null;
			RokuonsanSchedulerItem itemLType = null;

			TimeSpan recordingTimeSpan, dayTimeSpan, time;
			int? track;
			DateTime date;
			TimeSpan recordingTime, beginTime;
			DateTime begin;

			// The dialog receives the capture's saved profile, and the using block disposes it on
			// every return path.
			using(ScheduleDialog form = new ScheduleDialog(this.Model.Capture.SaveProfile())) {
				dialog = form;
				//情報取得
				if(program != null) {
					dialog.Title = program.Title;
					dialog.Artist = program.Personality;
					dialog.Genre = program.Genre;
					dialog.Comment = program.Comment;
					dialog.Profile = null;
					begin = program.Begin;
					date = begin.Date;
					dialog.Date = date;

					begin = program.Begin;
					date = begin.Date;

					beginTime = begin - date;
					dialog.BeginTime = beginTime;
					dialog.Week = program.DayOfWeek.ToDayOfWeekFlag();

					dayTimeSpan = new TimeSpan(24, 0, 0);

					time = dayTimeSpan;
					// The recording length is capped at 24 hours. A 26-hour program is prefilled
					// as 24:00:00, and a 2-hour one stays at 2 hours.
					if(program.Time > time) {
						recordingTime = time;
					} else {
						recordingTime = program.Time;
					}
					dialog.RecordingTime = recordingTime;
					dialog.IsSetWeek = false;
				} else {
					// A manual add starts from the length remembered from the last manual add.
					recordingTimeSpan = MySettings.Instance.RecordingTimerTimeSpan;
					dialog.RecordingTime = recordingTimeSpan;
				}

				// Cancel returns before any item is created, so the schedule is unchanged.
				if(dialog.ShowDialog(this) != DialogResult.OK) {
					return;
				}

				itemLType = new RokuonsanSchedulerItem();

				itemLType.Title = dialog.Title;
				itemLType.Profile = dialog.Profile;
				itemLType.Compressor = dialog.Compressor;
				itemLType.TunerMode = dialog.TunerMode;
				// The stored channel is the dialog's Freq value together with TunerMode.
				// SetSchedule and EditSchedule look the channel up again by this pair.
				itemLType.Channel = dialog.Freq;

				beginTime = dialog.BeginTime;
				itemLType.Begin = beginTime;


				recordingTime = dialog.RecordingTime;
				itemLType.Length = recordingTime;

				// The item repeats weekly only when no date was chosen and at least one weekday is
				// set. Otherwise it is a one-time date item. For example, IsSetDate false with
				// Week equal to Non falls back to the date.
				if(!dialog.IsSetDate && dialog.Week != DayOfWeekFlag.Non) {
					itemLType.Week = dialog.Week;
				} else {
					date = dialog.Date;
					itemLType.Date = date;
				}

				itemLType.Artist = dialog.Artist;
				itemLType.Album = dialog.Album;
				itemLType.Genre = dialog.Genre;

				track = dialog.Track;
				itemLType.Track = track;

				itemLType.Comment = dialog.Comment;
				itemLType.Directory = dialog.Directory;

				itemLType.BeforeExternalTool = dialog.BeforeExternalTool;
				itemLType.AfterExternalTool = dialog.ExternalTool;

				//リストに追加
				this._scheduler.Items.Add(itemLType);

				//前回の録音時間を保存する
				//番組情報からの予約のときは保存しない
				if(program == null) {
					// Only manual adds update the remembered length, so booking from a program
					// never overwrites it.
					time = dialog.RecordingTime;
					MySettings.Instance.RecordingTimerTimeSpan = time;
				}
				// Unlike edit, delete and toggle, adding does not pause the scheduler before
				// changing Items.
				SaveSchedule();
			}
		}

		/// <summary>
		/// スケジュールを追加する。
		/// </summary>
		public void AddSchedule() {
			this.AddSchedule(null);
		}

		/// <summary>
		/// スケジュールを編集する。
		/// </summary>
		/// <param name="item">編集するスケジュール</param>
		public void EditSchedule(RokuonsanSchedulerItem item) {
			RokuonsanCore.RokuonsanChannel channel = null;

			// A null item is rejected before any dialog is shown.
			if(item == null) {
				throw new ArgumentNullException("item");
			}

			using(ScheduleDialog dialog = new ScheduleDialog(this.Model.Capture.SaveProfile())) {
				//情報設定
				dialog.Title = item.Title;
				dialog.Profile = item.Profile;
				dialog.Compressor = item.Compressor;
				// The channel is looked up by the item's mode and channel. When the lookup fails,
				// dialog.Channel keeps its default.
				channel = this.Model.Capture.GetChannelSetting(item.TunerMode, item.Channel);
				if(channel != null) {
					dialog.Channel = channel.ToString();
				}
				dialog.BeginTime = item.Begin;
				dialog.RecordingTime = item.Length;
				// Week other than Non marks a weekly item, matching the rule AddSchedule used when
				// it stored the item.
				if(item.Week != DayOfWeekFlag.Non) {
					dialog.Week = item.Week;
					dialog.IsSetWeek = true;
				} else {
					dialog.Date = item.Date;
					dialog.IsSetDate = true;
				}
				dialog.Artist = item.Artist;
				dialog.Album = item.Album;
				dialog.Genre = item.Genre;
				dialog.Track = item.Track;
				dialog.Comment = item.Comment;
				dialog.Directory = item.Directory;
				dialog.BeforeExternalTool = item.BeforeExternalTool;
				dialog.ExternalTool = item.AfterExternalTool;

				// Cancel returns before the scheduler is paused, so the item is untouched.
				if(dialog.ShowDialog(this) != DialogResult.OK) {
					return;
				}

				// DeleteScheduleと同様に変更中はスケジューラを止める。
				this._scheduler.Enabled = false;
				try {
					item.Title = dialog.Title;
					item.Profile = dialog.Profile;
					item.Compressor = dialog.Compressor;
					item.TunerMode = dialog.TunerMode;
					item.Channel = dialog.Freq;
					item.Begin = dialog.BeginTime;
					item.Length = dialog.RecordingTime;
					// When the item switches to a date, Week is reset to Non explicitly. Otherwise
					// the check on Week != Non would still treat the item as weekly.
					if(!dialog.IsSetDate && dialog.Week != DayOfWeekFlag.Non) {
						item.Week = dialog.Week;
					} else {
						item.Week = DayOfWeekFlag.Non;
						item.Date = dialog.Date;
					}
					item.Artist = dialog.Artist;
					item.Album = dialog.Album;
					item.Genre = dialog.Genre;
					item.Track = dialog.Track;
					item.Comment = dialog.Comment;
					item.Directory = dialog.Directory;
					item.BeforeExternalTool = dialog.BeforeExternalTool;
					item.AfterExternalTool = dialog.ExternalTool;
					SaveSchedule();
				} finally {
					// The scheduler is re-enabled even when an assignment or the save throws, so a
					// failed edit does not leave scheduling stopped.
					this._scheduler.Enabled = true;
				}
			}
		}

		/// <summary>
		/// スケジュールを削除する。
		/// </summary>
		/// <param name="list">削除するスケジュール</param>
		public void DeleteSchedule(List<RokuonsanSchedulerItem> list) {
			// A null list is rejected before the scheduler is touched.
			if(list == null) {
				throw new ArgumentNullException("list");
			}
			// Items are removed while the scheduler is disabled, and it is turned back on in
			// finally even if the save throws.
			this._scheduler.Enabled = false;
			try {
				foreach(RokuonsanSchedulerItem item in list) {
					this._scheduler.Items.Remove(item);
				}
				SaveSchedule();
			} finally {
				this._scheduler.Enabled = true;
			}
		}

		/// <summary>
		/// スケジュールの有効・無効を切り替える。
		/// </summary>
		/// <param name="list">切り替えるスケジュール</param>
		public void EnableSchedule(List<RokuonsanSchedulerItem> list) {
			if(list == null) {
				throw new ArgumentNullException("list");
			}
			this._scheduler.Enabled = false;
			try {
				foreach(RokuonsanSchedulerItem item in list) {
					// Each item is flipped once per appearance in the list. An item listed twice
					// ends up unchanged but is still saved.
					item.Enable = !item.Enable;
				}
				SaveSchedule();
			} finally {
				this._scheduler.Enabled = true;
			}
		}


		/// <summary>
		/// スケジューラのサスペンドマージンスケジュールイベントハンドラ
		/// </summary>
		private void _scheduler_SuspendMarginSchedule(object sender,SchedulerMarginEventArgs<RokuonsanSchedulerItem> e) {
			// Handles the suspend margin. It arms the timer without stopping the device (stop is
			// false) and reports success only when SetSchedule completes.
			RokuonsanCore.RokuonsanChannel channel = null;
			RokuonsanSchedulerItem item = null;
			IRadioProgramGeter geter = null;

			channel = null;
			item = e.Item;

			try {
				// スケジュールを更新する。
				this.SetSchedule(item, false);
				// e.Success is set only here. When SetSchedule fails, the handler falls through to
				// the program-info fetch without setting it.
				e.Success = true;
			} catch(RokuonsanFormException) {
				// After a failure, if the item's channel is configured and its station has a
				// getter, a thread-pool task fetches program info for item.Next. Only
				// RadioProgramGeterException is caught around the lookup.
				try {
					channel = this.Model.Capture.GetChannelSetting(item.TunerMode, item.Channel);
					if(channel != null) {
						geter = channel.Station.Geter;
						if(geter != null) {
							//自前非同期処理
							ThreadPool.QueueUserWorkItem(this.GetRadioProgramThread, new GetRadioProgramThreadArgs(item, item.Next, channel.Station.Option, geter));
						}
					}
				} catch(RadioProgramGeterException) {
				}
			}
		}

		/// <summary>
		/// 番組情報を取得する
		/// </summary>
		private void GetRadioProgramThread(object data) {
			GetRadioProgramThreadArgs args = null;
			DateTime date;

			// Runs on a thread-pool thread and writes Item.RadioProgram from that thread. A later
			// SetSchedule passes that program to SetRecordTimer.
			args = (GetRadioProgramThreadArgs)data;
			try {
				// Date is the value given when the work was queued, which is the item's Next.
				date = args.Date;
				args.Item.RadioProgram = args.Geter.GetProgram(args.Arg, date);
			} catch(RadioProgramGeterException) {
				//番組情報の取得に失敗しても何もしないで素直に終わる。
			}
		}



		/// <summary>
		/// スケジューラの録音開始スケジュールイベントハンドラ
		/// </summary>
		private void _scheduler_MarginSchedule(object sender,SchedulerMarginEventArgs<RokuonsanSchedulerItem> e) {
			// Handles the main margin event. It calls SetSchedule with stop set to true, so the
			// profile's device is stopped before the new timer is armed.
			RokuonsanFormException exception = null;
			RokuonsanSchedulerItem item = null;

			exception = null;

			item = e.Item;
			//最初に録音時刻に到達したとき。
			try {
				// スケジュールを更新する。
				SetSchedule(item, true);
			} catch(RokuonsanFormException ex) {
				exception = ex;
				// A failure is only shown as a balloon tip. e.Success is still set to true below,
				// whatever the outcome.
				ShowBalloonTip("スケジュール録音に失敗しました。", exception);
			}
			e.Success = true;
		}
		/// <summary>
		/// スケジューラのスケジュールイベントハンドラ
		/// </summary>
		private void _scheduler_Schedule(object sender,SchedulerEventArgs<RokuonsanSchedulerItem> e) {
		}

		/// <summary>
		/// 現在のプロパティからスケジュールを設定する。
		/// </summary>
		private void SetSchedule(RokuonsanSchedulerItem item , bool stop) {
			// The steps run in a fixed order: find the device for the item's profile (throws if
			// missing), stop it if requested, find the compressor (throws if missing), resolve the
			// channel, find the tools, then arm the timer. Because the stop comes before the
			// compressor check, a missing compressor can leave the device already stopped.
			RokuonsanCore.RokuonsanChannel channel = null;
			RokuonsanDevice_Scheduler device = null;
			CompressorSetting compressor = null;

			channel = null;
			RokuonsanCore.RokuonsanException rEx = null;
			ExternalToolSetting ext = null, after = null;

			after = null;
			rEx = null;

			// A profile with no matching device throws RokuonsanFormException, which both margin
			// handlers catch.
			device = this.Model.Capture.GetDevice(item.Profile);
			if(device == null) {
				throw new RokuonsanFormException("プロファイルが見つかりませんでした。");
			}
			if(stop) {
				device.Stop();
			}

			compressor = this.Model.Capture.GetCompressorSetting(item.Compressor);

			if(compressor == null) {
				throw new RokuonsanFormException("コンプレッサが見つかりませんでした。");
			}
			channel = null;

			// TunerModeType.Non leaves channel null. A channel that is not in the settings is still
			// tuned from the item's raw mode and channel.
			if(item.TunerMode != TunerModeType.Non) {
				channel = this.Model.Capture.GetChannelSetting(item.TunerMode, item.Channel);
				if(channel == null) {
					channel = new RokuonsanCore.RokuonsanChannel(item.TunerMode, item.Channel);
				}
			}

			// Both external-tool settings are looked up by the names stored on the item.
			ext = this.Model.Capture.GetExternalToolSetting(item.BeforeExternalTool);
			after = this.Model.Capture.GetExternalToolSetting(item.AfterExternalTool);

			try {

				int? track;
				// The timer gets the schedule's own file-name macro, the item's tags and folder,
				// the next occurrence with its length, and both global margins. A null Track
				// becomes an empty string in the tag, because a Nullable without a value converts
				// to an empty string.
				device.SetRecordTimer(MySettings.Instance.ScheduleFileNameMacro,
																			new AudioTag(
				item.Title,
				item.Artist,
				item.Album,
				item.Genre,
				item.Track.ToString(),
				item.Comment
				),
				item.RadioProgram,
				item.Directory,
				compressor, channel,
				ext, after,
				item.Next, item.Length,
				MySettings.Instance.TimerMargin,//録音時間の半端な時間を付け足す
				MySettings.Instance.SuspendMargin);
				// The track is advanced only after the timer was armed. A track of 5 tags this
				// recording as 5 and stores 6 for the next run. A null track stays null.
				track = item.Track;
				if(track != null) {
					int? i;
					i = track;
					item.Track = i + 1;
				}
				this.SaveSchedule();
			} catch(RokuonsanException ex) {
				rEx = ex;
				// A RokuonsanException from the device is wrapped as RokuonsanFormException. This
				// is the type both margin handlers catch.
				throw new RokuonsanFormException("録音予定の設定に失敗しました。", rEx);
			}
		}

		#endregion

		#region コンテキストメニュー


		/// <summary>
		/// FileListView列コンテキストメニュー表示前のイベントハンドラ
		/// </summary>
		private void contextMenuStrip_FileListViewColumn_Opening(object sender, CancelEventArgs e) {
			// Finds the column under the cursor and stores it in the menu's Tag for the Edit and
			// Delete handlers. Only columns whose Tag holds a value can be edited or removed, and
			// columns added through this menu always have one.
			ColumnHeader column = null;
			Point point;

			column = null;
			Point p = Cursor.Position;
			point = this.fileListView1.PointToClient(p);
			column = fileListView1.GetColumnAt(point);

			contextMenuStrip_FileListViewColumn.Tag = column;
			toolStripMenuItem_FileListViewColumn_Edit.Enabled = column != null && column.Tag != null;
			toolStripMenuItem_FileListViewColumn_Delete.Enabled = column != null && column.Tag != null;
		}

		/// <summary>
		/// FileListView列追加イベントハンドラ
		/// </summary>
		private void toolStripMenuItem_FileListViewColumn_Add_Click(object sender, EventArgs e) {
			FileListViewColumnEditDialog dialog = null;

			using(FileListViewColumnEditDialog form = new FileListViewColumnEditDialog()) {
				dialog = form;
				if(DialogResult.OK != dialog.ShowDialog(this)) {
					return;
				}
				int num = dialog.FileDataNumber;
				// The new column's key is the data number as text, its header is the name, and its
				// Tag is the number. UpdateFileListViewColumn then rebuilds the view.
				this.fileListView1.Columns.Add(num.ToString(), dialog.FileDataName).Tag = dialog.FileDataNumber;
				this.UpdateFileListViewColumn();
			}
		}

		/// <summary>
		/// FileListView列編集イベントハンドラ
		/// </summary>
		private void toolStripMenuItem_FileListViewColumn_Edit_Click(object sender, EventArgs e) {
			FileListViewColumnEditDialog dialog = null;
			ColumnHeader column = null;
			column = null;

			// Uses the column saved when the menu opened, not the cursor position now.
			column = contextMenuStrip_FileListViewColumn.Tag as ColumnHeader;
			if(column != null && column.Tag != null) {
				using(FileListViewColumnEditDialog form = new FileListViewColumnEditDialog()) {
					dialog = form;
					if(DialogResult.OK != dialog.ShowDialog(this)) {
						return;
					}
					int num = dialog.FileDataNumber;
					column.Name = num.ToString();
					column.Text = dialog.FileDataName;
					column.Tag = dialog.FileDataNumber;
					this.UpdateFileListViewColumn();
				}
			}
		}

		/// <summary>
		/// FileListView列削除イベントハンドラ
		/// </summary>
		private void toolStripMenuItem_FileListViewColumn_Delete_Click(object sender, EventArgs e) {
			ColumnHeader column = null;

			column = contextMenuStrip_FileListViewColumn.Tag as ColumnHeader;
			if(column != null && column.Tag != null) {
				// Removes the column and then has UpdateFileListViewColumn rebuild the view.
				this.fileListView1.Columns.Remove(column);
				this.UpdateFileListViewColumn();
			}
		}

		#endregion


		#region 機能

		/// <summary>
		/// 再生開始、停止
		/// </summary>
		private void Preview() {
			// Toggles preview based on the device's current state. Nothing happens without a
			// device.
			if(this.Model.Capture.CurrentDevice != null) {
				this.Preview(!this.Model.Capture.CurrentDevice.IsPreview);
			}
		}

		/// <summary>
		/// 再生開始、停止
		/// </summary>
		private void Preview(bool preview) {
			// SetPreview is called only when the requested state differs from the current one.
			if(this.Model.Capture.CurrentDevice != null && this.Model.Capture.CurrentDevice.IsPreview != preview) {
				this.Model.Capture.CurrentDevice.SetPreview(preview);
			}
		}

		/// <summary>
		/// 録音開始
		/// </summary>
		private void RecStart() {
			if(this.Model.Capture.CurrentDevice != null) {
				// Manual recording uses FileNameMacro, while scheduled recording in SetSchedule
				// uses ScheduleFileNameMacro.
				this.Model.Capture.CurrentDevice.StartRecording(MySettings.Instance.FileNameMacro);
			}
		}


		/// <summary>
		/// タグ付きで録音開始
		/// </summary>
		private void TagRecStart() {
			TagDialog dialog = null;
			if(this.Model.Capture.CurrentDevice != null) {
				using(TagDialog form = new TagDialog()) {
					dialog = form;
					// Cancelling the tag dialog starts nothing.
					if(dialog.ShowDialog(this) != DialogResult.OK) {
						return;
					}
					this.Model.Capture.CurrentDevice.StartRecording(MySettings.Instance.FileNameMacro, dialog.Tag);
				}
			}
		}

		/// <summary>
		/// RadioProgramから録音予約
		/// </summary>
		/// <param name="p">番組情報</param>
		private void RadioProgramRecStart(DorteRa.Core.Radio.RadioProgram p) {
			// Books a timer on the current device from a program. A null program or a missing
			// device throws before any dialog opens.
			TimerDialog dialog = null;
			DateTime? begin;
			TimeSpan? end;
			TimeSpan maxTime, time;

			begin = null;
			end = null;

			if(p == null) {
				throw new ArgumentNullException("p");
			}

			if(this.Model.Capture.CurrentDevice == null) {
				throw new RokuonsanFormException("デバイスがありません。");
			}

			using(TimerDialog form = new TimerDialog(this.Model.Capture, this.Model.Capture.CurrentDevice)) {
				dialog = form;
				dialog.AutoStart = true;
				dialog.AutoStop = true;

				dialog.BeginTime = p.Begin;

				// The duration is End minus Begin, capped at 23:59:59 with a notice. A 25-hour
				// program is set to 23:59:59. EndTime holds this length, not a clock time.
				time = p.End - p.Begin;
				maxTime = new TimeSpan(23, 59, 59);
				if(time > maxTime) {
					MyMessage.Info.Message("録音時間は23時間59分59秒以上は設定出来ません。");
					time = new TimeSpan(23, 59, 59);
				}

				dialog.EndTime = time;
				dialog.Title = p.Title;
				dialog.Artist = p.Personality;
				dialog.Comments = p.Comment;
				dialog.Genre = p.Genre;

				if(dialog.ShowDialog(this) != DialogResult.OK) {
					return;
				}
				// Unchecked auto start or auto stop passes null for that end of the timer. The
				// program is passed along, and the folder is left null.
				begin = dialog.AutoStart ? dialog.BeginTime : default(DateTime?);

				end = dialog.AutoStop ? dialog.EndTime : default(TimeSpan?);

				this.Model.Capture.CurrentDevice.SetRecordTimer(MySettings.Instance.FileNameMacro,
																		new AudioTag(
				dialog.Title,
				dialog.Artist,
				dialog.Album,
				dialog.Genre,
				dialog.Track,
				dialog.Comments
				),
							p,

							null,
				dialog.Compressor,
				dialog.Channel,
				dialog.BeforeExternalTool,
				dialog.ExternalTool,
				begin, end,
				MySettings.Instance.TimerMargin,
				MySettings.Instance.SuspendMargin);
			}
		}

		/// <summary>
		/// 録音予約
		/// </summary>
		private void TimerRec() {
			TimerDialog dialog = null;
			DateTime? begin;
			TimeSpan? end;

			begin = null;
			end = null;

			if(this.Model.Capture.CurrentDevice == null) {
				throw new RokuonsanFormException("デバイスがありません。");
			}

			// If a timer is already armed, this command offers to delete it instead of setting a
			// new one.
			if(this.Model.Capture.CurrentDevice.IsRecordingTimer) {
				if(DialogResult.OK == MessageBox.Show("録音タイマーを削除しますか?", MySettings.ApplicationVersionTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk)) {
					this.Model.Capture.CurrentDevice.DeleteRecordingTimer();
				}
			} else {
				using(TimerDialog form = new TimerDialog(this.Model.Capture, this.Model.Capture.CurrentDevice)) {
					dialog = form;
					//前回の時間取得
					if(MySettings.Instance.RecordingTimerTime != 0) {
						dialog.EndTime = MySettings.Instance.RecordingTimerTimeSpan;
					}
					dialog.AutoStart = MySettings.Instance.RecordingTimerAutoStart;
					dialog.AutoStop = MySettings.Instance.RecordingTimerAutoStop;
					if(dialog.ShowDialog(this) != DialogResult.OK) {
						return;
					}

					//録音タイマーを設定する。
					begin = dialog.AutoStart ? dialog.BeginTime : default(DateTime?);
					end = dialog.AutoStop ? dialog.EndTime : default(TimeSpan?);

					this.Model.Capture.CurrentDevice.SetRecordTimer(MySettings.Instance.FileNameMacro,
																			new AudioTag(
					dialog.Title,
					dialog.Artist,
					dialog.Album,
					dialog.Genre,
					dialog.Track,
					dialog.Comments
					),
					null,
					null,
					dialog.Compressor,
					dialog.Channel,
					dialog.BeforeExternalTool,
					dialog.ExternalTool,
					begin,
					end,
					MySettings.Instance.TimerMargin,
					MySettings.Instance.SuspendMargin);

					// The settings are remembered only after SetRecordTimer returns. If it throws,
					// the previous values remain.
					MySettings.Instance.RecordingTimerTimeSpan = dialog.EndTime;
					MySettings.Instance.RecordingTimerAutoStart = dialog.AutoStart;
					MySettings.Instance.RecordingTimerAutoStop = dialog.AutoStop;
				}
			}
		}

		/// <summary>
		/// 録音停止
		/// </summary>
		private void RecStop() {
			if(this.Model.Capture.CurrentDevice != null) {
				this.Model.Capture.CurrentDevice.StopRecording();
			}
		}

		/// <summary>
		/// 全ての録音停止
		/// </summary>
		private void AllRecStop() {
			// Asks for confirmation, then stops recording on every device through the capture
			// model.
			if(DialogResult.OK == MessageBox.Show("全ての録音を停止しますか?", MySettings.ApplicationVersionTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk)) {
				this.Model.Capture.AllStopRecording();
			}
		}
		/// <summary>
		/// 外部ツールの設定ダイアログ
		/// </summary>
		private void ShowExternalToolDialog() {
			ExternalToolDialog dialog = null;

			using(ExternalToolDialog form = new ExternalToolDialog(this.Model.Capture)) {
				dialog = form;
				dialog.ShowDialog(this);
			}
		}

		/// <summary>
		/// オプションダイアログ
		/// </summary>
		private void ShowOptionDialog() {
			OptionDialog dialog = null;

			// The dialog gets the model and the scheduler. The file filter is refreshed only after
			// OK.
			using(OptionDialog form = new OptionDialog(this.Model, this._scheduler)) {
				dialog = form;
				if(DialogResult.OK != dialog.ShowDialog(this)) {
					return;
				}

				//プレーヤーのファイルフィルタ
				fileListView1.FileFilter = this.Model.Player.ShowExtensions;
			}
		}

		/// <summary>
		/// キーバインド設定ダイアログ
		/// </summary>
		private void ShowKeyBindDialog() {
			KeyListenerEditDialog dialog = null;

			// The dialog edits the form's key bindings through _keyBindManager.
			using(KeyListenerEditDialog form = new KeyListenerEditDialog(this._keyBindManager)) {
				dialog = form;
				dialog.ShowDialog(this);
			}
		}
		/// <summary>
		/// バージョン情報
		/// </summary>
		private void ShowVersionDialog() {
			VersionDialog dialog = null;

			using(VersionDialog form = new VersionDialog()) {
				dialog = form;
				dialog.ShowDialog(this);
			}
		}
		#endregion
	}
}
