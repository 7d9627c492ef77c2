/*
 * Edits the capture's ExternalToolSettingList in place. The list box holds the very objects in
 * that list, and the property grid edits whichever one is selected. Add and Delete change the
 * capture's list and the list box together, so the two stay in step. There is no OK button:
 * changes apply to the objects at once, and closing does not undo them.
 */
using System;
using System.Windows.Forms;
using RokuonsanCore;

namespace Rokuonsan
{
	/// <summary>
	/// 外部ツールを設定するフォーム
	/// </summary>
	public partial class ExternalToolDialog : Form
	{
		/// <summary>
		/// 外部ツールの一覧を持つキャプチャ
		/// </summary>
		private RokuonsanCapture _capture;

		/// <summary>
		/// <see cref="ExternalToolDialog"/>の初期化を行います。
		/// </summary>
		/// <param name="capture">外部ツールの一覧を持つキャプチャ</param>
		/// <exception cref="ArgumentNullException">captureの値が<c>null</c>です。</exception>
		public ExternalToolDialog(RokuonsanCapture capture)
		{
			// Checked before InitializeComponent, so no controls are built for an invalid call.
			if (capture == null)
			{
				throw new ArgumentNullException("capture");
			}

			_capture = capture;

			this.InitializeComponent();

			foreach (ExternalToolSetting item in _capture.ExternalToolSettingList)
			{
				this.listBox_ExternalTool.Items.Add(item);
			}
			// Selecting the first entry fires SelectedIndexChanged, so the grid shows it on
			// opening; an empty list leaves the grid blank.
			if (this.listBox_ExternalTool.Items.Count > 0)
			{
				this.listBox_ExternalTool.SelectedIndex = 0;
			}
		}

		#region Event

		/// <summary>
		/// 外部ツールの一覧で選択が変わった時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		private void listBox_ExternalTool_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.propertyGrid1.SelectedObject = this.listBox_ExternalTool.SelectedItem;
		}
		/// <summary>
		/// プロパティの値が変わった時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			// 一覧に表示しているツール名を更新する
			if (this.listBox_ExternalTool.SelectedIndex >= 0)
			{
				// Putting the same item back makes the list box redraw that entry, so a changed
				// title shows at once.
				this.listBox_ExternalTool.Items[this.listBox_ExternalTool.SelectedIndex] = this.listBox_ExternalTool.SelectedItem;
			}
		}
		/// <summary>
		/// 追加ボタンがクリックされた時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		private void button_Add_Click(object sender, EventArgs e)
		{
			var tool = new ExternalToolSetting();
			tool.Title = "新しい外部ツール";
			_capture.ExternalToolSettingList.Add(tool);

			// Items.Add returns the new index. Selecting it loads the new tool into the grid
			// through SelectedIndexChanged.
			this.listBox_ExternalTool.SelectedIndex = this.listBox_ExternalTool.Items.Add(tool);
		}
		/// <summary>
		/// 削除ボタンがクリックされた時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		private void button_Delete_Click(object sender, EventArgs e)
		{
			// With nothing selected there is nothing to delete, and the handler does nothing.
			var tool = this.listBox_ExternalTool.SelectedItem as ExternalToolSetting;
			if (tool != null)
			{
				_capture.ExternalToolSettingList.Remove(tool);
				this.listBox_ExternalTool.Items.Remove(tool);
				// After removal the selection may move or become empty; a null SelectedItem clears
				// the grid.
				this.propertyGrid1.SelectedObject = this.listBox_ExternalTool.SelectedItem;
			}
		}

		#endregion
	}
}
