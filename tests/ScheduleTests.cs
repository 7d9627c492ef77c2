/*
 * Checks scheduling with the tone capture device. It covers saving and loading schedules.xml, the
 * suspend-margin handler that arms a device timer, a timed recording followed by the shutdown
 * action, and the main window's replies to power messages. The constructor points the schedule
 * file and ROKUONSAN_WINAPI_LOG into a fresh temporary folder. Power and shutdown calls therefore
 * become log lines that the tests read. Dispose restores the earlier schedule path, clears the
 * variable and deletes the folder. Private members of Form1 are reached by reflection through Call
 * and Prepare.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DorteRa.Core;
using RokuonsanCore;
using Xunit;

namespace Rokuonsan.Tests
{
	/// <summary>
	/// スケジュール (schedules.xml)、スケジューラから録音タイマーへ、スケジュール終了後アクション、電源メッセージ。
	/// 録音デバイスは mediahost.ini のトーン、電源操作は stubs/win32 の代役 (ROKUONSAN_WINAPI_LOG に記録)。
	/// </summary>
	public class ScheduleTests : IDisposable
	{
		readonly string _dir = Path.Combine(Path.GetTempPath(), "rokuonsan-schedule-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Read before the constructor changes the static path, so Dispose can restore it for other
		/// tests.
		/// </summary>
		readonly string _scheduleFilePath = MySettings.ScheduleFilePath;

		public ScheduleTests()
		{
			Directory.CreateDirectory(_dir);
			MySettings.ScheduleFilePath = Path.Combine(_dir, "schedules.xml");
			Environment.SetEnvironmentVariable("ROKUONSAN_WINAPI_LOG", Path.Combine(_dir, "winapi.log"));
		}

		public void Dispose()
		{
			MySettings.ScheduleFilePath = _scheduleFilePath;
			Environment.SetEnvironmentVariable("ROKUONSAN_WINAPI_LOG", null);
			Directory.Delete(_dir, true);
		}

		static object Call(Form1 form, string name, params object[] args)
		{
			return typeof(Form1).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
		}

		/// <summary>Form1_Load と同じく、トーンのデバイスからプロファイルを作り、WAVE のコンプレッサと空のスケジューラを持たせる。</summary>
		static RokuonsanScheduler Prepare(Form1 form)
		{
			form.Model = new RokuonsanModel(form);
			form.Model.Capture.CreateAudioInputDeviceProfile();
			form.Model.Capture.CompressorSettingList.Add(new WAVECompressorSetting { Title = "wav" });
			var scheduler = new RokuonsanScheduler();
			// The model and the private _scheduler are set directly, without going through Form1's
			// loading; the tests that use this never show the form.
			typeof(Form1).GetField("_scheduler", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, scheduler);
			return scheduler;
		}

		[Fact]
		public void WeeklyScheduleComesBackFromSchedulesXmlWithItsNextRun()
		{
			// 曜日指定のスケジュールは schedules.xml を通って (再起動後も) 同じ項目で、次の指定曜日に予定される
			DateTime target = DateTime.Today.AddDays(3);
			var saved = new RokuonsanScheduler();
			saved.Items.Add(new RokuonsanSchedulerItem {
				Title = "朝の番組", Profile = "tone", Compressor = "wav", Begin = new TimeSpan(6, 30, 0), Length = TimeSpan.FromMinutes(30),
				Week = (DayOfWeekFlag)(1 << (int)target.DayOfWeek), Track = 4, BeforeExternalTool = "before", Enable = true });
			SettingSerializer.Save<SchedulerSetting>(MySettings.ScheduleFilePath, saved.Setting);

			var scheduler = new RokuonsanScheduler();
			scheduler.Setting = SettingSerializer.Load<SchedulerSetting>(MySettings.ScheduleFilePath);
			scheduler.Enabled = true;

			RokuonsanSchedulerItem item = Assert.Single(scheduler.Items);
			Assert.Equal(target.AddHours(6.5), item.Next);
			Assert.Equal(item.Next, item.Schedule.Begin);
			Assert.Same(item, scheduler.CurrentSchedulerItem);
			Assert.Equal(new object[] { "朝の番組", "tone", "wav", 4, "before", TimeSpan.FromMinutes(30) },
				new object[] { item.Title, item.Profile, item.Compressor, item.Track, item.BeforeExternalTool, item.Length });
			scheduler.Dispose();

			// 派生クラスのインスタンスで保存しても、SchedulerSetting として読み戻せる
			SettingSerializer.Save<SchedulerSetting>(MySettings.ScheduleFilePath, new NotedSchedulerSetting { Schedules = saved.Setting.Schedules, Note = "メモ" });
			Assert.Equal("朝の番組", Assert.Single(SettingSerializer.Load<SchedulerSetting>(MySettings.ScheduleFilePath).Schedules).Title);
		}

		public class NotedSchedulerSetting : SchedulerSetting
		{
			public string Note { get; set; }
		}

		[Fact]
		public void SuspendMarginScheduleArmsTheDeviceRecordTimer()
		{
			// サスペンドマージンのイベントでデバイスに録音タイマーが掛かり、トラック番号が進んで保存される
			using (var form = new Form1())
			{
				RokuonsanScheduler scheduler = Prepare(form);
				RokuonsanDevice_Scheduler device = form.Model.Capture.ProfileSettingList[0];
				var item = new RokuonsanSchedulerItem {
					Title = "予約", Profile = device.CurrentProfileSetting.Title, Compressor = "wav",
					Begin = new TimeSpan(21, 0, 0), Date = DateTime.Today.AddDays(1), Length = TimeSpan.FromMinutes(5), Track = 1, Enable = true };
				scheduler.Items.Add(item);
				var e = new SchedulerMarginEventArgs<RokuonsanSchedulerItem>(item);

				// The handler is private, so it is invoked by name with the scheduler and the
				// margin arguments that the event would pass.
				Call(form, "_scheduler_SuspendMarginSchedule", scheduler, e);

				Assert.True(e.Success);
				Assert.Equal(item.Next, device.RecordingTimerSetting.BeginTime);
				Assert.Equal(TimeSpan.FromMinutes(5), device.RecordingTimerSetting.RecordingTime);
				Assert.Equal(RokuonsanModelStateType.SuspendTimer, device.StateType);
				// Arming the timer advances Track from 1 to 2 and rewrites the schedule file at
				// once, as the reload from disk shows.
				Assert.Equal(2, item.Track);
				Assert.Equal(2, SettingSerializer.Load<SchedulerSetting>(MySettings.ScheduleFilePath).Schedules[0].Track);

				// 予約の無いプロファイルは失敗として返り、次の段 (MarginSchedule) に回る
				item.Profile = "無いプロファイル";
				e = new SchedulerMarginEventArgs<RokuonsanSchedulerItem>(item);
				Call(form, "_scheduler_SuspendMarginSchedule", scheduler, e);
				Assert.False(e.Success);
				// The timer armed above is removed so that it cannot fire after the form is
				// disposed.
				device.DeleteRecordingTimer();
			}
		}

		[Fact]
		public void TimerRecordingRecordsAndThenRunsTheChosenAction()
		{
			// 時刻に録音して止まると、キャプチャは選ばれた終了後アクション (シャットダウン) を確かめてから実行する
			using (var form = new Form())
			using (var model = new RokuonsanModel(form))
			{
				IntPtr handle = form.Handle; // 作業スレッドが Invoke する先のウィンドウを作っておく
				model.Capture.CreateAudioInputDeviceProfile();
				RokuonsanDevice_Scheduler device = model.Capture.ProfileSettingList[0];
				model.Capture.ScheduleAction = ScheduleCompleteAction.Shutdown;
				int asked = 0;
				model.Capture.SchedulableCompleteActioning += delegate(object sender, CancelEventArgs e) { asked++; };
				string log = Path.Combine(_dir, "winapi.log");

				model.Capture.SaveDirectory = _dir;
				// The timer starts in one second and records for one second; the device waits in
				// SuspendTimer until it fires.
				device.SetRecordTimer("timer", new AudioTag(), null, null, new WAVECompressorSetting { Title = "wav" }, null, null, null,
					DateTime.Now.AddSeconds(1), TimeSpan.FromSeconds(1), 0, 0);
				Assert.Equal(RokuonsanModelStateType.SuspendTimer, device.StateType);
				DateTime limit = DateTime.Now.AddSeconds(20);
				// The log is written only when the end action runs, so its appearance means
				// recording, confirmation and shutdown have all taken place. DoEvents lets the
				// worker thread's Invoke calls run on this thread.
				while (!File.Exists(log) && DateTime.Now < limit)
				{
					Application.DoEvents();
					Thread.Sleep(20);
				}

				Assert.Equal(1, asked);
				Assert.Contains("ExitWindowsEx 9 0", File.ReadAllText(log));
				// More than 44 bytes means audio data follows a canonical WAV header.
				Assert.True(new FileInfo(Path.Combine(_dir, "timer.wav")).Length > 44);
				Assert.False(device.IsRecordingTimer);
			}
		}

		[Fact]
		public void PowerMessagesWhileATimerWaits()
		{
			// 再開できる録音予約の間は、サスペンドは認めて終了後アクションを省電力にし、セッション終了は断ってシャットダウンにする
			using (var form = new Form1())
			{
				Prepare(form);
				RokuonsanDevice_Scheduler device = form.Model.Capture.ProfileSettingList[0];
				device.SetRecordTimer("p", new AudioTag(), null, null, new WAVECompressorSetting(), null, null, null,
					DateTime.Now.AddHours(1), TimeSpan.FromMinutes(1), 0, 0);

				object[] args = { Message.Create(IntPtr.Zero, NativeMethods.WM_POWERBROADCAST, (IntPtr)NativeMethods.PBT_APMQUERYSUSPEND, IntPtr.Zero) };
				Call(form, "WndProc", args);
				// A zero result means the suspend query is granted, and the end action switches to
				// Suspend.
				Assert.Equal(IntPtr.Zero, ((Message)args[0]).Result);
				Assert.Equal(ScheduleCompleteAction.Suspend, form.Model.Capture.ScheduleAction);

				var m = Message.Create(IntPtr.Zero, NativeMethods.WM_QUERYENDSESSION, IntPtr.Zero, IntPtr.Zero);
				// Result is set to 1 first, so a zero read back shows that WndProc refused the end
				// of session rather than leaving the value as it was.
				m.Result = (IntPtr)1;
				args[0] = m;
				Call(form, "WndProc", args);
				Assert.Equal(IntPtr.Zero, ((Message)args[0]).Result);
				Assert.Equal(ScheduleCompleteAction.Shutdown, form.Model.Capture.ScheduleAction);
				device.DeleteRecordingTimer();
			}
			// Mono の NotifyIcon は破棄されてもバルーン (ShowBalloonTip) のウィンドウを残すので閉じておく
			foreach (Form balloon in new System.Collections.ArrayList(Application.OpenForms)) balloon.Close();
		}
	}
}
