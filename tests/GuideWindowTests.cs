/*
 * Tests drive Form1's guide window and current-programme status bar through its private handlers,
 * which Call and Field reach by reflection. The constructor points the current folder, the
 * schedule file and the default proxy at throwaway values, and Dispose puts all three back.
 * HourGeterPlugin answers each day with 24 one-hour programmes, or throws its error, so guide
 * contents can be predicted. Prepare sets Form1's model, scheduler and plugin fields and adds one
 * channel bound to that plugin. WaitFor pumps messages until a condition holds, and WhenOpened
 * operates on modal dialogs from inside ShowDialog's own loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DorteRa.Core.Radio;
using RokuonsanCore;
using Xunit;

namespace Rokuonsan.Tests
{
	/// <summary>
	/// 番組表ウィンドウ (Form1.ShowRadioWindow) とステータスバーの番組情報を、Form1 のハンドラから動かす。
	/// サイトへの取得は、番組表の局の編集 (Yahoo) のほかは試験用の取得プラグインで済ませる。
	/// </summary>
	public class GuideWindowTests : IDisposable
	{
		readonly string _dir = Path.Combine(Path.GetTempPath(), "rokuonsan-guide-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// These are process-wide values, saved here so that Dispose can restore them for later
		/// tests.
		/// </summary>
		readonly string _scheduleFilePath = MySettings.ScheduleFilePath;
		readonly string _oldDirectory = Environment.CurrentDirectory;
		readonly IWebProxy _oldProxy = WebRequest.DefaultWebProxy;

		public GuideWindowTests()
		{
			// キャッシュ (*.db) と YahooArea.xml は作業フォルダに書かれる。サイトには繋がない (閉じたポートへのプロキシ)
			Directory.CreateDirectory(_dir);
			Environment.CurrentDirectory = _dir;
			MySettings.ScheduleFilePath = Path.Combine(_dir, "schedules.xml");
			WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:9");
		}

		public void Dispose()
		{
			Thread.Sleep(200); // キャッシュの掃除はスレッドプールで走る
			Environment.CurrentDirectory = _oldDirectory;
			MySettings.ScheduleFilePath = _scheduleFilePath;
			WebRequest.DefaultWebProxy = _oldProxy;
			Directory.Delete(_dir, true);
		}

		/// <summary>一日を一時間ごとの番組に分けて返す試験用の取得プラグイン。Error があればそれを取得子のエラーとして投げる。</summary>
		public class HourGeterPlugin : IRadioProgramGeterPlugin
		{
			readonly Guid _guid;
			readonly string _error;
			/// <summary>
			/// Each test passes a different GUID, so no two tests share a plugin identity.
			/// </summary>
			public HourGeterPlugin(string guid, string error) { _guid = new Guid(guid); _error = error; }
			public string Title { get { return "時間番組"; } }
			public string Description { get { return "試験用"; } }
			public Guid Guid { get { return _guid; } }
			public RadioProgram[] GetPrograms(string arg, DateTime date)
			{
				// With an error set, every date fails, including the lookups made by GetProgram.
				if (_error != null) throw new RadioProgramGeterException(_error);
				// Programme h runs from date.Date + h hours for one hour and is titled "arg h時";
				// for arg "TBS", h = 21 gives "TBS 21時" at 21:00.
				return Enumerable.Range(0, 24).Select(h => new RadioProgram(arg + " " + h + "時", null, null, null,
					"http://example.invalid/" + h, date.Date.AddHours(h), TimeSpan.FromHours(1))).ToArray();
			}
			public RadioProgram GetProgram(string arg, DateTime date)
			{
				// Picks the programme with Begin <= date < End, so every moment of the day matches
				// exactly one of them.
				return Array.Find(GetPrograms(arg, date), p => p.Begin <= date && date < p.End);
			}
			public string EditRadioStation(IWin32Window dialogOwner, string arg) { return arg; }
		}

		static object Call(object target, string name, params object[] args)
		{
			// Only non-public instance methods are found; an exception thrown by the handler
			// arrives wrapped in TargetInvocationException.
			return target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
		}

		static T Field<T>(Form1 form, string name)
		{
			return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		/// <summary>Form1_Load と同じく、トーンのデバイス、WAVE のコンプレッサ、スケジューラ、取得プラグインの局を持つチャンネルを用意する。</summary>
		static RokuonsanChannel Prepare(Form1 form, IRadioProgramGeterPlugin plugin, string option)
		{
			form.Model = new RokuonsanModel(form);
			form.Model.Capture.CreateAudioInputDeviceProfile();
			form.Model.Capture.CompressorSettingList.Add(new WAVECompressorSetting { Title = "wav" });
			// Form1's scheduler and plugin list are private fields, so they are set by reflection
			// as Form1_Load would set them.
			typeof(Form1).GetField("_scheduler", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, new RokuonsanScheduler());
			typeof(Form1).GetField("_geterPlugin", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, new[] { plugin });

			var channel = new RokuonsanChannel("TBSラジオ", TunerModeType.AM, 954000);
			// The option is keyed by the plugin's GUID, which is how the station finds its
			// argument for that plugin.
			channel.Station.Options.Add(new RadioView.RadioViewStationOption(plugin.Guid, option));
			channel.Station.Geter = plugin;
			form.Model.Capture.ChannelList.Add(channel);
			return channel;
		}

		internal static void WaitFor(Func<bool> done)
		{
			// Gives up silently after 20 seconds, so a timeout shows up as the assertion that
			// follows failing; DoEvents lets BeginInvoke callbacks and timers run meanwhile.
			for (DateTime limit = DateTime.Now.AddSeconds(20); !done() && DateTime.Now < limit; Thread.Sleep(10))
			{
				Application.DoEvents();
			}
		}

		/// <summary>ツールバーの番組表と同じく ShowRadioWindow で開き、局の列に三日分 (前日、当日、翌日) が入るのを待つ。</summary>
		static List<RadioProgram> OpenGuide(Form1 form, RokuonsanChannel channel, int count, out RadioWindow window)
		{
			Call(form, "ShowRadioWindow");
			RadioView view = Field<RadioWindow>(form, "_radioWindow").RadioView;
			// The view keeps its fetched programmes in a private dictionary keyed by station; the
			// list is null until that station's fetch finishes.
			var programs = (Dictionary<RadioView.RadioViewStation, List<RadioProgram>>)typeof(RadioView)
				.GetField("_programDictionary", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
			// Three days of 24 hours give 72 programmes; with a failing plugin each day gives one
			// error entry, so 3.
			WaitFor(() => programs[channel.Station] != null && programs[channel.Station].Count >= count);
			window = Field<RadioWindow>(form, "_radioWindow");
			return programs[channel.Station];
		}

		/// <summary>モーダルのダイアログが開いたら action で操作する (ShowDialog の中のメッセージループで動く)。</summary>
		static void WhenOpened<T>(Action<T> action) where T : Form
		{
			var timer = new System.Windows.Forms.Timer { Interval = 50 };
			// The WinForms timer fires on the UI thread, including inside ShowDialog's message
			// loop, so the action can run while the caller is blocked in ShowDialog.
			timer.Tick += delegate
			{
				T dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
				if (dialog != null && dialog.Visible)
				{
					// Disposing the timer before running the action makes it run only once, even
					// if the action itself pumps messages.
					timer.Dispose();
					action(dialog);
				}
			};
			timer.Start();
		}

		static T Find<T>(Control form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		[Fact]
		public void GuideBooksADoubleClickedProgrammeAndItsMenuTogglesAndDeletesTheSchedule()
		{
			var plugin = new HourGeterPlugin("3C1D8E2A-5B47-4F69-9A0E-7D2C6B1F4E01", null);
			using (var form = new Form1())
			{
				RokuonsanChannel channel = Prepare(form, plugin, "TBS");
				RadioWindow window;
				List<RadioProgram> programs = OpenGuide(form, channel, 72, out window);

				// 開く前に足した局の番組も入り、番組表モードは取得プラグイン
				Assert.Same(channel.Station, window.RadioView.Stations.Single());
				Assert.Same(plugin, window.RadioView.RadioProgramGeter);
				// The programme at 21:00 on the day after ViewDate, one of the 72 entries.
				RadioProgram program = programs.Single(p => p.Begin == window.RadioView.ViewDate.AddDays(1).AddHours(21));

				// ダブルクリックでスケジュールのダイアログが番組の内容で開き、OK で予約される
				string title = null;
				WhenOpened<ScheduleDialog>(dialog =>
				{
					title = Find<TextBox>(dialog, "textBox_Title").Text;
					Find<ComboBox>(dialog, "comboBox_Device").SelectedIndex = 0;
					Find<ComboBox>(dialog, "comboBox_Compressor").SelectedIndex = 0;
					Find<Button>(dialog, "button_OK").PerformClick();
				});
				// This call blocks in ShowDialog until the timer set up above clicks OK, so title
				// is filled in by the time it returns.
				Call(form, "RadioView_ProgramDoubleClick", window, new RadioProgramEventArgs(program));
				Assert.Equal("TBS 21時", title);
				RokuonsanSchedulerItem item = Field<RokuonsanScheduler>(form, "_scheduler").Items.Single();
				// The three fields are compared as one array, so a failure shows them all at once.
				Assert.Equal(new object[] { "TBS 21時", program.Begin.Date, program.Begin.TimeOfDay }, new object[] { item.Title, item.Date, item.Begin });
				// The booked item's schedule is what the guide now shows, as its only entry.
				Assert.Same(item.Schedule, window.RadioView.Schedules.Single());

				// 番組表の右クリックメニュー: 有効無効の切り替えと削除
				window.RadioView.SelectedSchedule = item.Schedule;
				// Both menu handlers act on SelectedSchedule, set just above.
				Call(form, "RadioView_ContextMenuStrip_ScheduleEnabled_Click", null, EventArgs.Empty);
				Assert.False(item.Enable);
				Call(form, "RadioView_ContextMenuStrip_ScheduleDelete_Click", null, EventArgs.Empty);
				Assert.Empty(Field<RokuonsanScheduler>(form, "_scheduler").Items);
				// Deleting removes the schedule from the scheduler and from the guide at once.
				Assert.Empty(window.RadioView.Schedules);
				window.Close();
			}
		}

		[Fact]
		public void StationEditOfTheGuideChangesTheChannelsYahooStation()
		{
			// ツール→表示局の編集: 選んだ局の Yahoo の指定を YahooDialog で選び直すと、チャンネルの設定に入る
			var yahoo = new YahooProgramGeterPlugin();
			using (var form = new Form1())
			{
				RokuonsanChannel channel = Prepare(form, yahoo, "tokyo,AM,1");
				Call(form, "ShowRadioWindow");
				RadioWindow window = Field<RadioWindow>(form, "_radioWindow");
				window.RadioView.SelectedStation = channel.Station;

				WhenOpened<YahooDialog>(dialog =>
				{
					dialog.GeterArgText = "tokyo,AM,2";
					Find<Button>(dialog, "button_OK").PerformClick();
				});
				// The edit opens YahooDialog modally, and the WhenOpened action above answers it.
				Call(window, "toolStripMenuItem_Edit_Click", null, EventArgs.Empty);
				// サイトに繋がらない取得 (取得子のエラーになる) が済むまで待つ
				WaitFor(() => channel.CurrentRadioProgramText != "TBSラジオ");

				ChannelSetting setting = channel.SaveSetting();
				// SaveSetting reads the new option back per plugin GUID, which shows the edit
				// reached the channel.
				Assert.Equal("tokyo,AM,2", setting.GeterOptions.Single(o => o.Guid == yahoo.Guid).Option);
				window.Close();
			}
		}

		[Fact]
		public void StatusBarShowsTheCurrentProgrammeAndCopiesItsTitle()
		{
			var plugin = new HourGeterPlugin("3C1D8E2A-5B47-4F69-9A0E-7D2C6B1F4E02", null);
			using (var form = new Form1())
			{
				RokuonsanChannel channel = Prepare(form, plugin, "TBS");
				// Reading Handle creates the window, which BeginInvoke needs before it can deliver
				// the updates.
				IntPtr handle = form.Handle; // 番組情報の監視は Form1 へ BeginInvoke で知らせる
				RokuonsanDevice_Scheduler device = form.Model.Capture.ProfileSettingList[0];
				device.CurrentProfileSetting.AvailableTunerMode = TunerModeType.AM;
				form.Model.Capture.CurrentDevice = device;
				device.CurrentChannel = channel;
				MySettings.Instance.ShowNextProgram = false;
				// Binding starts the watch that the option change below sets off.
				Call(form, "BindRadioProgram");
				// 局の指定が変わると番組を取り直し、表示は timer1 で今の値に更新される
				channel.Station.Option = "QRR";
				WaitFor(() => channel.CurrentRadioProgram.Title.StartsWith("QRR"));
				Call(form, "timer1_Tick", null, EventArgs.Empty);
				// Built from the clock at assertion time, matching the HourGeterPlugin title for
				// the current hour.
				string now = "QRR " + DateTime.Now.Hour + "時";
				Assert.EndsWith(now, Field<ToolStripItem>(form, "toolStripStatusLabel_CurrentProgram").Text);

				// 右クリックメニューの「コピー」は番組名をクリップボードへ
				Call(form, "toolStripMenuItem_CurrentProgram_Copy_Click", null, EventArgs.Empty);
				// The copy handler puts only the programme title on the clipboard, without the
				// label's other text.
				Assert.Equal(now, Clipboard.GetText());
			}
		}

		[Fact]
		public void BadAnswerGivesTheGetersErrorInTheGuideAndTheStatusBar()
		{
			var plugin = new HourGeterPlugin("3C1D8E2A-5B47-4F69-9A0E-7D2C6B1F4E03", "番組表を読み込めません。");
			using (var form = new Form1())
			{
				RokuonsanChannel channel = Prepare(form, plugin, "TBS");
				RadioWindow window;
				// 番組表には取得子のエラーが一日分の枠で出る
				RadioProgram error = OpenGuide(form, channel, 3, out window).First();
				Assert.Equal("番組表を読み込めません。", error.Title);
				// The error entry runs from the start of its day for exactly one day.
				Assert.Equal(TimeSpan.FromDays(1), error.End - error.Begin.Date);
				// 現在の番組の代わりに同じエラーを示す
				WaitFor(() => channel.CurrentRadioProgramText != "TBSラジオ");
				// The channel name stays in front and the plugin's error message follows it after
				// a space.
				Assert.StartsWith("TBSラジオ", channel.CurrentRadioProgramText);
				Assert.EndsWith(" 番組表を読み込めません。", channel.CurrentRadioProgramText);
				window.Close();
			}
		}
	}
}
