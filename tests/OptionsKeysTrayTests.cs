/*
 * Drives the main window and its dialogs through reflection on private fields and handlers. It
 * covers the options and version dialogs, saved key binds, the tray menu, and hiding to the tray.
 * Tests that change MySettings.Instance save the old values first and put them back in finally,
 * because every test in the run shares that instance. Each Form1 is built inside
 * StartupTests.KeepSettingFiles and closed before the delegate returns.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using DorteRa.Core;
using RokuonsanCore;
using Xunit;

namespace Rokuonsan.Tests
{
	public class OptionsKeysTrayTests
	{
		/// <summary>
		/// Searches nested children at any depth. Indexing [0] throws when no control has that
		/// name, so a renamed control fails the test at once.
		/// </summary>
		static T Find<T>(Control form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// GetField returns null for an unknown name, so a wrong field name ends in a
		/// NullReferenceException rather than a wrong value.
		/// </summary>
		static T Field<T>(Form1 form, string name)
		{
			return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		[Fact]
		public void OptionDialogOkAppliesSettingsAndVersionDialogShowsTheVersion()
		{
			// Form1.ShowOptionDialog と同じく、モデルとスケジューラを渡したオプションを OK で閉じると、設定とモデルとスケジューラに入る
			MySettings settings = MySettings.Instance;
			// Both values are captured before the dialog changes them, and the finally block
			// writes them back.
			bool closeButtonMinimum = settings.CloseButtonMinimum;
			int timerMargin = settings.TimerMargin;
			try
			{
				using (Form owner = new Form())
				{
					var model = new RokuonsanModel(owner);
					var scheduler = new RokuonsanScheduler();
					using (var dialog = new OptionDialog(model, scheduler))
					{
						dialog.Show();
						// Inverting the current value makes the change visible whatever the saved
						// setting was.
						Find<CheckBox>(dialog, "checkBox_CloseButtonMinimum").Checked = !closeButtonMinimum;
						Find<NumericUpDown>(dialog, "numericUpDown_TimerMargin").Value = 20;
						Find<NumericUpDown>(dialog, "numericUpDown_MaxLogCount").Value = 7;
						// The test treats setting DialogResult before Close as pressing OK. The
						// checks after the using block expect the values to be applied by the time
						// the dialog has closed.
						dialog.DialogResult = DialogResult.OK;
						dialog.Close();
					}
					Assert.Equal(!closeButtonMinimum, settings.CloseButtonMinimum);
					Assert.Equal(20, settings.TimerMargin);
					// The margin entered as 20 reaches the scheduler as 20 seconds.
					Assert.Equal(TimeSpan.FromSeconds(20), scheduler.Margin);
					Assert.Equal(7, model.MaxLogCount);
					model.Dispose();
				}
			}
			finally
			{
				settings.CloseButtonMinimum = closeButtonMinimum;
				settings.TimerMargin = timerMargin;
			}

			// バージョン情報はプログラムのバージョンと著作権表示を出す
			using (var dialog = new VersionDialog())
			{
				dialog.Show();
				Assert.Equal(MySettings.ApplicationVersionTitle, Find<Label>(dialog, "label_Title").Text);
				// The title must contain the version string, not just match the label.
				Assert.Contains(MySettings.ApplicationVersion, MySettings.ApplicationVersionTitle);
				Assert.Equal(MySettings.Copyright, Find<Label>(dialog, "label_Copyright").Text);
			}
		}

		[Fact]
		public void SavedKeyBindsAreBoundAndALocalKeyRunsItsAction()
		{
			// 保存されたキー割り当ては起動 (Form1_Load) で登録される。グローバルホットキーは Windows API の代役が受け付ける
			MySettings settings = MySettings.Instance;
			KeyBindSetting[] saved = settings.KeyBindSettings;
			// One bind is F9 with no modifier for the local listener, and one is Control+F10 for
			// the global listener. That is why two binds are counted after load.
			settings.KeyBindSettings = new KeyBindSetting[] {
				new KeyBindSetting(true, "VolumeDown", typeof(LocalHotkeyListenerPlugin).GUID, "None+F9"),
				new KeyBindSetting(true, "VolumeUp", HotkeyListenerPlugin.ListenerPluginGuid, "Control+F10") };
			try
			{
				StartupTests.KeepSettingFiles(delegate
				{
					using (Form1 form = new Form1())
					{
						form.Show();
						KeyBindManager manager = Field<KeyBindManager>(form, "_keyBindManager");
						Assert.Equal(2, manager.KeyBinds.Count);
						// プラグインはプログラムのフォルダ (xunit ではランナーのフォルダ) から読まれるので、DorteRa のものを足して付け直す
						manager.Enabled = false;
						// The binds are switched off before the plugins are added and on again
						// afterwards, so turning them on binds them with the added plugins. Only
						// then does every bind report Binding.
						manager.Plugins.Add(new LocalHotkeyListenerPlugin());
						manager.Plugins.Add(new HotkeyListenerPlugin());
						manager.Enabled = true;
						Assert.All(manager.KeyBinds, bind => Assert.True(bind.Binding));

						// ローカルホットキーはメッセージフィルタ: F9 の WM_KEYDOWN で音量が 5 下がる
						int volume = form.Model.Volume;
						// KeyBinds[0] is taken as the F9 bind, the first one in the saved
						// settings. Its private listener is used directly as a message filter.
						var listener = (IMessageFilter)typeof(KeyBindManager.KeyBind).GetField("_listener", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager.KeyBinds[0]);
						// Message 0x0100, aimed at the form's handle, carries the F9 virtual key
						// in wParam.
						Message m = Message.Create(form.Handle, 0x0100, (IntPtr)(int)Keys.F9, IntPtr.Zero);
						// True from PreFilterMessage means the filter took the key.
						Assert.True(listener.PreFilterMessage(ref m));
						// Window messages are pumped before the volume is read.
						Application.DoEvents();
						// One VolumeDown step lowers the volume by 5.
						Assert.Equal(volume - 5, form.Model.Volume);
						form.Close();
					}
				});
			}
			finally
			{
				settings.KeyBindSettings = saved;
			}
		}

		[Fact]
		public void TrayMenuIsBuiltOnOpeningAndRefusedWhileTheWindowIsDisabled()
		{
			// タスクトレイのメニューは開く時にプロファイルの一覧から作られ、ダイアログ表示中 (ウィンドウが無効) は開かない
			StartupTests.KeepSettingFiles(delegate
			{
				using (Form1 form = new Form1())
				{
					form.Show();
					// Building the device profiles gives the menu at least one profile to list.
					form.Model.Capture.CreateAudioInputDeviceProfile();
					MethodInfo opening = typeof(Form1).GetMethod("contextMenuStrip_TaskTray_Opening", BindingFlags.NonPublic | BindingFlags.Instance);
					var e = new CancelEventArgs();
					// The handler is called directly with a null sender and a fresh
					// CancelEventArgs. Its Cancel flag then tells whether the menu may open.
					opening.Invoke(form, new object[] { null, e });
					Assert.False(e.Cancel);
					// The menu shows one drop-down entry per profile.
					Assert.Equal(form.Model.Capture.ProfileSettingList.Count, Field<ToolStripMenuItem>(form, "toolStripMenuItem_TaskTray_Profile").DropDownItems.Count);
					Assert.NotEmpty(form.Model.Capture.ProfileSettingList);

					// While the window is disabled, the same call must set Cancel.
					form.Enabled = false;
					e = new CancelEventArgs();
					opening.Invoke(form, new object[] { null, e });
					Assert.True(e.Cancel);
					form.Enabled = true;
					form.Close();
				}
			});
		}

		[Fact]
		public void MinimizedWindowHidesToTheTrayAndComesBackWithItsMenuAndToolbars()
		{
			// 最小化するとトレイだけになり (Form1_Resize)、トレイのクリックの「表示」(ShowMainWindow) で戻るとメニューもツールバーも見える。
			// 最小化にはウィンドウマネージャが要るので openbox を立てる
			Process wm = Process.Start(new ProcessStartInfo("openbox") { UseShellExecute = false });
			try
			{
				StartupTests.KeepSettingFiles(delegate
				{
					using (Form1 form = new Form1())
					{
						form.Show();
						// The minimize call sits inside the condition, so each check of the
						// condition minimizes again until the form is hidden.
						GuideWindowTests.WaitFor(delegate
						{
							typeof(Form1).GetMethod("MinimizedMainwindow", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
							return !form.Visible;
						});
						Assert.False(form.Visible);
						typeof(Form1).GetMethod("ShowMainWindow", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
						// The window state can lag behind the call, so it is waited for.
						GuideWindowTests.WaitFor(() => form.WindowState == FormWindowState.Normal);
						Assert.True(form.Visible);
						Assert.True(Field<MenuStrip>(form, "menuStrip1").Visible);
						Assert.True(Field<ToolStrip>(form, "toolStrip1").Visible);
						form.Close();
					}
				});
			}
			finally
			{
				// Killed in finally, so the window manager does not outlive the test even when an
				// assertion fails.
				wm.Kill();
			}
		}
	}
}
