/*
 * Tests drive RokuonsanCapture and its devices as Form1 would: the TunerDialog scanning, adding
 * and tuning channels, saving a profile and loading it into a fresh capture, the TV audio mode
 * across preview restarts, and the output device menu. Each test reads the tuner's state from the
 * log file named by ROKUONSAN_TUNER_LOG, which the constructor points at a per-test temp file.
 * Restart reproduces a program restart by writing SaveProfile through SettingSerializer to the
 * temp XML and loading it into a new capture that shares the same owner form.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DorteRa.Core;
using RokuonsanCore;
using Xunit;

namespace Rokuonsan.Tests
{
	/// <summary>
	/// チャンネル (TunerDialog と選局)、プロファイルとコンプレッサの保存と読み込み (再起動)、音声多重、再生デバイスの設定。
	/// 機器は stubs の代役 (チューナは ROKUONSAN_TUNER_LOG に状態を書く、メディアホストは mediahost.ini の機器)。
	/// </summary>
	public class ChannelProfileTests : IDisposable
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so the GUID names give every test its own log
		/// and profile file.
		/// </summary>
		readonly string _log = Path.Combine(Path.GetTempPath(), "rokuonsan-channel-" + Guid.NewGuid().ToString("N") + ".log");
		readonly string _profile = Path.Combine(Path.GetTempPath(), "rokuonsan-profile-" + Guid.NewGuid().ToString("N") + ".xml");
		/// <summary>
		/// Owner form for every capture in a test, including the one Restart creates.
		/// </summary>
		readonly Form _owner = new Form();

		public ChannelProfileTests()
		{
			// Set before any capture or tuner is created, so every tune in this test lands in this
			// test's log.
			Environment.SetEnvironmentVariable("ROKUONSAN_TUNER_LOG", _log);
		}

		public void Dispose()
		{
			// Cleared so that code running after this test does not write into a deleted file.
			Environment.SetEnvironmentVariable("ROKUONSAN_TUNER_LOG", null);
			File.Delete(_log);
			File.Delete(_profile);
			_owner.Dispose();
		}

		static T Find<T>(Control form, string name) where T : Control
		{
			// Searches nested containers too; a name that matches nothing throws on the [0] index
			// rather than returning null.
			return (T)form.Controls.Find(name, true)[0];
		}

		/// <summary>Form1 を閉じて開き直すのと同じく、profile.xml に保存して新しいキャプチャに読み込む。</summary>
		RokuonsanCapture Restart(RokuonsanCapture capture)
		{
			// The profile goes through the XML file, so the test also covers what
			// SettingSerializer keeps and drops.
			SettingSerializer.Save<RokuonsanProfile>(_profile, capture.SaveProfile());
			var restarted = new RokuonsanCapture(_owner);
			restarted.LoadProfile(SettingSerializer.Load<RokuonsanProfile>(_profile));
			return restarted;
		}

		[Fact]
		public void TunerDialogScansAddsAndTunesChannels()
		{
			// プレビューのグラフがするのと同じく、デバイスにチューナ (LRT-FMAM100U, HID の代役) を付ける
			var capture = new RokuonsanCapture(_owner);
			var device = new RokuonsanDevice_Scheduler(new ProfileSetting());
			capture.ProfileSettingList.Add(device);
			// The tuner is attached by hand here, where the preview graph would otherwise do it.
			device.Tuner.SetTuner(new LRT_FMAM100U_TunerPlugin().CreateTuner());
			// The dialog's mode list comes from the profile setting, so the tuner's modes are
			// copied into it first.
			device.CurrentProfileSetting.AvailableTunerMode = device.Tuner.AvailableTunerMode;

			using (var dialog = new TunerDialog(capture, device))
			{
				dialog.Show();
				// FM の 80.0MHz から上へ検索すると、代役が局を返す 80.5MHz で止まる
				Find<ComboBox>(dialog, "comboBox_TunerMode").SelectedItem = TunerModeType.FM;
				Find<NumericUpDown>(dialog, "numericUpDown_Channel").Value = 80000000;
				Find<Button>(dialog, "button_Tune").PerformClick();
				Find<Button>(dialog, "button_Scan").PerformClick();
				Assert.Equal(80500000m, Find<NumericUpDown>(dialog, "numericUpDown_Channel").Value);

				Find<Control>(dialog, "textBox_Title").Text = "FM A";
				Find<Button>(dialog, "button_Add").PerformClick();
				Find<NumericUpDown>(dialog, "numericUpDown_Channel").Value = 81000000;
				Find<Control>(dialog, "textBox_Title").Text = "FM B";
				Find<Button>(dialog, "button_Add").PerformClick();
				// The newest tune line carries the 81 MHz just typed for FM B, not the 80.5 MHz
				// the scan found.
				Assert.EndsWith("tune band=2 freq=81000000 light=0 antenna=1", File.ReadAllLines(_log).Last());

				// 一覧で選んだチャンネルに選局する
				Find<ListBox>(dialog, "listBox_Channel").SelectedIndex = 0;
			}
			// Checked after the dialog is disposed: the channels stay in the capture in the order
			// they were added.
			Assert.Equal(new[] { "FM A", "FM B" }, capture.ChannelList.Select(c => c.Title).ToArray());
			Assert.Same(capture.ChannelList[0], device.CurrentChannel);
			// Selecting index 0 retunes the device to the first channel's 80.5 MHz.
			Assert.EndsWith("tune band=2 freq=80500000 light=0 antenna=1", File.ReadAllLines(_log).Last());
			device.Tuner.SetTuner(null);
		}

		[Fact]
		public void AutoCreatedProfileAndCompressorsSurviveARestart()
		{
			// ホストの録音デバイス (mediahost.ini) からプロファイルを作り、チューナとコンプレッサを選ぶ
			var capture = new RokuonsanCapture(_owner);
			// The return value is the number of profiles made, one for each recording device the
			// host lists.
			Assert.Equal(2, capture.CreateAudioInputDeviceProfile());
			var device = capture.ProfileSettingList[0];
			device.CurrentProfileSetting.TunerGuid = new LRT_FMAM100U_TunerPlugin().PluginGuid;
			var wave = new WAVECompressorSetting { Title = "WAVE" };
			var lame = new LameCompressorSetting { Title = "MP3", Bitrate = 192 };
			capture.CompressorSettingList.Add(wave);
			capture.CompressorSettingList.Add(lame);
			device.CurrentCompressorSetting = lame;
			// CurrentDevice is saved too, so the restarted capture must point at its own first
			// device (checked below).
			capture.CurrentDevice = device;

			var restarted = Restart(capture);

			var loaded = restarted.ProfileSettingList[0];
			Assert.Same(loaded, restarted.CurrentDevice);
			Assert.Equal("Stand-in tone 440Hz", loaded.CurrentProfileSetting.Title);
			Assert.Equal(new LRT_FMAM100U_TunerPlugin().PluginGuid, loaded.CurrentProfileSetting.TunerGuid);
			// Assert.IsType returns the object cast to LameCompressorSetting, so its Bitrate can
			// be read directly.
			Assert.Equal(192, Assert.IsType<LameCompressorSetting>(loaded.CurrentCompressorSetting).Bitrate);
			Assert.IsType<WAVECompressorSetting>(restarted.CompressorSettingList[0]);

			// 使っているコンプレッサを削除すると、デバイスはコンプレッサ無しになる
			restarted.CompressorSettingList.Remove(loaded.CurrentCompressorSetting);
			// The removal from the list reaches the device's CurrentCompressorSetting, which
			// becomes null.
			Assert.Null(loaded.CurrentCompressorSetting);
		}

		[Fact]
		public void AudioModeIsSetOnTheDeviceAndKeptInTheProfile()
		{
			// 代役の録音デバイスは音声多重 (IAMTVAudio) を持つ。モードはプレビューを開き直しても戻る
			var capture = new RokuonsanCapture(_owner);
			capture.CreateAudioInputDeviceProfile();
			var device = capture.ProfileSettingList[0];
			try
			{
				device.SetPreview(true);
				Assert.Equal(AudioMode.STEREO | AudioMode.LANG_A, device.GetTVAudioMode());
				device.SetStereo(false);
				device.SetLanguage(1);
				Assert.Equal(AudioMode.MONO | AudioMode.LANG_B, device.GetTVAudioMode());

				// Closing and reopening the preview rebuilds the graph, so the next assertion
				// shows that the mode comes back from the profile and not from the old graph.
				device.SetPreview(false);
				device.SetPreview(true);
				Assert.Equal(AudioMode.MONO | AudioMode.LANG_B, device.GetTVAudioMode());
			}
			finally
			{
				// In finally, so the preview graph is stopped even when an assertion fails.
				device.Stop();
			}
		}

		[Fact]
		public void OutputDevicesGoToThePlayerAndEachProfile()
		{
			// 再生デバイスのメニューはホストのレンダラを並べ、選んだものをモデルとキャプチャに設定する
			using (var model = new RokuonsanModel(_owner))
			{
				model.Capture.CreateAudioInputDeviceProfile();
				// Single also asserts that the host lists exactly one renderer; each moniker is
				// disposed once its Name has been read.
				string renderer = DeviceMoniker.GetDevices(DeviceMoniker.AudioRendererCategory).Select(m => { using (m) return m.Name; }).Single();

				model.OutputDevice = renderer;
				model.Capture.OutputRecordingDevice = renderer;

				Assert.Equal(renderer, model.Player.OutputDevice);
				// Setting OutputRecordingDevice on the capture also sets OutputDevice on its
				// profile.
				Assert.Equal(renderer, model.Capture.ProfileSettingList[0].OutputDevice);
				Assert.Equal(renderer, model.Capture.ProfileSettingList[0].OutputRecordingDevice);
			}
		}
	}
}
