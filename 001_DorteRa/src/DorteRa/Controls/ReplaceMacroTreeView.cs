/*
 * Shows a ReplaceMacro's keywords as a tree built from each entry's dotted Title. The entry for
 * the selected node is exposed through MacroInfo and announced by MacroInfoChanged.
 * Double-clicking a keyword node writes "@" plus the keyword into TargetTextBox in place of its
 * selection. The tree is rebuilt only when Macro is given a different instance, so later edits to
 * the same instance are not shown until it is assigned again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using DorteRa.Core;

namespace DorteRa.Controls
{
	public partial class ReplaceMacroTreeView : UserControl
	{
		#region フィールド

		/// <summary>
		/// 表示対象の置き換えマクロ
		/// </summary>
		private ReplaceMacro _macro;

		#endregion

		#region プロパティ

		/// <summary>
		/// 置き換えマクロを取得または設定します。
		/// </summary>
		[DefaultValue(null)]
		[Browsable(false)]
		public ReplaceMacro Macro
		{
			get
			{
				return _macro;
			}
			set
			{
				if (_macro != value)
				{
					_macro = value;
					UpdateTree();
				}
			}
		}

		private ReplaceMacroInfo _macriInfo;

		/// <summary>
		/// 置き換えマクロ情報を取得または設定します。
		/// </summary>
		[DefaultValue(null)]
		[Browsable(false)]
		public ReplaceMacroInfo MacroInfo
		{
			get
			{
				return _macriInfo;
			}
			set
			{
				if (_macriInfo != value)
				{
					_macriInfo = value;

					// The event is raised only when the held entry actually changes. Moving from
					// one group node to another leaves it null and raises nothing.
					if (MacroInfoChanged != null) MacroInfoChanged(this, new EventArgs());
				}
			}
		}

		/// <summary>
		/// 挿入対象とするTextBoxを取得または設定します。
		/// </summary>
		[DefaultValue(null)]
		public TextBox TargetTextBox { get; set; }

		#endregion

		#region イベント

		public event EventHandler MacroInfoChanged;

		#endregion

		#region	コンストラクタ

		public ReplaceMacroTreeView()
		{
			InitializeComponent();
		}


		#endregion

		#region イベントハンドラ
		private void ReplaceMacroTreeView_Load(object sender, EventArgs e)
		{

		}

		private void treeView_Macro_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			// Only nodes that UpdateTree gave a keyword carry a string Tag; the root has none, so
			// double-clicking it does nothing. TargetTextBox must be set before this runs.
			if (e.Node.Tag is string)
			{
				string macroKeyword = e.Node.Tag as string;
				if (!string.IsNullOrEmpty(macroKeyword))
				{
					// The text is cut into three parts around the selection. For example, "abcdef"
					// with SelectionStart 2 and SelectionLength 2 gives "ab", "cd" and "ef", and
					// "cd" is then replaced by the keyword.
					string preText = TargetTextBox.Text.Substring(0, TargetTextBox.SelectionStart);
					string selText = TargetTextBox.Text.Substring(TargetTextBox.SelectionStart, TargetTextBox.SelectionLength);
					string appText = TargetTextBox.Text.Substring(TargetTextBox.SelectionStart + TargetTextBox.SelectionLength);

					string addTextHeader = @"";
					string addTextFooter = @"";

					StringBuilder macroSb = new StringBuilder();
					macroSb.Append("@" + macroKeyword);

					selText = macroSb.ToString();

					StringBuilder sb = new StringBuilder();

					sb.Append(preText);
					sb.Append(addTextHeader);
					sb.Append(selText);
					sb.Append(addTextFooter);
					sb.Append(appText);

					TargetTextBox.Text = sb.ToString();

					// The caret is placed just after the inserted text with nothing selected. For
					// "ab" + "@XYZ", start = 2 + 4 = 6.
					int start = 0;
					int selLength = 0;

					start += preText != null ? preText.Length : 0;
					start += addTextHeader != null ? addTextHeader.Length : 0;
					start += selText != null ? selText.Length : 0;
					start += addTextFooter != null ? addTextFooter.Length : 0;

					TargetTextBox.Select(start, selLength);
				}
			}
		}

		private void treeView_Macro_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// キーワードのノードの Tag はキーワード、グループとルートのノードは null
			string key = e.Node.Tag as string;
			// The indexer returns null for an unknown key, so MacroInfo becomes null rather than
			// an exception being thrown.
			MacroInfo = (key != null && Macro != null) ? Macro[key] : null;
		}

		#endregion

		#region メソッド

		/// <summary>
		/// TreeViewのアイテム構成を更新する
		/// </summary>
		private void UpdateTree()
		{
			treeView_Macro.Nodes.Clear();

			if (Macro != null)
			{
				// ルートレベルのノード
				TreeNode rootNode = new TreeNode("キーワード一覧", 1, 1);
				foreach (KeyValuePair<string, ReplaceMacroInfo> item in Macro.Infos)
				{
					ReplaceMacroInfo info = item.Value;
					TreeNode pNode = rootNode;

					// The title is walked segment by segment, and each segment reuses a child
					// found by Name or creates one. Because RemoveEmptyEntries is used, "A..B" is
					// treated as "A.B". Entries with an empty title, or one made only of dots, get
					// no node.
					if (!string.IsNullOrEmpty(info.Title))
					{
						string[] words = info.Title.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
						foreach(string word in words){
							TreeNode[] nodes = pNode.Nodes.Find(word, false);
							TreeNode curNode;

							if (nodes.Length == 0)
							{
								curNode = new TreeNode(word);
								curNode.Name = word;
								pNode.Nodes.Add(curNode);
								pNode = curNode;
							}
							else
							{
								pNode = nodes[0];
							}
						}
						
						if (pNode != rootNode)
						{
							// If the target node already holds a keyword, a sibling leaf "Name
							// (key)" is added under the same parent. Otherwise the node itself
							// takes the key, and its Name stays the bare segment so later Find
							// calls still match it.
							if (pNode.Tag != null)
							{
								TreeNode lNode = new TreeNode(string.Format("{0} ({1})", pNode.Name, item.Key));
								pNode.Parent.Nodes.Add(lNode);
								pNode = lNode;
							}
							else
							{
								pNode.Text = string.Format("{0} ({1})", pNode.Text, item.Key);
							}
							pNode.Tag = item.Key;

							pNode.ToolTipText = info.Info;
						}
					}
					
				}
				treeView_Macro.Nodes.Add(rootNode);

				treeView_Macro.ExpandAll();

				// The root has no Tag, so selecting it means no keyword is chosen.
				treeView_Macro.SelectedNode = rootNode;
			}
		}
		#endregion

		
	}
}
