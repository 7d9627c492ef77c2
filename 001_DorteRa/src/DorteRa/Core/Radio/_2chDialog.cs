/*
 * Lets the user pick a 2ch board and a thread keyword while previewing threads and posts. Each
 * fetch through _2chUtility runs on a thread-pool thread, and its result is applied on the UI
 * thread with BeginInvoke; a failure shows a message box instead. Loading builds a category/board
 * tree. Choosing a board loads its threads, the keyword text selects the first matching thread,
 * and choosing a thread fills the post list. Until the tree is built, BordURL lives in a field and
 * is applied to the tree afterwards.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DorteRa.Core.BBS;
using System.Threading;

namespace DorteRa.Core.Radio
{
	public partial class _2chDialog : Form
	{
		/// <summary>
		/// Becomes true only on the UI thread after the tree is filled. Until then BordURL reads
		/// and writes _bordURL; afterwards it reads and sets the tree selection.
		/// </summary>
		bool _treeInitialized = false;
		string _bordURL;

		public string BordURL 
		{
			get
			{
				// After initialization the board URL is the Tag of the selected node; a selected
				// category node has no Tag and so gives null.
				if (_treeInitialized)
				{
					if (treeView_Bord.SelectedNode != null)
					{
						return treeView_Bord.SelectedNode.Tag as string;
					}
					else
					{
						return null;
					}
				}
				else
				{
					return _bordURL;
				}
			}
			set
			{
				if (_treeInitialized)
				{
					// An unchanged value leaves the current selection alone; an unmatched URL
					// clears it.
					if (value != BordURL)
					{
						UpdaeTreeSelectNode(value);
					}
				}
				else
				{
					_bordURL = value;
				}
			}
		}
		public string ThreadKeyword
		{
			get
			{
				return textBox_ThreadWord.Text;
			}
			set
			{
				textBox_ThreadWord.Text = value;
			}
		}

		public _2chDialog()
		{
			InitializeComponent();
		}

		private void _2chDialog_Load(object sender, EventArgs e)
		{
			// Kept disabled until the tree is built, so no selection can be made against a partial
			// tree.
			treeView_Bord.Enabled = false;

			ThreadPool.QueueUserWorkItem((state) =>
				{
					MethodInvoker methodInvoker = null;
					_BBSBordItem[] items;

					//2chの板一覧の取得
					try
					{
						items = _2chUtility.GetBordItems();
					}
					catch (BBSException ex)
					{
						// On failure the tree stays disabled and _treeInitialized stays false, so
						// BordURL keeps returning the stored value.
						// The message is shown on the UI thread by the BeginInvoke below, in place of the tree.
						methodInvoker = delegate { MessageBox.Show(this, ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error); };
						items = null;
					}

					//ツリーの構築
					try
					{
						if (methodInvoker == null)
						{
							methodInvoker = delegate
							{
								foreach (_BBSBordItem item in items)
								{
									// Find searches only top-level nodes by key, and the new
									// category node's Name is set to the category so later boards
									// of the same category land under it.
									TreeNode[] cat = treeView_Bord.Nodes.Find(item.Category, false);
									TreeNode catNode = null;

									//カテゴリノードの挿入
									if (cat.Length > 0)
									{
										catNode = cat[0];
									}
									else
									{
										catNode = new TreeNode(item.Category);
										catNode.Name = item.Category;
										treeView_Bord.Nodes.Add(catNode);
									}
									TreeNode node = catNode.Nodes.Add(item.Title);
									// The board URL stored in Tag is what BordURL returns and what
									// UpdaeTreeSelectNode matches.
									node.Tag = item.URL;
								}

								// _treeInitialized is still false at this point, so BordURL reads
								// the stored _bordURL; setting the flag first would read the empty
								// tree selection instead.
								if (!string.IsNullOrEmpty(this.BordURL))
								{
									UpdaeTreeSelectNode(BordURL);
								}
								this._treeInitialized = true;
								treeView_Bord.Enabled = true;
								return;
							};
						}

						// BeginInvoke throws InvalidOperationException when the form has no window
						// handle, e.g. when it was closed before the fetch finished; the result is
						// then dropped.
						this.BeginInvoke(methodInvoker);
					}
					catch (InvalidOperationException)
					{
					}
				});
		}

		/// <summary>
		/// Only the first missing input is flagged before the close is cancelled; the board is
		/// checked before the keyword.
		/// </summary>
		private void _2chDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			//OKの場合は入力チェックを行う
			if (DialogResult.OK == this.DialogResult)
			{
				//mustBord
				if (!string.IsNullOrEmpty(BordURL))
				{
					errorProvider1.SetError(treeView_Bord, null);
				}
				else
				{
					errorProvider1.SetError(treeView_Bord, "板を選択してください。");
					errorProvider1.SetIconAlignment(treeView_Bord, ErrorIconAlignment.TopLeft);
					e.Cancel = true;
					return;
				}

				//mustKeyword
				if (!string.IsNullOrEmpty(ThreadKeyword))
				{
					errorProvider1.SetError(textBox_ThreadWord, null);
				}
				else
				{
					errorProvider1.SetError(textBox_ThreadWord, "スレッド抽出キーワードを入力してください。");
					errorProvider1.SetIconAlignment(textBox_ThreadWord, ErrorIconAlignment.TopLeft);
					e.Cancel = true;
					return;
				}
			}
		}

		private void button_OK_Click(object sender, EventArgs e)
		{
		}

		private void button_Cancel_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Searches only the children of category nodes; an empty url or no match clears the
		/// selection.
		/// </summary>
		private void UpdaeTreeSelectNode(string url)
		{
			if (!string.IsNullOrEmpty(url))
			{
				foreach (TreeNode category in treeView_Bord.Nodes)
				{
					foreach (TreeNode node in category.Nodes)
					{
						if (url == node.Tag as string)
						{
							treeView_Bord.SelectedNode = node;
							return;
						}
					}
				}
			}

			treeView_Bord.SelectedNode = null;
		}

		private void UpdateListViewSelect()
		{
			if (!string.IsNullOrEmpty(textBox_ThreadWord.Text))
			{
				int index = 0;

				// Keywords are lower-cased and split on ASCII space, full-width space, tab and
				// line breaks. A thread matches when its lower-cased title contains every keyword,
				// and the first match is selected. For "TBS  ラジオ" the keywords are "tbs" and
				// "ラジオ", so the title "TBSラジオ総合" matches.
				string[] keywords = textBox_ThreadWord.Text.ToLower().Split(new char[] { ' ', '　', '\t', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
				foreach (BBSThreadItem item in listBox_Thread.Items)
				{
					string title = item.Title.ToLower();
					if (Array.TrueForAll(keywords, delegate(string x)
					{
						return title.IndexOf(x) >= 0;
					}))
					{
						listBox_Thread.SelectedIndex = index;
						return;
					}

					index++;
				}
			}

			// Empty text or no matching title leaves nothing selected.
			listBox_Thread.SelectedIndex = -1;
		}

		private void treeView_Bord_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// The previous thread list is removed at once while the new one loads.
			listBox_Thread.DataSource = null;
			listBox_Thread.DisplayMember = "Title";
			listBox_Thread.ValueMember = "URL";

			TreeNode node = treeView_Bord.SelectedNode;
			if (node != null && node.Tag != null)
			{
				ThreadPool.QueueUserWorkItem((state) =>
					{
						MethodInvoker methodInvoker = null;
						BBSThreadItem[] items;

						try
						{
							items = _2chUtility.GetThreadItems((string)node.Tag);
						}
						catch (BBSException ex)
						{
							methodInvoker = delegate { MessageBox.Show(this, ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error); };
							items = null;
						}

						try
						{
							if (methodInvoker == null)
							{
								methodInvoker = delegate
								{
									// Results are applied only if the same node is still selected,
									// so a slower earlier fetch cannot overwrite a later choice.
									if (node == treeView_Bord.SelectedNode)
									{
										listBox_Thread.DataSource = items;
										UpdateListViewSelect();
									}
									return;
								};
							}

							this.BeginInvoke(methodInvoker);
						}
						catch (InvalidOperationException)
						{
						}
					});
			}
		}

		private void listBox_Thread_SelectedIndexChanged(object sender, EventArgs e)
		{
			listView_Value.Items.Clear();
			// SelectedValue is the thread's URL because ValueMember is "URL".
			string url = listBox_Thread.SelectedValue as string;
			System.Console.WriteLine(url);

			if (!string.IsNullOrEmpty(url))
			{
				ThreadPool.QueueUserWorkItem((state) =>
				{
					MethodInvoker methodInvoker = null;
					BBSResItem[] items;

					try
					{
						items = _2chUtility.GetResItems(url);
					}
					catch (BBSException ex)
					{
						methodInvoker = delegate { MessageBox.Show(this, ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error); };
						items = null;
					}

					try
					{
						if (methodInvoker == null)
						{
							methodInvoker = delegate
							{
								// Posts are added only if the selected thread URL is unchanged
								// since the fetch began.
								if ((listBox_Thread.SelectedValue as string) == url)
								{
									foreach (BBSResItem item in items)
									{
										listView_Value.Items.Add(new ListViewItem(new string[] { item.Number.ToString(), item.Name, item.Res, item.ID, item.TimeText, item.email }));
									}
								}
								return;
							};
						}

						this.BeginInvoke(methodInvoker);
					}
					catch (InvalidOperationException)
					{
					}
				});
			}
		}

		/// <summary>
		/// Matching re-runs on every edit of the keyword box.
		/// </summary>
		private void textBox_ThreadWord_TextChanged(object sender, EventArgs e)
		{
			UpdateListViewSelect();
		}
	}
}
