/*
 * Records from a media host configured by an ini file, whose path is put in ROKUONSAN_MEDIAHOST.
 * The tests then check the files, the player, the form's handlers and the compressor dialogs.
 * WaveSource builds that setup: three seconds of a known two-tone PCM signal, a WAVE file of it,
 * and the ini. It removes all of these and the variable on Dispose. RecordingTests gets a fresh
 * WaveSource for each test through its field initializer. RunForm wraps the tests that need Form1.
 * Modal dialogs and message boxes are answered by timers armed with WhenShown before the blocking
 * call that opens them.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DorteRa.Core;
using MediaHostStub;
using RokuonsanCore;
using Xunit;

namespace Rokuonsan.Tests
{
	/// <summary>
	/// 録音の機器: WAVE ファイルを繰り返し送るメディアホストの録音デバイス (左 1kHz 振幅 12000、右 500Hz 振幅 6000) と、
	/// トーンの録音デバイス。ROKUONSAN_MEDIAHOST でメディアホストの代役に渡します。
	/// </summary>
	public sealed class WaveSource : IDisposable
	{
		/// <summary>
		/// The GUID keeps the folder unique per instance.
		/// </summary>
		public readonly string Dir = Path.Combine(Path.GetTempPath(), "rokuonsan-rec-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Three seconds of 16-bit stereo: 44100 × 4 × 3 = 529,200 bytes.
		/// </summary>
		public readonly byte[] Pcm = new byte[44100 * 4 * 3];

		public WaveSource()
		{
			Directory.CreateDirectory(Dir);
			for (int i = 0; i < Pcm.Length / 4; i++)
			{
				// The left sample goes at offset i × 4 and the right at i × 4 + 2, both as
				// little-endian shorts. The left is a 1 kHz tone with peak 12000 and the right a
				// 500 Hz tone with peak 6000.
				BitConverter.GetBytes((short)(12000 * Math.Sin(2 * Math.PI * 1000 * i / 44100))).CopyTo(Pcm, i * 4);
				BitConverter.GetBytes((short)(6000 * Math.Sin(2 * Math.PI * 500 * i / 44100))).CopyTo(Pcm, i * 4 + 2);
			}
			string wav = Path.Combine(Dir, "source.wav");
			using (BinaryWriter w = new BinaryWriter(File.Create(wav)))
			{
				// "WAVEfmt " is written as one 8-byte string. The RIFF size is 36 + data because
				// no other chunk follows.
				w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + Pcm.Length); w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
				w.Write(16); w.Write((short)1); w.Write((short)2); w.Write(44100); w.Write(44100 * 4); w.Write((short)4); w.Write((short)16);
				w.Write(Encoding.ASCII.GetBytes("data")); w.Write(Pcm.Length); w.Write(Pcm);
			}
			string ini = Path.Combine(Dir, "mediahost.ini");
			// The ini names the input devices "WAV source" and "Tone" and a null renderer. The
			// tests look up "WAV source" by that name.
			File.WriteAllText(ini, "[AudioInput]\nWAV source = wav:" + wav + "\nTone = tone:440\n[AudioRenderer]\nRenderer = null\n");
			// The variable is process-wide, and Dispose clears it.
			Environment.SetEnvironmentVariable("ROKUONSAN_MEDIAHOST", ini);
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("ROKUONSAN_MEDIAHOST", null);
			Directory.Delete(Dir, true);
		}

		public static void Pump(int milliseconds)
		{
			// Pumps window messages for the given time, sleeping 10 ms between passes.
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while (DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(10); }
		}

		/// <summary>モーダルで開いたフォーム (ダイアログ、MessageBox) を見つけたら act を呼ぶタイマーを仕掛けます。</summary>
		public static void WhenShown(Func<Form, bool> match, Action<Form> act)
		{
			// A Windows Forms timer ticks on the UI thread, and it keeps ticking while a modal
			// dialog runs its own message loop. So it reaches a dialog opened by a call that has
			// not returned yet.
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
			timer.Tick += delegate
			{
				// The loop runs over a copy of OpenForms.
				foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
				{
					// The timer is disposed on the first visible match, so act runs only once.
					if (f.Visible && match(f)) { timer.Dispose(); act(f); return; }
				}
			};
			timer.Start();
		}

		/// <summary>MessageBox のボタンを押します。</summary>
		public static void AnswerMessageBox(string button)
		{
			// The message box is matched by its runtime type name, and the first button whose text
			// equals the argument is pressed.
			WhenShown(f => f.GetType().Name == "MessageBoxForm", f => f.Controls.OfType<Button>().First(b => b.Text == button).PerformClick());
		}

		public static T Find<T>(Control form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		/// <summary>プレビュー/録音中のグラフの音声レンダラ (メディアホストの代役)。</summary>
		public static AudioRenderer Renderer(RokuonsanDevice device)
		{
			// Reads the device's private current capture graph. When that is null, the method
			// returns null; the preview-off check relies on this.
			object graph = typeof(RokuonsanDevice).GetProperty("CurrentCaptureGraph", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(device, null);
			if (graph == null) return null;
			// Then reads the graph's private filter graph and searches it for its AudioRenderer.
			FilterGraph fg = (FilterGraph)typeof(GraphBase).GetProperty("Graph", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(graph, null);
			return fg.Find<AudioRenderer>();
		}

		/// <summary>WAVE ファイルの data チャンク。</summary>
		public static byte[] WaveData(string path)
		{
			byte[] b = File.ReadAllBytes(path);
			// Walks the chunks after the 12-byte RIFF header. Each chunk is a 4-byte id, a 4-byte
			// size and the body, so the next chunk starts 8 + size bytes later. Returns the body
			// of the first data chunk, or null if there is none.
			for (int i = 12; i + 8 <= b.Length; i += 8 + BitConverter.ToInt32(b, i + 4))
			{
				if (Encoding.ASCII.GetString(b, i, 4) == "data") return b.Skip(i + 8).Take(BitConverter.ToInt32(b, i + 4)).ToArray();
			}
			return null;
		}
	}

	/// <summary>
	/// 録音・プレビュー・タグ・タイマー・音量。録音デバイスは WaveSource。
	/// 窓からの各ジョブは Form1 のハンドラ (ツールバー、タスクトレイ、キー) から動かします。
	/// </summary>
	public class RecordingTests : IDisposable
	{
		readonly WaveSource _source = new WaveSource();

		public void Dispose()
		{
			_source.Dispose();
		}

		/// <summary>
		/// With no arguments, this passes (null, EventArgs.Empty) as an event handler's sender and
		/// e.
		/// </summary>
		static object Call(Form1 form, string handler, params object[] args)
		{
			MethodInfo m = typeof(Form1).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance);
			try
			{
				return m.Invoke(form, args.Length == 0 ? new object[] { null, EventArgs.Empty } : args);
			}
			catch (TargetInvocationException e)
			{
				// The inner exception is rethrown, so Assert.Throws sees the handler's own
				// exception type instead of TargetInvocationException.
				throw e.InnerException;
			}
		}

		static T Field<T>(Form1 form, string name)
		{
			return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		/// <summary>起動し、録音デバイスのプロファイルを自動生成して WAV source を選び、録音フォルダを一時フォルダにします。</summary>
		void RunForm(CompressorSetting compressor, Action<Form1, RokuonsanDevice_Scheduler> run)
		{
			// Inside the form, device profiles are generated and the first one is made current. A
			// compressor, when given, is added to the list and set on that device.
			StartupTests.KeepSettingFiles(delegate
			{
				using (Form1 form = new Form1())
				{
					form.Show();
					RokuonsanCapture capture = form.Model.Capture;
					capture.SaveDirectory = _source.Dir;
					capture.CreateAudioInputDeviceProfile();
					capture.CurrentDevice = capture.ProfileSettingList[0];
					if (compressor != null)
					{
						capture.CompressorSettingList.Add(compressor);
						capture.CurrentDevice.CurrentCompressorSetting = compressor;
					}
					try
					{
						run(form, capture.CurrentDevice);
					}
					finally
					{
						// Stops every device before closing the form, including when run threw.
						capture.AllStop();
						form.Close();
						// 閉じると録音フォルダが設定に残るので、消える一時フォルダを次の起動に渡さない
						MySettings.Instance.SaveDirectory = null;
						MySettings.Instance.ViewDirectory = null;
					}
				}
			});
		}

		#region RokuonsanDevice と RokuonsanPlayer

		/// <summary>
		/// The native decoder of libmp3lame turns the recorded MP3 back into samples.
		/// </summary>
		[DllImport("libmp3lame.so.0")] static extern IntPtr hip_decode_init();
		[DllImport("libmp3lame.so.0")] static extern int hip_decode(IntPtr hip, byte[] mp3, int len, short[] left, short[] right);
		[DllImport("libmp3lame.so.0")] static extern int hip_decode_exit(IntPtr hip);

		/// <summary>-1000 から +1000 へ上がる回数 / 秒 (= 周波数。符号化の雑音で数え過ぎないよう幅を持たせる)。</summary>
		static double Frequency(short[] s, int n)
		{
			// Uses hysteresis: a crossing counts only after the signal went below −1000 and then
			// above +1000, so noise around zero is not counted. For a 1 kHz tone over n = 88200
			// samples (2 s) there are about 2000 crossings, and 2000 × 44100 / 88200 = 1000 Hz.
			int crossings = 0;
			bool low = false;
			for (int i = 0; i < n; i++)
			{
				if (s[i] < -1000) low = true;
				else if (low && s[i] > 1000) { low = false; crossings++; }
			}
			return crossings * 44100.0 / n;
		}

		string Record(RokuonsanDevice device, CompressorSetting compressor, AudioTag tag)
		{
			// Records for about two seconds of pumped messages. The file path is read while the
			// recording still runs, and backslashes become slashes so it compares with paths built
			// here.
			device.CurrentCompressorSetting = compressor;
			device.StartRecording("rec", tag);
			Assert.True(device.IsRecording);
			WaveSource.Pump(2000);
			string path = device.RecordingFile.Replace('\\', '/');
			device.StopRecording();
			return path;
		}

		[Fact]
		public void DeviceRecordsTheSourceToWaveAndMp3WithTheTagAndThePlayerPlaysIt()
		{
			// WAVE ファイルの録音デバイスのプロファイルで作ったデバイスが、約 2 秒をそのまま WAVE に、LAME で MP3 に録る
			ProfileSetting profile = new ProfileSetting { Title = "WAV", CaptureDeviceName = "WAV source", DisplayName = DeviceCatalog.Find("WAV source").DisplayName };
			using (Form owner = new Form())
			{
				RokuonsanDevice device = new RokuonsanDevice(profile) { SynchronizingObject = owner, SaveDirectory = _source.Dir };
				string wav = Record(device, new WAVECompressorSetting { Title = "WAVE" }, new AudioTag("番組 WAVE", "出演者", "", "Radio", ""));
				byte[] data = WaveSource.WaveData(wav);
				// 2 seconds are 352,800 bytes at 176,400 bytes per second. The range of 1.5 to 3.0
				// seconds allows for delays at start and stop.
				Assert.InRange(data.Length / (44100.0 * 4), 1.5, 3.0);
				// The first second must equal the source byte for byte, so the WAVE path neither
				// changes nor shifts the samples.
				Assert.Equal(_source.Pcm.Take(44100 * 4).ToArray(), data.Take(44100 * 4).ToArray());
				Assert.Equal("番組 WAVE", AudioTag.Read(wav).Title);
				Assert.Equal("出演者", AudioTag.Read(wav).Artist);

				string mp3 = Record(device, new LameCompressorSetting { Title = "MP3", Bitrate = 128, Stereo = LameCompressorSetting.StereoMode.Stereo }, new AudioTag("番組 MP3"));
				Assert.True(mp3.EndsWith(".mp3"));
				Assert.Equal("番組 MP3", AudioTag.Read(mp3).Title);
				// libmp3lame の復号器で戻すと、左は 1kHz、右は 500Hz
				byte[] bytes = File.ReadAllBytes(mp3);
				// Each channel has room for 4 seconds of samples, and n is the number of samples
				// decoded per channel.
				short[] left = new short[44100 * 4], right = new short[44100 * 4];
				IntPtr hip = hip_decode_init();
				int n = hip_decode(hip, bytes, bytes.Length, left, right);
				hip_decode_exit(hip);
				Assert.InRange(n / 44100.0, 1.5, 3.0);
				Assert.InRange(Frequency(left, n), 950, 1050);
				Assert.InRange(Frequency(right, n), 475, 525);

				// 録ったファイルを再生すると、長さが分かり、位置が進む
				using (RokuonsanPlayer player = new RokuonsanPlayer(owner))
				{
					player.Start(wav, RokuonsanPlayer.PlayerStartType.Default);
					// Both sides are cut to whole seconds. For example, 2.1 s of data gives 2000,
					// and a PlayMaxPosition of 2100 also gives 2000.
					Assert.Equal(data.Length / (44100 * 4) * 1000, player.PlayMaxPosition / 1000 * 1000);
					WaveSource.Pump(500);
					// After 500 ms of pumping, the position must lie between 300 and 1000 ms.
					Assert.InRange(player.PlayPosition, 300, 1000);
					player.Stop();
				}
				device.Stop();
			}
		}

		#endregion

		#region 窓からのジョブ

		[Fact]
		public void PreviewAndVolumeFromToolbarTrayAndKeysReachTheRenderer()
		{
			RunForm(null, delegate(Form1 form, RokuonsanDevice_Scheduler device)
			{
				// ツールバーのプレビューでレンダラが動き、ステータスバーのレベルメーターのピークは音源に従う
				Call(form, "toolStripButton_View_Click");
				// Preview starts from the toolbar handler and builds the graph that Renderer then
				// reads.
				Assert.True(device.IsPreview);
				AudioRenderer renderer = WaveSource.Renderer(device);
				WaveSource.Pump(300);
				Assert.True(renderer.ConsumedBytes > 0);
				CaptureGraphBase.Peak[] peak = device.GetCurrentPeak();
				// The left peak of 12000 is 12000 / 32768 ≈ 0.366 of full scale, and the right
				// peak of 6000 is ≈ 0.183.
				Assert.InRange(peak[0].Level, 0.33, 0.38);
				Assert.InRange(peak[1].Level, 0.16, 0.19);

				// トラックバーとタスクトレイの 5% でモデルとレンダラの音量が変わり、ラベルも変わる
				Field<DorteRa.Controls.ToolStripTrackBar>(form, "toolStripTrackBar_Volume").Value = 50;
				// Setting the track bar's value is enough to move the model's volume.
				Assert.Equal(50, form.Model.Volume);
				Call(form, "toolStripMenuItem_VolumeUp_Click");
				Assert.Equal(55, form.Model.Volume);
				Assert.Equal("音量 55%", Field<ToolStripItem>(form, "toolStripLabel_Volume").Text);
				// At 55% the renderer sits 45 steps below full, each step worth MuteLevel: −(100 −
				// 55) × MuteLevel.
				Assert.Equal(-(100 - 55) * device.CurrentProfileSetting.MuteLevel, renderer.Volume);
				WaveSource.Pump(200);
				// The renderer's left peak is the source's 0.366 scaled by its Gain, within ±0.02.
				Assert.InRange(renderer.Peak[0], 0.366 * renderer.Gain - 0.02, 0.366 * renderer.Gain + 0.02);

				// キーの PreviewOff / PreviewOn / Preview (切り替え)
				Action<string> key = k => Call(form, "_keyBindManager_KeyPressed", null, new KeyBindManager.KeyBindEventArgs(new KeyBindManager.KeyBind(k, Guid.NewGuid(), "")));
				// Each key call carries only the action name, a new GUID and an empty key text.
				key("PreviewOff");
				Assert.False(device.IsPreview);
				Assert.Null(WaveSource.Renderer(device));
				key("PreviewOn");
				Assert.True(device.IsPreview);
				// Preview toggles a running preview off.
				key("Preview");
				Assert.False(device.IsPreview);
			});
		}

		[Fact]
		public void RecordFromToolbarShowsStateAndTimeThenStopsIntoTheHistory()
		{
			RunForm(new WAVECompressorSetting { Title = "WAVE" }, delegate(Form1 form, RokuonsanDevice_Scheduler device)
			{
				Call(form, "toolStripButton_Rec_Click");
				Assert.True(device.IsRecording);
				// After 1.6 seconds, the recording-time label reads 00:00:01 or 00:00:02.
				WaveSource.Pump(1600);
				Assert.Equal("録音中", Field<ToolStripItem>(form, "toolStripStatusLabel_State").Text);
				Assert.Matches("^00:00:0[12]$", Field<ToolStripItem>(form, "toolStripStatusLabel_RecTime").Text);
				Call(form, "toolStripButton_RecStop_Click");

				// ファイル名のマクロ (既定は日時と @NAM = プロファイル名) と、コンプレッサの形式
				string file = Directory.GetFiles(_source.Dir, "*分 WAV source.wav").Single();
				Assert.Matches(@"^\d{4}年\d\d月\d\d日\(.\)\d\d時\d\d分 WAV source\.wav$", Path.GetFileName(file));
				// The recorded-file list may hold backslash separators, so they are replaced
				// before comparing.
				Assert.Equal(file, form.Model.Capture.RecordedFiles.Last().Replace('\\', '/'));
				Assert.Equal("スタンバイ", Field<ToolStripItem>(form, "toolStripStatusLabel_State").Text);
			});
		}

		[Fact]
		public void TagRecordingWritesTheTagAndRegistersTheFileWithITunes()
		{
			string log = Path.Combine(_source.Dir, "itunes.log");
			// The log path is passed by environment variable and cleared in finally.
			Environment.SetEnvironmentVariable("ROKUONSAN_ITUNES_LOG", log);
			try
			{
				RunForm(new LameCompressorSetting { Title = "MP3", Bitrate = 128 }, delegate(Form1 form, RokuonsanDevice_Scheduler device)
				{
					form.Model.Capture.AddiTunesPlayList = true;
					form.Model.Capture.iTunesTag = iTunesRegisterTag.Title;
					// タグ指定して録音: TagDialog に書いて OK
					WaveSource.WhenShown(f => f is TagDialog, delegate(Form f)
					{
						WaveSource.Find<TextBox>(f, "textBox_Title").Text = "タグの題";
						WaveSource.Find<TextBox>(f, "textBox_Artist").Text = "タグの人";
						f.AcceptButton.PerformClick();
					});
					// The tag dialog timer is armed above because this click opens the dialog
					// modally.
					Call(form, "toolStripButton_TagRec_Click");
					Assert.True(device.IsRecording);
					WaveSource.Pump(1000);
					// 全ての録音停止は確かめてから止める
					WaveSource.AnswerMessageBox("OK");
					// The confirmation is answered by the timer armed just before, since this
					// handler waits for it.
					Call(form, "toolStripButton_AllRecStop_Click");
					Assert.False(device.IsRecording);

					string mp3 = Directory.GetFiles(_source.Dir, "*.mp3").Single();
					Assert.Equal("タグの題", AudioTag.Read(mp3).Title);
					Assert.Equal("タグの人", AudioTag.Read(mp3).Artist);
					// 録音の後、既定とタイトルのプレイリストに登録する (iTunes の代役が記録する)
					string added = "AddFile\tタグの題\t" + form.Model.Capture.RecordedFiles.Last();
					// Polls the log for up to five seconds because the registration may come after
					// the stop returns.
					DateTime limit = DateTime.Now.AddSeconds(5);
					while ((!File.Exists(log) || !File.ReadAllLines(log).Contains(added)) && DateTime.Now < limit) WaveSource.Pump(50);
					Assert.Contains(added, File.ReadAllLines(log));
				});
			}
			finally
			{
				Environment.SetEnvironmentVariable("ROKUONSAN_ITUNES_LOG", null);
			}
		}

		[Fact]
		public void TimerRecordingIsSetFromTheDialogOrTheProgrammeAndDeletedOnTheNextClick()
		{
			RunForm(new WAVECompressorSetting { Title = "WAVE" }, delegate(Form1 form, RokuonsanDevice_Scheduler device)
			{
				// Tomorrow at 21:00, so the start always lies in the future.
				DateTime begin = DateTime.Now.Date.AddDays(1).AddHours(21);
				WaveSource.WhenShown(f => f is TimerDialog, delegate(Form f)
				{
					TimerDialog d = (TimerDialog)f;
					// The recording lasts 30 minutes.
					d.AutoStart = true; d.BeginTime = begin; d.AutoStop = true; d.EndTime = TimeSpan.FromMinutes(30); d.Title = "予約";
					d.AcceptButton.PerformClick();
				});
				Call(form, "toolStripButton_TimerRec_Click");
				Assert.True(device.IsRecordingTimer);
				// A set timer leaves the device waiting in the suspend-timer state.
				Assert.Equal(RokuonsanModelStateType.SuspendTimer, device.StateType);
				// もう一度押すと、確かめてから予約を消す
				WaveSource.AnswerMessageBox("OK");
				Call(form, "toolStripButton_TimerRec_Click");
				Assert.False(device.IsRecordingTimer);

				// 番組情報に従って録音: 番組の時刻と題で TimerDialog が埋まる
				var program = new DorteRa.Core.Radio.RadioProgram("番組", "Radio", "出演者", "説明", "", begin, TimeSpan.FromHours(2));
				// The dialog's values are captured inside the timer and compared after the dialog
				// has closed. The programme starts at begin and lasts two hours.
				object[] shown = null;
				WaveSource.WhenShown(f => f is TimerDialog, delegate(Form f)
				{
					TimerDialog d = (TimerDialog)f;
					shown = new object[] { d.BeginTime, d.EndTime, d.Title, d.Artist };
					d.AcceptButton.PerformClick();
				});
				Call(form, "RadioProgramRecStart", program);
				Assert.Equal(new object[] { begin, TimeSpan.FromHours(2), "番組", "出演者" }, shown);
				Assert.True(device.IsRecordingTimer);
				// The timer set from the programme is removed before RunForm stops and closes
				// everything.
				device.DeleteRecordingTimer();
			});
		}

		[Fact]
		public void EmptyOrImpossibleInputGivesTheProgramsMessages()
		{
			StartupTests.KeepSettingFiles(delegate
			{
				using (Form1 form = new Form1())
				{
					form.Show();
					// デバイスが無い
					Assert.Equal("デバイスがありません。", Assert.Throws<RokuonsanFormException>(() => Call(form, "toolStripButton_TimerRec_Click")).Message);
					// After the missing-device check, a profile is generated and chosen so the
					// next check reaches the compressor test, which throws a different exception
					// type.
					form.Model.Capture.CreateAudioInputDeviceProfile();
					form.Model.Capture.CurrentDevice = form.Model.Capture.ProfileSettingList[0];
					// コンプレッサが無い
					Assert.Equal("コンプレッサが設定されていません。", Assert.Throws<RokuonsanException>(() => Call(form, "toolStripButton_Rec_Click")).Message);
					// With a compressor set, the timer dialog itself becomes the next hurdle.
					form.Model.Capture.CompressorSettingList.Add(new WAVECompressorSetting { Title = "WAVE" });
					form.Model.Capture.CurrentDevice.CurrentCompressorSetting = form.Model.Capture.CompressorSettingList[0];

					// 録音時間 0 (終わりが始まりと同じ) は TimerDialog が知らせて閉じず、取り消せば何も設定しない
					bool told = false, stayed = false;
					// The timers nest. The first sets a zero duration, arms a second timer for the
					// message box and presses OK. The second notes the message, closes it, and
					// arms a third. The third waits for the dialog with no message box open,
					// records whether it is still visible, and then cancels it.
					WaveSource.WhenShown(f => f is TimerDialog, delegate(Form f)
					{
						TimerDialog d = (TimerDialog)f;
						d.AutoStop = true; d.EndTime = TimeSpan.Zero;
						WaveSource.WhenShown(m => m.GetType().Name == "MessageBoxForm", delegate(Form m)
						{
							told = true;
							m.Controls.OfType<Button>().First().PerformClick();
							WaveSource.WhenShown(g => g == d && !Application.OpenForms.Cast<Form>().Any(x => x.GetType().Name == "MessageBoxForm"), delegate(Form g)
							{
								stayed = d.Visible;
								d.CancelButton.PerformClick();
							});
						});
						d.AcceptButton.PerformClick();
					});
					Call(form, "toolStripButton_TimerRec_Click");
					// Both flags are true only if the whole chain ran.
					Assert.True(told && stayed);
					Assert.False(form.Model.Capture.CurrentDevice.IsRecordingTimer);
					form.Close();
				}
			});
		}

		#endregion

		#region ACM (PCM コンバータ、MPEG Layer-3) と WMA

		/// <summary>WAV source のデバイス。メディアホストの代役に ACM の二つのコーデックを足します。</summary>
		RokuonsanDevice AcmDevice(Form owner)
		{
			// Appends an [AudioCompressor] section to the ini made by WaveSource, naming the two
			// codecs that the settings below choose by name.
			File.AppendAllText(Path.Combine(_source.Dir, "mediahost.ini"), "[AudioCompressor]\nPCM = pcm\nMPEG Layer-3 = mp3\n");
			ProfileSetting profile = new ProfileSetting { Title = "WAV", CaptureDeviceName = "WAV source", DisplayName = DeviceCatalog.Find("WAV source").DisplayName };
			return new RokuonsanDevice(profile) { SynchronizingObject = owner, SaveDirectory = _source.Dir };
		}

		/// <summary>CompressorDialog のタブ tab で choose してから保存した type のコンプレッサで、題 title を付けて録音します。</summary>
		string RecordFromDialog(int tab, Type type, Action<CompressorDialog> choose, string title)
		{
			using (Form owner = new Form())
			{
				RokuonsanDevice device = AcmDevice(owner);
				using (CompressorDialog dialog = new CompressorDialog(new RokuonsanCapture(owner), device))
				{
					dialog.Show();
					// The tab index picks the compressor kind: 1 for MP3 and 2 for WMA in these
					// tests.
					WaveSource.Find<TabControl>(dialog, "tabControl1").SelectedIndex = tab;
					WaveSource.Find<Control>(dialog, "textBox_Title").Text = title;
					choose(dialog);
					WaveSource.Find<Button>(dialog, "button_Save").PerformClick();
				}
				// Saving must leave the device's current compressor as a setting of the expected
				// type.
				Assert.IsType(type, device.CurrentCompressorSetting);
				string path = Record(device, device.CurrentCompressorSetting, new AudioTag(title));
				device.Stop();
				return path;
			}
		}

		/// <summary>ffprobe が読むビットレートが bitRate で、長さが録音の長さ (約 2 秒) であることを確かめ、題 (TAG:title) を返します。</summary>
		static string Probe(string path, string bitRate)
		{
			var info = new System.Diagnostics.ProcessStartInfo("ffprobe", "-v error -show_entries stream=bit_rate:format=duration:format_tags=title -of default=nw=1 \"" + path + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
			using (var p = System.Diagnostics.Process.Start(info))
			{
				// Keeps only the lines containing "=". The text before the first "=" is
				// lowercased, so "TAG:title" becomes "tag:title", and the text after it is the
				// value.
				var probe = p.StandardOutput.ReadToEnd().Split('\n').Where(l => l.Contains("=")).ToDictionary(l => l.Substring(0, l.IndexOf('=')).ToLowerInvariant(), l => l.Substring(l.IndexOf('=') + 1));
				// The bitrate is compared as the exact string ffprobe prints.
				Assert.Equal(bitRate, probe["bit_rate"]);
				// Invariant culture makes the decimal point parse under any locale.
				Assert.InRange(double.Parse(probe["duration"], System.Globalization.CultureInfo.InvariantCulture), 1.5, 3.0);
				return probe.ContainsKey("tag:title") ? probe["tag:title"] : null;
			}
		}

		[Fact]
		public void WaveAcmRecordsInTheChosenPcmFormat()
		{
			using (Form owner = new Form())
			{
				RokuonsanDevice device = AcmDevice(owner);
				// The target format is 22.05 kHz, 16-bit mono.
				byte[] format = new WaveFormat { SampleRate = 22050, BitsPerSample = 16, Channels = 1 }.ToBytes();
				string wav = Record(device, new RIFFCompressorSetting { Title = "22k", DisplayName = DeviceCatalog.Find("PCM").DisplayName, Format = format }, null);
				byte[] bytes = File.ReadAllBytes(wav);
				// In the canonical header, channels sit at offset 22, the sample rate at 24 and
				// bits per sample at 34.
				Assert.Equal(new object[] { 1, 22050, 16 }, new object[] { (int)BitConverter.ToInt16(bytes, 22), BitConverter.ToInt32(bytes, 24), (int)BitConverter.ToInt16(bytes, 34) });
				short[] data = new short[WaveSource.WaveData(wav).Length / 2];
				// The data bytes are copied into shorts, two bytes per sample.
				Buffer.BlockCopy(WaveSource.WaveData(wav), 0, data, 0, data.Length * 2);
				// The sample count divided by 22050 gives seconds.
				Assert.InRange(data.Length / 22050.0, 1.5, 3.0);
				// モノラルは左右の平均 (12000 sin 2x + 6000 sin x) / 2: 最大は約 8150
				Assert.InRange(data.Max(), 8000, 8300);
				device.Stop();
			}
		}

		[Fact]
		public void Mp3AcmRecordsTheBitRateChosenInTheDialogWithTheId3Tag()
		{
			string path = RecordFromDialog(1, typeof(MP3CompressorSetting), delegate(CompressorDialog dialog)
			{
				WaveSource.WhenShown(f => f is StreamConfigSettingDialog, delegate(Form f)
				{
					ComboBox list = WaveSource.Find<ComboBox>(f, "comboBox_List");
					// The entry is chosen by its displayed text, and Single fails if none or
					// several match.
					list.SelectedItem = list.Items.Cast<object>().Single(i => i.ToString() == "MPEG Layer-3, 96 kbps, 44.100 kHz, ステレオ");
					f.AcceptButton.PerformClick();
				});
				// This button opens the stream dialog modally, so its timer is armed above.
				WaveSource.Find<Button>(dialog, "button_MP3Stream").PerformClick();
			}, "番組 ACM");
			Probe(path, "96000");
			Assert.Equal("番組 ACM", AudioTag.Read(path).Title);
		}

		[Fact]
		public void WmaRecordsTheProfileChosenInTheDialogWithTheTag()
		{
			string path = RecordFromDialog(2, typeof(WMACompressorSetting), delegate(CompressorDialog dialog)
			{
				// 設定でプロファイルマネージャのプロファイルが並び、選ぶとそのプロファイルになる
				WaveSource.Find<Button>(dialog, "button_WMASetting").PerformClick();
				ComboBox profiles = WaveSource.Find<ComboBox>(dialog, "comboBox_WMA_Format");
				profiles.DroppedDown = false;
				profiles.SelectedItem = profiles.Items.Cast<object>().Single(i => i.ToString() == "Windows Media Audio 64 kbps, 44 kHz, ステレオ");
				// Setting SelectedItem from code does not raise SelectionChangeCommitted, so the
				// handler is invoked directly.
				typeof(CompressorDialog).GetMethod("comboBox_WMA_Format_SelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { profiles, EventArgs.Empty });
			}, "番組 WMA");
			Assert.True(path.EndsWith(".wma"));
			// ffprobe must report 64000 bit/s and the given title.
			Assert.Equal("番組 WMA", Probe(path, "64000"));
			// 一覧から開くのと同じく、プログラムの Player で再生でき、長さが読める
			using (Form owner = new Form())
			using (RokuonsanPlayer player = new RokuonsanPlayer(owner))
			{
				player.Start(path, RokuonsanPlayer.PlayerStartType.Default);
				// About two seconds recorded must give a length between 1500 and 3000 ms.
				Assert.InRange(player.PlayMaxPosition, 1500, 3000);
			}
		}

		#endregion
	}
}
