/*
 * Handles the recorder form's main window: radio-view double clicks add or edit schedules, the
 * window is shown, minimized or fully closed, the recording directory is chosen, and volume,
 * profile and compressor are stepped. Profile and compressor stepping share the same wrap-around
 * index arithmetic over lists in Model.Capture. Dispose releases the form's components before the
 * base form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;
using DorteRa.Core;
using DorteRa.Controls;
using static DorteRa.Core.Radio.RadioView;
using DorteRa.Core.Radio;
using RokuonsanCore;

namespace Rokuonsan
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Ignored once the radio window is gone; otherwise the double-clicked program becomes a
		/// new schedule.
		/// </summary>
		private void RadioView_ProgramDoubleClick(object sender, RadioProgramEventArgs e)
		{
			if (this._radioWindow != null && this._radioWindow.IsDisposed == false)
			{
				AddSchedule(e.Program);
			}
		}

		/// <summary>
		/// The schedule's Tag carries the scheduler item that EditSchedule opens.
		/// </summary>
		private void RadioView_ScheduleDoubleClick(object sender, DorteRa.Core.Radio.RadioScheduleEventArgs e)
		{
			RadioView.RadioViewSchedule schedule = null;
			if (this._radioWindow != null && this._radioWindow.IsDisposed == false)
			{
				schedule = e.Schedule as RadioView.RadioViewSchedule;

				this.EditSchedule(schedule.Tag as RokuonsanSchedulerItem);
			}
		}
		
		private void ShowMainWindow()
		{
			// Mono は最小化のままの表示でも Resize を起こし、Form1_Resize がまた隠してしまうので、表示する間だけ外す
			this.Resize -= this.Form1_Resize;
			this.Visible = true;
			this.Resize += this.Form1_Resize;
			// Showing the form does not undo minimizing, so the state is set back to Normal before
			// Activate brings it forward.
			if (this.WindowState == FormWindowState.Minimized)
			{
				this.WindowState = FormWindowState.Normal;
			}
			this.Activate();
		}

		private void SwitchMainWindow()
		{
			if (this.Visible == false)
			{
				this.ShowMainWindow();
			}
			else
			{
				this.MinimizedMainwindow();
			}
		}

		private void MinimizedMainwindow()
		{
			this.WindowState = FormWindowState.Minimized;
		}

		/// <summary>
		/// 録音さんコアの完全に終了する処理を行います。
		/// </summary>
		private void CloseMainWindow()
		{
			// The flag is true only while Close runs; FormClosing and FormClosed are raised
			// synchronously inside it, so code they reach sees it set.
			this._menuCloseFlag = true;
			this.Close();
			this._menuCloseFlag = false;
		}

		private void SetRecordingDirectory()
		{
			FileListViewException e = null;
			string watchPath = null;

			// Saved so that a failed selection can put the old directory back.
			watchPath = this.fileListView1.WatchDirectory;
			
			try
			{
				if (DialogResult.OK == this.fileListView1.ShowSelectDirectoryDialog())
				{
					this.Model.Capture.SaveDirectory = this.fileListView1.WatchDirectory;
				}
			}
			catch (FileListViewException ex)
			{
				e = ex;
				// Restores the previous directory, then rethrows the error wrapped in
				// RokuonsanFormException.
				this.fileListView1.WatchDirectory = watchPath;
				throw new RokuonsanFormException(e);
			}
		}

		/// <summary>
		/// Adds a signed step and clamps the result to 0..100; for example 95 plus 10 gives 100,
		/// and 3 minus 5 gives 0.
		/// </summary>
		private void AddVolume(int volume)
		{
			if (this.Model.Volume + volume > 100)
			{
				this.Model.Volume = 100;
			}
			else if (this.Model.Volume + volume < 0)
			{
				this.Model.Volume = 0;
			}
			else
			{
				this.Model.Volume += volume;
			}
		}

		private void SetCurrentProfile(RokuonsanDevice_Scheduler profile)
		{
			this.Model.Capture.CurrentDevice = profile;
		}

		private void ProfileMove(bool next)
		{
			int carrent = 0;
			if (this.Model.Capture.ProfileSettingList.Count > 0)
			{
				carrent = this.Model.Capture.ProfileSettingList.IndexOf(this.Model.Capture.CurrentDevice);
				if (0 <= carrent)
				{
					carrent = carrent + (next ? (1) : (-1));
				}
				// Example with 3 profiles: stepping forward from index 2 gives 3 % 3 = 0, and
				// stepping back from 0 gives -1, which C#'s % leaves at -1 and the next step turns
				// into 2. If the current device is not in the list, IndexOf's -1 is not stepped,
				// so it becomes the last profile, or 0 for a one-item list.
				carrent = carrent % this.Model.Capture.ProfileSettingList.Count;
				if (carrent < 0)
				{
					carrent = this.Model.Capture.ProfileSettingList.Count + carrent;
				}
				this.Model.Capture.CurrentDevice = this.Model.Capture.ProfileSettingList[carrent];
			}
		}

		/// <summary>
		/// Same wrap-around stepping over the compressor list, done only when a device is selected
		/// and is not recording.
		/// </summary>
		private void CompressorMove(bool next)
		{
			int carrent = 0;
			if (
				this.Model.Capture.CurrentDevice != null &&
				this.Model.Capture.CompressorSettingList.Count > 0 &&
				this.Model.Capture.CurrentDevice.IsRecording == false
				)
			{
				carrent = this.Model.Capture.CompressorSettingList.IndexOf(this.Model.Capture.CurrentDevice.CurrentCompressorSetting);
				if (0 <= carrent)
				{
					carrent = carrent + (next ? (1) : (-1));
				}
				carrent = carrent % this.Model.Capture.CompressorSettingList.Count;
				if (carrent < 0)
				{
					carrent = this.Model.Capture.CompressorSettingList.Count + carrent;
				}
				this.Model.Capture.CurrentDevice.CurrentCompressorSetting = this.Model.Capture.CompressorSettingList[carrent];
			}
		}
		
		/// <summary>
		/// Read-only bundle of a scheduler item, a date, an argument string and a program getter;
		/// the item and the getter must be non-null.
		/// </summary>
		private class GetRadioProgramThreadArgs
		{
			public RokuonsanSchedulerItem Item
			{
				get
				{
					return this._item;
				}
			}

			public DateTime Date
			{
				get
				{
					return this._date;
				}
			}

			public string Arg
			{
				get
				{
					return this._arg;
				}
			}

			public DorteRa.Core.Radio.IRadioProgramGeter Geter
			{
				get
				{
					return this._geter;
				}
			}

			public GetRadioProgramThreadArgs(RokuonsanSchedulerItem item, DateTime date, string arg, DorteRa.Core.Radio.IRadioProgramGeter geter)
			{
				if (item == null)
				{
					throw new ArgumentNullException("item");
				}

				if (geter == null)
				{
					throw new ArgumentNullException("geter");
				}

				this._item = item;
				this._date = date;
				this._arg = arg;
				this._geter = geter;
			}

			RokuonsanSchedulerItem _item;
			DateTime _date;
			string _arg;
			DorteRa.Core.Radio.IRadioProgramGeter _geter;
		}

		
		/// <summary>
		/// Calls the static Icon.ExtractAssociatedIcon(string) by reflection; the as cast turns a
		/// non-Icon result into null.
		/// </summary>
		private System.Drawing.Icon ExtractAssociatedIconW(string path)
		{
			object[] arguments = null;
			Type[] argumentTypes = null;
			System.Reflection.MethodInfo method = null;

			arguments = null;
			argumentTypes = null;
			method = null;



			argumentTypes = new Type[]{typeof(string)};
			method = typeof(System.Drawing.Icon).GetMethod("ExtractAssociatedIcon", argumentTypes);
			arguments = new object[] { path };
			return method.Invoke(null, arguments) as Icon; 
		}



	
		private delegate void FileInitializeInvokeHandler(DorteRa.Controls.FileListView.FileChangedEventArgs e, List<DorteRa.Core.Pair<int, string>> typeNames);




		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The finally block makes base.Dispose run even if DisposeComponents throws.
				try
				{
					this.DisposeComponents();
				}
				finally
				{
					base.Dispose(disposing);
				}
			}
			else
			{
				base.Dispose(disposing);
			}
		}


	}
}
