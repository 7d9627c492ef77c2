/*
 * Builds tuner plugins by Guid from the main assembly, gives them their setting text as a profile
 * would store it, and checks through a per-test log file that tuning reached the device. The
 * constructor points ROKUONSAN_TUNER_LOG at a fresh temp file, and Dispose clears the variable and
 * deletes the file, so each test reads only its own lines. The last test instead drives the
 * capture device's own tuner through preview, then saves and reloads the profile to check that the
 * channel is kept.
 */
using System;
using System.IO;
using System.Linq;
using DorteRa.Core;
using RokuonsanCore;
using Xunit;

namespace Rokuonsan.Tests
{
	/// <summary>
	/// チューナプラグインを Guid で選んで (プロファイルの TunerGuid と TunerSetting から)、選局が機器に届くことを確かめる。
	/// 機器は stubs/Tuners の代役で、変わった状態を ROKUONSAN_TUNER_LOG のファイルに一行ずつ書く。
	/// </summary>
	public class TunerTests : IDisposable
	{
		/// <summary>
		/// A new Guid per instance keeps the logs of separate tests apart, since xunit creates the
		/// class again for each test.
		/// </summary>
		readonly string _log = Path.Combine(Path.GetTempPath(), "rokuonsan-tuner-" + Guid.NewGuid().ToString("N") + ".log");

		public TunerTests()
		{
			Environment.SetEnvironmentVariable("ROKUONSAN_TUNER_LOG", _log);
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("ROKUONSAN_TUNER_LOG", null);
			File.Delete(_log);
		}

		/// <summary>
		/// BaseTunerPlugin.CreateTuner(guid, settingText) と同じ手順。ただしプラグインは Application.StartupPath
		/// (テストでは xunit の置き場所) ではなく本体のアセンブリから探す。
		/// </summary>
		static ITuner CreateTuner(string guid, string settingText)
		{
			// The plugin type is looked up by Guid in the assembly that defines BaseTunerPlugin
			// and then created through its parameterless constructor.
			Type type = PluginLoader<ITunerPlugin>.LoadPluginType(typeof(BaseTunerPlugin).Assembly, new Guid(guid));
			ITunerPlugin plugin = (ITunerPlugin)Activator.CreateInstance(type);

			plugin.SettingText = settingText;
			return plugin.CreateTuner();
		}

		[Fact]
		public void HidTunerPluginTunesTheDevice()
		{
			// LRT-FMAM100U (USB HID): 周波数は HidD_SetFeature の報告で送られ、状態の報告で読み返される
			ITuner tuner = CreateTuner("D51C7F8A-1E8E-4E23-A4A3-531B848D13E1", new LRT_FMAM100U_TunerPlugin().SettingText);
			try
			{
				tuner.TunerMode = TunerModeType.FM;
				tuner.Channel = 80500000;

				Assert.Equal("FM:80500000Hz", tuner.ChannelText);
				// 代役は 0.5 MHz ごとに局があると答える
				Assert.True(tuner.GetSignalPresent());
				Assert.EndsWith("tune band=2 freq=80500000 light=0 antenna=1", File.ReadAllLines(_log).Last());
			}
			finally
			{
				((IDisposable)tuner).Dispose();
			}
		}

		[Fact]
		public void ExternalTunerRunsTheCommand()
		{
			// 設定はプロファイルに保存されるのと同じ、プラグインの SettingText の文字列で渡す
			ExternalTunerPlugin settings = new ExternalTunerPlugin();
			// The {0} in CommandText receives the text built from FMText, whose own {0} takes the
			// frequency, so the script runs as sh <script> fm 81300000.
			settings.CommandText = "sh \"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "external-tuner.sh") + "\" {0}";
			settings.FMText = "fm {0}";
			ITuner tuner = CreateTuner("94F5685B-606A-4be8-B34A-2018ADD73D01", settings.SettingText);

			tuner.TunerMode = TunerModeType.FM;
			tuner.Channel = 81300000;

			Assert.EndsWith("external-tuner fm 81300000", File.ReadAllLines(_log).Last());
		}

		[Fact]
		public void SettingTextWithoutTheXmlDeclarationKeepsTheFirstKey()
		{
			// XML 宣言の無い <root><key>値</key>...</root> の形でも、最初のキー (CommandText) が読まれる
			string command = "sh \"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "external-tuner.sh") + "\" {0}";
			ITuner tuner = CreateTuner("94F5685B-606A-4be8-B34A-2018ADD73D01",
				"<TunerSetting><CommandText>" + command + "</CommandText><FMText>fm {0}</FMText></TunerSetting>");

			tuner.TunerMode = TunerModeType.FM;
			tuner.Channel = 81300000;

			Assert.EndsWith("external-tuner fm 81300000", File.ReadAllLines(_log).Last());
		}

		[Fact]
		public void DefaultTunerTunesTheCaptureDevicesTunerAndTheProfileKeepsIt()
		{
			// 「デフォルトチューナ」はキャプチャデバイスの IAMTVTuner (mediahost.ini の二つ目、",tvtuner") を操作する
			string xml = Path.Combine(Path.GetTempPath(), "rokuonsan-amtuner-" + Guid.NewGuid().ToString("N") + ".xml");
			// グラフはプラグインを Application.StartupPath (テストでは xunit の置き場所) から探すので、本体のアセンブリから探したものにする
			typeof(BaseTunerPlugin).GetField("_tunerTypes", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
				.SetValue(null, PluginLoader<ITunerPlugin>.LoadPluginType(typeof(BaseTunerPlugin).Assembly));
			using (var owner = new System.Windows.Forms.Form())
			{
				var capture = new RokuonsanCapture(owner);
				capture.CreateAudioInputDeviceProfile();
				// Index 0 is the plain tone device and index 1 the card with a tuner, in the order
				// CreateAudioInputDeviceProfile produces here.
				var plain = capture.ProfileSettingList[0];
				var card = capture.ProfileSettingList[1];
				// Both profiles get the same default tuner plugin, so the only difference in the
				// outcomes below is whether the device has a tuner.
				plain.CurrentProfileSetting.TunerGuid = card.CurrentProfileSetting.TunerGuid = new AMTunerWrapperTunerPlugin().PluginGuid;

				// チューナの無いトーンのデバイスでは、プラグインの TunerException でプレビューが始まらない
				var error = Assert.Throws<GraphBase.GraphException>(() => plain.SetPreview(true));
				Assert.IsType<ITuner.TunerException>(error.InnerException);

				card.SetPreview(true);
				card.Tuner.TunerMode = TunerModeType.AM;
				card.Tuner.Channel = 666000;
				Assert.True(card.Tuner.GetSignalPresent());
				card.Stop();
				// After Stop, the AM mode and channel 666000 are held in the profile setting,
				// which is what SaveProfile writes below.
				Assert.Equal(new[] { 4, 666000 }, new[] { card.CurrentProfileSetting.AMTunerMode, card.CurrentProfileSetting.AMTunerChannel });

				// profile.xml に保存して読み直すと、プレビューのチューナは同じ局に戻る
				SettingSerializer.Save<RokuonsanProfile>(xml, capture.SaveProfile());
				var restarted = new RokuonsanCapture(owner);
				restarted.LoadProfile(SettingSerializer.Load<RokuonsanProfile>(xml));
				File.Delete(xml);
				var loaded = restarted.ProfileSettingList[1];
				loaded.SetPreview(true);
				// The channel is shown zero-padded to seven digits, so 666000 becomes 0666000.
				Assert.Equal("AM:0666000Hz", loaded.Tuner.ChannelText);
				loaded.Stop();
			}
		}
	}
}
