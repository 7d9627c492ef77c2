/*
 * Drives the compressor dialog through its named child controls and checks what it writes back to
 * the capture and the device. The first test saves an MP3 setting from the fourth tab and reopens
 * the dialog to see the same setting shown. It then clears the capture's list to check that
 * ItemRemoved is raised for the entry. The second test deletes the current compressor while the
 * main window runs, then checks that the list, the device and the toolbar combo box all point at
 * the one entry left.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RokuonsanCore;
using Xunit;

namespace Rokuonsan.Tests
{
	public class CompressorDialogTests
	{
		/// <summary>
		/// Searches the whole control tree (the true argument) and takes the first match. An
		/// unknown name throws on [0] and a wrong type throws on the cast, so a renamed designer
		/// control fails the test at once.
		/// </summary>
		static T Find<T>(Control form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		[Fact]
		public void LameCompressorIsSavedToTheCaptureAndShownAgain()
		{
			// MP3(lame_enc.dll) のタブでビットレートとステレオモードを選んで保存すると、
			// キャプチャのコンプレッサ一覧に加わり、デバイスの現在のコンプレッサになる
			using (Form owner = new Form())
			{
				var capture = new RokuonsanCapture(owner);
				var device = new RokuonsanDevice(new ProfileSetting());
				using (var dialog = new CompressorDialog(capture, device))
				{
					dialog.Show();
					// Index 3 is the MP3 tab. When the current setting is a LameCompressorSetting,
					// the reopened dialog is expected to select this same index.
					Find<TabControl>(dialog, "tabControl1").SelectedIndex = 3;
					Find<Control>(dialog, "textBox_Title").Text = "MP3 192kbps";
					Find<ComboBox>(dialog, "comboBox_LameBitrate").SelectedItem = 192;
					// The enum value is used as the item index, so the combo box items have to
					// stay in the same order as LameCompressorSetting.StereoMode.
					Find<ComboBox>(dialog, "comboBox_LameStereoMode").SelectedIndex = (int)LameCompressorSetting.StereoMode.Stereo;
					Find<Button>(dialog, "button_Save").PerformClick();
				}

				Assert.Equal(1, capture.CompressorSettingList.Count);
				var lame = Assert.IsType<LameCompressorSetting>(capture.CompressorSettingList[0]);
				Assert.Equal("MP3 192kbps", lame.Title);
				Assert.Equal(192, lame.Bitrate);
				Assert.Equal(LameCompressorSetting.StereoMode.Stereo, lame.Stereo);
				Assert.Same(lame, device.CurrentCompressorSetting);

				// 開き直すと、デバイスの現在のコンプレッサがそのタブに表示される
				using (var dialog = new CompressorDialog(capture, device))
				{
					dialog.Show();
					Assert.Equal(3, Find<TabControl>(dialog, "tabControl1").SelectedIndex);
					Assert.Equal(192, Find<ComboBox>(dialog, "comboBox_LameBitrate").SelectedItem);
					Assert.Equal("MP3 192kbps", Find<Control>(dialog, "textBox_Title").Text);
				}

				// 一覧を空にすると、消えた要素ごとに ItemRemoved が来る
				var removed = new List<CompressorSetting>();
				capture.CompressorSettingList.ItemRemoved += (s, e) => removed.Add(e.Item);
				capture.CompressorSettingList.Clear();
				Assert.Equal(new CompressorSetting[] { lame }, removed);
			}
		}

		[Fact]
		public void DeletingTheCurrentCompressorInTheMainWindowMakesTheOneBeforeItCurrent()
		{
			// 保存したばかりの (現在で最後の) コンプレッサを削除すると、メインウィンドウは落ちず、一つ前のものが現在になる
			StartupTests.KeepSettingFiles(delegate
			{
				using (Form1 form = new Form1())
				{
					form.Show();
					RokuonsanCapture capture = form.Model.Capture;
					capture.CreateAudioInputDeviceProfile();
					capture.CurrentDevice = capture.ProfileSettingList[0];
					capture.CompressorSettingList.Add(new WAVECompressorSetting { Title = "A" });
					capture.CompressorSettingList.Add(new WAVECompressorSetting { Title = "B" });
					// The second entry is made current so that deleting it leaves only "A", the
					// entry before it, which must become current.
					capture.CurrentDevice.CurrentCompressorSetting = capture.CompressorSettingList[1];
					using (var dialog = new CompressorDialog(capture, capture.CurrentDevice))
					{
						dialog.Show();
						Find<Button>(dialog, "button_Delete").PerformClick();
					}
					Assert.Equal(new[] { "A" }, capture.CompressorSettingList.Select(c => c.Title).ToArray());
					Assert.Same(capture.CompressorSettingList[0], capture.CurrentDevice.CurrentCompressorSetting);
					Assert.Same(capture.CompressorSettingList[0], ((ToolStripComboBox)Find<ToolStrip>(form, "toolStrip2").Items["toolStripComboBox_Compressor"]).SelectedItem);
					form.Close();
				}
			});
		}
	}
}
