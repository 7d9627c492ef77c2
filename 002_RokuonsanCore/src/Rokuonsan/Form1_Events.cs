/*
 * Event handlers for the main form's tool strips, menus, player controls and status label, all
 * reading and writing the shared Model (capture device, channel list, player) and
 * MySettings.Instance. Drop-down menus whose content depends on hardware or state are rebuilt or
 * re-checked in their DropDownOpening handlers, and the matching Click handlers read the chosen
 * value back from each item's Tag and write it to the model. The output device menus keep their
 * first two fixed items and append one entry per audio renderer through AddOutputDeviceMenuItems.
 * The player tag label is rebound whenever the displayed tag kind changes, and its Format handler
 * leaves the raw text in the label's Tag, which the copy and search commands read.
 */
using System;
using System.Windows.Forms;
using DorteRa.Controls;
using DorteRa.Core.Radio;
using RokuonsanCore;
using DorteRa.Core.Lyrics;

namespace Rokuonsan
{
	public partial class Form1
	{

		/// <summary>
		/// Rebuilds the channel list every time the drop-down opens, so the entries reflect the
		/// current device and the current program text.
		/// </summary>
		private void toolStripDropDownButton_Channel_DropDownOpening(object sender,EventArgs e)
		{
			CreateChannelMenu(((ToolStripDropDownItem)toolStripDropDownButton_Channel).DropDownItems);
		}

		/// <summary>
		/// Clears the collection and, only when a device is selected and it is a tuner, adds one
		/// checkable item per channel the tuner can receive; otherwise the menu is left empty. A
		/// null collection throws ArgumentNullException.
		/// </summary>
		private void CreateChannelMenu(ToolStripItemCollection collection)
		{
			ToolStripMenuItem _tsmi = null;
			RokuonsanChannel _channel = null;
			RokuonsanChannel _current = null;

			if(collection == null)
				throw new ArgumentNullException("collection");
			collection.Clear();

			if(Model.Capture.CurrentDevice != null
				&&(Model.Capture.CurrentDevice.Tuner.IsTuner))
			{
				_current = Model.Capture.CurrentDevice.CurrentChannel;
				foreach(RokuonsanChannel _item in Model.Capture.ChannelList)
				{
					// A channel is kept only when every bit of its TunerMode is also in the
					// tuner's AvailableTunerMode: with modes A|B against available A, (A|B)&A
					// gives A, which differs from A|B, so the channel is skipped.
					if((_item.TunerMode & Model.Capture.CurrentDevice.Tuner.AvailableTunerMode) == _item.TunerMode)
					{
						_tsmi = new ToolStripMenuItem();
						_tsmi.Text = _item.CurrentRadioProgramText;
						// Long program text is cut to its first 50 characters plus an ellipsis, so
						// a 60-character title shows as 51 characters; the fuller information
						// stays in the tool tip.
						if(_tsmi.Text.Length > 50)
							_tsmi.Text = _tsmi.Text.Substring(0,50) + "…";
						// The channel object is stored in Tag so the click handler can tell which
						// channel was picked.
						_tsmi.Tag = _item;
						_tsmi.Click += new EventHandler(toolStripMenuItem_Channel_Click);

						_tsmi.ToolTipText = _item.CurrentRadioProgramInfoText;

						// Reference comparison against the device's current channel decides which
						// item is checked.
						if(_item == _current)
							_tsmi.Checked = true;

						collection.Add(_tsmi);
					}
				}
			}
		}

		/// <summary>
		/// Switches the device to the channel stored in the clicked item's Tag; with no device, or
		/// an item whose Tag is not a channel, nothing happens.
		/// </summary>
		private void toolStripMenuItem_Channel_Click(object sender,EventArgs e)
		{
			RokuonsanChannel _channel = null;
			ToolStripMenuItem _tsmi = null;
			
			if(Model.Capture.CurrentDevice != null)
			{
				_tsmi = sender as ToolStripMenuItem;
				if(_tsmi != null)
				{
					_channel = _tsmi.Tag as RokuonsanChannel;
					if(_channel != null)
					{
						Model.Capture.CurrentDevice.CurrentChannel = _channel;
					}
				}
			}
		}

		/// <summary>
		/// Refreshes the five audio mode items each time the menu opens: Checked reflects the mode
		/// in use, the text color the modes available now, and Enabled the modes either available
		/// now or supported by the hardware.
		/// </summary>
		private void toolStripDropDownButton_AudioMode_DropDownOpening(object sender,EventArgs e)
		{
			AudioMode _enable = AudioMode.NON;
			AudioMode _nowMode = AudioMode.NON;
			AudioMode _tvMode = AudioMode.NON;

			if(Model.Capture.CurrentDevice != null)
			{
				try
				{
					_nowMode = Model.Capture.CurrentDevice.GetTVAudioMode();
					_enable = Model.Capture.CurrentDevice.GetAvailableTVAudioModes();
					// Union of the two masks, so an item stays clickable when the hardware
					// supports the mode even if it is not currently available; such an item is
					// enabled but drawn in red.
					_tvMode = _enable | Model.Capture.CurrentDevice.GetHardwareSupportedTVAudioModes();
				}
				catch(RokuonsanException)
				{
					// If the device raises a RokuonsanException, every mask falls back to NON,
					// leaving all items unchecked, red and disabled.
					_nowMode = AudioMode.NON;
					_enable = AudioMode.NON;
					_tvMode = AudioMode.NON;
				}

				toolStripMenuItem_AudioMode_Monaural.Checked = (_nowMode & AudioMode.MONO) > 0;
				toolStripMenuItem_AudioMode_Stereo.Checked = (_nowMode & AudioMode.STEREO) > 0;
				toolStripMenuItem_AudioMode_Language1.Checked = (_nowMode & AudioMode.LANG_A) > 0;
				toolStripMenuItem_AudioMode_Language2.Checked = (_nowMode & AudioMode.LANG_B) > 0;
				toolStripMenuItem_AudioMode_Language3.Checked = (_nowMode & AudioMode.LANG_C) > 0;

				toolStripMenuItem_AudioMode_Monaural.ForeColor = ((_enable & AudioMode.MONO) > 0) ? System.Drawing.Color.Black : System.Drawing.Color.Red;
				toolStripMenuItem_AudioMode_Stereo.ForeColor = ((_enable & AudioMode.STEREO) > 0) ? System.Drawing.Color.Black : System.Drawing.Color.Red;
				toolStripMenuItem_AudioMode_Language1.ForeColor = ((_enable & AudioMode.LANG_A) > 0) ? System.Drawing.Color.Black : System.Drawing.Color.Red;
				toolStripMenuItem_AudioMode_Language2.ForeColor = ((_enable & AudioMode.LANG_B) > 0) ? System.Drawing.Color.Black : System.Drawing.Color.Red;
				toolStripMenuItem_AudioMode_Language3.ForeColor = ((_enable & AudioMode.LANG_C) > 0) ? System.Drawing.Color.Black : System.Drawing.Color.Red;

				toolStripMenuItem_AudioMode_Monaural.Enabled = (_tvMode & AudioMode.MONO) > 0;
				toolStripMenuItem_AudioMode_Stereo.Enabled =(_tvMode & AudioMode.STEREO) > 0;
				toolStripMenuItem_AudioMode_Language1.Enabled = (_tvMode & AudioMode.LANG_A) > 0;
				toolStripMenuItem_AudioMode_Language2.Enabled = (_tvMode & AudioMode.LANG_B) > 0;
				toolStripMenuItem_AudioMode_Language3.Enabled = (_tvMode & AudioMode.LANG_C) > 0;
			}
		}

		/// <summary>
		/// Monaural and Stereo both go through SetStereo, with false and true respectively.
		/// </summary>
		private void toolStripMenuItem_AudioMode_Monaural_Click(object sender,EventArgs e)
		{
			if(Model.Capture.CurrentDevice != null)
				Model.Capture.CurrentDevice.SetStereo(false);
		}

		private void toolStripMenuItem_AudioMode_Stereo_Click(object sender,EventArgs e)
		{
			if(Model.Capture.CurrentDevice != null)
				Model.Capture.CurrentDevice.SetStereo(true);
		}

		/// <summary>
		/// The three language items map to SetLanguage indexes 0, 1 and 2.
		/// </summary>
		private void toolStripMenuItem_AudioMode_Language1_Click(object sender,EventArgs e)
		{
			if(Model.Capture.CurrentDevice != null)
				Model.Capture.CurrentDevice.SetLanguage(0);
		}

		private void toolStripMenuItem_AudioMode_Language2_Click(object sender,EventArgs e)
		{
			if(Model.Capture.CurrentDevice != null)
				Model.Capture.CurrentDevice.SetLanguage(1);
		}

		private void toolStripMenuItem_AudioMode_Language3_Click(object sender,EventArgs e)
		{
			if(Model.Capture.CurrentDevice != null)
				Model.Capture.CurrentDevice.SetLanguage(2);
		}

		/// <summary>
		/// Opens the device's sound renderer window owned by this form; any failure is rethrown
		/// wrapped in RokuonsanFormException.
		/// </summary>
		private void toolStripButton_Server_Click(object sender,EventArgs e)
		{
			Exception _e = null;
			
			if(Model.Capture.CurrentDevice != null)
			{
				try
				{
					Model.Capture.CurrentDevice.ShowSoundRender(this);
				}
				catch(Exception _ex)
				{
					_e = _ex;
					throw new RokuonsanFormException(_e);
				}
			}
		}

		private void toolStripButton_SaveGraph_Click(object sender,EventArgs e)
		{
			SaveFileDialog _sfd = null;
			Exception _exp = null;

			if(Model.Capture.CurrentDevice != null)
			{
				try
				{
					// The using block disposes the dialog on every path, including the early
					// return when the user cancels, in which case nothing is saved.
					using(_sfd = new SaveFileDialog())
					{
						_sfd.Filter = " GRFファイル|*.GRF";
						if(_sfd.ShowDialog(this) != DialogResult.OK)
							return;

						Model.Capture.CurrentDevice.SaveGraph(_sfd.FileName);
					} 
				}
				catch(Exception ex)
				{
					_exp = ex;
					// A failure from showing the dialog or from SaveGraph is rethrown as a
					// RokuonsanFormException carrying the original exception.
					throw new RokuonsanFormException("graphを保存出来ませんでした。",_exp);
				}
			}
		}

		/// <summary>
		/// Pushes every binding of the profile combo box to its data source as soon as the
		/// selection is committed, instead of waiting for the binding's normal update.
		/// </summary>
		private void toolStripComboBox_ProfileList_SelectionChangeCommitted(object sender,EventArgs e)
		{
			// 選択したプロファイルをすぐに反映する。
			foreach(Binding _b in toolStripComboBox_ProfileList.DataBindings)
				_b.WriteValue();
		}

		/// <summary>
		/// Shared by several combo boxes; the sender's binding on SelectedItem is written to its
		/// source at once.
		/// </summary>
		private void toolStripComboBox_SelectedItem_SelectionChangeCommitted(object sender,EventArgs e)
		{
			// 選択したコンプレッサ、チャンネルをすぐに反映する。
			((IBindableComponent)sender).DataBindings["SelectedItem"].WriteValue();
		}

		private void toolStripButton_Bnagumi_Click(object sender,EventArgs e)
		{
			ShowRadioWindow();
		}

		private void toolStripButton_ProfileEdit_Click(object sender,EventArgs e)
		{
			ProfileEdit();
		}

		private void toolStripButton_CompressorEdit_Click(object sender,EventArgs e)
		{
			// The compressor dialog needs a device, so without one this throws instead of opening;
			// the device is passed cast to RokuonsanDevice.
			if(Model.Capture.CurrentDevice == null)
				throw new RokuonsanFormException("デバイスがありません。");

			using(CompressorDialog _cd = new CompressorDialog(Model.Capture,(RokuonsanDevice)Model.Capture.CurrentDevice))
				_cd.ShowDialog(this);
		}

		private void toolStripButton_Helpe_Click(object sender,EventArgs e)
		{
			MySettings.ShowHelp();
		}

		private void toolStripMenuItem_AllOutputDevice_Default_Click(object sender,EventArgs e)
		{
			// Null on both settings selects the default device for playback and for recording
			// output together.
			Model.OutputDevice = null;
			Model.Capture.OutputRecordingDevice = null;
		}

		private void toolStripMenuItem_AllOutputDevice_DeviceItem_Click(object sender,EventArgs e)
		{
			// The device name comes from the Tag set in AddOutputDeviceMenuItems and is applied to
			// playback and recording output alike.
			Model.OutputDevice = ((ToolStripMenuItem)sender).Tag as string;
			Model.Capture.OutputRecordingDevice = ((ToolStripMenuItem)sender).Tag as string;
		}

		private void toolStripMenuItem_AllOutputDevice_DropDownOpening(object sender,EventArgs e)
		{
			// Items after the first two fixed entries are removed before the current renderer list
			// is appended; null is passed as the current device, so this menu checks no item.
			while(toolStripMenuItem_AllOutputDevice.DropDownItems.Count >2)
				toolStripMenuItem_AllOutputDevice.DropDownItems.RemoveAt(toolStripMenuItem_AllOutputDevice.DropDownItems.Count - 1);
			AddOutputDeviceMenuItems(toolStripMenuItem_AllOutputDevice,null,toolStripMenuItem_AllOutputDevice_DeviceItem_Click);
		}

		private void toolStripMenuItem_OutputDevice_Default_Click(object sender,EventArgs e)
		{
			Model.OutputDevice = null;
		}

		private void toolStripMenuItem_OutputDevice_DeviceItem_Click(object sender,EventArgs e)
		{
			Model.OutputDevice = ((ToolStripMenuItem)sender).Tag as string;
		}

		/// <summary>
		/// Rebuilds the playback device list and checks one item: the matching device, the default
		/// entry when no device is set, or an added placeholder when the saved name matches no
		/// present renderer.
		/// </summary>
		private void toolStripMenuItem_OutputDevice_DropDownOpening(object sender,EventArgs e)
		{
			ToolStripMenuItem _last = null;

			toolStripMenuItem_OutputDevice_Default.Checked = false;
			while(toolStripMenuItem_OutputDevice.DropDownItems.Count >2)
				toolStripMenuItem_OutputDevice.DropDownItems.RemoveAt(toolStripMenuItem_OutputDevice.DropDownItems.Count - 1);
			_last = null;
			try
			{
				_last = AddOutputDeviceMenuItems(toolStripMenuItem_OutputDevice,Model.OutputDevice,toolStripMenuItem_OutputDevice_DeviceItem_Click);
				// An empty or null setting means the default device, which overrides any match
				// found.
				if(string.IsNullOrEmpty(Model.OutputDevice))
					_last =  toolStripMenuItem_OutputDevice_Default;

			}
			finally
			{
				// Runs in finally so the menu still gets a checked item when enumeration throws,
				// after which the exception continues. Example: saved name "X" with renderers "A"
				// and "B" gives no match, so the placeholder is added and checked.
				if(_last == null)
					_last = toolStripMenuItem_OutputDevice.DropDownItems.Add("不明なデバイス(現在接続されていない可能性)") as ToolStripMenuItem;
				if(_last != null)
					_last.Checked = true;
			}
		}

		private void toolStripMenuItem_OutputRecordingDevice_Default_Click(object sender,EventArgs e)
		{
			Model.Capture.OutputRecordingDevice = null;
		}

		private void toolStripMenuItem_OutputRecordingDevice_DeviceItem_Click(object sender,EventArgs e)
		{
			Model.Capture.OutputRecordingDevice = ((ToolStripMenuItem)sender).Tag as string;
		}

		/// <summary>
		/// Same scheme as the playback device menu, applied to the capture's recording output
		/// device setting.
		/// </summary>
		private void toolStripMenuItem_OutputRecordingDevice_DropDownOpening(object sender,EventArgs e)
		{
			ToolStripMenuItem _last = null;

			toolStripMenuItem_OutputRecordingDevice_Default.Checked = false;
			while(toolStripMenuItem_OutputRecordingDevice.DropDownItems.Count >2)
				toolStripMenuItem_OutputRecordingDevice.DropDownItems.RemoveAt(toolStripMenuItem_OutputRecordingDevice.DropDownItems.Count - 1);
			_last = null;
			try
			{
				_last = AddOutputDeviceMenuItems(toolStripMenuItem_OutputRecordingDevice,Model.Capture.OutputRecordingDevice,toolStripMenuItem_OutputRecordingDevice_DeviceItem_Click);
				if(string.IsNullOrEmpty(Model.Capture.OutputRecordingDevice))
					_last =  toolStripMenuItem_OutputRecordingDevice_Default;
			}
			finally
			{
				if(_last == null)
					_last =toolStripMenuItem_OutputRecordingDevice.DropDownItems.Add("不明なデバイス(現在接続されていない可能性)") as ToolStripMenuItem;
				if(_last != null)
					_last.Checked = true;
			}
		}


		/// <summary>
		/// 再生デバイスの一覧をメニューに追加し、currentと同じデバイスの項目を返します。無い場合はnull。
		/// </summary>
		private ToolStripMenuItem AddOutputDeviceMenuItems(ToolStripMenuItem parent,string current,EventHandler click)
		{
			ToolStripMenuItem _tsmi = null;
			ToolStripMenuItem _current = null;

			// Appends one item per audio renderer in the order GetDevices returns them, each with
			// its name as both text and Tag and the given click handler attached.
			foreach(DeviceMoniker _moniker in DeviceMoniker.GetDevices(DeviceMoniker.AudioRendererCategory))
			{
				string _name = _moniker.Name;
				// Only the name is needed, so each moniker is disposed as soon as it has been
				// read.
				_moniker.Dispose();
				_tsmi = new ToolStripMenuItem(_name);
				_tsmi.Tag = _name;
				_tsmi.Click += click;
				parent.DropDownItems.Add(_tsmi);
				// Exact string comparison; if two renderers share the name, the later item is the
				// one returned.
				if(_name == current)
					_current = _tsmi;
			}
			return _current;
		}

		/// <summary>
		/// All five items are unchecked first, then the one matching the capture's ScheduleAction
		/// is checked; a value outside these five cases leaves none checked.
		/// </summary>
		private void toolStripMenuItem_ScheduleAction_DropDownOpening(object sender,EventArgs e)
		{
			toolStripMenuItem_ScheduleAction_Non.Checked = false;
			toolStripMenuItem_ScheduleAction_Shutdown.Checked = false;
			toolStripMenuItem_ScheduleAction_Suspend.Checked = false;
			toolStripMenuItem_ScheduleAction_Hibernate.Checked = false;
			toolStripMenuItem_ScheduleAction_Close.Checked = false;
			switch(Model.Capture.ScheduleAction)
			{
			case ScheduleCompleteAction.Non :
				toolStripMenuItem_ScheduleAction_Non.Checked = true;
				break;
			case ScheduleCompleteAction.Close :
				toolStripMenuItem_ScheduleAction_Close.Checked = true;
				break;
			case ScheduleCompleteAction.Shutdown :
				toolStripMenuItem_ScheduleAction_Shutdown.Checked = true;
				break;
			case ScheduleCompleteAction.Suspend :
				toolStripMenuItem_ScheduleAction_Suspend.Checked = true;
				break;
			case ScheduleCompleteAction.Hibernate :
				toolStripMenuItem_ScheduleAction_Hibernate.Checked = true;
				break;
			}
		}

		private void toolStripMenuItem_ScheduleAction_Non_Click(object sender,EventArgs e)
		{
			Model.Capture.ScheduleAction = ScheduleCompleteAction.Non;
		}

		private void toolStripMenuItem_ScheduleAction_Shutdown_Click(object sender,EventArgs e)
		{
			Model.Capture.ScheduleAction = ScheduleCompleteAction.Shutdown;
		}

		private void toolStripMenuItem_ScheduleAction_Suspend_Click(object sender,EventArgs e)
		{
			Model.Capture.ScheduleAction = ScheduleCompleteAction.Suspend;
		}

		private void toolStripMenuItem_ScheduleAction_Hibernate_Click(object sender,EventArgs e)
		{
			Model.Capture.ScheduleAction = ScheduleCompleteAction.Hibernate;
		}

		private void toolStripMenuItem_ScheduleAction_Close_Click(object sender,EventArgs e)
		{
			Model.Capture.ScheduleAction = ScheduleCompleteAction.Close;
		}

		private void toolStripMenuItem_ExternalToo_Click(object sender,EventArgs e)
		{
			ShowExternalToolDialog();
		}

		private void toolStripMenuItem_SetRecordingDirectory_Click(object sender,EventArgs e)
		{
			SetRecordingDirectory();
		}

		/// <summary>
		/// Points the file list at the capture's save directory; if the view rejects it, the
		/// previous directory is restored before the error is rethrown wrapped.
		/// </summary>
		private void toolStripMenuItem_ShowRecordingDirectory_Click(object sender,EventArgs e)
		{
			FileListViewException _e = null;
			string _path = null;

			_path = fileListView1.WatchDirectory;
			try
			{
				fileListView1.WatchDirectory = Model.Capture.SaveDirectory;
			}
			catch(FileListViewException ex)
			{
				_e = ex;
				fileListView1.WatchDirectory = _path;
				throw new RokuonsanFormException(_e);
			}
		}

		/// <summary>
		/// Refreshes the played and recorded file history submenus each time the File menu opens.
		/// </summary>
		private void toolStripMenuItem_File_DropDownOpening(object sender,EventArgs e)
		{
			SetLogMenu(toolStripMenuItem_PlayedFiles,Model.Player.PlayedFiles);
			SetLogMenu(toolStripMenuItem_RecordedFiles,Model.Capture.RecordedFiles);
		}

		private void toolStripMenuItem_Cloce_Click(object sender,EventArgs e)
		{
			CloseMainWindow();
		}

		private void toolStripMenuItem_Option_Click(object sender,EventArgs e)
		{
			ShowOptionDialog();
		}

		private void toolStripMenuItem_KeyBind_Click(object sender,EventArgs e)
		{
			ShowKeyBindDialog();
		}

		private void toolStripMenuItem_Version_Click(object sender,EventArgs e)
		{
			ShowVersionDialog();
		}

		private void toolStripMenuItem_AutoCreate_AudioInputDeviceProfile_Click(object sender,EventArgs e)
		{
			CreateAudioInputDeviceProfile();
		}

		private void toolStripMenuItem_AutoCreate_AudioCaptureDeviceProfile_Click(object sender,EventArgs e)
		{
			CreateVideoCaptureDeviceProfile();
		}

		/// <summary>
		/// Syncs check marks with the saved settings and enables the editing commands only while
		/// IsEnabledEdit_All is true.
		/// </summary>
		private void toolStripMenuItem_Tool_DropDownOpening(object sender,EventArgs e)
		{
			toolStripMenuItem_ShowFolder.Checked = MySettings.Instance.ShowFolder;
			toolStripMenuItem_IncidentalFileMove.Checked = MySettings.Instance.IncidentalFileMove;
			toolStripMenuItem_ExternalToo.Enabled = Model.Capture.IsEnabledEdit_All;
			toolStripMenuItem_AutoCreate_AudioCaptureDeviceProfile.Enabled = Model.Capture.IsEnabledEdit_All;
			toolStripMenuItem_AutoCreate_AudioInputDeviceProfile.Enabled = Model.Capture.IsEnabledEdit_All;
		}

		private void toolStripMenuItem_ShowFolder_Click(object sender,EventArgs e)
		{
			// Inverts the check state that the Tool menu set from the settings when it opened,
			// then applies the new value to both directory options of the file list.
			MySettings.Instance.ShowFolder = !toolStripMenuItem_ShowFolder.Checked;
			fileListView1.AllowMoveDirectory = MySettings.Instance.ShowFolder;
			fileListView1.AllowShowDirectory = MySettings.Instance.ShowFolder;
		}

		private void toolStripMenuItem_IncidentalFileMove_Click(object sender,EventArgs e)
		{
			// Same toggle pattern for incidental file moves.
			MySettings.Instance.IncidentalFileMove = !toolStripMenuItem_IncidentalFileMove.Checked;
			fileListView1.AllowIncidentalFileMove = MySettings.Instance.IncidentalFileMove;
		}

		private void toolStripButton_Player_Play_Click(object sender,EventArgs e)
		{
			PlayFileStart();
		}

		private void toolStripButton_Player_Stop_Click(object sender,EventArgs e)
		{
			PlayFileStop();
		}

		private void toolStripButton_Player_Pause_Click(object sender,EventArgs e)
		{
			PlayFilePause();
		}

		private void toolStripButton_Player_BackSkip_Click(object sender,EventArgs e)
		{
			PlayFileSkip(false);
		}

		private void toolStripButton_Player_Skip_Click(object sender,EventArgs e)
		{
			PlayFileSkip(true);
		}

		/// <summary>
		/// _suspendSeek is raised while the user holds a key or mouse button on the seek bar, and
		/// lowered on release just before the seek is applied.
		/// </summary>
		private void toolStripTrackBar_Player_SeekBar_TrackBarKeyDown(object sender,KeyEventArgs e)
		{
			_suspendSeek = true;
		}

		private void toolStripTrackBar_Player_SeekBar_TrackBarMouseDown(object sender,MouseEventArgs e)
		{
			_suspendSeek = true;
		}

		private void toolStripTrackBar_Player_SeekBar_TrackBarMouseUp(object sender,MouseEventArgs e)
		{
			_suspendSeek = false;
			// Converts the bar position to a fraction of its range; the double cast avoids integer
			// division, so Value 250 with Maximum 1000 seeks to 0.25 rather than 0.
			PlayFileSeek(toolStripTrackBar_Player_SeekBar.Value / (double)toolStripTrackBar_Player_SeekBar.Maximum);
		}

		private void toolStripTrackBar_Player_SeekBar_TrackBarKeyUp(object sender,KeyEventArgs e)
		{
			_suspendSeek = false;
			PlayFileSeek(toolStripTrackBar_Player_SeekBar.Value / (double)toolStripTrackBar_Player_SeekBar.Maximum);
		}

		/// <summary>
		/// Rebinds the tag label's Text to the player property chosen by PlayAudioInfo and hooks
		/// the Format handler that adds a caption.
		/// </summary>
		private void BindPlayFileTag()
		{
			Binding _b = null;

			// Clearing first is required because WinForms rejects a second binding to the same
			// Text property.
			toolStripLabel_Player_Tag.DataBindings.Clear();
			_b = null;
			switch(MySettings.Instance.PlayAudioInfo)
			{
			case PlayAudioInfoType.Title:
				_b = new Binding("Text",Model.Player,"PlayAudioTitle",true);
				break;
			case PlayAudioInfoType.Lyrics:
				_b = new Binding("Text",Model.Player,"CurrentLyrics",true);
				break;
			case PlayAudioInfoType.Artist:
				_b = new Binding("Text",Model.Player,"PlayAudioArtist",true);
				break;
			case PlayAudioInfoType.Album:
				_b = new Binding("Text",Model.Player,"PlayAudioAlbum",true);
				break;
			case PlayAudioInfoType.Genre:
				_b = new Binding("Text",Model.Player,"PlayAudioGenre",true);
				break;
			case PlayAudioInfoType.Track:
				_b = new Binding("Text",Model.Player,"PlayAudioTrack",true);
				break;
			case PlayAudioInfoType.Year:
				_b = new Binding("Text",Model.Player,"PlayAudioYear",true);
				break;
			case PlayAudioInfoType.Comment:
				_b = new Binding("Text",Model.Player,"PlayAudioComment",true);
				break;
			}
			// For a PlayAudioInfo value outside these cases no binding is added.
			if(_b != null)
			{
				_b.Format += new ConvertEventHandler(toolStripLabel_Player_Tag_Format);
				toolStripLabel_Player_Tag.DataBindings.Add(_b);
			}
		}

		/// <summary>
		/// Before adding the caption, stores the raw value in the label's Tag so Copy and the web
		/// search use the bare text; for lyrics the Tag receives the item's Lyrics while the
		/// display uses its ToString, and a null item shows an empty caption body.
		/// </summary>
		private void toolStripLabel_Player_Tag_Format(object sender,ConvertEventArgs e)
		{
			LyricsItem _l = null;
			switch(MySettings.Instance.PlayAudioInfo)
			{
			case PlayAudioInfoType.Title:
				toolStripLabel_Player_Tag.Tag = e.Value as string;
				e.Value = "タイトル : " + (e.Value as string);
				break;
			case PlayAudioInfoType.Lyrics:
				_l = e.Value as LyricsItem;
				toolStripLabel_Player_Tag.Tag = _l == null ? null : _l.Lyrics;
				e.Value = "歌詞 : " + (_l == null ? "" : _l.ToString());
				break;
			case PlayAudioInfoType.Artist:
				toolStripLabel_Player_Tag.Tag = e.Value as string;
				e.Value = "アーティスト : " + (e.Value as string);
				break;
			case PlayAudioInfoType.Album:
				toolStripLabel_Player_Tag.Tag = e.Value as string;
				e.Value = "アルバム : " + (e.Value as string);
				break;
			case PlayAudioInfoType.Genre:
				toolStripLabel_Player_Tag.Tag = e.Value as string;
				e.Value = "ジャンル : " + (e.Value as string);
				break;
			case PlayAudioInfoType.Track:
				toolStripLabel_Player_Tag.Tag = e.Value as string;
				e.Value = "トラック : " + (e.Value as string);
				break;
			case PlayAudioInfoType.Year:
				toolStripLabel_Player_Tag.Tag = e.Value as string;
				e.Value = "年 : " + (e.Value as string);
				break;
			case PlayAudioInfoType.Comment:
				toolStripLabel_Player_Tag.Tag = e.Value as string;
				e.Value = "コメント : " + (e.Value as string);
				break;
			}
		}

		private void toolStripLabel_Player_Tag_Click(object sender,EventArgs e)
		{
			// Steps to the next kind and wraps after eight, so integer value 7 becomes (7 + 1) % 8
			// = 0; the label is then rebound to the new property.
			MySettings.Instance.PlayAudioInfo = (PlayAudioInfoType)(((int)MySettings.Instance.PlayAudioInfo + 1) % 8);
			BindPlayFileTag();
		}

		/// <summary>
		/// On right click, trims the context menu back to its fixed part, appends one item per
		/// lyric line with the current line checked, and shows it at the cursor.
		/// </summary>
		private void toolStripLabel_Player_Tag_MouseUp(object sender,MouseEventArgs e)
		{
			ToolStripMenuItem _tsmi = null;
			LyricsItem _l = null;

			if((e.Button & MouseButtons.Right) == MouseButtons.Right)
			{
				// Removes items from the end until the last one is a separator, so items above
				// that separator survive every rebuild.
				while(!(contextMenuStrip_AudioData.Items[contextMenuStrip_AudioData.Items.Count - 1] is ToolStripSeparator))
					contextMenuStrip_AudioData.Items.RemoveAt(contextMenuStrip_AudioData.Items.Count - 1);
				if(Model.Player.LyricsView != null)
				{
					foreach(LyricsItem _item in Model.Player.LyricsView.Items)
					{
						_tsmi = new ToolStripMenuItem();
						_tsmi.Text = _item.ToString();
						_tsmi.Tag = _item;
						_tsmi.Checked = _item == Model.Player.CurrentLyrics;
						_tsmi.Click +=  new EventHandler(toolStripMenuItem_AudioData_Click);
						contextMenuStrip_AudioData.Items.Add(_tsmi);
					}
				}

				contextMenuStrip_AudioData.Show(Cursor.Position);
			}
		}

		private void toolStripMenuItem_AudioData_Copy_Click(object sender,EventArgs e)
		{
			string _str = null;
			_str = toolStripLabel_Player_Tag.Tag as string;
			// Nothing is copied when the Tag holds no text, since Clipboard.SetText does not
			// accept a null or empty string.
			if(!string.IsNullOrEmpty(_str))
				Clipboard.SetText(_str);
		}

		private void toolStripMenuItem_AudioData_Amazon_Click(object sender,EventArgs e)
		{
			string _str = null;
			_str = toolStripLabel_Player_Tag.Tag as string;
			if(string.IsNullOrEmpty(_str))
				return;
			try
			{
				// Starts the shell on a search address built from the URL-encoded tag text; an
				// empty Tag returns earlier and a launch failure is rethrown wrapped.
				System.Diagnostics.Process.Start("http://www.amazon.co.jp/s?field-keywords=" + System.Web.HttpUtility.UrlEncode(_str));
			}
			catch(Exception ex)
			{
				throw new RokuonsanFormException("Amazonで検索出来ませんでした。",ex);
			}
		}

		private void toolStripLabel_Player_Tag_DoubleClick(object sender,EventArgs e)
		{

		}

		/// <summary>
		/// Seeks playback to the start of the clicked lyric line in milliseconds: a Begin of 1
		/// minute 5.5 seconds gives 65500.
		/// </summary>
		private void toolStripMenuItem_AudioData_Click(object sender,EventArgs e)
		{
			LyricsItem _l = null;
			_l = ((ToolStripMenuItem)sender).Tag as LyricsItem;
			if(_l != null)
			{
				TimeSpan _t = _l.Begin;
				Model.Player.PlayPosition = (long)_t.TotalMilliseconds;
			}
		}



		/// <summary>
		/// Returns null when there is no device or no current channel; otherwise the channel's next
		/// or current program as ShowNextProgram selects.
		/// </summary>
		private RadioProgram GetShowRadioProgram()
		{
			if(Model.Capture.CurrentDevice == null)
				return null;
			if(Model.Capture.CurrentDevice.CurrentChannel == null)
				return null;
			return MySettings.Instance.ShowNextProgram
				? Model.Capture.CurrentDevice.CurrentChannel.NextRadioProgram
				: Model.Capture.CurrentDevice.CurrentChannel.CurrentRadioProgram;
		}

		/// <summary>
		/// Binds the status label's text and tool tip to the next or current program properties of
		/// the channel list's current item, following ShowNextProgram; it must be called again when
		/// that setting changes, and clears first for the same duplicate-binding reason.
		/// </summary>
		private void BindRadioProgram()
		{
			toolStripStatusLabel_CurrentProgram.DataBindings.Clear();
			if(MySettings.Instance.ShowNextProgram)
			{
				toolStripStatusLabel_CurrentProgram.DataBindings.Add("Text",Model.Capture.ChannelList,"NextRadioProgramText");
				toolStripStatusLabel_CurrentProgram.DataBindings.Add("ToolTipText",Model.Capture.ChannelList,"NextRadioProgramInfoText");
			}
			else
			{
				toolStripStatusLabel_CurrentProgram.DataBindings.Add("Text",Model.Capture.ChannelList,"CurrentRadioProgramText");
				toolStripStatusLabel_CurrentProgram.DataBindings.Add("ToolTipText",Model.Capture.ChannelList,"CurrentRadioProgramInfoText");
			}
		}

	}
}
