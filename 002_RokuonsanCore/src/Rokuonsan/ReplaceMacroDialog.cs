/*
 * Lets the user edit a replacement macro string and shows a live sample of how it expands. The
 * caller sets Mode and MacroText before showing the form. On Load the dialog builds dummy song and
 * program data, creates the macro object that matches Mode, and fills the tree with the keywords
 * that mode supports; each leaf holds its keyword code in Tag. Double-clicking a leaf pastes a
 * backslash and that code into the macro box. Every text change runs the macro again and writes
 * the result into the read-only sample box. OK copies the box back into MacroText for the caller
 * to read.
 */
using System;
using System.Windows.Forms;
using RokuonsanCore;

namespace Rokuonsan
{
public partial class ReplaceMacroDialog : Form
{
	#region 列挙体 定数

	/// <summary>
	/// 表示モード
	/// </summary>
	public enum DialogMode
	{
		/// <summary>
		/// The mode decides which macro class renders the preview and which keyword groups the tree
		/// offers; see the switch in ReplaceMacroDialog_Load.
		/// </summary>
		Title,
		File,
		Pipe,
		ExternalTool,
	}

	#endregion

	#region フィールド

	//実体のマクロ
	private BaseRokuonsanReplaceMacro _replaceMacro;
	//ダイアログのモード
	private DialogMode _mode;
	//ダイアログのマクロテキスト
	private String _macroText;

	#endregion

	#region プロパティ

	/// <summary>
	/// ダイアログのモード
	/// </summary>
	public DialogMode Mode
	{
		get
		{
			return this._mode;
		}
		set
		{
			this._mode = value;
		}
	}

	/// <summary>
	/// テキスト
	/// </summary>
	public String MacroText
	{
		get
		{
			return this._macroText;
		}
		set
		{
			this._macroText = value;
		}
	}

	#endregion

	#region コンストラクタ

	public ReplaceMacroDialog()
	{
		// cret stays false if InitializeComponent or Initialize throws, so the finally block
		// disposes the half-built form before the exception leaves the constructor.
		Boolean cret = false;

		try
		{
			this.InitializeComponent();

			this.Initialize();

			cret = true;
		}
		finally
		{
			if (!cret)
			{
				// 失敗
				base.Dispose(true);
			}
		}
	}

	/// <summary>
	/// リソースを解放する
	/// </summary>
	/// <param name="disposing"></param>
	protected override void Dispose(Boolean disposing)
	{
		// マネージ、アンマネージ双方のリソースを解放する
        if (disposing)
        {
			// マネージ リソースを解放する
            try
            {
                // The designer components are released before the base Form dispose. The
                // try/finally makes sure the base call still runs if this step throws.
                this.DisposeComponents();
            }
			finally
			{
				base.Dispose(true);
			}
			return;
        }
        else
        {
            //デストラクタの場合
            base.Dispose(false);
			return;
        }
	}

    #endregion

	#region メソッド

	private void Initialize()
	{

	}

	/// <summary>
	/// コンポーネントの解放
	/// </summary>
	private void DisposeComponents()
	{
		if (this.components != null)
		{
			this.components.Dispose();
		}
	}

	#endregion

	#region イベント ハンドラ

	/// <summary>
	/// ロード
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void ReplaceMacroDialog_Load(object sender, EventArgs e)
	{
		TreeNode root = null;
		AudioTag musicTag = null;
		Radio.RadioProgram program = null;

		root = null;

		//ダミー情報
		{
			//ダミー曲情報
			musicTag = new AudioTag();
			// These values are used only to render the sample box, so any plausible text works
			// here.
			musicTag.Album = "アルバム名";
			musicTag.Artist = "アーティスト名";
			musicTag.Genre = "ジャンル名";
			musicTag.Title = "タイトル名";
			musicTag.TrackNumber = 9;

			//ダミー番組情報
			program = new Radio.RadioProgram();
			program.Title = "番組タイトル";
			program.Comment = "番組コメント";
			program.Personality = "番組パーソナリティ";
			program.URL = "番組URL";

			// Every keyword group is added under this single root node, and the root is fully
			// expanded at the end of Load.
			root = treeView_Macro.Nodes.Add("置き換えキーワード一覧");
		}



		// Each mode builds a different macro from the same dummy data and adds its own groups.
		// Title and File offer profile, channel, date and program keys. Pipe and ExternalTool
		// start from a sample file path and offer the file-name keys instead. The ID tag group is
		// added after the switch for every mode.
		switch (this.Mode)
		{
			case DialogMode.Title:
				{
					DateTime datetime = DateTime.Now;

					this._replaceMacro = new TitleReplaceMacro(datetime, "プロファイル名", "チャンネル名", musicTag, program);

					// プロファイル
					root.Nodes.Add("プロファイル名 (PRO)").Tag = "PRO";
					// チャンネル
					root.Nodes.Add("チャンネル名 (CHA)").Tag = "CHA";

					//日付関係のマクロ
					this.AddDateMacro(root);

					//番組関係のマクロ
					this.AddProgramMacro(root);
				}

				break;

			case DialogMode.File:
				{					
					DateTime datetime = DateTime.Now;
					TreeNode node = null;

					this._replaceMacro = new FileNameReplaceMacro(datetime, "プロファイル名", "チャンネル名", musicTag, program);

					// 名前
					node = root.Nodes.Add("名前 (NAM)");
					node.Tag = "NAM";
					node.ToolTipText = "タイトルがある場合タイトル。\r\nタイトルが無い場合番組情報。\r\n番組情報が無い場合チャンネル。\r\nチャンネルが無い場合プロファイル名。";

					// 名前２
					node = root.Nodes.Add("名前2 (NA2)");
					node.Tag = "NA2";
					node.ToolTipText = "タイトルがある場合タイトル。\r\nタイトルが無い場合チャンネル。\r\nチャンネルが無い場合プロファイル名。";

					// プロファイル
					root.Nodes.Add("プロファイル名 (PRO)").Tag = "PRO";
					// チャンネル
					root.Nodes.Add("チャンネル名 (CHA)").Tag = "CHA";

					//日付関係のマクロ
					this.AddDateMacro(root);

					//番組関係のマクロ
					this.AddProgramMacro(root);

					break;
				}
			case DialogMode.Pipe:
		
					this._replaceMacro = new PipeReplaceMacro("ディレクトリ名\\ファイル名.mp3", musicTag);

					//録音ファイル名関連のマクロ
					this.AddFileNameMacro(root);

				break;

			case DialogMode.ExternalTool:

				{
					this._replaceMacro = new ExternalToolReplaceMacro("ディレクトリ名\\ファイル名.mp3", musicTag, program);

					//録音ファイル名関連のマクロ
					this.AddFileNameMacro(root);

					//番組関係のマクロ
					this.AddProgramMacro(root);
					
				break;
				}
		}

		

		//TAG名関連のマクロ
		this.AddTagMacro(root, (this.Mode != DialogMode.Title));

		// Setting Text raises TextChanged, which calls DoReplace on the macro created above, so
		// the sample box shows the first expansion straight away. This step must come after the
		// switch because the handler reads _replaceMacro.
		this.textBox_Macro.Text = this._macroText;

		root.ExpandAll();
	}

	/// <summary>
	/// 録音ファイル名関連のマクロ
	/// </summary>
	/// <param name="rootNode"></param>
	private void AddFileNameMacro(TreeNode rootNode)
	{
		TreeNode node = null;

		// The four leaves split the sample recording path into the full path, the name without
		// extension, the extension and the directory.
		node = rootNode.Nodes.Add("録音ファイル名");

		node.Nodes.Add("フルパス (FIL)").Tag = "FIL";
		node.Nodes.Add("拡張子無しファイル名(FIN)").Tag = "FIN";
		node.Nodes.Add("拡張子 (EXT)").Tag = "EXT";
		node.Nodes.Add("ディレクトリ (DIR)").Tag = "DIR";
	}

	/// <summary>
	/// 曲情報の日付
	/// </summary>
	/// <param name="rootNode"></param>
	private void AddDateMacro(TreeNode rootNode)
	{
		TreeNode node = null;

		node = rootNode.Nodes.Add("日付");

		// 年
		node.Nodes.Add("年 (YEA)").Tag = "YEA";
		// 月
		node.Nodes.Add("月 (MON)").Tag = "MON";
		// 日
		node.Nodes.Add("日 (DAY)").Tag = "DAY";
		// 週
		node.Nodes.Add("週 (WEE)").Tag = "WEE";
		// 時
		node.Nodes.Add("時 (HOU)").Tag = "HOU";
		// 分
		node.Nodes.Add("分 (MIN)").Tag = "MIN";
		// 秒
		node.Nodes.Add("秒 (SEC)").Tag = "SEC";

		//--------
		node = rootNode.Nodes.Add("深夜日付");
		node.ToolTipText = "深夜(24～28)の場合、前日の日付に";

		// 年
		node.Nodes.Add("年 (PYE)").Tag = "PYE";
		// 月
		node.Nodes.Add("月 (PMO)").Tag = "PMO";
		// 日
		node.Nodes.Add("日 (PDA)").Tag = "PDA";
		// 週
		node.Nodes.Add("週 (PWE)").Tag = "PWE";
		// 時
		node.Nodes.Add("時 (PHO)").Tag = "PHO";
	}

	/// <summary>
	/// タグのマクロ用文字列を追加する
	/// </summary>
	/// <param name="rootNode"></param>
	/// <param name="title">タイトルのノードを含むか</param>
	private void AddTagMacro(TreeNode rootNode, Boolean title)
	{
		TreeNode node = null;

		// The node variable is later reassigned to the track-number subgroup, so those six keys
		// end up nested one level below this ID tag node.
		node = rootNode.Nodes.Add("IDタグ");

		// Load passes false only in Title mode, so the tag title key TIT is offered in every other
		// mode.
		if (title)
		{
			// タイトル
			node.Nodes.Add("タイトル (TIT)").Tag = "TIT";
		}

		// アーティスト
		node.Nodes.Add("アーティスト (ART)").Tag = "ART";
		// アルバム
		node.Nodes.Add("アルバム (ALB)").Tag = "ALB";
		// ジャンル
		node.Nodes.Add("ジャンル (GEN)").Tag = "GEN";
		// 年
		node.Nodes.Add("年 (TYE)").Tag = "TYE";

		//------
		node = node.Nodes.Add("トラック番号");

		// トラック番号
		node.Nodes.Add("トラック番号 (TRA)").Tag = "TRA";
		// 1桁
		node.Nodes.Add("1桁 (TR1)").Tag = "TR1";
		// 2桁
		node.Nodes.Add("2桁 (TR2)").Tag = "TR2";
		// 3桁
		node.Nodes.Add("3桁 (TR3)").Tag = "TR3";
		// 4桁
		node.Nodes.Add("4桁 (TR4)").Tag = "TR4";
		// 5桁
		node.Nodes.Add("5桁 (TR5)").Tag = "TR5";
	}

	/// <summary>
	/// 番組情報
	/// </summary>
	/// <param name="rootNode"></param>
	private void AddProgramMacro(TreeNode rootNode)
	{
		TreeNode node = null;

		node = rootNode.Nodes.Add("番組情報");
		node.ToolTipText = "番組情報。\r\n回線状況やタイミングによって、必ず設定出来るとは限りません。";

		// 番組タイトル
		node.Nodes.Add("タイトル (PTI)").Tag = "PTI";
		// 番組パーソナリティ
		node.Nodes.Add("パーソナリティ (PPE)").Tag = "PPE";
		// 番組URL
		node.Nodes.Add("URL (PUR)").Tag = "PUR";
		// 番組コメント
		node.Nodes.Add("コメント (PCO)").Tag = "PCO";
	}

	/// <summary>
	/// ダブルクリックしたときのイベント
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void treeView_Macro_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
	{
		TreeNode node = null;

		// Only left-button double-clicks insert a keyword. The mask test still accepts a left
		// press that is combined with other buttons.
		if ((e.Button & System.Windows.Forms.MouseButtons.Left) != MouseButtons.Left)
		{
			//左クリックじゃないので無視
			return;
		}

		node = e.Node;

		// Group headers such as the date or ID tag nodes have no Tag, so double-clicking them
		// inserts nothing. For example, double-clicking "年 (YEA)" pastes \YEA at the caret and
		// replaces any selected text.
		if (node.Tag == null)
		{
			//無視
			return;
		}

		//やっとこさ
		this.textBox_Macro.Paste(@"\" + node.Tag.ToString());
	}

	/// <summary>
	/// マクロテキストが変更されたときのイベント
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void textBox_Macro_TextChanged(object sender, EventArgs e)
	{
		//サンプル結果に反映
		this.textBox_Result.Text = this._replaceMacro.DoReplace(this.textBox_Macro.Text);
	}

	/// <summary>
	/// OKが押されたときのイベント
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void button_OK_Click(object sender, EventArgs e)
	{
		// Only the OK path copies the edited text back; Cancel leaves MacroText as the caller set
		// it. The button's DialogResult then closes the form.
		this._macroText = this.textBox_Macro.Text;
	}

	#endregion
}
}
