/*
 * Three small WinForms dialogs, built in code, that edit listener settings through public
 * properties. HotkeyListenerDialog records the key and modifiers pressed in a read-only box.
 * NotifyIconListenerDialog offers the tray mouse events that its caller allows, plus a form
 * condition. NotifyIconSettingDialog edits the custom tray icon settings as the user types, adds
 * new entries, and saves on OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DorteRa.Core
{
	/// <summary>
	/// ホットキー (修飾キーとキー) を入力するダイアログです
	/// </summary>
	public class HotkeyListenerDialog : Form
	{
		private TextBox textBox_Key = new TextBox();
		private Button button_OK = new Button();
		private Button button_Cancel = new Button();

		public ModKeys ModKey { get; set; }
		public Keys Key { get; set; }

		public HotkeyListenerDialog()
		{
			Text = "ホットキーの設定";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(280, 70);
			textBox_Key.SetBounds(8, 8, 264, 20);
			textBox_Key.ReadOnly = true;
			textBox_Key.KeyDown += textBox_Key_KeyDown;
			button_OK.SetBounds(116, 38, 75, 23);
			button_OK.Text = "OK";
			button_OK.DialogResult = DialogResult.OK;
			button_Cancel.SetBounds(197, 38, 75, 23);
			button_Cancel.Text = "キャンセル";
			button_Cancel.DialogResult = DialogResult.Cancel;
			Controls.AddRange(new Control[] { textBox_Key, button_OK, button_Cancel });
			AcceptButton = button_OK;
			CancelButton = button_Cancel;
			// The text is filled in on Load, after the caller has set ModKey and Key; in the
			// constructor they are still at their defaults.
			Load += delegate { UpdateText(); };
		}

		private void textBox_Key_KeyDown(object sender, KeyEventArgs e)
		{
			// 押されたキーをそのまま設定にする
			Keys key = e.KeyCode;
			// A lone modifier press is ignored so that it can be held while the main key is
			// pressed; holding Ctrl and then pressing S records Control with S.
			if (key == Keys.ShiftKey || key == Keys.ControlKey || key == Keys.Menu || key == Keys.LWin || key == Keys.RWin) return;
			ModKeys mod = ModKeys.None;
			if (e.Alt) mod |= ModKeys.Alt;
			if (e.Control) mod |= ModKeys.Control;
			if (e.Shift) mod |= ModKeys.Shift;
			ModKey = mod;
			Key = key;
			UpdateText();
			// SuppressKeyPress also marks the event handled, so the key goes no further as a
			// character.
			e.SuppressKeyPress = true;
		}

		private void UpdateText()
		{
			textBox_Key.Text = BaseHotkeyListenerPlugin.Keys2Param(ModKey, Key);
		}
	}

	/// <summary>
	/// NotifyIconの反応する操作とFormの状態を選ぶダイアログです
	/// </summary>
	public class NotifyIconListenerDialog : Form
	{
		private ComboBox comboBox_Flag = new ComboBox();
		private ComboBox comboBox_FormFlag = new ComboBox();
		private Button button_OK = new Button();
		private Button button_Cancel = new Button();

		public NotifyIconEventFlag NotifyIconEventFlag
		{
			// The setter matches by value. A flag that is not offered, such as None or a combined
			// value like LeftButtonUpOrDoubleClick, leaves nothing selected, and this getter then
			// reads None.
			get { return comboBox_Flag.SelectedItem == null ? NotifyIconEventFlag.None : (NotifyIconEventFlag)comboBox_Flag.SelectedItem; }
			set { comboBox_Flag.SelectedItem = value; }
		}

		public NotifyIconEventFormFlag NotifyIconEventFormFlag
		{
			get { return (NotifyIconEventFormFlag)comboBox_FormFlag.SelectedItem; }
			set { comboBox_FormFlag.SelectedItem = value; }
		}

		public NotifyIconListenerDialog(NotifyIconEventFlag allowFlag)
		{
			Text = "タスクトレイの操作";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(280, 96);
			comboBox_Flag.SetBounds(8, 8, 264, 20);
			comboBox_Flag.DropDownStyle = ComboBoxStyle.DropDownList;
			// Only the twelve single events are offered, never combined values or aliases, and
			// each appears only if it overlaps allowFlag; Full lists all twelve.
			foreach (NotifyIconEventFlag flag in new NotifyIconEventFlag[] { NotifyIconEventFlag.LeftButtonUp, NotifyIconEventFlag.RightButtonUp, NotifyIconEventFlag.MiddleButtonUp, NotifyIconEventFlag.XButton1Up, NotifyIconEventFlag.XButton2Up, NotifyIconEventFlag.LeftButtonClick, NotifyIconEventFlag.RightButtonClick, NotifyIconEventFlag.MiddleButtonClick, NotifyIconEventFlag.XButton1Click, NotifyIconEventFlag.XButton2Click, NotifyIconEventFlag.WheelUp, NotifyIconEventFlag.WheelDown })
			{
				if ((flag & allowFlag) != 0) comboBox_Flag.Items.Add(flag);
			}
			comboBox_FormFlag.SetBounds(8, 36, 264, 20);
			comboBox_FormFlag.DropDownStyle = ComboBoxStyle.DropDownList;
			foreach (NotifyIconEventFormFlag flag in Enum.GetValues(typeof(NotifyIconEventFormFlag))) comboBox_FormFlag.Items.Add(flag);
			// Enum.GetValues sorts by value, so index 0 is Always, which is the selection until
			// the caller sets another.
			comboBox_FormFlag.SelectedIndex = 0;
			button_OK.SetBounds(116, 64, 75, 23);
			button_OK.Text = "OK";
			button_OK.DialogResult = DialogResult.OK;
			button_Cancel.SetBounds(197, 64, 75, 23);
			button_Cancel.Text = "キャンセル";
			button_Cancel.DialogResult = DialogResult.Cancel;
			Controls.AddRange(new Control[] { comboBox_Flag, comboBox_FormFlag, button_OK, button_Cancel });
			AcceptButton = button_OK;
			CancelButton = button_Cancel;
		}
	}

	/// <summary>
	/// カスタマイズ操作専用タスクトレイのアイコン一覧を編集し、一つを選ぶダイアログです
	/// </summary>
	public class NotifyIconSettingDialog : Form
	{
		private ListBox listBox_Icons = new ListBox();
		private TextBox textBox_Name = new TextBox();
		private TextBox textBox_Path = new TextBox();
		private Button button_Add = new Button();
		private Button button_OK = new Button();
		private Button button_Cancel = new Button();
		private List<CustomizableNotifyIconListenerPlugin.CustomizableNotifyIconSetting> _settings;

		public int SelectIconIndex
		{
			// No selection reads as 0, so a caller gets the first index even when nothing is
			// chosen or the list is empty.
			get { return Math.Max(0, listBox_Icons.SelectedIndex); }
			// Indexes at or past the end of the list are ignored.
			set { if (value < listBox_Icons.Items.Count) listBox_Icons.SelectedIndex = value; }
		}

		public NotifyIconSettingDialog()
		{
			Text = "タスクトレイアイコンの設定";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(300, 220);
			// Edits go straight into the setting objects held in _settings as the text changes.
			// Cancel restores nothing; only OK calls SaveNotifyIconSetting.
			_settings = CustomizableNotifyIconListenerPlugin.NotifyIconSettings;
			listBox_Icons.SetBounds(8, 8, 284, 100);
			foreach (var s in _settings) listBox_Icons.Items.Add(s);
			// Selecting an item copies its name and path into the boxes. That raises TextChanged,
			// which writes the same values back into the selected item.
			listBox_Icons.SelectedIndexChanged += delegate
			{
				var s = listBox_Icons.SelectedItem as CustomizableNotifyIconListenerPlugin.CustomizableNotifyIconSetting;
				if (s != null) { textBox_Name.Text = s.IconName; textBox_Path.Text = s.IconPath; }
			};
			textBox_Name.SetBounds(8, 116, 284, 20);
			textBox_Path.SetBounds(8, 142, 284, 20);
			textBox_Name.TextChanged += delegate { var s = listBox_Icons.SelectedItem as CustomizableNotifyIconListenerPlugin.CustomizableNotifyIconSetting; if (s != null) s.IconName = textBox_Name.Text; };
			textBox_Path.TextChanged += delegate { var s = listBox_Icons.SelectedItem as CustomizableNotifyIconListenerPlugin.CustomizableNotifyIconSetting; if (s != null) s.IconPath = textBox_Path.Text; };
			button_Add.SetBounds(8, 188, 75, 23);
			button_Add.Text = "追加";
			button_Add.Click += delegate
			{
				// A new entry gets a placeholder name and is selected at once, so the text boxes
				// edit it.
				var s = new CustomizableNotifyIconListenerPlugin.CustomizableNotifyIconSetting() { IconName = "新しいアイコン" };
				_settings.Add(s);
				listBox_Icons.SelectedIndex = listBox_Icons.Items.Add(s);
			};
			button_OK.SetBounds(136, 188, 75, 23);
			button_OK.Text = "OK";
			button_OK.DialogResult = DialogResult.OK;
			// Saving runs in the Click handler, before ShowDialog returns OK to the caller.
			button_OK.Click += delegate { CustomizableNotifyIconListenerPlugin.SaveNotifyIconSetting(); };
			button_Cancel.SetBounds(217, 188, 75, 23);
			button_Cancel.Text = "キャンセル";
			button_Cancel.DialogResult = DialogResult.Cancel;
			Controls.AddRange(new Control[] { listBox_Icons, textBox_Name, textBox_Path, button_Add, button_OK, button_Cancel });
			AcceptButton = button_OK;
			CancelButton = button_Cancel;
		}
	}
}
