/*
 * Edits macro text and shows a live preview. Each change to the input box runs the current
 * ReplaceMacro over the text and writes the result to the read-only sample box. The tree view is
 * wired to the same input box, so double-clicking a keyword inserts it there, and that insertion
 * also refreshes the preview. Assigning a different Macro hands the same instance to the tree,
 * which rebuilds, and then recomputes the preview.
 */
using System;
using System.Windows.Forms;
using DorteRa.Core;
using DorteRa.Controls;

namespace DorteRa.Controls
{
	public partial class ReplaceMacroDialog : Form
	{
		public ReplaceMacroDialog()
		{
			InitializeComponent();

			// This must come after InitializeComponent, because the Macro setter uses the tree
			// view and the sample box.
			Macro = new ReplaceMacro();
		}

		#region フィールド

		/// <summary>
		/// 編集対象となった置き換えマクロ
		/// </summary>
		private ReplaceMacro _macro;
		#endregion

		#region プロパティ

		/// <summary>
		/// 編集対象となった置き換えマクロ
		/// </summary>
		public ReplaceMacro Macro
		{
			get
			{
				return _macro;
			}
			set
			{
				if (value == null) throw new ArgumentNullException("Macro");
				// Assigning the instance already held does nothing, so neither the tree nor the
				// preview is rebuilt.
				if (_macro != value)
				{
					_macro = value;

					replaceMacroTreeView1.Macro = value;
					ApplyMacro();
				}
			}
		}

		/// <summary>
		/// 編集対象となったマクロテキストを取得、または設定します
		/// </summary>
		public string MacroText
		{
			get
			{
				return textBox_Input.Text;
			}
			set
			{
				if (textBox_Input.Text != value)
				{
					textBox_Input.Text = value;
				}
			}
		}

		#endregion

		#region イベントハンドラ

		private void ReplaceMacroDialog_Load(object sender, EventArgs e)
		{

		}

		private void textBox_Input_TextChanged(object sender, EventArgs e)
		{
			ApplyMacro();
		}


		#endregion

		#region メソッド

		/// <summary>
		/// テキストに置き換えマクロを適用する
		/// </summary>
		private void ApplyMacro()
		{
				textBox_Sample.Text = Macro.DoReplace(textBox_Input.Text);
		}

		#endregion

	}
}
