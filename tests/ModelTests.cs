/*
 * Exercises the capture model against the WaveSource fixture. It covers a profile round trip
 * through an XML file, recording file names built from device macros, and playlist registration
 * logged through ROKUONSAN_ITUNES_LOG. It also covers a pipe compressor followed by an
 * after-recording tool. Each test builds its own RokuonsanCapture on a shared hidden owner form
 * and records into the fixture folder; Dispose releases the form and the source. The last test
 * also checks that WorkerThreadQueue raises QueueComplete only once when a later item finishes
 * while an earlier item's completion handler is still blocked.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DorteRa.Core;
using DorteRa.Core.Radio;
using RokuonsanCore;
using Xunit;

namespace Rokuonsan.Tests
{
	/// <summary>
	/// モデル: プロファイルの保存と読み込み、デバイスのマクロで作る録音ファイルのパス。
	/// </summary>
	public class ModelTests : IDisposable
	{
		readonly WaveSource _source = new WaveSource();
		readonly Form _owner = new Form();

		public void Dispose()
		{
			_owner.Dispose();
			_source.Dispose();
		}

		[Fact]
		public void ProfileWithTwoDevicesChannelsCompressorsAndToolsIsSavedAndLoaded()
		{
			var capture = new RokuonsanCapture(_owner);
			// The fixture offers two capture devices, so two device profiles are created. After
			// loading, their names are expected in the order WAV source, Tone.
			Assert.Equal(2, capture.CreateAudioInputDeviceProfile());
			capture.CompressorSettingList.Add(new WAVECompressorSetting { Title = "WAVE" });
			// FileEextension is given without a dot, yet the loaded setting's Extension is
			// expected to read .flac.
			capture.CompressorSettingList.Add(new PipeCompressorSetting { Title = "FLAC", CommandLine = "flac -", FileEextension = "flac", HeaderMode = PipeCompressorSetting.WaveHeaderMode.HeaderNon });
			capture.ProfileSettingList[0].CurrentCompressorSetting = capture.CompressorSettingList[1];
			capture.ProfileSettingList[1].CurrentCompressorSetting = capture.CompressorSettingList[0];
			capture.CurrentDevice = capture.ProfileSettingList[1];
			// Channels are added FM first, but they are expected back as AM B then FM A, not in
			// the order added.
			capture.ChannelList.Add(new RokuonsanChannel("FM A", TunerModeType.FM, 80500000));
			capture.ChannelList.Add(new RokuonsanChannel("AM B", TunerModeType.AM, 954000));
			capture.ExternalToolSettingList.Add(new ExternalToolSetting { Title = "変換", FileName = "/bin/echo", Arguments = "@FIL" });

			// Form1 の終了と起動と同じく、profile.xml に書いて新しいキャプチャに読む
			string path = Path.Combine(_source.Dir, "profile.xml");
			SettingSerializer.Save<RokuonsanProfile>(path, capture.SaveProfile());
			var loaded = new RokuonsanCapture(_owner);
			loaded.LoadProfile(SettingSerializer.Load<RokuonsanProfile>(path));

			Assert.Equal(new[] { "WAV source", "Tone" }, loaded.ProfileSettingList.Select(d => d.CurrentProfileSetting.CaptureDeviceName).ToArray());
			Assert.Same(loaded.ProfileSettingList[1], loaded.CurrentDevice);
			var pipe = Assert.IsType<PipeCompressorSetting>(loaded.ProfileSettingList[0].CurrentCompressorSetting);
			Assert.Equal(new object[] { "FLAC", "flac -", ".flac" }, new object[] { pipe.Title, pipe.CommandLine, pipe.Extension });
			// The check is by identity, so loading must link each device to an entry of the loaded
			// compressor list rather than to a separate copy.
			Assert.Same(loaded.CompressorSettingList[0], loaded.ProfileSettingList[1].CurrentCompressorSetting);
			Assert.Equal(new[] { "AM B 954000 AM", "FM A 80500000 FM" }, loaded.ChannelList.Select(c => c.Title + " " + c.Channel + " " + c.TunerMode).ToArray());
			var tool = Assert.Single(loaded.ExternalToolSettingList);
			Assert.Equal(new[] { "変換", "/bin/echo", "@FIL" }, new[] { tool.Title, tool.FileName, tool.Arguments });
		}

		[Fact]
		public void RecordingPathIsBuiltByTheDeviceMacrosFromChannelTagAndProgramme()
		{
			var capture = new RokuonsanCapture(_owner);
			capture.SaveDirectory = _source.Dir;
			capture.CreateAudioInputDeviceProfile();
			RokuonsanDevice_Scheduler device = capture.ProfileSettingList[0];
			// チャンネルを録るには FM のチューナ (HID の代役) がいる。チューナは録音のグラフがプロファイルからプラグインで作る。
			// プラグインはプログラムのフォルダ (xunit ではランナーのフォルダ) から探されるので、見つかったことにしておく
			FieldInfo plugins = typeof(BaseTunerPlugin).GetField("_tunerTypes", BindingFlags.NonPublic | BindingFlags.Static);
			object saved = plugins.GetValue(null);
			plugins.SetValue(null, new[] { typeof(LRT_FMAM100U_TunerPlugin) });
			device.CurrentProfileSetting.TunerGuid = new LRT_FMAM100U_TunerPlugin().PluginGuid;
			device.CurrentProfileSetting.AvailableTunerMode = TunerModeType.FM;
			var channel = new RokuonsanChannel("FM A", TunerModeType.FM, 80500000);
			var program = new RadioProgram("番組/題", "", "出演者", "", "", new DateTime(2026, 1, 2, 21, 0, 0), TimeSpan.FromHours(1));
			// Traced against the expected name: @PRO gives the device name and @CHA the channel
			// title. @TIT and @ART give the tag's title and artist, and @PTI and @PPE give the
			// programme title and performer. The slash in 番組/題 becomes an underscore.
			device.StartRecording("@PRO_@CHA_@TIT_@ART_@PTI_@PPE", new WAVECompressorSetting { Title = "WAVE" }, channel,
				new AudioTag("題", "人", "", "", ""), null, null, program);
			string file = device.RecordingFile;
			device.StopRecording();
			plugins.SetValue(null, saved);
			// ファイル名に使えない文字は置き換えられ、同じ名前が既にあれば番号が付く
			Assert.Equal(Path.Combine(_source.Dir, "WAV source_FM A_題_人_番組_題_出演者.wav"), file.Replace('\\', '/'));
		}

		[Fact]
		public void ITunesRegistersTheRecordingInTheDefaultPlaylistAndInTheOneNamedByEachChosenTag()
		{
			string log = Path.Combine(_source.Dir, "itunes.log");
			Environment.SetEnvironmentVariable("ROKUONSAN_ITUNES_LOG", log);
			try
			{
				var capture = new RokuonsanCapture(_owner);
				capture.SaveDirectory = _source.Dir;
				capture.AddiTunesPlayList = true;
				capture.DefaultiTunesPlayListName = "既定のリスト";
				capture.iTunesTag = iTunesRegisterTag.Title | iTunesRegisterTag.Artist;
				capture.CreateAudioInputDeviceProfile();
				RokuonsanDevice_Scheduler device = capture.ProfileSettingList[0];
				device.CurrentCompressorSetting = new WAVECompressorSetting { Title = "WAVE" };
				// iTunesTag selects title and artist, so 題名のリスト and 人のリスト each name a playlist.
				// The album アルバム is not selected and must get no entry.
				device.StartRecording("rec", new AudioTag("題名のリスト", "人のリスト", "アルバム", "", ""));
				string file = device.RecordingFile;
				WaveSource.Pump(200);
				device.StopRecording();
				// プレイリストが無ければ作り (CreatePlaylist)、ファイルを加える (AddFile)。選ばないタグ (アルバム) には登録しない
				string[] added = new string[0];
				DateTime limit = DateTime.Now.AddSeconds(5);
				// Registration finishes after StopRecording, so the log is polled for up to five
				// seconds, pumping the source, until three AddFile lines appear.
				while (added.Length < 3 && DateTime.Now < limit)
				{
					WaveSource.Pump(50);
					if (File.Exists(log)) added = File.ReadAllLines(log).Where(l => l.StartsWith("AddFile")).ToArray();
				}
				// The default playlist comes first, then title, then artist. Each line has three
				// tab-separated fields: AddFile, the playlist name and the file path.
				Assert.Equal(new[] { "既定のリスト", "題名のリスト", "人のリスト" }.Select(n => "AddFile\t" + n + "\t" + file).ToArray(), added);
			}
			finally
			{
				Environment.SetEnvironmentVariable("ROKUONSAN_ITUNES_LOG", null);
			}
		}

		[Fact]
		public void PipeCompressorAndAfterRecordingToolGetThePathInTheRecordingFolder()
		{
			var capture = new RokuonsanCapture(_owner);
			capture.SaveDirectory = _source.Dir;
			capture.CreateAudioInputDeviceProfile();
			RokuonsanDevice_Scheduler device = capture.ProfileSettingList[0];
			// パイプの @FIL に書き、録音後ツールは @FIL を写す。どちらも録音フォルダの下のフォルダ「sub」の中のパス
			var pipe = new PipeCompressorSetting { Title = "pipe", CommandLine = "/bin/sh -c \"cat > @FIL\"", FileEextension = "raw" };
			// Both occurrences of @FIL are replaced, so the tool copies the recording to
			// rec.raw.copy beside it.
			var tool = new ExternalToolSetting { Title = "写す", FileName = "/bin/cp", Arguments = "@FIL @FIL.copy" };
			device.StartRecording("rec", pipe, null, new AudioTag(), "sub", tool, null);
			WaveSource.Pump(500);
			device.StopRecording();
			string file = Path.Combine(_source.Dir, "sub", "rec.raw");
			Assert.Equal(file, capture.RecordedFiles.Last());
			Assert.True(File.ReadAllBytes(file).Length > 0);
			DateTime limit = DateTime.Now.AddSeconds(5);
			while (!File.Exists(file + ".copy") && DateTime.Now < limit) WaveSource.Pump(50);
			Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(file + ".copy"));

			// 後の作業が、前の作業の完了通知より先に終わっても、キューの完了は一度だけ
			var queue = new WorkerThreadQueue();
			int completes = 0;
			var queueCompleted = new ManualResetEvent(false);
			queue.QueueComplete += delegate { Interlocked.Increment(ref completes); queueCompleted.Set(); };
			// Blocking the first item's completion handler until QueueComplete fires lets the
			// second item finish first, which is the ordering under test.
			queue.WorkComplete += (s, e) => { if ((string)e.Item.Param == "前") queueCompleted.WaitOne(5000); };
			lock (queue.SyncObject)
			{
				queue.AddWork(delegate { }, "前");
				queue.AddWork(delegate { }, "後");
			}
			Assert.True(queueCompleted.WaitOne(5000));
			// The half-second pause gives a second QueueComplete time to arrive before the count
			// is checked.
			Thread.Sleep(500);
			Assert.Equal(1, completes);
		}
	}
}
