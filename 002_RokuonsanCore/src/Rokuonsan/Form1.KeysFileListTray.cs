/*
 * Handles the main form's hotkeys, file list view, task tray menu and toolbar buttons, and routes
 * each one to form methods on the partial class. Hotkey actions arrive as string keys and are
 * dispatched by a chain of comparisons, while tray and toolbar clicks call the same methods
 * directly. The file list's detail columns depend on shared state: UpdateFileListViewColumn stores
 * column-to-detail pairs in fileListView1.Tag, and the file-initialize handler reads them back,
 * queries shell details on the calling thread, then hands the results to FileInitializeInvoker
 * through BeginInvoke. The external-tool, tray and device menus are cleared and rebuilt each time
 * they open, so they mirror the current Model.Capture and Model.Player state.
 */
using System;
using DorteRa;
using Microsoft.Win32;

namespace Rokuonsan
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Runs for every bound key press and maps the bind's action key to one form command. A key
		/// that matches no branch does nothing. Any exception thrown by the chosen command is
		/// passed to MyThreadException with true instead of escaping the event.
		/// </summary>
		private void _keyBindManager_KeyPressed(object sender, DorteRa.Core.KeyBindManager.KeyBindEventArgs e)
		{
			string bindValue = null;
			try
			{
				// Key presses are acted on only while Module1.IsWindowEnabled returns nonzero for
				// this form's handle. The tray menu's Opening handler uses the same gate.
				if (Module1.IsWindowEnabled(this.Handle.ToInt32()) != 0)
				{
					// The as-cast yields null for a non-string action key, and null matches none
					// of the string comparisons below, so such a bind is ignored.
					bindValue = (e.KeyBind.BindActionKey as string);
					if (bindValue == "VolumeUp")
					{
						// Volume changes in steps of 5. The tray's VolumeUp and VolumeDown items
						// use the same step.
						this.AddVolume(5);
					}
					else if (bindValue == "VolumeDown")
					{
						this.AddVolume(-5);
					}
					else if (bindValue == "Preview")
					{
						// The parameterless Preview toggles. PreviewOn and PreviewOff below force
						// a state by passing true or false.
						this.Preview();
					}
					else if (bindValue == "PreviewOn")
					{
						this.Preview(true);
					}
					else if (bindValue == "PreviewOff")
					{
						this.Preview(false);
					}
					else if (bindValue == "NextProfile")
					{
						this.ProfileMove(true);
					}
					else if (bindValue == "PrevProfile")
					{
						this.ProfileMove(false);
					}
					else if (bindValue == "NextCompressor")
					{
						this.CompressorMove(true);
					}
					else if (bindValue == "PrevCompressor")
					{
						this.CompressorMove(false);
					}
					else if (bindValue == "NextChannel")
					{
						this.FavoriteChannelMove(true);
					}
					else if (bindValue == "PrevChannel")
					{
						this.FavoriteChannelMove(false);
					}
					else if (bindValue == "RecordingStart")
					{
						this.RecStart();
					}
					else if (bindValue == "RecordingStop")
					{
						this.RecStop();
					}
					else if (bindValue == "AllRecordingStop")
					{
						this.AllRecStop();
					}
					else if (bindValue == "PlayStop")
					{
						this.PlayFileStop();
					}
					else if (bindValue == "PlayRecordingFileBegin")
					{
						// True and false select the two tray variants, BeginPlay and MaxPlay,
						// which call this same method with the same arguments.
						this.PlayRecordingFileStart(true);
					}
					else if (bindValue == "PlayRecordingFile")
					{
						this.PlayRecordingFileStart(false);
					}
					else if (bindValue == "NextTrack")
					{
						this.NextTrack(true);
					}
					else if (bindValue == "PrevTrack")
					{
						this.NextTrack(false);
					}
					else if (bindValue == "Pause")
					{
						this.PlayFilePause();
					}
					else if (bindValue == "Active")
					{
						// "Active" never toggles. While the player is playing it calls
						// PlayFilePause(false); otherwise it forces preview on.
						if (Model.Player.IsPlay)
						{
							this.PlayFilePause(false);
						}
						else
						{
							this.Preview(true);
						}
					}
					else if (bindValue == "ActiveChange")
					{
						// "ActiveChange" is the toggling counterpart of "Active". It calls the
						// parameterless pause or preview overloads, depending on whether the
						// player is playing.
						if (Model.Player.IsPlay)
						{
							this.PlayFilePause();
						}
						else
						{
							this.Preview();
						}
					}
					else if (bindValue == "Skip")
					{
						this.PlayFileSkip(true);
					}
					else if (bindValue == "PrevSkip")
					{
						this.PlayFileSkip(false);
					}
					else if (bindValue == "UpSpeed")
					{
						// Playback speed moves in steps of 5. InitSpeed below resets it through
						// PlayFileInitSpeed.
						this.PlayFileAddSpeed(5);
					}
					else if (bindValue == "DownSpeed")
					{
						this.PlayFileAddSpeed(-5);
					}
					else if (bindValue == "InitSpeed")
					{
						this.PlayFileInitSpeed();
					}
					else if (bindValue == "Show")
					{
						this.ShowMainWindow();
					}
					else if (bindValue == "SwitchShow")
					{
						this.SwitchMainWindow();
					}
					else if (bindValue == "Minimized")
					{
						this.MinimizedMainwindow();
					}
					else if (bindValue == "ShowProgram")
					{
						this.ShowRadioWindow();
					}
					else if (bindValue == "SwitchProgram")
					{
						this.SwitchRadioWindow();
					}
					else if (bindValue == "Close")
					{
						this.CloseMainWindow();
					}
				}
			}
			catch (Exception ex)
			{
				this.MyThreadException(ex, true);
			}
		}
		/// <summary>
		/// Records which list columns show shell details. Each column whose Tag is set contributes
		/// a pair of its index and its Tag as an int. The list is stored in fileListView1.Tag,
		/// where fileListView1_FileInitialize reads it back. Call this before items are
		/// initialized: if the Tag list is missing, no detail columns get filled.
		/// </summary>
		private void UpdateFileListViewColumn()
		{
			System.Windows.Forms.ColumnHeader ch = null;
			System.Collections.Generic.List<DorteRa.Core.Pair<int, int>> tagColumns = new System.Collections.Generic.List<DorteRa.Core.Pair<int, int>>();
			foreach (System.Windows.Forms.ColumnHeader loopVariable in this.fileListView1.Columns)
			{
				ch = loopVariable;
				if (ch.Tag != null)
				{
					// The Tag is unboxed with a direct cast, so a column Tag that is not a boxed
					// int throws InvalidCastException here. For example, a column at index 3 whose
					// Tag is 27 becomes the pair (3, 27).
					tagColumns.Add(new DorteRa.Core.Pair<int,int>(ch.Index, (int)ch.Tag));
				}
			}
			// The list replaces the previous one as a whole. A handler already holding the old
			// list keeps using it.
			this.fileListView1.Tag = tagColumns;
			this.fileListView1.UpdateList();
		}
		/// <summary>
		/// Applies detail texts produced on another thread to a list item and must run on the UI
		/// thread. Each pair's First is a subitem index and Second is its text.
		/// </summary>
		private void FileInitializeInvoker(DorteRa.Controls.FileListView.FileChangedEventArgs e, System.Collections.Generic.List<DorteRa.Core.Pair<int, string>> typeNames)
		{
			DorteRa.Core.Pair<int, string> pair = null;
			// An item whose ListView is null is left untouched, including its Tag.
			if (e.Item.ListView != null)
			{
				System.DateTime datetime;
				foreach (DorteRa.Core.Pair<int, string> loopVariable in typeNames)
				{
					pair = loopVariable;
					// Pads the subitem collection so the target index exists. For example, with 2
					// subitems and pair.First equal to 4, three empty subitems are added, giving a
					// count of 5.
					while (e.Item.SubItems.Count < (pair.First + 1))
					{
						e.Item.SubItems.Add(new System.Windows.Forms.ListViewItem.ListViewSubItem());
					}
					// Text is assigned only when it differs, so unchanged details do not rewrite
					// the cell.
					if (e.Item.SubItems[pair.First].Text != pair.Second)
					{
						e.Item.SubItems[pair.First].Text = pair.Second;
					}
				}
				// The item's last-write time is stored in its Tag. If reading it throws
				// IOException, the previous Tag is kept.
				System.IO.FileInfo fi = new System.IO.FileInfo(e.Item.Path);
				try
				{
					datetime = fi.LastWriteTime;
					e.Item.Tag = datetime;
				}
				catch (System.IO.IOException)
				{
				}
			}
		}
		/// <summary>
		/// Builds the subitem texts by calling GetDetailsOf once per stored column pair, using the
		/// pair's second value as the shell detail number. The slow shell queries therefore run on
		/// the calling thread, and only the UI update is marshalled.
		/// </summary>
		private void fileListView1_FileInitialize(object sender, DorteRa.Controls.FileListView.FileChangedEventArgs e)
		{
			System.Collections.Generic.List<DorteRa.Core.Pair<int, string>> typeNames = new System.Collections.Generic.List<DorteRa.Core.Pair<int, string>>();
			// UpdateFileListViewColumnで設定した、列の位置とシェルの詳細情報の番号の組
			System.Collections.Generic.List<DorteRa.Core.Pair<int, int>> tagColumns = this.fileListView1.Tag as System.Collections.Generic.List<DorteRa.Core.Pair<int, int>>;
			// When UpdateFileListViewColumn has not run, the list stays empty and the invoker only
			// refreshes the item's Tag.
			if (tagColumns != null)
			{
				foreach (DorteRa.Core.Pair<int, int> pair in tagColumns)
				{
					typeNames.Add(new DorteRa.Core.Pair<int, string>(pair.First, this.GetDetailsOf(e.Item.Path, pair.Second)));
				}
			}
			// ファイル監視のスレッドから呼ばれるので、UIスレッドで反映します。
			this.BeginInvoke(new FileInitializeInvokeHandler(this.FileInitializeInvoker), e, typeNames);
		}
		/// <summary>
		/// A changed file goes through the same path as a new one: all detail columns are
		/// re-queried and re-applied.
		/// </summary>
		private void fileListView1_FileChanged(object sender, DorteRa.Controls.FileListView.FileChangedEventArgs e)
		{
			this.fileListView1_FileInitialize(sender, e);
		}
		/// <summary>
		/// シェル(Shell.Application)のFolder.GetDetailsOfでファイルの詳細情報を取得します。シェルが無い場合は代役(stubs/Shell)に聞きます。
		/// </summary>
		private string GetDetailsOf(string path, int column)
		{
			// The shell is late-bound through reflection, so the same member calls work on both
			// the COM object and the stub type.
			System.Type shellType = null;
			try
			{
				// Type.GetTypeFromProgID returns null when the ProgID is not registered, which
				// also leads to the stub below.
				shellType = System.Type.GetTypeFromProgID("Shell.Application");
			}
			catch (System.NotImplementedException)
			{
				// COMの無い環境(Mono)ではProgIDを引けない
			}
			if (shellType == null)
			{
				// The stub type must expose NameSpace, ParseName and GetDetailsOf with compatible
				// parameters, because they are invoked by name.
				shellType = typeof(ShellStub.Shell);
			}
			// A new shell instance is created on every call, which happens once per detail column
			// per file.
			object shell = System.Activator.CreateInstance(shellType);
			// NameSpace takes the directory part and ParseName the file-name part. The two
			// together locate the item inside that folder.
			object folder = shellType.InvokeMember("NameSpace", System.Reflection.BindingFlags.InvokeMethod, null, shell, new object[] { System.IO.Path.GetDirectoryName(path) });
			object item = folder.GetType().InvokeMember("ParseName", System.Reflection.BindingFlags.InvokeMethod, null, folder, new object[] { System.IO.Path.GetFileName(path) });
			// The detail is returned only if it is a string. Any other result type becomes null.
			return folder.GetType().InvokeMember("GetDetailsOf", System.Reflection.BindingFlags.InvokeMethod, null, folder, new object[] { item, column }) as string;
		}
		/// <summary>
		/// Plays the first selected entry that is not a directory and stops there. Setting Cancel
		/// marks the open as handled. If only directories are selected, Cancel keeps its incoming
		/// value.
		/// </summary>
		private void fileListView1_OpenFile(object sender, System.ComponentModel.CancelEventArgs e)
		{
			foreach (DorteRa.Controls.FileListView.FileListViewItem item in this.fileListView1.SelectedItems)
			{
				if (!item.IsDirectory)
				{
					this.PlayFileStart(item.Path);
					e.Cancel = true;
					break;
				}
			}
		}
		/// <summary>
		/// Rebuilds the external-tool submenu each time the popup opens. The Clear call keeps
		/// entries from piling up. The submenu is disabled when no tools are configured, and each
		/// item carries its setting in Tag for the click handler.
		/// </summary>
		private void fileListView1_Popup(object sender, System.EventArgs e)
		{
			System.Windows.Forms.MenuItem mi = null;
			RokuonsanCore.ExternalToolSetting externalTool = null;
			this._fileListViewMenuItem_ExternalTool.MenuItems.Clear();
			this._fileListViewMenuItem_ExternalTool.Enabled = (Model.Capture.ExternalToolSettingList.Count != 0);
			foreach (RokuonsanCore.ExternalToolSetting loopVariable in Model.Capture.ExternalToolSettingList)
			{
				externalTool = loopVariable;
				mi = this._fileListViewMenuItem_ExternalTool.MenuItems.Add(externalTool.Title);
				mi.Tag = externalTool;
				mi.Click += new System.EventHandler(this.fileListView1_ExternalTool_Click);
			}
		}
		private void fileListView1_ExternalTool_Click(object sender, System.EventArgs e)
		{
			// Reads back the setting stored by the popup handler. The cast throws if the sender is
			// not a MenuItem or its Tag is not an ExternalToolSetting.
			RokuonsanCore.ExternalToolSetting externalTool = (RokuonsanCore.ExternalToolSetting)((System.Windows.Forms.MenuItem)sender).Tag;
			foreach (DorteRa.Controls.FileListView.FileListViewItem loopVariable in this.fileListView1.SelectedFileItems)
			{
				DorteRa.Controls.FileListView.FileListViewItem item = loopVariable;
				// The tool runs once for each selected file item, in selection order, with false
				// as the second argument.
				externalTool.Execute(item.Path, false);
			}
		}
		/// <summary>
		/// Writes flag 1 on every selected file. The handlers below write 0 and 2 the same way.
		/// </summary>
		private void fileListView1_PlayedFlag_1_Click(object sender, System.EventArgs e)
		{
			foreach (DorteRa.Controls.FileListView.FileListViewItem loopVariable in this.fileListView1.SelectedFileItems)
			{
				DorteRa.Controls.FileListView.FileListViewItem item = loopVariable;
				this.SetPlayedCheck(item.Path, 1);
			}
		}
		private void fileListView1_PlayedFlag_0_Click(object sender, System.EventArgs e)
		{
			foreach (DorteRa.Controls.FileListView.FileListViewItem loopVariable in this.fileListView1.SelectedFileItems)
			{
				DorteRa.Controls.FileListView.FileListViewItem item = loopVariable;
				this.SetPlayedCheck(item.Path, 0);
			}
		}
		private void fileListView1_PlayedFlag_2_Click(object sender, System.EventArgs e)
		{
			foreach (DorteRa.Controls.FileListView.FileListViewItem loopVariable in this.fileListView1.SelectedFileItems)
			{
				DorteRa.Controls.FileListView.FileListViewItem item = loopVariable;
				this.SetPlayedCheck(item.Path, 2);
			}
		}
		/// <summary>
		/// Unlike its siblings, this handler writes no number; it clears the flag cell through
		/// ResetFileFlag.
		/// </summary>
		private void fileListView1_PlayedFlag_3_Click(object sender, System.EventArgs e)
		{
			foreach (DorteRa.Controls.FileListView.FileListViewItem loopVariable in this.fileListView1.SelectedFileItems)
			{
				DorteRa.Controls.FileListView.FileListViewItem item = loopVariable;
				this.ResetFileFlag(item.Path);
			}
		}
		/// <summary>
		/// 再生フラグをファイル一覧のフラグ列に設定します。
		/// </summary>
		private void SetPlayedCheck(string path, int flag)
		{
			// The column is looked up by its Name key "Flag". If no such column exists, the method
			// returns without changing anything.
			System.Windows.Forms.ColumnHeader flagColumn = this.fileListView1.Columns["Flag"];
			if (flagColumn == null)
			{
				return;
			}
			// Every item whose Path is exactly equal to the given path is updated, not just the
			// first match.
			foreach (DorteRa.Controls.FileListView.FileListViewItem item in this.fileListView1.Items)
			{
				if (item.Path == path)
				{
					// Pads subitems up to the flag column's index, just as FileInitializeInvoker
					// does.
					while (item.SubItems.Count < (flagColumn.Index + 1))
					{
						item.SubItems.Add(new System.Windows.Forms.ListViewItem.ListViewSubItem());
					}
					// Any negative flag clears the cell. For example, 2 writes "2", and -1 writes
					// an empty string.
					item.SubItems[flagColumn.Index].Text = (flag < 0) ? "" : flag.ToString();
				}
			}
		}
		/// <summary>
		/// 再生フラグを消去します。
		/// </summary>
		private void ResetFileFlag(string path)
		{
			// -1 is the value SetPlayedCheck turns into an empty cell.
			this.SetPlayedCheck(path, -1);
		}
		private void toolStripMenuItem_TaskTray_Bangumi_Click(object sender, System.EventArgs e)
		{
			this.ShowRadioWindow();
		}
		/// <summary>
		/// Switches profiles through SetCurrentProfile using the scheduler stored in the item's
		/// Tag. Senders of other types and items with other Tags are ignored.
		/// </summary>
		private void toolStripMenuItem_Profile_Click(object sender, System.EventArgs e)
		{
			RokuonsanCore.RokuonsanDevice_Scheduler mObj = null;
			System.Windows.Forms.ToolStripMenuItem menuItem = null;
			menuItem = (sender as System.Windows.Forms.ToolStripMenuItem);
			if (menuItem != null)
			{
				mObj = (menuItem.Tag as RokuonsanCore.RokuonsanDevice_Scheduler);
				if (mObj != null)
				{
					this.SetCurrentProfile(mObj);
				}
			}
		}
		/// <summary>
		/// Refreshes every tray menu state just before the menu shows. When the window gate used by
		/// the hotkey handler fails, the menu is cancelled instead.
		/// </summary>
		private void contextMenuStrip_TaskTray_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			RokuonsanCore.RokuonsanDevice device = null;
			System.Windows.Forms.ToolStripMenuItem menuItem = null;
			if (Module1.IsWindowEnabled(this.Handle.ToInt32()) == 0)
			{
				e.Cancel = true;
				return;
			}
			// Each state below checks CurrentDevice for null first. With no device, each of these
			// items ends up disabled and unchecked, except the Preview item's Checked state.
			this.toolStripMenuItem_TaskTray_Preview.Enabled = Model.Capture.CurrentDevice != null;
			this.toolStripMenuItem_TaskTray_Preview.Checked = (Model.Capture.CurrentDevice != null && Model.Capture.CurrentDevice.IsPreview);
			this.toolStripMenuItem1_TaskTray_Rec.Checked = (Model.Capture.CurrentDevice != null && Model.Capture.CurrentDevice.IsRecording);
			this.toolStripMenuItem1_TaskTray_Rec.Enabled = (Model.Capture.CurrentDevice != null && Model.Capture.CurrentDevice.IsEnabledAction);
			this.toolStripMenuItem_TaskTray_TagRec.Enabled = (Model.Capture.CurrentDevice != null && Model.Capture.CurrentDevice.IsEnabledAction);
			this.toolStripMenuItem_TaskTray_TimerRec.Checked = (Model.Capture.CurrentDevice != null && Model.Capture.CurrentDevice.IsRecordingTimer);
			this.toolStripMenuItem_TaskTray_TimerRec.Enabled = (Model.Capture.CurrentDevice != null && Model.Capture.CurrentDevice.IsEnabledEditRecordingTimer);
			this.toolStripMenuItem_TaskTray_RecStop.Enabled = (Model.Capture.CurrentDevice != null && Model.Capture.CurrentDevice.IsRecording);
			
			// The profile list is rebuilt from ProfileSettingList. The entry that is the same
			// object as the current device is checked.
			this.toolStripMenuItem_TaskTray_Profile.DropDownItems.Clear();
			device = Model.Capture.CurrentDevice;
			foreach (RokuonsanCore.RokuonsanDevice_Scheduler mObj in Model.Capture.ProfileSettingList)
			{
				menuItem = new System.Windows.Forms.ToolStripMenuItem();
				menuItem.Text = mObj.CurrentProfileSetting.Title;
				menuItem.Tag = mObj;
				menuItem.Click += new System.EventHandler(this.toolStripMenuItem_Profile_Click);
				if (mObj == device)
				{
					menuItem.Checked = true;
				}
				this.toolStripMenuItem_TaskTray_Profile.DropDownItems.Add(menuItem);
			}
			this.toolStripMenuItem_TaskTray_Channel.Enabled = (Model.Capture.CurrentDevice != null && Model.Capture.CurrentDevice.IsEnabledTuning);
			if (this.toolStripMenuItem_TaskTray_Channel.Enabled)
			{
				// The channel submenu is filled only when the device allows tuning. When tuning is
				// not allowed, its previous items are left as they were.
				this.CreateChannelMenu(this.toolStripMenuItem_TaskTray_Channel.DropDownItems);
			}
			// Audio modes can be changed only while the current device is not recording.
			this.toolStripMenuItem_Audio.Enabled = (Model.Capture.CurrentDevice != null && !Model.Capture.CurrentDevice.IsRecording);
			if (this.toolStripMenuItem_Audio.Enabled)
			{
				try
				{
					RokuonsanCore.AudioMode mode = Model.Capture.CurrentDevice.GetTVAudioMode();
					RokuonsanCore.AudioMode availableMode = Model.Capture.CurrentDevice.GetAvailableTVAudioModes();
					// A mode is selectable if it is either currently available or supported by the
					// hardware.
					RokuonsanCore.AudioMode hardwareSupportedMode = (availableMode | Model.Capture.CurrentDevice.GetHardwareSupportedTVAudioModes());
					// Checked shows the current mode, and each flag is tested separately, so
					// several items can be checked at once.
					this.toolStripMenuItem_Mono.Checked = ((mode & RokuonsanCore.AudioMode.MONO) > 0);
					this.toolStripMenuItem_Stereo.Checked = ((mode & RokuonsanCore.AudioMode.STEREO) > 0);
					this.toolStripMenuItem_Language1.Checked = ((mode & RokuonsanCore.AudioMode.LANG_A) > 0);
					this.toolStripMenuItem_Language2.Checked = ((mode & RokuonsanCore.AudioMode.LANG_B) > 0);
					this.toolStripMenuItem_Language3.Checked = ((mode & RokuonsanCore.AudioMode.LANG_C) > 0);

					// Red text marks modes the hardware may support but that are not available
					// right now. For example, if available is STEREO and hardware is MONO|STEREO,
					// Mono is enabled but red, and Stereo is black.
					this.toolStripMenuItem_Mono.ForeColor = ((availableMode & RokuonsanCore.AudioMode.MONO) > 0 ? System.Drawing.Color.Black : System.Drawing.Color.Red);
					this.toolStripMenuItem_Stereo.ForeColor = ((availableMode & RokuonsanCore.AudioMode.STEREO) > 0 ? System.Drawing.Color.Black : System.Drawing.Color.Red);
					this.toolStripMenuItem_Language1.ForeColor = ((availableMode & RokuonsanCore.AudioMode.LANG_A) > 0 ? System.Drawing.Color.Black : System.Drawing.Color.Red);
					this.toolStripMenuItem_Language2.ForeColor = ((availableMode & RokuonsanCore.AudioMode.LANG_B) > 0 ? System.Drawing.Color.Black : System.Drawing.Color.Red);
					this.toolStripMenuItem_Language3.ForeColor = ((availableMode & RokuonsanCore.AudioMode.LANG_C) > 0 ? System.Drawing.Color.Black : System.Drawing.Color.Red);

					this.toolStripMenuItem_Mono.Enabled = ((hardwareSupportedMode & RokuonsanCore.AudioMode.MONO) > 0);
					this.toolStripMenuItem_Stereo.Enabled = ((hardwareSupportedMode & RokuonsanCore.AudioMode.STEREO) > 0);
					this.toolStripMenuItem_Language1.Enabled = ((hardwareSupportedMode & RokuonsanCore.AudioMode.LANG_A) > 0);
					this.toolStripMenuItem_Language2.Enabled = ((hardwareSupportedMode & RokuonsanCore.AudioMode.LANG_B) > 0);
					this.toolStripMenuItem_Language3.Enabled = ((hardwareSupportedMode & RokuonsanCore.AudioMode.LANG_C) > 0);
				}
				catch (RokuonsanCore.RokuonsanException)
				{
					// Any RokuonsanException while reading modes disables the whole audio submenu.
					// Items already updated before the failure keep their new state.
					this.toolStripMenuItem_Audio.Enabled = false;
				}
			}
			// The play item is enabled only while recording. It is checked when the player's file
			// is the one currently being recorded.
			this.toolStripMenuItem_TaskTray_Player_Play.Enabled = (Model.Capture.CurrentDevice != null && Model.Capture.CurrentDevice.IsRecording);
			if (this.toolStripMenuItem_TaskTray_Player_Play.Enabled)
			{
				this.toolStripMenuItem_TaskTray_Player_Play.Checked = (Model.Capture.CurrentDevice.IsRecording && (Model.Capture.CurrentDevice.RecordingFile == Model.Player.PlayFile));
			}
			else
			{
				this.toolStripMenuItem_TaskTray_Player_Play.Checked = false;
			}
			this.toolStripMenuItem_TaskTray_Player_Pause.Enabled = Model.Player.IsPlay;
			this.toolStripMenuItem_TaskTray_Player_Pause.Checked = Model.Player.IsPause;
			this.toolStripMenuItem_TaskTray_Player_Skip.Enabled = Model.Player.IsPlay;
			this.toolStripMenuItem_TaskTray_Player_Stop.Enabled = Model.Player.IsPlay;

			// All schedule-action checks are cleared first, so a value not listed in the switch
			// leaves none of them checked.
			this.toolStripMenuItem_TaskTray_ScheduleAction_Non.Checked = false;
			this.toolStripMenuItem_TaskTray_ScheduleAction_Shutdown.Checked = false;
			this.toolStripMenuItem_TaskTray_ScheduleAction_Suspend.Checked = false;
			this.toolStripMenuItem_TaskTray_ScheduleAction_Hibernate.Checked = false;
			this.toolStripMenuItem_TaskTray_ScheduleAction_Close.Checked = false;
			switch (Model.Capture.ScheduleAction)
			{
				case RokuonsanCore.ScheduleCompleteAction.Non:
					this.toolStripMenuItem_TaskTray_ScheduleAction_Non.Checked = true;
					break;
				case RokuonsanCore.ScheduleCompleteAction.Close:
					this.toolStripMenuItem_TaskTray_ScheduleAction_Close.Checked = true;
					break;
				case RokuonsanCore.ScheduleCompleteAction.Shutdown:
					this.toolStripMenuItem_TaskTray_ScheduleAction_Shutdown.Checked = true;
					break;
				case RokuonsanCore.ScheduleCompleteAction.Suspend:
					this.toolStripMenuItem_TaskTray_ScheduleAction_Suspend.Checked = true;
					break;
				case RokuonsanCore.ScheduleCompleteAction.Hibernate:
					this.toolStripMenuItem_TaskTray_ScheduleAction_Hibernate.Checked = true;
					break;
			}
			// The played-file and recorded-file history submenus are refreshed last, from the
			// player's and capture's lists.
			this.SetLogMenu(this.toolStripMenuItem_TaskTray_PlayedFiles, Model.Player.PlayedFiles);
			this.SetLogMenu(this.toolStripMenuItem_TaskTray_RecordedFiles, Model.Capture.RecordedFiles);
		}
		private void toolStripMenuItem_TaskTray_Preview_Click(object sender, System.EventArgs e)
		{
			this.Preview();
		}
		private void toolStripMenuItem1_TaskTray_Rec_Click(object sender, System.EventArgs e)
		{
			this.RecStart();
		}
		private void toolStripMenuItem_TaskTray_AllRecStop_Click(object sender, System.EventArgs e)
		{
			this.AllRecStop();
		}
		private void toolStripMenuItem_TaskTray_TagRec_Click(object sender, System.EventArgs e)
		{
			this.TagRecStart();
		}
		private void toolStripMenuItem_TaskTray_TimerRec_Click(object sender, System.EventArgs e)
		{
			this.TimerRec();
		}
		private void toolStripMenuItem_TaskTray_RecStop_Click(object sender, System.EventArgs e)
		{
			this.RecStop();
		}
		private void toolStripMenuItem_VolumeUp_Click(object sender, System.EventArgs e)
		{
			this.AddVolume(5);
		}
		private void toolStripMenuItem_VolumeDown_Click(object sender, System.EventArgs e)
		{
			this.AddVolume(-5);
		}
		private void toolStripMenuItem_Mono_Click(object sender, System.EventArgs e)
		{
			// The audio handlers silently do nothing when there is no current device.
			if (Model.Capture.CurrentDevice != null)
			{
				Model.Capture.CurrentDevice.SetStereo(false);
			}
		}
		private void toolStripMenuItem_Stereo_Click(object sender, System.EventArgs e)
		{
			if (Model.Capture.CurrentDevice != null)
			{
				Model.Capture.CurrentDevice.SetStereo(true);
			}
		}
		private void toolStripMenuItem_Language1_Click(object sender, System.EventArgs e)
		{
			if (Model.Capture.CurrentDevice != null)
			{
				// Language1 through Language3 map to the indexes 0, 1 and 2.
				Model.Capture.CurrentDevice.SetLanguage(0);
			}
		}
		private void toolStripMenuItem_Language2_Click(object sender, System.EventArgs e)
		{
			if (Model.Capture.CurrentDevice != null)
			{
				Model.Capture.CurrentDevice.SetLanguage(1);
			}
		}
		private void toolStripMenuItem_Language3_Click(object sender, System.EventArgs e)
		{
			if (Model.Capture.CurrentDevice != null)
			{
				Model.Capture.CurrentDevice.SetLanguage(2);
			}
		}
		private void toolStripMenuItem_TaskTray_Option_Click(object sender, System.EventArgs e)
		{
			this.ShowOptionDialog();
		}
		private void toolStripMenuItem_TaskTray_Quit_Click(object sender, System.EventArgs e)
		{
			this.CloseMainWindow();
		}
		private void toolStripMenuItem_TaskTray_Player_Play_Click(object sender, System.EventArgs e)
		{
		}
		private void toolStripMenuItem_TaskTray_Player_BeginPlay_Click(object sender, System.EventArgs e)
		{
			this.PlayRecordingFileStart(true);
		}
		private void toolStripMenuItem_TaskTray_Player_MaxPlay_Click(object sender, System.EventArgs e)
		{
			this.PlayRecordingFileStart(false);
		}
		private void toolStripMenuItem_TaskTray_Player_Pause_Click(object sender, System.EventArgs e)
		{
			this.PlayFilePause();
		}
		private void toolStripMenuItem_TaskTray_Player_Skip_Click(object sender, System.EventArgs e)
		{
			this.PlayFileSkip(true);
		}
		private void toolStripMenuItem_TaskTray_Player_Stop_Click(object sender, System.EventArgs e)
		{
			this.PlayFileStop();
		}
		private void toolStripMenuItem_TaskTray_ScheduleAction_Non_Click(object sender, System.EventArgs e)
		{
			// The chosen action is stored on Model.Capture, and the tray's Opening handler reads
			// it back to place the check mark.
			Model.Capture.ScheduleAction = RokuonsanCore.ScheduleCompleteAction.Non;
		}
		private void toolStripMenuItem_TaskTray_ScheduleAction_Close_Click(object sender, System.EventArgs e)
		{
			Model.Capture.ScheduleAction = RokuonsanCore.ScheduleCompleteAction.Close;
		}
		private void toolStripMenuItem_TaskTray_ScheduleAction_Shutdown_Click(object sender, System.EventArgs e)
		{
			Model.Capture.ScheduleAction = RokuonsanCore.ScheduleCompleteAction.Shutdown;
		}
		private void toolStripMenuItem_TaskTray_ScheduleAction_Suspend_Click(object sender, System.EventArgs e)
		{
			Model.Capture.ScheduleAction = RokuonsanCore.ScheduleCompleteAction.Suspend;
		}
		private void toolStripMenuItem_TaskTray_ScheduleAction_Hibernate_Click(object sender, System.EventArgs e)
		{
			Model.Capture.ScheduleAction = RokuonsanCore.ScheduleCompleteAction.Hibernate;
		}
		private void toolStripMenuItem_TaskTray_MainWindow_Click(object sender, System.EventArgs e)
		{
			this.ShowMainWindow();
		}
		private void toolStripButton_View_Click(object sender, System.EventArgs e)
		{
			this.Preview();
		}
		private void toolStripButton_Rec_Click(object sender, System.EventArgs e)
		{
			this.RecStart();
		}
		private void toolStripButton_TagRec_Click(object sender, System.EventArgs e)
		{
			this.TagRecStart();
		}
		private void toolStripButton_TimerRec_Click(object sender, System.EventArgs e)
		{
			this.TimerRec();
		}
		private void toolStripButton_RecStop_Click(object sender, System.EventArgs e)
		{
			this.RecStop();
		}
		private void toolStripButton_AllRecStop_Click(object sender, System.EventArgs e)
		{
			this.AllRecStop();
		}
		/// <summary>
		/// Fills the given collection with one entry per profile scheduler. It throws
		/// ArgumentNullException when the collection is null and clears the collection before
		/// adding.
		/// </summary>
		private void CreateDeviceMenu(System.Windows.Forms.ToolStripItemCollection collection)
		{
			System.Windows.Forms.ToolStripMenuItem mnu;
			RokuonsanCore.RokuonsanDevice_Scheduler mObj;
			
			if (collection == null) throw new ArgumentNullException("collection");
			collection.Clear();
			foreach (RokuonsanCore.RokuonsanDevice_Scheduler loopVariable in Model.Capture.ProfileSettingList)
			{
				mObj = loopVariable;
				mnu = new System.Windows.Forms.ToolStripMenuItem();
				mnu.Text = mObj.CurrentProfileSetting.Title;
				// Long titles are cut to 50 characters plus an ellipsis. For example, a
				// 60-character title becomes 51 characters.
				if (mnu.Text.Length > 50)
				{
					mnu.Text = mnu.Text.Substring(0,50) + "…";
				}				
				mnu.Tag = mObj;
				mnu.Click += new System.EventHandler(this.toolStripMenuItem_Device_Click);
				mnu.ToolTipText = mObj.CurrentProfileSetting.CaptureDeviceName;
				if (mObj == Model.Capture.CurrentDevice)
				{
					mnu.Checked = true;
				}
				// The color checks run in order and each later match overwrites the earlier one.
				// The priority is therefore Recording (red), then StartTimer (orange), then
				// SuspendTimer (yellow), then Preview (green-yellow). For example, a
				// Preview|Recording state shows red.
				if ((mObj.StateType & RokuonsanCore.RokuonsanModelStateType.Preview) == RokuonsanCore.RokuonsanModelStateType.Preview)
				{
					mnu.ForeColor = System.Drawing.Color.GreenYellow;
				}
				if ((mObj.StateType & RokuonsanCore.RokuonsanModelStateType.SuspendTimer) == RokuonsanCore.RokuonsanModelStateType.SuspendTimer)
				{
					mnu.ForeColor = System.Drawing.Color.Yellow;
				}
				if ((mObj.StateType & RokuonsanCore.RokuonsanModelStateType.StartTimer) == RokuonsanCore.RokuonsanModelStateType.StartTimer)
				{
					mnu.ForeColor = System.Drawing.Color.Orange;
				}
				if ((mObj.StateType & RokuonsanCore.RokuonsanModelStateType.Recording) == RokuonsanCore.RokuonsanModelStateType.Recording)
				{
					mnu.ForeColor = System.Drawing.Color.Red;
				}
				collection.Add(mnu);
			}
		}
		/// <summary>
		/// Unlike the tray's profile click, this handler assigns Model.Capture.CurrentDevice
		/// directly rather than going through SetCurrentProfile.
		/// </summary>
		private void toolStripMenuItem_Device_Click(object sender, System.EventArgs e)
		{
			RokuonsanCore.RokuonsanDevice_Scheduler mObj;
			System.Windows.Forms.ToolStripMenuItem menuItem = null;
			mObj = null;
			menuItem = sender as System.Windows.Forms.ToolStripMenuItem;
			if (menuItem != null)
			{
				mObj = (menuItem.Tag as RokuonsanCore.RokuonsanDevice_Scheduler);
				if (mObj != null)
				{
					Model.Capture.CurrentDevice = mObj;
				}
			}
		}
		private void toolStripButton_ChannelEdit_Click(object sender, System.EventArgs e)
		{
			TunerDialog frm = null;
			// Without a current device this throws RokuonsanFormException instead of opening the
			// dialog.
			if (Model.Capture.CurrentDevice == null)
			{
				throw new RokuonsanFormException("デバイスがありません。");
			}
			// The dialog is shown modally, owned by this form, and disposed when it closes.
			using (frm = new TunerDialog(Model.Capture, Model.Capture.CurrentDevice))
			{
				frm.ShowDialog(this);
			}
		}
		private void bindableToolStripButton_ChannelPrev_Click(object sender, System.EventArgs e)
		{
			this.FavoriteChannelMove(false);
		}
		private void bindableToolStripButton_ChannelNext_Click(object sender, System.EventArgs e)
		{
			this.FavoriteChannelMove(true);
		}
		private void toolStripButton_ChannelMode_Click(object sender, System.EventArgs e)
		{
			this.SwitchChannelMode();
		}
		/// <summary>
		/// The device list is rebuilt on every opening, so the check mark and state colors always
		/// match the moment the menu is opened.
		/// </summary>
		private void toolStripDropDownButton_Device_DropDownOpening(object sender, System.EventArgs e)
		{
			this.CreateDeviceMenu(this.toolStripDropDownButton_Device.DropDownItems);
		}
	}
}
