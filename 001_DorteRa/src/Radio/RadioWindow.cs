/*
 * Hosts a RadioView with its menus and status bar, and turns its events into clipboard copies,
 * page opening and events of its own. A bound list of mode entries, each pairing menu text with a
 * program getter, decides which getter the view uses. Adding the first entry selects it, and
 * removing the current one falls back to the first remaining. The context menu's mode submenu is
 * rebuilt from the list each time the menu opens. Status labels follow the view's date, getter and
 * hovered program.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;

namespace DorteRa.Core.Radio {
	public partial class RadioWindow : Form {

		public RadioWindow() {
			// Double clicks open the related page until a caller picks another action.
			DoubleClickAction = EnumDoubleClickAction.PageOpen;
			_radioViewModeMenuItems.ListChanged +=new ListChangedEventHandler(_radioViewModeMenuItems_ListChanged);

			InitializeComponent();
		}
		#region 操作用式
		/// <summary>番組表コントロール。</summary>
		public RadioView RadioView {
			get {
				return radioView1;
			}
		}

		/// <summary>ダブルクリック時の動作。</summary>
		public EnumDoubleClickAction DoubleClickAction { get; set; }

		/// <summary>キャッシュファイルのパス。</summary>
		public string CashFilePath { get; set; }

		/// <summary>操作可能な番組表種別の表示文字列と、取得オブジェクトを保持する。</summary>
		public IList<RadioViewModeMenuItem> RadioViewModeMenuItems {
			get {
				return _radioViewModeMenuItems;
			}
		}
		/// <summary>現在の番組表の種類を番組表モードメニューの番号で取得または設定する。</summary>
		/// <exception cref="ArgumentOutOfRangeException" />
		public int SelectedRadioViewModeMenuItemIndex {
			get {
				// Compares each entry's getter with the view's current one and returns the first
				// match. Returns -1 when the view has no getter or uses one that is not in the
				// list.
				for(int i = 0; RadioViewModeMenuItems.Count != i; i++) {
					if(RadioView.RadioProgramGeter == RadioViewModeMenuItems[i].Getter) {
						return i;
					}
				}
				return -1;
			}
			set {
				// Any negative value clears the view's getter instead of throwing; only indexes at
				// or past Count are rejected.
				if(value < 0) {
					this.RadioView.RadioProgramGeter = null;
					return;
				} else if(value >= RadioViewModeMenuItems.Count) {
					throw new ArgumentOutOfRangeException("SelectedRadioViewModeMenuItemIndex");
				}
				RadioView.RadioProgramGeter = RadioViewModeMenuItems[value].Getter;
			}
		}
		#endregion

		#region イベント
		/// <summary>局情報の編集ボタンが押されたときに発行される。</summary>
		public event EventHandler ViewStationEdit;
		/// <summary>番組がダブルクリックされたときに発行される。</summary>
		public event RadioProgramEventHandler RadioProgramDoubleClick;
		/// <summary>予約がダブルクリックされたときに発行される。</summary>
		public event RadioScheduleEventHandler RadioScheduleDoubleClick;
		#endregion

		#region 各項目
		/// <summary>アイテムの追加、削除に反応し、表示を操作する。</summary>
		private BindingList<RadioViewModeMenuItem> _radioViewModeMenuItems = new BindingList<RadioViewModeMenuItem>();
		#endregion

		private void RadioWindow_Load(object sender, EventArgs e) {
			// Runs the status handlers once so the labels show the view's initial date and mode.
			// Neither handler reads its arguments, so nulls are passed.
			radioView1_ViewDateTimeChanged(null, null);//表示項目の反映。
			radioView1_RadioProgramGeterChanged(null, null);
		}

		/// <summary>番組表種別の変更ハンドラ。</summary>
		private void _radioViewModeMenuItems_ListChanged(object sender, ListChangedEventArgs e) {
			switch(e.ListChangedType) {
			case ListChangedType.ItemAdded:
				// Only the first entry added is selected automatically; later additions leave the
				// current choice alone.
				if(RadioViewModeMenuItems.Count == 1) {
					SelectedRadioViewModeMenuItemIndex = 0;
				}
				break;
			case ListChangedType.ItemDeleted:
				// With the list empty, the view is left without a getter.
				if(RadioViewModeMenuItems.Count == 0) {
					SelectedRadioViewModeMenuItemIndex = -1;
					return;
				}
				// If the removed entry held the current getter, the lookup now returns -1 and the
				// first remaining entry takes over. For example, removing the selected second of
				// three entries switches the view to the new first entry.
				if(SelectedRadioViewModeMenuItemIndex < 0) {
					RadioView.RadioProgramGeter = _radioViewModeMenuItems[0].Getter;
				}
				break;
			}
		}
		#region 操作系コントロールの状態表示
		#region RadioViewController
		/// <summary>発行オブジェクトが、<see cref="RadioView.RadioProgramGeter"/>なら、表示を更新。</summary>
		private void radioView1_RadioProgramGeterChanged(object sender, EventArgs e) {
			if(RadioView.RadioProgramGeter != null) {
				// Plugins show their Title and other getters their ToString, with 表 appended.
				toolStripStatusLabel_Mode.Text = RadioViewModeMenuItem.GetText(RadioView.RadioProgramGeter) + "表";
			} else {
				toolStripStatusLabel_Mode.Text = "番組表無し";
			}
		}

		/// <summary>マウスダブルクリック時に行なう可能性のある処理を行なう。</summary>
		private void radioView1_ViewMouseDoubleClick(object sender, MouseEventArgs e) {
			// 予約の上なら予約、そうでなければ番組のダブルクリックを知らせる。
			if(RadioView.SelectedSchedule != null) {
				if(RadioScheduleDoubleClick != null) {
					RadioScheduleDoubleClick(this, new RadioScheduleEventArgs(RadioView.SelectedSchedule));
				}
			} else if(RadioView.SelectedItem != null) {
				if(RadioProgramDoubleClick != null) {
					RadioProgramDoubleClick(this, new RadioProgramEventArgs(RadioView.SelectedItem));
				}
			}
			// The configured action runs after whichever event was raised. Both actions read
			// SelectedItem and do nothing when it is null or lacks the needed text.
			switch(DoubleClickAction) {
			case EnumDoubleClickAction.None:
				break;
			case EnumDoubleClickAction.PageOpen:
				toolStripMenuItem_Page_Click(null, null);
				break;
			case EnumDoubleClickAction.TitleCopy:
				toolStripMenuItem_TitleCopy_Click(null, null);
				break;
			}
		}

		/// <summary>
		/// マウスが指す項目が変わったら番組名だけをステータスバーに表示する。
		/// </summary>
		private void radioView1_MouseItemChanged(object sender, EventArgs e) {
			if(RadioView.MouseItem != null) {
				// Comment takes precedence over personality, which takes precedence over title, so
				// a program with both a comment and a personality shows only the comment. A null
				// hovered item clears the label.
				if(!string.IsNullOrEmpty(RadioView.MouseItem.Comment)) {//コメント。
					toolStripStatusLabel_ProgramName.Text = RadioView.MouseItem.Comment;

				} else if(!string.IsNullOrEmpty(RadioView.MouseItem.Personality)) {//パソナリティ。
					toolStripStatusLabel_ProgramName.Text = RadioView.MouseItem.Personality;

				} else {//その他。タイトルとか？
					toolStripStatusLabel_ProgramName.Text = RadioView.MouseItem.Title;
				}
			} else {
				toolStripStatusLabel_ProgramName.Text = null;
			}
		}

		/// <summary>
		/// 表示日付を更新。
		/// </summary>
		private void radioView1_ViewDateTimeChanged(object sender, EventArgs e) {
			toolStripStatusLabel_ShowDate.Text = RadioView.ViewDateTime.ToString("yyyy年MM月dd日");//日付。
		}
		#endregion
		#endregion

		/// <summary>メニュー 終了をクリックしたときの動作。</summary>
		private void toolStripMenuItem_Close_Click(object sender, EventArgs e) {
			Close();
		}

		/// <summary>メニュー 表示局の編集を頼まれたときの動作。</summary>
		private void toolStripMenuItem_Edit_Click(object sender, EventArgs e) {
			// ViewStationEdit is raised only when the dialog returns OK and something is
			// subscribed.
			if(RadioView.ShowEditDialog() == DialogResult.OK && ViewStationEdit != null) {
				ViewStationEdit(this, new EventArgs());
			}
		}

		/// <summary>ポップアップメニュー表示前イベントハンドラ。</summary>
		private void contextMenuStrip1_Opening(object sender, CancelEventArgs e) {
			//番組表モードメニューを機動的に作る。
			toolStripMenuItem_Mode.DropDownItems.Clear();
			// Items are rebuilt on every opening so the submenu mirrors the current list; with no
			// entries the submenu is empty and disabled.
			toolStripMenuItem_Mode.Enabled = RadioViewModeMenuItems.Count > 0;

			foreach(RadioViewModeMenuItem modeItem in RadioViewModeMenuItems) {
				// Each entry is stored in Tag so the click handler can recover its getter. The
				// cast below relies on Add(string) in a menu item's drop-down creating
				// ToolStripMenuItem instances.
				ToolStripItem menuItem = toolStripMenuItem_Mode.DropDownItems.Add(modeItem.Text);
				menuItem.Tag = modeItem;
				menuItem.Click+=new EventHandler(toolStripMenuItem_Mode_DropDownItem_Click);
				((ToolStripMenuItem)menuItem).Checked = RadioView.RadioProgramGeter == modeItem.Getter;
			}
		}

		/// <summary>メニュー番組表モードからそうさすたメニューを選んだときの動作。</summary>
		private void toolStripMenuItem_Mode_DropDownItem_Click(object sender, EventArgs e) {
			// The sender is one of the items built on opening, and its Tag holds its entry.
			RadioView.RadioProgramGeter = ((RadioViewModeMenuItem)((ToolStripMenuItem)sender).Tag).Getter;
		}

		/// <summary>メニュー 関連ページを選んだときの動作。</summary>
		private void toolStripMenuItem_Page_Click(object sender, EventArgs e) {
			// Any exception, including one from launching the page, is shown in an error box
			// rather than propagated.
			try {
				if(RadioView.SelectedItem != null && !string.IsNullOrEmpty(RadioView.SelectedItem.URL)) {
					Uri pageUri;
					if(TryGetWebPageUri(RadioView.SelectedItem.URL, out pageUri)) {
						Process.Start(pageUri.AbsoluteUri);
					}
				}
			} catch(Exception ex) {
				MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>文字列が http または https の絶対 URL であれば、その URI を返す。</summary>
		private static bool TryGetWebPageUri(string url, out Uri uri) {
			// Surrounding spaces are trimmed first. A relative path fails here, and an absolute
			// URI with any other scheme, such as file or mailto, fails the scheme check.
			if(!Uri.TryCreate(url.Trim(), UriKind.Absolute, out uri)) {
				return false;
			}
			return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
		}

		/// <summary>メニュー 番組名のコピーを選んだときの動作。</summary>
		private void toolStripMenuItem_TitleCopy_Click(object sender, EventArgs e) {
			// Clipboard.SetText throws on null or empty text, which is why each copy handler
			// checks its text first.
			if(RadioView.SelectedItem != null && !string.IsNullOrEmpty(RadioView.SelectedItem.Title)) {
				Clipboard.SetText(RadioView.SelectedItem.Title);
			}
		}

		/// <summary>メニュー パーソナリティ名のコピーを選んだときの動作。</summary>
		private void toolStripMenuItem_PersonalityCopy_Click(object sender, EventArgs e) {
			if(RadioView.SelectedItem != null && !string.IsNullOrEmpty(RadioView.SelectedItem.Personality)) {
				Clipboard.SetText(RadioView.SelectedItem.Personality);
			}
		}

		/// <summary>メニュー 番組名とパーソナリティ名コピーを選んだときの動作。</summary>
		private void toolStripMenuItem_TitlePersonalityCopy_Click(object sender, EventArgs e) {
			// Nothing is copied when the title is empty, even if a personality exists. Otherwise
			// the result is the title, or title:personality when a personality is present.
			if(RadioView.SelectedItem != null && !string.IsNullOrEmpty(RadioView.SelectedItem.Title)) {
				StringBuilder text = new StringBuilder();
				text.Append(RadioView.SelectedItem.Title);
				if(!string.IsNullOrEmpty(RadioView.SelectedItem.Personality)) {
					text.Append(":");
					text.Append(RadioView.SelectedItem.Personality);
				}
				Clipboard.SetText(text.ToString());
			}
		}

		/// <summary>メニュー コメントのコピーを選んだときの動作。</summary>
		private void toolStripMenuItem_CommentCopy_Click(object sender, EventArgs e) {
			if(RadioView.SelectedItem != null && !string.IsNullOrEmpty(RadioView.SelectedItem.Comment)) {
				Clipboard.SetText(RadioView.SelectedItem.Comment);
			}
		}

		/// <summary>メニュー 再取得を選んだときの動作。</summary>
		private void toolStripMenuItem_Refresh_Click(object sender, EventArgs e) {
			RadioView.UpdateProgramData();
		}

		/// <summary>メニュー 日付の切り替えを選んだときの動作。</summary>
		private void toolStripMenuItem_SelectDate_Click(object sender, EventArgs e) {
			RadioView.ShowCalendar();
		}

		/// <summary>番組表モードメニューの表示文字列と取得オブジェクトの組。</summary>
		public class RadioViewModeMenuItem {
			private string _text;
			private IRadioProgramGeter _getter;

			/// <summary>メニューに表示する文字列。</summary>
			public string Text {
				get {
					return _text;
				}
				set {
					// Empty strings are rejected as well as null, so every entry has visible menu
					// text.
					if(string.IsNullOrEmpty(value)) {
						throw new ArgumentNullException("Text");
					}
					_text = value;
				}
			}

			/// <summary>番組表の取得オブジェクト。</summary>
			public IRadioProgramGeter Getter {
				get {
					return _getter;
				}
				private set {
					// The setter is private, so an entry's getter is fixed and non-null once
					// constructed.
					if(value == null) {
						throw new ArgumentNullException("Geter");
					}
					_getter = value;
				}
			}

			public RadioViewModeMenuItem(IRadioProgramGeter geter) {
				if(geter == null) {
					throw new ArgumentNullException("geter");
				}
				// Without explicit text the plugin's Title (or the getter's ToString) is used, and it
				// must not be empty or the Text setter throws.
				Text = GetText(geter);
				Getter = geter;
			}

			/// <summary>プラグインならその表示名、それ以外は文字列表現。</summary>
			internal static string GetText(IRadioProgramGeter geter) {
				// Getters implementing the plugin interface supply their own display name; all
				// others fall back to ToString.
				IRadioProgramGeterPlugin plugin = geter as IRadioProgramGeterPlugin;
				return plugin != null ? plugin.Title : geter.ToString();
			}

			public RadioViewModeMenuItem(string text, IRadioProgramGeter geter) {
				// Arguments are checked up front so the exception names the constructor parameter
				// rather than the property.
				if(string.IsNullOrEmpty(text)) {
					throw new ArgumentNullException("text");
				}
				if(geter == null) {
					throw new ArgumentNullException("geter");
				}
				Text = text;
				Getter = geter;
			}
		}

		/// <summary>ダブルクリック時の動作の種類。</summary>
		public enum EnumDoubleClickAction {
			/// <summary>
			/// The values are explicit, so stored or compared numbers stay the same if members are
			/// reordered.
			/// </summary>
			None = 0,
			PageOpen = 1,
			TitleCopy = 2,
		}
	}
}
