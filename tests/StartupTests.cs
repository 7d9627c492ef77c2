/*
 * Runs the main form through start and close: a profile written beforehand is loaded when the form
 * is shown, and closing writes the profile, settings and schedule files. KeepSettingFiles moves
 * any existing setting files aside first and restores them afterwards, so the test works against a
 * known profile.
 */
using System;
using System.IO;
using Xunit;

namespace Rokuonsan.Tests
{
	public class StartupTests
	{
		const string Profile = @"<?xml version=""1.0""?>
<RokuonsanProfile>
  <ProfileList><ProfileSetting><Title>保存したトーン</Title><CaptureDeviceName>Stand-in tone 440Hz</CaptureDeviceName>
    <DisplayName>@device:stub:{33d9a762-90c8-11d0-bd43-00a0c911ce86}\Stand-in tone 440Hz</DisplayName></ProfileSetting></ProfileList>
  <CurrentProfileIndex>0</CurrentProfileIndex>
  <CompressorList><WAVECompressorSetting><Title>保存したWAVE</Title></WAVECompressorSetting></CompressorList>
</RokuonsanProfile>";

		[Fact]
		public void StartLoadsTheSavedProfileAndCloseWritesTheSettingFiles()
		{
			KeepSettingFiles(delegate
			{
				File.WriteAllText(MySettings.ProfileFilePath, Profile);
				using (Form1 form = new Form1())
				{
					// 表示で Form1_Load が走り、モデルを作って profile.xml を読み込む
					form.Show();
					Assert.Equal("保存したトーン", form.Model.Capture.ProfileSettingList[0].CurrentProfileSetting.Title);
					Assert.Same(form.Model.Capture.ProfileSettingList[0], form.Model.Capture.CurrentDevice);
					Assert.Equal("保存したWAVE", form.Model.Capture.CompressorSettingList[0].Title);
					// Deleting the profile here means its presence after Close can only come from
					// the form's own save, not from the file written above.
					File.Delete(MySettings.ProfileFilePath);
					// 閉じると Form1_FormClosing が三つのファイルを書く
					form.Close();
				}
				foreach (string path in new[] { MySettings.ProfileFilePath, MySettings.SettingsFilePath, MySettings.ScheduleFilePath })
				{
					Assert.True(File.Exists(path), path);
				}
				Assert.Contains("保存したトーン", File.ReadAllText(MySettings.ProfileFilePath));
			});
		}

		/// <summary>
		/// 設定ファイルはプログラムの置き場所 (xunit ではランナーのフォルダ) にある。そこにあるものを退け、run の後で元に戻す。
		/// </summary>
		internal static void KeepSettingFiles(Action run)
		{
			string[] paths = { MySettings.ProfileFilePath, MySettings.SettingsFilePath, MySettings.ScheduleFilePath };
			foreach (string path in paths)
			{
				// The copy overwrites any older .bak, and the original is deleted so run starts
				// without setting files other than those it writes itself.
				if (File.Exists(path)) { File.Copy(path, path + ".bak", true); File.Delete(path); }
			}
			try
			{
				run();
			}
			finally
			{
				foreach (string path in paths)
				{
					// Files written by run are removed; a path that had no backup is left absent,
					// as it was before the test.
					File.Delete(path);
					if (File.Exists(path + ".bak")) { File.Move(path + ".bak", path); }
				}
			}
		}
	}
}
