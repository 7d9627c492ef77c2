/*
 * Runs the main window's lifecycle. At load it builds the model from saved settings, creates the
 * scheduler, key bindings, file list columns and context menu, wires one-way and two-way data
 * bindings, starts two timers and applies the startup preview mode. At closing it asks for
 * confirmation while work is pending, copies the form and model state back into MySettings and
 * writes the profile, settings and schedule files. The window procedure answers close, end-session
 * and power messages by refusing them or changing the after-schedule action while recordings or
 * timers are pending. timer1 keeps the system awake and rereads bindings, timer2 repaints the
 * level meter, and Model_PropertyChanged rereads bindings when the capture or player reports a
 * change.
 */
using RokuonsanCore;
using DorteRa;
using DorteRa.Controls;
using DorteRa.Core;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Rokuonsan
{
	/// <summary>
	/// Form1 の概要の説明をします。
	/// </summary>
	public partial class Form1: System.Windows.Forms.Form
	{
		/// <summary>
		/// Standard Windows close message; WndProc turns it into a minimize when CloseButtonMinimum
		/// is set and _menuCloseFlag is false.
		/// </summary>
		const int WM_CLOSE=0x0010;
		/// <summary>
		/// Power-broadcast event code for resuming from suspend; WndProc uses it to restore the
		/// preview state.
		/// </summary>
		const int PBT_APMRESUMESUSPEND=0x0007;
		/// <summary>
		/// Passed to SetThreadExecutionState in timer1_Tick; it resets the system idle timer on
		/// each call, so sleep is held off only while the ticks keep calling it.
		/// </summary>
		const uint ES_SYSTEM_REQUIRED=0x00000001;

		#region ﾌｨｰﾙﾄﾞ・ﾌﾟﾛﾊﾟﾃｨ
		/// <summary>
		/// Returns the data item of the first row in SelectedRows, or null when nothing is
		/// selected; the break means any further selected rows are ignored.
		/// </summary>
		RokuonsanSchedulerItem SelectScheduleItem
		{
			get
			{
				RokuonsanSchedulerItem r=null;
				foreach(DataGridViewRow row in dataGridView2.SelectedRows)
				{
					r=(RokuonsanSchedulerItem)row.DataBoundItem;
					break;
				}
				return r;
			}
		}

		/// <summary>
		/// The scheduler's current item cast to RokuonsanSchedulerItem, or null when there is none
		/// or it has another type.
		/// </summary>
		public RokuonsanSchedulerItem TimerScheduleItem
		{
			get { return _scheduler.CurrentSchedulerItem as RokuonsanSchedulerItem; }
		}

		/// <summary>
		/// Assigned in Form1_Load and set back to null in Form1_FormClosed after disposal, so any
		/// code that runs after the form has closed sees null.
		/// </summary>
		public RokuonsanModel Model
		{
			get { return _model; }
			set { _model=value; }
		}

		Icon YellowIcon{get { return iconResourceComponent_Yellow.Icon; }}
		Icon RedIcon{get { return iconResourceComponent_Red.Icon; }}
		Icon GreenIcon{get { return iconResourceComponent_Green.Icon; }}
		Icon OrangeIcon{get { return iconResourceComponent_Orange.Icon; }}
		/// <summary>
		/// The executable's associated icon is extracted on first read and cached in _appIcon, so
		/// later reads return the same Icon object.
		/// </summary>
		Icon AppIcon
		{
			get
			{
				if(_appIcon==null)
				{
					_appIcon=ExtractAssociatedIconW(Application.ExecutablePath);
				}
				return _appIcon;
			}
		}


		public Icon NotifyIconIcon
		{
			set
			{
				// Null is ignored so the tray icon always keeps an image.
				if(value!=null)
				{
					notifyIcon1.Icon=value;
				}
			}
			get
			{
				return notifyIcon1.Icon as Icon;
			}
		}

		public string NotifyIconText
		{
			set
			{
				if(String.IsNullOrEmpty(value))
				{
					notifyIcon1.Text=MySettings.ApplicationVersionTitle;
				}else if(value.Length<64){
					notifyIcon1.Text=value;
				}else{
					// The text is cut to 62 characters plus an ellipsis so it stays under the
					// 64-character limit the tray icon text must keep; a null or empty value shows
					// the title instead.
					notifyIcon1.Text=value.Substring(0,62)+"…";
				}
			}
			get
			{
				return notifyIcon1.Text;
			}
		}
		#endregion
		
		#region ｺﾝｽﾄﾗｸﾀ・初期化・終了処理
		/// <summary>
		/// Prepares the window: it builds XML serializers for the three settings types, routes
		/// UI-thread exceptions to Form1_ThreadException, sets the tool strip renderer and the
		/// titles, applies MainFormSetting to the form, and puts the executable's icon on both the
		/// window and the tray.
		/// </summary>
		private void Init()
		{
			try
			{
				// Failure to build the serializers is ignored at this point, so startup continues.
				SettingSerializer.CreateXmlSerializers(new Type[]{typeof(MySettings),typeof(RokuonsanProfile),typeof(SchedulerSetting)});
			}catch(CheckedException){}

			// This handler is attached each time Init runs, so a second call would report each
			// exception twice.
			Application.ThreadException += new ThreadExceptionEventHandler(this.Form1_ThreadException);

			ToolStripManager.Renderer=new ToolStripSystemRendererFixd();

			this.Text=MySettings.ApplicationVersionTitle;
			notifyIcon1.Text=MySettings.ApplicationVersionTitle;

			MySettings.Instance.MainFormSetting.Load(this);

			// AppIcon extracts the icon here on first use; the tray icon and the window then share
			// the cached object.
			Icon icon=AppIcon;
			notifyIcon1.Icon=icon;
			this.Icon=icon;
		}

		/// <summary>
		/// Copies the saved settings into a new model, then builds the scheduler, key bindings and
		/// file list, wires the bindings and change handlers, and starts the timers. The startup
		/// preview comes last, so that its state changes reach controls that are already bound.
		/// </summary>
		private void Form1_Load(object sender, EventArgs e)
		{
			//設定を読み込む。(Form1_FormClosingで保存したもの)
			Model=new RokuonsanModel(this);
			// 既定の保存フォルダは初回起動時に作る
			if(MySettings.Instance.SaveDirectory==MySettings.DefaultSaveDirectory){System.IO.Directory.CreateDirectory(MySettings.DefaultSaveDirectory);}
			Model.Capture.SaveDirectory=MySettings.Instance.SaveDirectory;
			Model.OutputDevice=MySettings.Instance.OutputDevice;
			Model.Capture.OutputRecordingDevice=MySettings.Instance.OutputRecordingDevice;
			Model.Volume=MySettings.Instance.Volume;
			Model.Player.Rate=MySettings.Instance.Rate;
			Model.Capture.ScheduleAction=MySettings.Instance.ScheduleCompleteAction;
			Model.Capture.AddiTunesPlayList=MySettings.Instance.AddiTunes;
			Model.Capture.DefaultiTunesPlayListName=MySettings.Instance.DefaultPlayListName;
			// The four boolean settings are folded into one flag value; with title and artist on
			// this gives Title|Artist, and Non adds nothing to the OR. FormClosing splits the
			// value back into four booleans with bit tests.
			Model.Capture.iTunesTag=(MySettings.Instance.TitleToPlayList?iTunesRegisterTag.Title:iTunesRegisterTag.Non)
				|(MySettings.Instance.AlbumToPlayList?iTunesRegisterTag.Album:iTunesRegisterTag.Non)
				|(MySettings.Instance.ArtistToPlayList?iTunesRegisterTag.Artist:iTunesRegisterTag.Non)
				|(MySettings.Instance.GenreToPlayList?iTunesRegisterTag.Genre:iTunesRegisterTag.Non);
			Model.Capture.GraphErrorStop=MySettings.Instance.GraphErrorStop;
			// The saved lists are appended to whatever the model already holds; only the play
			// modes are cleared before they are added.
			Model.Capture.RecordedFiles.AddRange(MySettings.Instance.RecordedFiles);
			Model.Player.PlayedFiles.AddRange(MySettings.Instance.PlayedFiles);
			Model.Player.MediaFilePlayModes.Clear();
			Model.Player.MediaFilePlayModes.AddRange(MySettings.Instance.MediaFilePlayModes);
			Model.MaxLogCount=MySettings.Instance.MaxLogCount;
			Model.Capture.MaxFileNameLength=MySettings.Instance.MaxFileNameLength;
			Model.Player.NotLogCompletePlayedFile=MySettings.Instance.NotLogCompletePlayedFile;
			Model.Player.ReadWaitSecond=MySettings.Instance.ReadWaitSecond;
			Model.Capture.DeviceChangePreview=MySettings.Instance.DeviceChangePreview;
			// プロファイルは共通の設定の後に読み込む(追加時に共通の設定が反映されるため)
			Model.Capture.LoadProfile(SettingSerializer.Load<RokuonsanProfile>(MySettings.ProfileFilePath));
			// This handler can cancel a close, shutdown, suspend or hibernate that follows a
			// scheduled recording.
			Model.Capture.SchedulableCompleteActioning+=new CancelEventHandler(Model_SchedulableCompleteActioning);

			//スケジューラ
			_scheduler=new RokuonsanScheduler();
			_scheduler.SynchronizingObject=this;
			// Both margins are stored in seconds in the settings; a stored value of 60 gives a
			// one-minute TimeSpan.
			_scheduler.SuspendMargin=TimeSpan.FromSeconds(MySettings.Instance.SuspendMargin);
			_scheduler.Margin=TimeSpan.FromSeconds(MySettings.Instance.TimerMargin);
			_scheduler.Setting=SettingSerializer.Load<SchedulerSetting>(MySettings.ScheduleFilePath);
			_scheduler.SuspendMarginSchedule+=new SchedulerMarginEventHandler<RokuonsanSchedulerItem>(_scheduler_SuspendMarginSchedule);
			_scheduler.MarginSchedule+=new SchedulerMarginEventHandler<RokuonsanSchedulerItem>(_scheduler_MarginSchedule);
			_scheduler.Schedule+=new SchedulerEventHandler<RokuonsanSchedulerItem>(_scheduler_Schedule);
			// The schedule grid's binding source points straight at the scheduler's item list;
			// SelectScheduleItem reads the rows back as RokuonsanSchedulerItem.
			bindingSource2.DataSource=_scheduler.Items;
			_scheduler.Enabled=true;

			//キー割り当て
			_keyBindManager=new KeyBindManager();
			_keyBindManager.Plugins.Add(new NotifyIconListenerPlugin(notifyIcon1,this));
			// Pairs of action key and Japanese display label. The loop below reads them two at a
			// time, so the array must keep an even length, or actions[i+1] runs past the end.
			string[] actions=new string[]{
				"VolumeUp","音量を上げる", "VolumeDown","音量を下げる",
				"Preview","プレビューの切り替え", "PreviewOn","プレビュー開始", "PreviewOff","プレビュー停止",
				"NextProfile","次のプロファイル", "PrevProfile","前のプロファイル",
				"NextCompressor","次のコンプレッサ", "PrevCompressor","前のコンプレッサ",
				"NextChannel","次のチャンネル", "PrevChannel","前のチャンネル",
				"RecordingStart","録音開始", "RecordingStop","録音停止", "AllRecordingStop","全ての録音停止",
				"PlayStop","再生停止", "PlayRecordingFileBegin","追いかけ再生(最初から)", "PlayRecordingFile","追いかけ再生(録音されている位置から)",
				"NextTrack","次のファイルを再生", "PrevTrack","前のファイルを再生", "Pause","一時停止",
				"Active","再生再開またはプレビュー開始", "ActiveChange","一時停止またはプレビューの切り替え",
				"Skip","スキップ", "PrevSkip","戻る", "UpSpeed","再生速度を上げる", "DownSpeed","再生速度を下げる", "InitSpeed","再生速度を元に戻す",
				"Show","メインウィンドゥの表示", "SwitchShow","メインウィンドゥの表示切り替え", "Minimized","メインウィンドゥの最小化",
				"ShowProgram","番組表の表示", "SwitchProgram","番組表の表示切り替え", "Close","終了"};
			for(int i=0;i<actions.Length;i+=2)
			{
				_keyBindManager.BindActions.Add(new KeyBindManager.BindAction(actions[i],actions[i+1],this));
			}
			// Saved bindings name their action by key and their listener by GUID and parameter.
			// They are added as stored, with their enabled flag, and no check is made that the
			// action key exists.
			foreach(KeyBindSetting kbs in MySettings.Instance.KeyBindSettings)
			{
				KeyBindManager.KeyBind kb=new KeyBindManager.KeyBind(kbs.BindActionKey,kbs.ListenerGUID,kbs.ListenerParam);
				kb.Enabled=kbs.Enabled;
				_keyBindManager.KeyBinds.Add(kb);
			}
			_keyBindManager.KeyPressed+=new EventHandler<KeyBindManager.KeyBindEventArgs>(_keyBindManager_KeyPressed);
			// Enabled only after the actions, saved bindings and KeyPressed handler are all in
			// place.
			_keyBindManager.Enabled=true;

			//ファイルリスト
			fileListView1.Columns.Clear();
			// Columns are rebuilt in the order of the saved array. FormClosing fills that array by
			// DisplayIndex, so this load order reproduces the column order the user saw.
			foreach(ColumnSetting cs in MySettings.Instance.ColumnSettings)
			{
				// Tagが0の列はタグ無しとして保存されている。
				ColumnHeader ch=fileListView1.Columns.Add(cs.Name,cs.Text,cs.Width);
				if(cs.Tag!=0){ch.Tag=cs.Tag;}
			}
			fileListView1.SortColumnIndex=MySettings.Instance.FileSortColumnIndex;
			fileListView1.SortOrder=MySettings.Instance.FileSortOrder;
			fileListView1.FilterText=MySettings.Instance.FileFilterText;
			fileListView1.FileFilter=Model.Player.ShowExtensions;
			fileListView1.AllowShowDirectory=MySettings.Instance.ShowFolder;
			fileListView1.AllowMoveDirectory=MySettings.Instance.ShowFolder;
			fileListView1.AllowIncidentalFileMove=MySettings.Instance.IncidentalFileMove;
			try
			{
				fileListView1.WatchDirectory=MySettings.Instance.ViewDirectory;
			}catch(FileListViewException){
				//フォルダが無い場合は表示しない
			}
			UpdateFileListViewColumn();

			// Held in a field so other members can reach this submenu after load. A new
			// ContextMenu is created only when the list has none, so existing items are kept ahead
			// of the added ones.
			_fileListViewMenuItem_ExternalTool=new MenuItem("外部ツール");
			if(fileListView1.ContextMenu==null){fileListView1.ContextMenu=new ContextMenu();}
			fileListView1.ContextMenu.MenuItems.AddRange(new MenuItem[]{
				_fileListViewMenuItem_ExternalTool,
				new MenuItem("-"),
				new MenuItem("再生済みにする",new EventHandler(fileListView1_PlayedFlag_1_Click)),
				new MenuItem("未再生にする",new EventHandler(fileListView1_PlayedFlag_0_Click)),
				new MenuItem("途中まで再生済みにする",new EventHandler(fileListView1_PlayedFlag_2_Click)),
				new MenuItem("フラグを消す",new EventHandler(fileListView1_PlayedFlag_3_Click))});
			fileListView1.ContextMenu.Popup+=new EventHandler(fileListView1_Popup);

			//データバインディング
			Binding b;
			// The tray icon and tray text are bound one-way from the model with
			// DataSourceUpdateMode.Never. The Format handlers turn the state flags into an icon
			// and supply the title when the program text is null.
			b=new Binding("NotifyIconIcon",Model.Capture,"StateType_All",true,DataSourceUpdateMode.Never);
			b.Format+=new ConvertEventHandler(toolStripLabel_Icon_Format);
			this.DataBindings.Add(b);
			b=new Binding("NotifyIconText",Model.Capture.ChannelList,"CurrentRadioProgramText",true,DataSourceUpdateMode.Never);
			b.Format+=new ConvertEventHandler(toolStripLabel_FormText_Format);
			this.DataBindings.Add(b);
			b=new Binding("Text",Model.Capture,"StateType_All",true,DataSourceUpdateMode.Never);
			b.Format+=new ConvertEventHandler(toolStripLabel_State_Format);
			toolStripStatusLabel_State.DataBindings.Add(b);
			// The status label's tooltip follows the scheduler's current item and is cleared when
			// there is none.
			b=new Binding("ToolTipText",_scheduler,"CurrentSchedulerItem",true,DataSourceUpdateMode.Never);
			b.Format+=new ConvertEventHandler(toolStripLabel_NextSchedule_Format);
			toolStripStatusLabel_State.DataBindings.Add(b);
			toolStripStatusLabel_Device.DataBindings.Add("Text",Model.Capture,"CurrentDevice",true,DataSourceUpdateMode.Never);
			// Times are formatted as hh:mm:ss, and the null value "00:00:00" is shown when the
			// source gives null or DBNull.
			toolStripStatusLabel_RecTime.DataBindings.Add("Text",Model.Capture,"CurrentDevice_GraphTime",true,DataSourceUpdateMode.Never,"00:00:00",@"hh\:mm\:ss");
			toolStripLabel_Player_Time.DataBindings.Add("Text",Model.Player,"PlayTime",true,DataSourceUpdateMode.Never,"00:00:00",@"hh\:mm\:ss");
			toolStripLabel_Player_Time_End.DataBindings.Add("Text",Model.Player,"EndTime",true,DataSourceUpdateMode.Never,"00:00:00",@"hh\:mm\:ss");
			b=new Binding("Value",Model.Player,"PlayPositionRate",true,DataSourceUpdateMode.Never);
			b.Format+=new ConvertEventHandler(toolStripLabel_Seek_Value_Format);
			toolStripTrackBar_Player_SeekBar.DataBindings.Add(b);
			// The compressor box is enabled only while the current device is not recording,
			// through the inverting Format handler.
			b=new Binding("Enabled",Model.Capture,"CurrentDevice_IsRecording",true,DataSourceUpdateMode.Never);
			b.Format+=new ConvertEventHandler(Form1_BoolReverse_Format);
			toolStripComboBox_Compressor.DataBindings.Add(b);
			// Each combo box gets its list as DataSource before SelectedItem is bound two-way to
			// the model's current entry, so the selected item can be found in the list. Changes
			// are written back on every property change.
			toolStripComboBox_ProfileList.ComboBox.DataSource=Model.Capture.ProfileSettingList;
			toolStripComboBox_ProfileList.DataBindings.Add("SelectedItem",Model.Capture,"CurrentDevice",true,DataSourceUpdateMode.OnPropertyChanged);
			toolStripComboBox_Compressor.ComboBox.DataSource=Model.Capture.CompressorSettingList;
			toolStripComboBox_Compressor.DataBindings.Add("SelectedItem",Model.Capture,"CurrentDevice_CurrentCompressorSetting",true,DataSourceUpdateMode.OnPropertyChanged);
			toolStripComboBox_Channel.ComboBox.DataSource=Model.Capture.ChannelList;
			toolStripComboBox_Channel.DataBindings.Add("SelectedItem",Model.Capture,"CurrentDevice_CurrentChannel",true,DataSourceUpdateMode.OnPropertyChanged);
			toolStripTrackBar_Volume.DataBindings.Add("Value",Model,"Volume",true,DataSourceUpdateMode.OnPropertyChanged);
			// The backslash makes % a literal, so the number is not multiplied by 100; a volume of
			// 50 shows as 音量 50%.
			toolStripLabel_Volume.DataBindings.Add("Text",Model,"Volume",true,DataSourceUpdateMode.Never,null,"音量 0\\%");
			toolStripTrackBar_Player_Rate.DataBindings.Add("Value",Model.Player,"RateInteger",true,DataSourceUpdateMode.OnPropertyChanged);
			bindableToolStripLabel_Player_Rate.DataBindings.Add("Text",Model.Player,"RateInteger",true,DataSourceUpdateMode.Never,null,"速度 0\\%");
			toolStripTextBoxEx_FileListFilter.DataBindings.Add("Text",fileListView1,"FilterText",true,DataSourceUpdateMode.OnPropertyChanged);
			// Relies on the two-way binding being the last one added to each of these components.
			// For the compressor box the Enabled binding came first, so SelectedItem is still
			// last; adding a binding after it would move the handler to the wrong binding.
			foreach(IBindableComponent c in new IBindableComponent[]{toolStripComboBox_ProfileList,toolStripComboBox_Compressor,toolStripComboBox_Channel,toolStripTrackBar_Volume,toolStripTrackBar_Player_Rate})
			{
				c.DataBindings[c.DataBindings.Count-1].BindingComplete+=new BindingCompleteEventHandler(Form1_ErrorCancel_BindingComplete);
			}
			BindPlayFileTag();
			BindRadioProgram();
			// The capture and the player both report to the same handler, which rereads only the
			// bindings on the changed property.
			Model.Capture.PropertyChanged+=new PropertyChangedEventHandler(Model_PropertyChanged);
			Model.Player.PropertyChanged+=new PropertyChangedEventHandler(Model_PropertyChanged);

			timer1.Start();
			timer2.Start();

			//起動時のプレビュー
			switch(MySettings.Instance.StartupPreviewResumeMode)
			{
				// Resume restores the preview flag saved at the last close or suspend; Preview
				// forces preview on; any other mode leaves it off.
				case PreviewResumeMode.Resume:
					Preview(MySettings.Instance.IsPreview);
					break;
				case PreviewResumeMode.Preview:
					Preview(true);
					break;
			}
		}
		
		/// <summary>
		/// Setting e.Cancel keeps the window open. Cancelling the confirmation returns before
		/// anything is written, while cancelling after a failed save leaves the settings already
		/// updated in memory.
		/// </summary>
		private void Form1_FormClosing(object sender, FormClosingEventArgs e)
		{
			// An exceptional exit returns before any settings are written, so a failed state is
			// not saved over the good file.
			if(MySettings.ExceptionExit)
			{
				//例外的に終了する場合、設定の保存しない
				return;
			}
			#region Vistaシャットダウン阻止
			// Closing while a recording or timer is active needs confirmation; Cancel keeps the
			// window open and saves nothing.
			if(!Model.Capture.GetIsClausable_All())
			{
				// text stays null when closing is refused but neither the recording check nor the
				// timer check matched; concatenating null gives an empty string, so only the
				// question is shown.
				string text=null;
				if(Model.Capture.GetIsRecording_All())
				{
					text="録音中です。\r\n";
				}else if(Model.Capture.GetIsRecordingTimer_All()){
					text="タイマー録音待機中です。\r\n";
				}
				if(DialogResult.OK!=MessageBox.Show(this,text+"このまま終了しますか？",MySettings.ApplicationVersionTitle,MessageBoxButtons.OKCancel,MessageBoxIcon.Information))
				{
					e.Cancel=true;
					return;
				}
			}
			#endregion
			
			//設定を保存する。
			MySettings.Instance.Version=MySettings.ApplicationVersion;
			// Captures the current form state, replacing the object that Init applied at startup.
			MySettings.Instance.MainFormSetting=new DorteRa.Core.FormSetting(this);
			MySettings.Instance.SaveDirectory=Model.Capture.SaveDirectory;
			MySettings.Instance.ViewDirectory=fileListView1.WatchDirectory;
			MySettings.Instance.OutputDevice=Model.OutputDevice;
			MySettings.Instance.OutputRecordingDevice=Model.Capture.OutputRecordingDevice;
			{
				// Sized to the column count. ListView display indexes are distinct and run from 0
				// to Count-1, so every slot gets a value.
				ColumnSetting[] cs=new ColumnSetting[fileListView1.Columns.Count];
				foreach(ColumnHeader ch in fileListView1.Columns)
				{
					// Columns are stored by display position, so the saved array follows the order
					// the user sees; a null Tag is stored as 0.
					cs[ch.DisplayIndex]=new ColumnSetting(ch.Name,ch.Text,ch.Width,ch.Tag==null?0:(int)ch.Tag);
				}
				MySettings.Instance.ColumnSettings=cs;
			}

			{
				// Bindings are copied in list order; i advances with the foreach, so kbs[i]
				// matches the i-th binding.
				KeyBindSetting[] kbs=new KeyBindSetting[_keyBindManager.KeyBinds.Count];
				int i=0;
				foreach(DorteRa.Core.KeyBindManager.KeyBind kb in _keyBindManager.KeyBinds)
				{
					kbs[i]=new KeyBindSetting(kb.Enabled,kb.BindActionKey as string,kb.ListenerGUID,kb.ListenerParam);
					i++;
				}
				
				MySettings.Instance.KeyBindSettings=kbs;
			}
			MySettings.Instance.FileSortColumnIndex=fileListView1.SortColumnIndex;
			MySettings.Instance.FileSortOrder=fileListView1.SortOrder;
			// The filter text is saved only when SaveFileFilterText is set; otherwise an empty
			// string is stored so the next start has no filter.
			MySettings.Instance.FileFilterText=MySettings.Instance.SaveFileFilterText?fileListView1.FilterText:"";
			// With no current device the preview flag is saved as false, so a Resume mode then
			// leaves preview off.
			MySettings.Instance.IsPreview=Model.Capture.CurrentDevice==null?false:Model.Capture.CurrentDevice.IsPreview;
			MySettings.Instance.Volume=Model.Volume;
			MySettings.Instance.Rate=Model.Player.Rate;
			// Unless SaveScheduleAction is set, the action after the schedule is reset to Non so
			// the next start does not shut down or sleep by itself.
			MySettings.Instance.ScheduleCompleteAction=MySettings.Instance.SaveScheduleAction?Model.Capture.ScheduleAction:ScheduleCompleteAction.Non;
			MySettings.Instance.AddiTunes=Model.Capture.AddiTunesPlayList;
			MySettings.Instance.DefaultPlayListName=Model.Capture.DefaultiTunesPlayListName;
			// Each flag is read back by masking; with Title|Genre stored, Title and Genre come out
			// true and Album and Artist false.
			MySettings.Instance.TitleToPlayList=(Model.Capture.iTunesTag & iTunesRegisterTag.Title)==iTunesRegisterTag.Title;
			MySettings.Instance.AlbumToPlayList=(Model.Capture.iTunesTag & iTunesRegisterTag.Album)==iTunesRegisterTag.Album;
			MySettings.Instance.ArtistToPlayList=(Model.Capture.iTunesTag & iTunesRegisterTag.Artist)==iTunesRegisterTag.Artist;
			MySettings.Instance.GenreToPlayList=(Model.Capture.iTunesTag & iTunesRegisterTag.Genre)==iTunesRegisterTag.Genre;
			MySettings.Instance.GraphErrorStop=Model.Capture.GraphErrorStop;
			MySettings.Instance.RecordedFiles=Model.Capture.RecordedFiles.ToArray();
			MySettings.Instance.PlayedFiles=Model.Player.PlayedFiles.ToArray();
			MySettings.Instance.MediaFilePlayModes=Model.Player.MediaFilePlayModes.ToArray();
			MySettings.Instance.MaxLogCount=Model.MaxLogCount;
			MySettings.Instance.MaxFileNameLength=Model.Capture.MaxFileNameLength;
			MySettings.Instance.NotLogCompletePlayedFile=Model.Player.NotLogCompletePlayedFile;
			MySettings.Instance.ReadWaitSecond=Model.Player.ReadWaitSecond;
			MySettings.Instance.DeviceChangePreview=Model.Capture.DeviceChangePreview;

			// The files are written in the order profile, settings, schedule; an exception while
			// writing one skips the ones after it.
			try
			{
				SettingSerializer.Save<RokuonsanProfile>(MySettings.ProfileFilePath,Model.Capture.SaveProfile());
				SettingSerializer.Save<MySettings>(MySettings.SettingsFilePath,MySettings.Instance);
				SettingSerializer.Save<SchedulerSetting>(MySettings.ScheduleFilePath,_scheduler.Setting);
			}catch(SettingSerializerException err){
				// A failed save lets the user cancel the close; choosing OK exits without the
				// settings that failed.
				if(DialogResult.OK!=MessageBox.Show(err.Message+"\r\nこのまま終了しますか?","警告",MessageBoxButtons.OKCancel,MessageBoxIcon.Error))
				{
					e.Cancel=true;
					return;
				}
			}
		}

		/// <summary>
		/// Closes the radio window if it is still open, stops the scheduler and timer1, disposes
		/// the model and hides the tray icon so it is removed from the tray at exit.
		/// </summary>
		private void Form1_FormClosed(object sender, FormClosedEventArgs e)
		{
			if(_radioWindow!=null && !_radioWindow.IsDisposed){_radioWindow.Close();}
			// The scheduler and timer stop before Model is disposed, because timer1_Tick reads
			// Model without checking it for null.
			_scheduler.Enabled=false;
			timer1.Stop();

			// The null check lets this run safely when Model was never set or was already cleared.
			if(Model!=null)
			{
				Model.Dispose();
				Model=null;
			}
			notifyIcon1.Visible=false;
		}
		#endregion

		/// <summary>
		/// Decides whether the after-schedule action may go ahead. It checks first, optionally
		/// shows a countdown dialog, then checks again, because a recording may have begun while
		/// the dialog was open. Setting e.Cancel stops the action; actions other than the four
		/// listed return at once with no check.
		/// </summary>
		private void Model_SchedulableCompleteActioning(object sender, CancelEventArgs e)
		{
			switch(Model.Capture.ScheduleAction)
			{
				case ScheduleCompleteAction.Close:
				case ScheduleCompleteAction.Shutdown:
					//ダイアログを表示して席を外している時(電源ボタン等による)
					if(Module1.IsWindowEnabled(this.Handle.ToInt32())==0)
					{
						// When IsWindowEnabled returns 0 the main window is disabled, as while a
						// modal dialog is open, so a close or shutdown is cancelled; the break
						// skips the pending-work check.
						e.Cancel=true;
						ShowBalloonTip("録音を完了しましたが、ダイアログを表示して作業中である事が予想されるので終了をキャンセルします。");
						break;
					}
					//録音中または録音待機中の場合
					if(!Model.Capture.GetIsClausable_All())
					{
						e.Cancel=true;
						ShowBalloonTip("録音を完了しましたが、他の録音タスクが存在するので終了をキャンセルします。");
					}
					break;
				case ScheduleCompleteAction.Suspend:
				case ScheduleCompleteAction.Hibernate:
					//録音中または録音待機中の場合
					if(!Model.Capture.GetIsSuspendable_All())
					{
						e.Cancel=true;
						ShowBalloonTip("録音を完了しましたが、他の録音タスクが存在するのでサスペンドをキャンセルします。");
						break;
					}
					break;
				default:
					// Any other action needs no check or confirmation, so the handler leaves at
					// once and the action is not cancelled.
					return;
			}
			// A cancel from the first check ends here, without a dialog.
			if(e.Cancel)
			{
				return;
			}

			string message=null;
			#region 事前確認メッセージ
			// A wait of zero or less skips the dialog entirely and goes straight to the second
			// check.
			int ScheduleWaitSecond=MySettings.Instance.ScheduleActionWaitSecond;
			if(ScheduleWaitSecond>0)
			{
				message="録音が完了しました。\r\n";
				switch(Model.Capture.ScheduleAction)
				{
					case ScheduleCompleteAction.Close:
						message+="このまま録音さんを終了しますか？";
						break;
					case ScheduleCompleteAction.Shutdown:
						message+="このままWindowsをシャットダウンしますか？";
						break;
					case ScheduleCompleteAction.Suspend:
						message+="このままサスペンドしますか？";
						break;
					case ScheduleCompleteAction.Hibernate:
						message+="このまま休止状態に移行しますか？";
						break;
				}
				// The wait is given in milliseconds and the dialog times out with OK, so with
				// ScheduleWaitSecond 30 the action goes ahead after 30000 ms unless Cancel is
				// pressed.
				if(DialogResult.Cancel==TimerMessageBox.Show(this,ScheduleWaitSecond*1000,DialogResult.OK,message,MyMessage.ApplicationVersionTitle,MessageBoxIcon.Information))
				{
					e.Cancel=true;
					return;
				}
			}
			#endregion
			//再度、録音が開始されているかもしれない
			switch(Model.Capture.ScheduleAction)
			{
				case ScheduleCompleteAction.Close:
				case ScheduleCompleteAction.Shutdown:
					//録音中または録音待機中の場合
					if(!Model.Capture.GetIsClausable_All())
					{
						e.Cancel=true;
						ShowBalloonTip("録音を完了しましたが、他の録音タスクが存在するので終了をキャンセルします。");
					}
					break;
				case ScheduleCompleteAction.Suspend:
				case ScheduleCompleteAction.Hibernate:
					//録音中または録音待機中の場合
					if(!Model.Capture.GetIsSuspendable_All())
					{
						e.Cancel=true;
						ShowBalloonTip("録音を完了しましたが、他の録音タスクが存在するのでサスペンドをキャンセルします。");
						break;
					}
					break;
			}
		}

		/// <summary>
		/// UIスレッドの例外をキャッチします。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Form1_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			MyThreadException(e.Exception,false);
		}

		/// <summary>
		/// Hands the exception to MySettings.MyThreadException, passing !balloon as its second
		/// argument. When that returns true and balloon is set, the error is also shown as a tray
		/// balloon. The result is passed back to the caller unchanged.
		/// </summary>
		private bool MyThreadException(Exception err,bool balloon)
		{
			bool r;
			if(MySettings.MyThreadException(err,!balloon))
			{
				if(balloon)
				{
					ShowBalloonTip(err);
				}
				r=true;
			}else{
				r=false;
			}
			return r;
		}



		/// <summary>
		/// Stores the time between process start and the first showing of the window in
		/// MySettings.StartedTime.
		/// </summary>
		private void Form1_Shown(object sender, EventArgs e)
		{
			//アプリケーション起動時間計測
			DateTime sp=System.Diagnostics.Process.GetCurrentProcess().StartTime;
			MySettings.StartedTime=DateTime.Now - sp;
		}
		private void Form1_Resize(object sender, System.EventArgs e)
		{
			//最小化したら非表示にする
			if(this.WindowState==FormWindowState.Minimized)
			{
				// A minimized window is hidden, which leaves only the tray icon.
				Visible=false;
			}
		}
		/// <summary>
		/// On each tick it first keeps the system awake when needed, then rereads the time,
		/// program, combo box selection and seek bindings from their sources.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			//スリープしないオプション
			bool playPreview=Model.Player.IsPlay;
			if(Model.Capture.CurrentDevice != null)
			{
				playPreview|=Model.Capture.CurrentDevice.IsPreview;
			}
			// Sleep is blocked while recording is pending, and also during playback or preview
			// when GuardPreviewSuspend is set.
			if(!Model.Capture.GetIsSuspendable_All() || (MySettings.Instance.GuardPreviewSuspend && playPreview))
			{
				//Vistaのスリープ防止
				Module1.SetThreadExecutionState(ES_SYSTEM_REQUIRED);
			}

			// 表示をデータソースの現在値で更新します。
			if(toolStripStatusLabel_RecTime.DataBindings.Count>0)
			{
				// Each of these labels has exactly one binding, added in Form1_Load; the count
				// checks cover a label that has none.
				toolStripStatusLabel_RecTime.DataBindings[0].ReadValue();
			}
			if(toolStripLabel_Player_Time.DataBindings.Count>0)
			{
				toolStripLabel_Player_Time.DataBindings[0].ReadValue();
			}
			if(toolStripLabel_Player_Time_End.DataBindings.Count>0)
			{
				toolStripLabel_Player_Time_End.DataBindings[0].ReadValue();
			}
			foreach(Binding b in toolStripStatusLabel_CurrentProgram.DataBindings)
			{
				b.ReadValue();
			}
			// 選択中のプロファイル、コンプレッサ、チャンネル(Monoのバインディングはモデルの変更通知を受けないので読み直す)。
			// 開いている間は選択を妨げないよう読み直さない。
			foreach(ToolStripComboBoxEx c in new ToolStripComboBoxEx[]{toolStripComboBox_ProfileList,toolStripComboBox_Compressor,toolStripComboBox_Channel})
			{
				if(!c.DroppedDown && c.DataBindings["SelectedItem"]!=null)
				{
					c.DataBindings["SelectedItem"].ReadValue();
				}
			}
			// While _suspendSeek is true the seek bar keeps its own value instead of being reset
			// from PlayPositionRate.
			if(!_suspendSeek && toolStripTrackBar_Player_SeekBar.DataBindings.Count>0)
			{
				toolStripTrackBar_Player_SeekBar.DataBindings[0].ReadValue();
			}
		}
		private void timer2_Tick(object sender, System.EventArgs e)
		{
			//ステータスバーのレベルメーターを書き換えます。
			toolStripStatusLabel_LeveMeter.Invalidate();
		}
		/// <summary>
		/// Paints a black background, then one lane per peak of the current device, each with a bar
		/// up to Level, a white line at LevelRate and a red line at MaxLevel. With no model, no
		/// device or no peaks, only the background is drawn.
		/// </summary>
		private void toolStripStatusLabel_LeveMeter_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			float tab;
			Graphics g=null;
			CaptureGraphBase.Peak[] peaks=null;
			g=e.Graphics;
			RectangleF rect=toolStripStatusLabel_LeveMeter.ContentRectangle;
			// The width and height are reduced by one so the fill stays inside the label's content
			// area.
			rect.Width-=1;
			rect.Height-=1;
			g.FillRectangle(Brushes.Black,rect);
			if(Model!=null && Model.Capture.CurrentDevice!= null)
			{
				peaks=Model.Capture.CurrentDevice.GetCurrentPeak();
				if(peaks!=null && peaks.Length>0)
				{
					int lane=0;
					foreach(CaptureGraphBase.Peak peak in peaks)
					{
						RectangleF localRect=rect;
						// Each peak gets its own horizontal lane of equal height with a 1-pixel
						// gap above and below; with two peaks and a height of 20 the lanes start
						// at y 1 and 11, each 8 high.
						localRect.Height=rect.Height/(float)peaks.Length;
						localRect.Y=localRect.Height*(float)lane;
						lane++;
						localRect.Y++;
						localRect.Height-=2;

						// Level, LevelRate and MaxLevel are used as fractions of the width, so 1.0
						// fills the full meter.
						localRect.Width=(float)(rect.Width*peak.Level);
						g.FillRectangle(Brushes.GreenYellow,localRect);

						tab=(float)(rect.Width*peak.LevelRate);
						g.DrawLine(Pens.White,tab,localRect.Top,tab,localRect.Bottom);
						
						tab=(float)(rect.Width*peak.MaxLevel);
						g.DrawLine(Pens.Red,tab,localRect.Top,tab,localRect.Bottom);
					}
				}
			}
		}
		
		#region KeyBind関係
		/// <summary>
		/// Intercepts close, end-session and power messages. Cases that return skip base.WndProc; a
		/// case that breaks falls through to the default handling.
		/// </summary>
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			string message=null;
			switch(m.Msg)
			{
				case WM_CLOSE:
					//最小化
					if(!_menuCloseFlag && MySettings.Instance.CloseButtonMinimum)
					{
						// Minimizing raises Form1_Resize, which hides the window, so the close
						// button leaves the program running in the tray.
						WindowState=FormWindowState.Minimized;
						return;
					}
					break;
				// When nothing blocks closing, the case breaks and base.WndProc gives the default
				// reply.
				case NativeMethods.WM_QUERYENDSESSION:
					//連続録音がない？
					if(!Model.Capture.GetIsClausable_All())
					{
						// A zero result to WM_QUERYENDSESSION asks Windows not to end the session;
						// the method returns before base.WndProc so the default reply cannot
						// overwrite it.
						m.Result=(IntPtr)0;
						if(Model.Capture.GetIsRecording_All())
						{
							message="録音中です。現在シャットダウン出来ません。\r\nシャットダウンする場合、録音を終了してください。\r\n";
						}else if(Model.Capture.GetIsRecordingTimer_All()){
							message="録音準備中です。現在シャットダウン出来ません。\r\nシャットダウンする場合、タイマーを削除してください。\r\n";
						}else{
							message="現在シャットダウン出来ません。\r\n";
						}
						// With AutoSetScheduleActionShutdown on, a refused shutdown is turned into
						// a shutdown once recording finishes.
						if(MySettings.Instance.AutoSetScheduleActionShutdown && Model.Capture.ScheduleAction!=ScheduleCompleteAction.Shutdown)
						{
							Model.Capture.ScheduleAction=ScheduleCompleteAction.Shutdown;
							message+="スケジュール後動作をシャットダウン移行に設定しました。";
						}
						ShowBalloonTip(message);
						return;
					}
					break;
				case NativeMethods.WM_POWERBROADCAST:
					//サスペンドの問い合わせ時
					if(m.WParam.ToInt32()==NativeMethods.PBT_APMQUERYSUSPEND)
					{
						//サスペンドの連続録音がない？
						message=null;
						if(!Model.Capture.GetIsSuspendable_All())
						{
							// Returning a nonzero result other than TRUE from a
							// PBT_APMQUERYSUSPEND query denies the suspend request, so sleep is
							// refused while a recording or a non-suspendable timer exists.
							m.Result=(IntPtr)0x424D5144;
							if(Model.Capture.GetIsRecording_All())
							{
								message="録音中です。現在サスペンド出来ません。\r\nサスペンドする場合、録音を終了してください。\r\n";
							}else if(Model.Capture.GetIsRecordingTimer_All()){
								message="録音準備中です。現在サスペンド出来ません。\r\nサスペンドする場合、タイマーを削除してください。\r\n";
							}else{
								message="現在サスペンド出来ません。\r\n";
							}
						}
						// The auto-setting is applied on every suspend query, whether or not the
						// suspend was refused. message may still be null here, and += on null
						// yields just the appended text.
						switch(MySettings.Instance.AutoSetScheduleActionSuspend)
						{
							case AutoSetScheduleActionSuspendMode.Suspend:
								if(Model.Capture.ScheduleAction!=ScheduleCompleteAction.Suspend)
								{
									Model.Capture.ScheduleAction=ScheduleCompleteAction.Suspend;
									message+="スケジュール後動作を省電力モード移行に設定しました。";
								}
								break;
							case AutoSetScheduleActionSuspendMode.Hibernate:
								if(Model.Capture.ScheduleAction!=ScheduleCompleteAction.Hibernate)
								{
									Model.Capture.ScheduleAction=ScheduleCompleteAction.Hibernate;
									message+="スケジュール後動作を休止状態移行に設定しました。";
								}
								break;
						}
						// A query that was allowed and needed no change of action leaves message
						// null, so no balloon appears.
						if(!String.IsNullOrEmpty(message))
						{
							ShowBalloonTip(message);
						}
					}else if((int)m.WParam==NativeMethods.PBT_APMSUSPEND){
						//サスペンドに入るとき
						switch(MySettings.Instance.AutoSetScheduleActionSuspend)
						{
							case AutoSetScheduleActionSuspendMode.Suspend:
								if(Model.Capture.ScheduleAction!=ScheduleCompleteAction.Suspend)
								{
									Model.Capture.ScheduleAction=ScheduleCompleteAction.Suspend;
									ShowBalloonTip("スケジュール後動作を省電力モード移行に設定しました。");
								}
								break;
							case AutoSetScheduleActionSuspendMode.Hibernate:
								if(Model.Capture.ScheduleAction!=ScheduleCompleteAction.Hibernate)
								{
									Model.Capture.ScheduleAction=ScheduleCompleteAction.Hibernate;
									ShowBalloonTip("スケジュール後動作を休止状態移行に設定しました。");
								}
								break;
						}
						// The preview state is stored before the graphs stop, so that on resume
						// the Resume mode can restore it.
						MySettings.Instance.IsPreview=Model.Capture.CurrentDevice==null?false:Model.Capture.CurrentDevice.IsPreview;
						try
						{
							// Errors while stopping the graphs are reported rather than rethrown,
							// so the message handling still returns normally.
							Model.Capture.AllStopGraph();
						}catch(CheckedException err_sgr){
							MyMessage.Err.Message(err_sgr);
						}
					}else if((int)m.WParam==PBT_APMRESUMESUSPEND){
						//サスペンドから復帰後プレビュー状態や、その他状態を復帰前と同じにします。
						switch(MySettings.Instance.SuspendPreviewResumeMode)
						{
							case PreviewResumeMode.Resume:
								// Resume restores the preview state saved at suspend; Preview
								// always turns preview on; other modes leave it off.
								Preview(MySettings.Instance.IsPreview);
								break;
							case PreviewResumeMode.Preview:
								Preview(true);
								break;
						}
					}
					// Every power broadcast is handled here and returns without calling
					// base.WndProc, so the result set above is the one Windows receives.
					return;

			}
			base.WndProc(ref m);
		}

		#endregion
		#region ה--TabControl1[1] タブ制御
		void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Tab 0 shows the file list; any other tab shows the schedule grid.
			if(tabControl1.SelectedIndex==0)
			{
				fileListView1.Visible=true;
				dataGridView2.Visible=false;
			}else{
				fileListView1.Visible=false;
				dataGridView2.Visible=true;
			}
		}
		#endregion
		#region ה--ToolStipLabel 変換ｲﾍﾞﾝﾄ
		/// <summary>
		/// Builds the tooltip text from the scheduler's current item. With no item the value
		/// becomes null, which clears the tooltip.
		/// </summary>
		private void toolStripLabel_NextSchedule_Format(object sender, System.Windows.Forms.ConvertEventArgs e)
		{
			RokuonsanSchedulerItem item=e.Value as RokuonsanSchedulerItem;
			e.Value=null;
			if(item!=null)
			{
				TimeSpan length=item.Length;
				DateTime dt=item.Next;
				e.Value=string.Format("次回予約\r\nタイトル\t:{0}\r\n次回\t:{1}\r\n時間\t:{2}",item.Title,dt,length);
			}
		}

		private void toolStripLabel_Icon_Format(object sender, System.Windows.Forms.ConvertEventArgs e)
		{
			// The checks run from lowest to highest priority, and each later match overwrites the
			// earlier one, so Recording (red) wins over StartTimer (orange), SuspendTimer (yellow)
			// and Preview (green).
			RokuonsanModelStateType state=(RokuonsanModelStateType)e.Value;
			// With no state flag set, the application icon is kept.
			e.Value=AppIcon;
			if((state & RokuonsanModelStateType.Preview)!=0)
			{
				e.Value=GreenIcon;
			}
			if((state & RokuonsanModelStateType.SuspendTimer)!=0)
			{
				e.Value=YellowIcon;
			}
			if((state & RokuonsanModelStateType.StartTimer)!=0)
			{
				e.Value=OrangeIcon;
			}
			if((state & RokuonsanModelStateType.Recording)!=0)
			{
				e.Value=RedIcon;
			}
		}

		private void toolStripLabel_FormText_Format(object sender, System.Windows.Forms.ConvertEventArgs e)
		{
			// A null program text becomes the title. NotifyIconText would also show the title for
			// an empty string, so only null needs replacing here.
			if(null==e.Value){e.Value=MySettings.ApplicationVersionTitle;}
		}

		private void toolStripLabel_State_Format(object sender, System.Windows.Forms.ConvertEventArgs e)
		{
			// The later checks have higher priority, so with both StopTimer and Recording set the
			// label reads as recording.
			string s=null;
			RokuonsanModelStateType state=(RokuonsanModelStateType)e.Value;
			// With no state flag set, the label shows the standby text.
			s="スタンバイ";
			if((state & RokuonsanModelStateType.SuspendTimer)!=0)
			{
				s="予約待機中(サスペンド可)";
			}
			if((state & RokuonsanModelStateType.StartTimer)!=0)
			{
				s="予約待機中";
			}
			if((state & RokuonsanModelStateType.StopTimer)!=0)
			{
				s="予約録音中";
			}
			if((state & RokuonsanModelStateType.Recording)!=0)
			{
				s="録音中";
			}
			e.Value=s;
		}



		private void toolStripLabel_Seek_Value_Format(object sender, System.Windows.Forms.ConvertEventArgs e)
		{
			// The source value is a fraction of the track length; with a maximum of 1000, 0.25
			// gives 250, and values above 1 are clamped to the maximum.
			// TrackBar.Valueはintなので、intにして渡す(Monoのバインディングはdoubleを変換しない)
			e.Value=(int)(toolStripTrackBar_Player_SeekBar.Maximum*(double)e.Value);

			if((int)e.Value > toolStripTrackBar_Player_SeekBar.Maximum)
			{
				e.Value=toolStripTrackBar_Player_SeekBar.Maximum;
			}
		}

		/// <summary>
		/// Inverts the bound bool, so the compressor box's Enabled is the opposite of
		/// CurrentDevice_IsRecording.
		/// </summary>
		private void Form1_BoolReverse_Format(object sender, System.Windows.Forms.ConvertEventArgs e)
		{
			e.Value=!(bool)e.Value;
		}
		#endregion
		#region ה--Form1 W32 反映時の例外のキャンセル
		/// <summary>
		/// バインディングの例外をMyThreadExceptionメソッドで捌く
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Form1_ErrorCancel_BindingComplete(object sender, System.Windows.Forms.BindingCompleteEventArgs e)
		{
			// After a failed write to the data source that MyThreadException handled, the control
			// is reloaded from the source so it does not show a value that was never stored.
			if(e.BindingCompleteState==BindingCompleteState.Exception
				 && MyThreadException(e.Exception,false)
				 && e.BindingCompleteContext==BindingCompleteContext.DataSourceUpdate)
			{
				e.Binding.ReadValue();
			}
		}
		/// <summary>
		/// Mono の Binding はデータソースの PropertyChanged を受けないので、変わったプロパティに結んだ表示を読み直します。
		/// (音量は Model に結んでいますが、通知は Capture の Volume から来ます)
		/// </summary>
		private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Gathers the form itself and every bindable item on the six tool strips. A bindable
			// item placed anywhere else is not refreshed by this handler.
			System.Collections.Generic.List<IBindableComponent> components=new System.Collections.Generic.List<IBindableComponent>();
			components.Add(this);
			foreach(ToolStrip ts in new ToolStrip[]{toolStrip1,toolStrip2,toolStrip3,toolStrip4,toolStrip5,statusStrip1})
			{
				foreach(ToolStripItem item in ts.Items)
				{
					if(item is IBindableComponent){components.Add((IBindableComponent)item);}
				}
			}
			foreach(IBindableComponent c in components)
			{
				// 一覧から消えた項目をコンボボックスの CurrencyManager がまだ受けていない間 (位置が一覧の外) は読み直さない。
				// Mono ではずれた位置で選択を変えて落ちる。一覧の変更の後の通知かタイマーで読み直す
				ComboBox cb=(c as ToolStripComboBox)?.ComboBox;
				// cm is null when the component is not a combo box or has no DataSource; otherwise
				// it is the CurrencyManager that the combo box uses for its list.
				CurrencyManager cm=cb?.DataSource==null?null:(CurrencyManager)cb.BindingContext[cb.DataSource];
				if(cm!=null && cm.Position>=cm.Count){continue;}
				foreach(Binding b in c.DataBindings)
				{
					// A null or empty property name rereads every binding on the component.
					// Otherwise only bindings whose source field matches are reread; a Volume
					// change, for example, rereads the volume track bar and its label.
					if(string.IsNullOrEmpty(e.PropertyName) || b.BindingMemberInfo.BindingField==e.PropertyName){b.ReadValue();}
				}
			}
		}
		#endregion

		#region イベント
		private void notifyIcon1_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		private void notifyIcon1_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Module1.IsWindowEnabled(this.Handle.ToInt32());
		}
		#endregion
	}
}
