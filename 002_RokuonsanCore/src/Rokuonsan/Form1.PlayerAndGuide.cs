using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;

using DorteRa.Controls;
using DorteRa.Core;
using DorteRa.Core.Radio;

using RokuonsanCore;

namespace Rokuonsan {
	public partial class Form1 {

		//Private Messages

		//Profile Message
		private void ProfileEdit() {
			//Preview
			bool Preview;

			////Do not edit
			if(!Model.Capture.IsEnabledEdit_All) {
				throw new RokuonsanFormException("この操作は現在出来ません。");
			}

			////Prepare
			Preview = Model.Capture.CurrentDevice != null
				? Model.Capture.CurrentDevice.IsPreview
				: false;
			Model.Capture.AllStop();

			////Every Profile
			using(ProfileDialog f = new ProfileDialog(Model.Capture)) {
				f.ShowDialog(this);
			}

			//Preview
			if(Model.Capture.CurrentDevice != null) {
				Model.Capture.CurrentDevice.SetPreview(Preview);
			}
		}

		//Player Message
		private void FavoriteChannelMove(bool next) {
			RokuonsanChannel Now;
			List<RokuonsanChannel> RokuonsanChannels;
			RokuonsanChannel Satisfied;
			bool Flag;

			Now = null;
			RokuonsanChannels = null;
			Satisfied = null;

			if(
				Model.Capture.CurrentDevice != null &&
				Model.Capture.CurrentDevice.IsEnabledTuning &&
				Model.Capture.ChannelList.Count != 0) {
				Now = Model.Capture.CurrentDevice.CurrentChannel;

				//SearchChannel
				if(Now == null) {
					if((Model.Capture.CurrentDevice.Tuner.AvailableTunerMode & Model.Capture.ChannelList[0].TunerMode) == Model.Capture.ChannelList[0].TunerMode) {
						Model.Capture.CurrentDevice.CurrentChannel = Model.Capture.ChannelList[0];
					}
				}
				else {
					RokuonsanChannels = new List<RokuonsanChannel>();
					RokuonsanChannels.AddRange(Model.Capture.ChannelList);
					RokuonsanChannels.AddRange(Model.Capture.ChannelList);
					if(!next) {
						RokuonsanChannels.Reverse();
					}

					Flag = false;
					foreach(RokuonsanChannel CS in RokuonsanChannels) {
						Satisfied = CS;

						if(Flag) {
							if((Model.Capture.CurrentDevice.Tuner.AvailableTunerMode & Satisfied.TunerMode) == Satisfied.TunerMode) {
								Model.Capture.CurrentDevice.CurrentChannel = Satisfied;
								break;
							}
						}
						else if(object.ReferenceEquals(Now, Satisfied)) {
							Flag = true;
						}
					}
				}
			}
		}

		private void SwitchChannelMode() {
			TunerModeType TunerMode, Satisfied;
			ArrayList Items = null;

			if(
				Model.Capture.CurrentDevice != null &&
				Model.Capture.CurrentDevice.IsEnabledTuning) {
				TunerMode = Model.Capture.CurrentDevice.Tuner.TunerMode;
				Satisfied = Model.Capture.CurrentDevice.Tuner.AvailableTunerMode;

				bool Flag;

				Flag = false;

				Items = new ArrayList();
				Items.AddRange(Enum.GetValues(typeof(TunerModeType)));
				Items.AddRange(Enum.GetValues(typeof(TunerModeType)));

				foreach(TunerModeType CS in Items) {
					if((TunerModeType.Non != CS) && (Satisfied & CS) == CS) {
						if(Flag) {
							Model.Capture.CurrentDevice.Tuner.TunerMode = CS;
							break;
						}
						else if(TunerMode == CS) {
							Flag = true;
						}
					}
				}
			}
		}

		private void toolStripMenuItem_Log_Click(System.Object sender, System.EventArgs e) {
			PlayFileStart((string)((ToolStripMenuItem)sender).Tag);
		}

		private void SetLogMenu(
			ToolStripMenuItem item,
			IEnumerable<string> logs) {
			ToolStripMenuItem menuItem;
			string name;
			string label;

			item.DropDownItems.Clear();
			foreach(string log in logs) {
				name = log;
				label = Path.GetFileName(name);

				menuItem = new ToolStripMenuItem(label);
				menuItem.Checked = (Model.Player.IsPlay) && (name == Model.Player.PlayFile);
				menuItem.Tag = name;
				menuItem.Click += new System.EventHandler(toolStripMenuItem_Log_Click);

				item.DropDownItems.Insert(0, menuItem);
			}
		}

		private void NextTrack(bool next) {
			FileListView.FileListViewItem item = null;
			FileListView.FileListViewItem satisfied = null;
			FileListView.FileListViewItem lastitem = null;
			int i;
			int q, r;
			bool flag;

			if(!_model.Player.IsPlay) {
				for(i = 0; i < this.fileListView1.Items.Count; i++) {
					item = (FileListView.FileListViewItem)this.fileListView1.Items[next ? i : this.fileListView1.Items.Count - 1 - i];

					if(!item.IsDirectory) {
						PlayFileStart(item.Path);
						break;
					}
				}

				return;
			}

			flag = false;
			for(q = 0; q < this.fileListView1.Items.Count; q++) {
				item = (FileListView.FileListViewItem)this.fileListView1.Items[next ? q : this.fileListView1.Items.Count - 1 - q];

				if(item.IsDirectory) {
					continue;
				}

				if(!flag) {
					if(_model.Player.PlayFile == item.Path) {
						flag = true;
					}
				}
				else {
					PlayFileStart(item.Path);
					return;
				}
			}

			//Order
			for(r = 0; r < this.fileListView1.Items.Count; r++) {
				satisfied = (FileListView.FileListViewItem)this.fileListView1.Items[next ? r : this.fileListView1.Items.Count - 1 - r];

				if(satisfied.IsDirectory) {
					continue;
				}

				PlayFileStart(satisfied.Path);
				break;
			}

		}

		private void PlayFileAddSpeed(int speed) {
			if(Model.Player.RateInteger + speed > 200) {
				Model.Player.RateInteger = 200;
			}
			else if(Model.Player.RateInteger + speed < 1) {
				Model.Player.RateInteger = 1;
			}
			else {
				Model.Player.RateInteger += speed;
			}
		}

		private void PlayFileInitSpeed() {
			Model.Player.RateInteger = 100;
		}

		private void PlayFileStart() {
			Model.Player.Start();
		}

		private void PlayFileStart(string path) {
			if(!String.IsNullOrEmpty(path)) {
				Model.Player.Start(path, RokuonsanPlayer.PlayerStartType.Default);
			}
		}

		private void PlayFileStop() {
			Model.Player.Stop();
		}

		private void PlayFilePause() {
			Model.Player.Pause();
		}

		private void PlayFilePause(bool pause) {
			if(Model.Player.IsPause != pause) {
				Model.Player.Pause();
			}
		}

		private void PlayFileSkip(bool front) {
			long current;
			long satisfied;

			if(Model.Player.IsPause) {
				Model.Player.Pause();
			}
			else {
				current = (long)(MySettings.Instance.SkipSecond * 1000);
				if(!front) {
					current *= -1;
				}

				satisfied = (Model.Player.PlayPosition + current);
				if(satisfied < 0) {
					satisfied = 0;
				}

				if(satisfied < Model.Player.PlayMaxPosition) {
					Model.Player.PlayPosition = satisfied;
				}
			}
		}

		//Seekは別になってます。
		private void PlayFileSeek(long p) {
			Model.Player.PlayPosition = p;
		}

		private void PlayFileSeek(double p) {
			Model.Player.PlayPosition = (long)(Model.Player.PlayMaxPosition * p);
		}

		private void PlayRecordingFileStart(bool begin) {
			string file = null;
			RokuonsanPlayer.PlayerStartType startType;

			if(Model.Capture.CurrentDevice != null) {
				file = Model.Capture.CurrentDevice.RecordingFile;
				if(!String.IsNullOrEmpty(file)) {
					startType = begin ? RokuonsanPlayer.PlayerStartType.Begin : RokuonsanPlayer.PlayerStartType.Chase;
					Model.Player.Start(file, startType);
				}
			}
		}

		private void CreateAudioInputDeviceProfile() {
			int i;
			RokuonsanException exception = null;

			if(!Model.Capture.IsEnabledEdit_All) {
				throw new RokuonsanFormException("現在この操作は出来ません。");
			}

			try {
				Model.Capture.AllStop();
				i = Model.Capture.CreateAudioInputDeviceProfile();

				if(i != 0) {
					MessageBox.Show(this, String.Format("オーディオキャプチャデバイスについて、{0}個のプロファイルを作成しました。", i), MySettings.ApplicationVersionTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else {
					MessageBox.Show(this, "オーディオキャプチャデバイスについてのプロファイルを作成出来ませんでした。", MySettings.ApplicationVersionTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch(RokuonsanException ex) {
				exception = ex;
				throw new RokuonsanFormException("オーディオキャプチャデバイスについてのプロファイル作成に失敗しました。", exception);
			}
		}

		private void CreateVideoCaptureDeviceProfile() {
			int i;
			RokuonsanException exception = null;

			if(!Model.Capture.IsEnabledEdit_All) {
				throw new RokuonsanFormException("現在この操作は出来ません。");
			}

			try {
				Model.Capture.AllStop();
				i = Model.Capture.CreateVideoCaptureDeviceProfile();

				if(i != 0) {
					MessageBox.Show(this, String.Format("ビデオキャプチャデバイスについて、{0}個のプロファイルを作成しました。", i), MySettings.ApplicationVersionTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else {
					MessageBox.Show(this, "ビデオキャプチャデバイスについてのプロファイルを作成出来ませんでした。", MySettings.ApplicationVersionTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch(RokuonsanException ex) {
				exception = ex;
				throw new RokuonsanFormException("ビデオキャプチャデバイスについてのプロファイル作成に失敗しました。", exception);
			}
		}

		private void ShowBalloonTip(string text, Exception err) {
			MyMessage.Err.WriteLog(err);

			try {
				this.notifyIcon1.ShowBalloonTip(3600000,
					MySettings.ApplicationVersionTitle,
					String.Format("{0}\r\n{1}\r\n詳しくは｢Rokuonsan.log｣を参照してください。",
						text,
						err.Message),
					ToolTipIcon.Error);
			}
			catch(ArgumentException) {// null or empty text
			}
		}

		private void ShowBalloonTip(Exception err) {
			MyMessage.Err.WriteLog(err);

			try {
				this.notifyIcon1.ShowBalloonTip(3600000,
					MySettings.ApplicationVersionTitle,
					String.Format("エラーが発生しました。\r\n{0}\r\n詳しくは｢Rokuonsan.log｣を参照してください。",
						err.Message),
					ToolTipIcon.Error);
			}
			catch(ArgumentException) {// null or empty text
			}
		}

		private void ShowBalloonTip(string text) {
			try {
				this.notifyIcon1.ShowBalloonTip(3600000,
					MySettings.ApplicationVersionTitle,
					text,
					ToolTipIcon.Info);
			}
			catch(ArgumentException) {// null or empty text
			}
		}

		private void SwitchRadioWindow() {
			if(_radioWindow == null ||
				_radioWindow.IsDisposed) {
				ShowRadioWindow();
			}
			else if(_radioWindow != null &&
				!_radioWindow.IsDisposed) {
				_radioWindow.Close();
			}
		}

		private void ShowRadioWindow() {
			ContextMenuStrip radioContext = null;
			ToolStripMenuItem radioMenuItem = null;
			IRadioProgramGeterPlugin[] plugins;

			if(_radioWindow == null ||
				_radioWindow.IsDisposed) {
				//Launch RadioWindow.
				this._radioWindow = new RadioWindow();
				this._radioWindow.Icon = this.Icon;

				//RadioViewMode.
				if(this._geterPlugin == null) {
					this._geterPlugin = DorteRa.Core.PluginLoader<IRadioProgramGeterPlugin>.CreatePluginInstanceDirectory();
				}
				plugins = this._geterPlugin;
				for(int i = 0; i < plugins.Length; i++) {
					this._radioWindow.RadioViewModeMenuItems.Add(new RadioWindow.RadioViewModeMenuItem(plugins[i]));
				}

				//DoubleClickMouseAction.
				this._radioWindow.DoubleClickAction = RadioWindow.EnumDoubleClickAction.None;
				this._radioWindow.RadioProgramDoubleClick += new DorteRa.Core.Radio.RadioProgramEventHandler(this.RadioView_ProgramDoubleClick);
				this._radioWindow.RadioScheduleDoubleClick += new DorteRa.Core.Radio.RadioScheduleEventHandler(this.RadioView_ScheduleDoubleClick);
				this._radioWindow.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RadioWindow_FormClosing);

				//RadioViewのContextMenuStrip
				radioContext = this._radioWindow.RadioView.ContextMenuStrip;

				radioContext.Opening += new CancelEventHandler(this.RadioView_ContextMenuStrip_Opening);

				radioMenuItem = new ToolStripMenuItem("スケジュール編集");
				radioMenuItem.Click += new System.EventHandler(this.RadioView_ContextMenuStrip_ScheduleEdit_Click);
				radioContext.Items.Insert(0, radioMenuItem);

				radioMenuItem = new ToolStripMenuItem("スケジュールを削除");
				radioMenuItem.Click += new System.EventHandler(this.RadioView_ContextMenuStrip_ScheduleDelete_Click);
				radioContext.Items.Insert(1, radioMenuItem);

				radioMenuItem = new ToolStripMenuItem("スケジュールの有効無効切り替え");
				radioMenuItem.Click += new System.EventHandler(this.RadioView_ContextMenuStrip_ScheduleEnabled_Click);
				radioContext.Items.Insert(2, radioMenuItem);

				radioMenuItem = new ToolStripMenuItem("予約する");
				radioMenuItem.Click += new System.EventHandler(this.RadioView_ContextMenuStrip_ScheduleAdd_Click);
				radioContext.Items.Insert(3, radioMenuItem);
				radioContext.Items.Insert(4, new ToolStripSeparator());

				//FormSetting.
				MySettings.Instance.RadioFormSetting.Load(this._radioWindow, DorteRa.Core.FormSetting.WindowStateMode.Normal);

				// Item Dimension.
				this._radioWindow.RadioView.ItemWidth = MySettings.Instance.RadioViewItemWidth;
				this._radioWindow.RadioView.ItemHeight = MySettings.Instance.RadioViewItemHeight;

				//Stations.
				this._radioWindow.RadioView.ItemHeight = MySettings.Instance.RadioViewItemHeight;
				foreach(RokuonsanChannel channel in Model.Capture.ChannelList) {
					this._radioWindow.RadioView.Stations.Add(channel.Station);
				}
				Model.Capture.ChannelList.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.ChannelSettingList_ListChanged);

				foreach(RokuonsanSchedulerItem schedule in this._scheduler.Items) {
					this._radioWindow.RadioView.Schedules.Add(schedule.Schedule);
				}
				this._scheduler.Items.ListChanged += new System.ComponentModel.ListChangedEventHandler(this._scheduler_ListChanged);

				//Launch.
				this._radioWindow.Show();
				this._radioWindow.RadioView.ScrollToDateTime(DateTime.Now);
			}
			else {
				if(this._radioWindow.WindowState == FormWindowState.Minimized) {
					this._radioWindow.WindowState = FormWindowState.Normal;
				}

				this._radioWindow.Activate();
			}
		}

		private void RadioWindow_FormClosing(object sender, FormClosingEventArgs e) {
			RadioWindow window = null;
			RadioView view = null;

			window = (RadioWindow)sender;
			view = window.RadioView;

			this.Model.Capture.ChannelList.ListChanged -= new System.ComponentModel.ListChangedEventHandler(this.ChannelSettingList_ListChanged);
			this._scheduler.Items.ListChanged -= new System.ComponentModel.ListChangedEventHandler(this._scheduler_ListChanged);

			//FormSetting.
			MySettings.Instance.RadioFormSetting = new DorteRa.Core.FormSetting(window);

			// Item Dimension.
			MySettings.Instance.RadioViewItemWidth = view.ItemWidth;
			MySettings.Instance.RadioViewItemHeight = view.ItemHeight;
		}

		private void ChannelSettingList_ListChanged(object sender, ListChangedEventArgs e) {
			if(this._radioWindow != null &&
				!this._radioWindow.IsDisposed) {
				switch(e.ListChangedType) {
					case ListChangedType.Reset:
						this._radioWindow.RadioView.Stations.Clear();
						foreach(RokuonsanChannel channel in this.Model.Capture.ChannelList) {
							this._radioWindow.RadioView.Stations.Add(channel.Station);
						}
						break;
					case ListChangedType.ItemDeleted:
						this._radioWindow.RadioView.Stations.RemoveAt(e.NewIndex);
						break;
					default:
						break;
				}
			}
		}

		#region RadioView

		/// <summary>
		/// スケジューラのItems変更イベント
		/// </summary>
		private void _scheduler_ListChanged(object sender, ListChangedEventArgs e) {
			if(this._radioWindow != null &&
				!this._radioWindow.IsDisposed) {
				switch(e.ListChangedType) {
					case ListChangedType.Reset:
						if(this._scheduler.Items.Count == 0) {
							this._radioWindow.RadioView.Schedules.Clear();
						}
						break;
					case ListChangedType.ItemAdded:
						this._radioWindow.RadioView.Schedules.Add(this._scheduler.Items[e.NewIndex].Schedule);
						break;
					case ListChangedType.ItemDeleted:
						this._radioWindow.RadioView.Schedules.Clear();

						foreach(RokuonsanSchedulerItem schedule in this._scheduler.Items) {
							this._radioWindow.RadioView.Schedules.Add(schedule.Schedule);
						}

						break;
					case ListChangedType.ItemMoved:

						break;
					case ListChangedType.ItemChanged: // プロパティ変更通知
						if(e.PropertyDescriptor == null) {
							//すべてのプロパティが変更された場合
							this._radioWindow.RadioView.Schedules.Clear();

							foreach(RokuonsanSchedulerItem schedule in this._scheduler.Items) {
								this._radioWindow.RadioView.Schedules.Add(schedule.Schedule);
							}
						}

						break;
					default:

						break;
				}
			}
		}

		//ContextMenuStrip
		private void RadioView_ContextMenuStrip_Opening(object sender, CancelEventArgs e) {
			RadioView view = null;
			ContextMenuStrip context = null;

			if(this._radioWindow != null &&
				!this._radioWindow.IsDisposed) {
				view = this._radioWindow.RadioView;
				context = view.ContextMenuStrip;

				context.Items[0].Visible = (view.SelectedSchedule != null);
				context.Items[1].Visible = (view.SelectedSchedule != null);
				context.Items[2].Visible = (view.SelectedSchedule != null);
				context.Items[3].Visible = (view.SelectedItem != null);
			}
		}

		//Schedule変更
		private void RadioView_ContextMenuStrip_ScheduleEdit_Click(object sender, EventArgs e) {
			RadioView view = null;
			RokuonsanSchedulerItem schedule = null;

			if(this._radioWindow != null &&
				!this._radioWindow.IsDisposed) {
				view = this._radioWindow.RadioView;

				if(view.SelectedSchedule != null) {
					schedule = (RokuonsanSchedulerItem)view.SelectedSchedule.Tag;
					EditSchedule(schedule);
				}
			}
		}

		//Schedule削除
		private void RadioView_ContextMenuStrip_ScheduleDelete_Click(object sender, EventArgs e) {
			RadioView view = null;
			RokuonsanSchedulerItem schedule = null;

			if(this._radioWindow != null &&
				!this._radioWindow.IsDisposed) {
				view = this._radioWindow.RadioView;

				if(view.SelectedSchedule != null) {
					schedule = (RokuonsanSchedulerItem)view.SelectedSchedule.Tag;
					this._scheduler.Items.Remove(schedule);
				}
			}
		}

		//Scheduleの有効無効
		private void RadioView_ContextMenuStrip_ScheduleEnabled_Click(object sender, EventArgs e) {
			RokuonsanSchedulerItem schedule = null;
			RadioView view = null;

			if(this._radioWindow != null &&
				!this._radioWindow.IsDisposed) {
				view = this._radioWindow.RadioView;

				if(view.SelectedSchedule != null) {
					schedule = (RokuonsanSchedulerItem)view.SelectedSchedule.Tag;
					schedule.Enable = !schedule.Enable;
				}
			}
		}

		//Schedule予約
		private void RadioView_ContextMenuStrip_ScheduleAdd_Click(object sender, EventArgs e) {
			RadioView view = null;

			if(this._radioWindow != null &&
				!this._radioWindow.IsDisposed) {
				view = this._radioWindow.RadioView;

				if(view.SelectedItem != null) {
					AddSchedule(view.SelectedItem);
				}
			}
		}

		#endregion
	}
}
