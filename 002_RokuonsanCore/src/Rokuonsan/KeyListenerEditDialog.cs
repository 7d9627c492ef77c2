/*
 * Edits the key bindings held by a KeyBindManager in place. The constructor fills the action and
 * listener combo boxes from the manager and builds the list. Add, Edit and Delete each change
 * manager.KeyBinds directly, then rebuild the list with UpdateList. Each list item holds its
 * KeyBind in Tag, so selection and check-box changes reach the binding object itself.
 * CreateKeyBind pairs the selected action with the selected plugin and lets that plugin edit its
 * parameter.
 */
using System;
using System.Windows.Forms;
using DorteRa.Core;

namespace Rokuonsan
{
	/// <summary>
	/// キーの割り当てを編集するフォーム
	/// </summary>
	/// <remarks>変更はその場で<see cref="KeyBindManager"/>に反映されます。</remarks>
	public partial class KeyListenerEditDialog : Form
	{
		/// <summary>
		/// 編集するキーの割り当て
		/// </summary>
		private KeyBindManager _manager;
		/// <summary>
		/// 一覧を作っている間はチェックの変更を反映しない
		/// </summary>
		private bool _updating;

		/// <summary>
		/// <see cref="KeyListenerEditDialog"/>の初期化を行います。
		/// </summary>
		/// <param name="manager">編集するキーの割り当て</param>
		/// <exception cref="ArgumentNullException">managerの値が<c>null</c>です。</exception>
		public KeyListenerEditDialog(KeyBindManager manager)
		{
			if (manager == null)
			{
				throw new ArgumentNullException("manager");
			}

			_manager = manager;

			this.InitializeComponent();

			this.comboBox_Action.DisplayMember = "Name";
			foreach (KeyBindManager.BindAction action in _manager.BindActions)
			{
				this.comboBox_Action.Items.Add(action);
			}
			this.comboBox_Listener.DisplayMember = "Name";
			foreach (IKeyListenerPlugin plugin in _manager.Plugins)
			{
				this.comboBox_Listener.Items.Add(plugin);
			}
			// Select the first entry when there is one, so CreateKeyBind finds a selection; with
			// no entries the selection stays null and CreateKeyBind throws.
			if (this.comboBox_Action.Items.Count > 0)
			{
				this.comboBox_Action.SelectedIndex = 0;
			}
			if (this.comboBox_Listener.Items.Count > 0)
			{
				this.comboBox_Listener.SelectedIndex = 0;
			}

			this.UpdateList();
		}

		/// <summary>
		/// 選択されている割り当てを取得します。
		/// </summary>
		private KeyBindManager.KeyBind SelectedKeyBind
		{
			get
			{
				// MultiSelect is off, so at most one item is selected; null means nothing is
				// selected, and the Edit and Delete handlers then do nothing.
				if (this.listView_KeyBind.SelectedItems.Count == 0)
				{
					return null;
				}
				return (KeyBindManager.KeyBind)this.listView_KeyBind.SelectedItems[0].Tag;
			}
		}

		/// <summary>
		/// キーの割り当ての一覧を作り直します。
		/// </summary>
		private void UpdateList()
		{
			// Adding items with Checked set raises ItemChecked; this flag stops the handler from
			// writing those values back, and finally clears it even if building fails.
			_updating = true;
			try
			{
				this.listView_KeyBind.Items.Clear();
				foreach (KeyBindManager.KeyBind bind in _manager.KeyBinds)
				{
					KeyBindManager.BindAction action = _manager.GetAction(bind.BindActionKey);
					IKeyListenerPlugin plugin = _manager.GetKeyListenerPlugin(bind.ListenerGUID);
					// An action key or listener GUID the manager cannot resolve is shown as its
					// ToString() text, so the binding still appears in the list.
					ListViewItem item = new ListViewItem(new string[] {
						action != null ? action.Name : bind.BindActionKey.ToString(),
						plugin != null ? plugin.Name : bind.ListenerGUID.ToString(),
						bind.ListenerParam });
					item.Checked = bind.Enabled;
					item.Tag = bind;
					this.listView_KeyBind.Items.Add(item);
				}
			}
			finally
			{
				_updating = false;
			}
		}

		/// <summary>
		/// 選ばれている動作と種類で、パラメータを編集した割り当てを作ります。
		/// </summary>
		/// <param name="param">編集前のパラメータ</param>
		/// <param name="listenerGUID">編集前の種類</param>
		/// <returns>キャンセルされた場合は<c>null</c>。</returns>
		/// <exception cref="RokuonsanFormException">動作か種類が選ばれていません。</exception>
		private KeyBindManager.KeyBind CreateKeyBind(string param, Guid listenerGUID)
		{
			KeyBindManager.BindAction action = this.comboBox_Action.SelectedItem as KeyBindManager.BindAction;
			IKeyListenerPlugin plugin = this.comboBox_Listener.SelectedItem as IKeyListenerPlugin;
			if (action == null || plugin == null)
			{
				throw new RokuonsanFormException("動作と種類を選択してください。");
			}

			// 種類が変わったら前のパラメータは使えない
			plugin.Param = plugin.Guid == listenerGUID ? param : null;
			// The plugin's Param was just set to the old parameter only when the listener type is
			// unchanged. For example, editing a binding of plugin A with A still selected keeps
			// its parameter, while picking B starts from null. On OK the new binding takes
			// whatever plugin.Param then holds.
			if (plugin.ShowEditParamDialog(this) != DialogResult.OK)
			{
				return null;
			}
			return new KeyBindManager.KeyBind(action.Key, plugin.Guid, plugin.Param);
		}

		#region Event

		/// <summary>
		/// 割り当てのチェックが変わった時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		private void listView_KeyBind_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			if (!_updating)
			{
				((KeyBindManager.KeyBind)e.Item.Tag).Enabled = e.Item.Checked;
			}
		}
		/// <summary>
		/// 割り当ての一覧で選択が変わった時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		private void listView_KeyBind_SelectedIndexChanged(object sender, EventArgs e)
		{
			KeyBindManager.KeyBind bind = this.SelectedKeyBind;
			if (bind != null)
			{
				// When the manager has no match, the lookup gives null and the combo box is left
				// with no selection.
				this.comboBox_Action.SelectedItem = _manager.GetAction(bind.BindActionKey);
				this.comboBox_Listener.SelectedItem = _manager.GetKeyListenerPlugin(bind.ListenerGUID);
			}
		}
		/// <summary>
		/// 追加ボタンがクリックされた時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		private void button_Add_Click(object sender, EventArgs e)
		{
			// Guid.Empty stands for no previous listener, so the plugin starts with a null
			// parameter unless its own Guid is Guid.Empty.
			KeyBindManager.KeyBind bind = this.CreateKeyBind(null, Guid.Empty);
			if (bind != null)
			{
				_manager.KeyBinds.Add(bind);
				this.UpdateList();
			}
		}
		/// <summary>
		/// 編集ボタンがクリックされた時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		private void button_Edit_Click(object sender, EventArgs e)
		{
			KeyBindManager.KeyBind old = this.SelectedKeyBind;
			if (old != null)
			{
				KeyBindManager.KeyBind bind = this.CreateKeyBind(old.ListenerParam, old.ListenerGUID);
				if (bind != null)
				{
					// The replacement keeps the old Enabled state and goes into the same index, so
					// the binding keeps its place in the list.
					bind.Enabled = old.Enabled;
					_manager.KeyBinds[_manager.KeyBinds.IndexOf(old)] = bind;
					this.UpdateList();
				}
			}
		}
		/// <summary>
		/// 削除ボタンがクリックされた時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		private void button_Delete_Click(object sender, EventArgs e)
		{
			KeyBindManager.KeyBind bind = this.SelectedKeyBind;
			if (bind != null)
			{
				_manager.KeyBinds.Remove(bind);
				this.UpdateList();
			}
		}

		#endregion
	}
}
