/*
 * Hosts a RadioView that fills the window between a menu bar and a status bar, and turns the
 * view's events and the menu commands into status text, clipboard copies and browser launches.
 * InitializeComponent creates every control and subscribes every handler, so radioView1 is null
 * until the constructor has run it. Commands flow into the view: menu items set ViewMode or call
 * view methods. State flows back out: the view's MouseItemChanged, ViewDateTimeChanged and
 * ViewModeChanged events rewrite the three status labels. The same context menu is attached to the
 * view, and a double-click reuses the Page or TitleCopy handlers according to DoubleClickAction.
 */
using System;
using System.Windows.Forms;

using Radio;
using System.Diagnostics;

namespace RadioWindow
{
    /// <summary>
    /// ラジオ番組表のウィンドウ
    /// </summary>
    public class RadioWindow : Form
    {
        /// <summary>
        /// ダブルクリック時のWebブラウザで開く動作
        /// </summary>
        public enum EnumDoubleClickAction
        {
            /// <summary>
            /// 何もしない
            /// </summary>
            Non,
            /// <summary>
            /// ページを開く
            /// </summary>
            PageOpen,
            /// <summary>
            /// タイトルをコピー
            /// </summary>
            TitleCopy
        }

        #region フィールド
        /// <summary>
        /// コンポーネントのコンテナ
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// メニューストリップ
        /// </summary>
        private System.Windows.Forms.MenuStrip menuStrip1;

        /// <summary>
        /// ファイルメニューボタン
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem ファイルToolStripMenuItem;

        /// <summary>
        /// 終了メニューボタン
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Close;

        /// <summary>
        /// ツールメニューボタン
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem ツールToolStripMenuItem;

        /// <summary>
        /// 表示局編集メニューボタン
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Edit;

        /// <summary>
        /// ステータスバーのストリップ
        /// </summary>
        private System.Windows.Forms.StatusStrip statusStrip1;

        /// <summary>
        /// ラジオ番組表のビュー
        /// </summary>
        private Radio.RadioView radioView1;

        /// <summary>
        /// コンテキストメニュー
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;

        /// <summary>
        /// 関連ページメニューボタン
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Page;

        /// <summary>
        /// 番組名のコピーメニューボタン
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TitleCopy;

        /// <summary>
        /// コメントのコピーメニューボタン
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_CommentCopy;

        /// <summary>
        /// 再取得メニューボタン
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Refresh;

        /// <summary>
        /// 番組表モードメニューボタン
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Mode;

        /// <summary>
        /// 表示中の番組表の名前のラベル
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_ProgramName;

        /// <summary>
        /// 表示中の日付のラベル
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_ShowDate;

        /// <summary>
        /// 区切り線
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;

        /// <summary>
        /// 区切り線
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;

        /// <summary>
        /// 日刊スポーツ番組表メニューボタン
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Nikkan;

        /// <summary>
        /// Mufi番組表メニューボタン
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Mufi;

        /// <summary>
        /// Mufiオンエア曲表メニューボタン
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_MufiMusic;

        /// <summary>
        /// ステータスバーのモードのラベル
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_Mode;

        /// <summary>
        /// パーソナリティのコピーメニューボタン
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_PersonalityCopy;

        /// <summary>
        /// 日付の切り替えメニューボタン
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_SelectDate;

        #endregion

        /// <summary>
        /// 現在表示しているラジオ番組のデータ表示ビュー
        /// </summary>
        public RadioView RadioView { get { return radioView1; } }

        /// <summary>
        /// ダブルクリック時のWebブラウザで開く動作
        /// </summary>
        public EnumDoubleClickAction DoubleClickAction { get; set; }

        /// <summary>
        /// キャッシュファイルの所在を示すパス
        /// </summary>
        public string CashFilePath { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RadioWindow()
        {
            // Unless a caller changes the property, double-clicking a program opens its related
            // page.
            DoubleClickAction = EnumDoubleClickAction.PageOpen;

            // Builds the controls and wires their events; no handler below can run before this
            // call, because none is subscribed until here.
            InitializeComponent();

        }


        #region イベント メソッド

        /// <summary>
        /// ロードイベント
        /// </summary>
        private void RadioWindow_Load(object sender, EventArgs e)
        {
            // Both handlers ignore sender and e, so nulls are passed. Running them on load
            // replaces the designer placeholder texts with the view's actual date and mode,
            // because the change events may not fire for the initial values.
            radioView1_ViewDateTimeChanged(null, null);
            radioView1_ViewModeChanged(null, null);
        }

        /// <summary>
        /// 番組へのダブルクリック
        /// </summary>
        private void radioView1_ViewMouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Both actions work on SelectedItem, not the item under the mouse. Non, or any value
            // without a case, does nothing.
            switch (DoubleClickAction)
            {
                case EnumDoubleClickAction.PageOpen:
                    toolStripMenuItem_Page_Click(null, null);
                    break;

                case EnumDoubleClickAction.TitleCopy:
                    toolStripMenuItem_TitleCopy_Click(null, null);
                    break;
            }
        }

        /// <summary>
        /// ビューの表示中の番組が切り替わったとき
        /// </summary>
        private void radioView1_MouseItemChanged(object sender, EventArgs e)
        {
            // The label shows the first non-empty of Comment, Personality and Title. For example,
            // with an empty Comment and Personality "A", it shows "A".
            if (radioView1.MouseItem != null)
            {
                if (!string.IsNullOrEmpty(radioView1.MouseItem.Comment))
                {
                    toolStripStatusLabel_ProgramName.Text = radioView1.MouseItem.Comment;
                }
                else if (!string.IsNullOrEmpty(radioView1.MouseItem.Personality))
                {
                    toolStripStatusLabel_ProgramName.Text = radioView1.MouseItem.Personality;
                }
                else
                {
                    toolStripStatusLabel_ProgramName.Text = radioView1.MouseItem.Title;
                }
            }
            else
            {
                // Cleared when the pointer is over no program, so stale text does not linger.
                toolStripStatusLabel_ProgramName.Text = null;
            }
        }

        /// <summary>
        /// ビューの表示日付が切り替わったとき
        /// </summary>
        private void radioView1_ViewDateTimeChanged(object sender, EventArgs e)
        {
            // Formatted as a four-digit year, then a two-digit month and day, each followed by its
            // Japanese unit character, matching the width of the designer placeholder.
            toolStripStatusLabel_ShowDate.Text = radioView1.ViewDateTime.ToString("yyyy年MM月dd日");
        }

        /// <summary>
        /// ビューの表示モードが切り替わったとき
        /// </summary>
        private void radioView1_ViewModeChanged(object sender, EventArgs e)
        {
            // A mode without a case here leaves the previous label text in place.
            switch (radioView1.ViewMode)
            {
                case RadioView.RadioViewMode.MufiMusic:
                    toolStripStatusLabel_Mode.Text = "Mufiオンエア曲表";
                    break;
                case RadioView.RadioViewMode.MufiProgram:
                    toolStripStatusLabel_Mode.Text = "Mufi番組表";
                    break;
                case RadioView.RadioViewMode.NikkanSports:
                    toolStripStatusLabel_Mode.Text = "日刊スポーツ番組表";
                    break;
            }
        }

        /// <summary>
        /// "終了"メニュー
        /// </summary>
        private void toolStripMenuItem_Close_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// "表示局の編集"メニュー
        /// </summary>
        private void toolStripMenuItem_Edit_Click(object sender, EventArgs e)
        {
            // CashFilePath is passed exactly as the owner set it; it is null if the owner never
            // assigned it.
            radioView1.ShowEditDialog(CashFilePath);
        }

        /// <summary>
        /// "関連ページ"メニュー
        /// </summary>
        private void toolStripMenuItem_Page_Click(object sender, EventArgs e)
        {
            // Any exception from building the URI or launching it is shown in an error box instead
            // of escaping the event handler.
            try
            {
                if ((radioView1.SelectedItem != null) && !string.IsNullOrEmpty(radioView1.SelectedItem.URL))
                {
                    Uri uri;
                    // Only absolute http or https addresses are launched. Relative strings, file
                    // paths and other schemes are skipped without any message.
                    if (Uri.TryCreate(radioView1.SelectedItem.URL, UriKind.Absolute, out uri)
                        && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                    {
                        // The canonical AbsoluteUri is handed to Process.Start, not the raw URL
                        // string from the item.
                        Process.Start(uri.AbsoluteUri);
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// "番組名のコピー"メニュー
        /// </summary>
        private void toolStripMenuItem_TitleCopy_Click(object sender, EventArgs e)
        {
            // The null or empty check is needed because Clipboard.SetText throws on a null or
            // empty string; without a selection, nothing is copied.
            if ((radioView1.SelectedItem != null) && !string.IsNullOrEmpty(radioView1.SelectedItem.Title))
            {
                Clipboard.SetText(radioView1.SelectedItem.Title);
            }
        }

        /// <summary>
        /// "パーソナリティのコピーメニュー"メニュー
        /// </summary>
        private void toolStripMenuItem_PersonalityCopy_Click(object sender, EventArgs e)
        {
            // Same guard as the title copy, so an item with no personality leaves the clipboard
            // unchanged.
            if ((radioView1.SelectedItem != null) && !string.IsNullOrEmpty(radioView1.SelectedItem.Personality))
            {
                Clipboard.SetText(radioView1.SelectedItem.Personality);
            }
        }

        /// <summary>
        /// "コメントのコピーメニュー"メニュー
        /// </summary>
        private void toolStripMenuItem_CommentCopy_Click(object sender, EventArgs e)
        {
            // Same guard again, applied to the comment text.
            if ((radioView1.SelectedItem != null) && !string.IsNullOrEmpty(radioView1.SelectedItem.Comment))
            {
                Clipboard.SetText(radioView1.SelectedItem.Comment);
            }
        }

        /// <summary>
        /// "再取得メニュー"メニュー
        /// </summary>
        private void toolStripMenuItem_Refresh_Click(object sender, EventArgs e)
        {
            // The refresh itself is delegated to the view; this window's labels change only if the
            // view raises one of the subscribed events.
            radioView1.UpdateRadioView();
        }

        /// <summary>
        /// "番組表モードメニュー"メニュー
        /// </summary>
        private void toolStripMenuItem_Mode_DropDownOpening(object sender, EventArgs e)
        {
            // The checks are recomputed each time the submenu opens, so they follow the view's
            // current mode without this class storing it. A mode outside these three leaves every
            // item unchecked.
            toolStripMenuItem_Nikkan.Checked = (radioView1.ViewMode == RadioView.RadioViewMode.NikkanSports);
            toolStripMenuItem_Mufi.Checked = (radioView1.ViewMode == RadioView.RadioViewMode.MufiProgram);
            toolStripMenuItem_MufiMusic.Checked = (radioView1.ViewMode == RadioView.RadioViewMode.MufiMusic);
        }

        /// <summary>
        /// 日刊スポーツ番組表モードに切替えるボタン
        /// </summary>
        private void toolStripMenuItem_Nikkan_Click(object sender, EventArgs e)
        {
            // The mode label is not set here; it changes only through radioView1_ViewModeChanged,
            // which is subscribed to the view's event.
            radioView1.ViewMode = RadioView.RadioViewMode.NikkanSports;
        }

        /// <summary>
        /// Mufi番組表モードに切替えるボタン
        /// </summary>
        private void toolStripMenuItem_Mufi_Click(object sender, EventArgs e)
        {
            radioView1.ViewMode = RadioView.RadioViewMode.MufiProgram;
        }

        /// <summary>
        /// Mufiオンエア曲表モードに切替えるボタン
        /// </summary>
        private void toolStripMenuItem_MufiMusic_Click(object sender, EventArgs e)
        {
            radioView1.ViewMode = RadioView.RadioViewMode.MufiMusic;
        }

        /// <summary>
        /// 日付の切り替え
        /// </summary>
        private void toolStripMenuItem_SelectDate_Click(object sender, EventArgs e)
        {
            // Date selection is left to the view; the status date updates only through
            // radioView1_ViewDateTimeChanged.
            radioView1.ShowCalendar();
        }
        #endregion

        #region コンポーネント デザイナで生成されたコード
        /// <summary>
        /// 使われているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose( bool disposing )
        {
            // components is disposed only on an explicit Dispose, not from a finalizer. It owns
            // the context menu, while the base call releases the controls in Controls.
            if( disposing && (components != null) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.ファイルToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Close = new System.Windows.Forms.ToolStripMenuItem();
            this.ツールToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel_ShowDate = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_Mode = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_ProgramName = new System.Windows.Forms.ToolStripStatusLabel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem_Page = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_TitleCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_PersonalityCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_CommentCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_Refresh = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Mode = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Nikkan = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Mufi = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_MufiMusic = new System.Windows.Forms.ToolStripMenuItem();
            this.radioView1 = new Radio.RadioView();
            this.toolStripMenuItem_SelectDate = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ファイルToolStripMenuItem,
            this.ツールToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(505, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // ファイルToolStripMenuItem
            // 
            this.ファイルToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_Close});
            this.ファイルToolStripMenuItem.Name = "ファイルToolStripMenuItem";
            this.ファイルToolStripMenuItem.Size = new System.Drawing.Size(51, 20);
            this.ファイルToolStripMenuItem.Text = "ファイル";
            // 
            // toolStripMenuItem_Close
            // 
            this.toolStripMenuItem_Close.Name = "toolStripMenuItem_Close";
            this.toolStripMenuItem_Close.Size = new System.Drawing.Size(94, 22);
            this.toolStripMenuItem_Close.Text = "終了";
            this.toolStripMenuItem_Close.Click += new System.EventHandler(this.toolStripMenuItem_Close_Click);
            // 
            // ツールToolStripMenuItem
            // 
            this.ツールToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_Edit});
            this.ツールToolStripMenuItem.Name = "ツールToolStripMenuItem";
            this.ツールToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
            this.ツールToolStripMenuItem.Text = "ツール";
            // 
            // toolStripMenuItem_Edit
            // 
            this.toolStripMenuItem_Edit.Name = "toolStripMenuItem_Edit";
            this.toolStripMenuItem_Edit.Size = new System.Drawing.Size(140, 22);
            this.toolStripMenuItem_Edit.Text = "表示局の編集";
            this.toolStripMenuItem_Edit.Click += new System.EventHandler(this.toolStripMenuItem_Edit_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel_ShowDate,
            this.toolStripStatusLabel_Mode,
            this.toolStripStatusLabel_ProgramName});
            this.statusStrip1.Location = new System.Drawing.Point(0, 339);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(505, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel_ShowDate
            // 
            this.toolStripStatusLabel_ShowDate.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabel_ShowDate.BorderStyle = System.Windows.Forms.Border3DStyle.Sunken;
            this.toolStripStatusLabel_ShowDate.Name = "toolStripStatusLabel_ShowDate";
            this.toolStripStatusLabel_ShowDate.Size = new System.Drawing.Size(93, 17);
            this.toolStripStatusLabel_ShowDate.Text = "0000年00月00日";
            // 
            // toolStripStatusLabel_Mode
            // 
            this.toolStripStatusLabel_Mode.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabel_Mode.BorderStyle = System.Windows.Forms.Border3DStyle.Sunken;
            this.toolStripStatusLabel_Mode.Name = "toolStripStatusLabel_Mode";
            this.toolStripStatusLabel_Mode.Size = new System.Drawing.Size(107, 17);
            this.toolStripStatusLabel_Mode.Text = "日刊スポーツ番組表";
            // 
            // toolStripStatusLabel_ProgramName
            // 
            this.toolStripStatusLabel_ProgramName.Name = "toolStripStatusLabel_ProgramName";
            this.toolStripStatusLabel_ProgramName.Size = new System.Drawing.Size(290, 17);
            this.toolStripStatusLabel_ProgramName.Spring = true;
            this.toolStripStatusLabel_ProgramName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_Page,
            this.toolStripSeparator2,
            this.toolStripMenuItem_TitleCopy,
            this.toolStripMenuItem_PersonalityCopy,
            this.toolStripMenuItem_CommentCopy,
            this.toolStripSeparator1,
            this.toolStripMenuItem_SelectDate,
            this.toolStripMenuItem_Refresh,
            this.toolStripMenuItem_Mode});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(182, 192);
            // 
            // toolStripMenuItem_Page
            // 
            this.toolStripMenuItem_Page.Name = "toolStripMenuItem_Page";
            this.toolStripMenuItem_Page.Size = new System.Drawing.Size(181, 22);
            this.toolStripMenuItem_Page.Text = "関連ページ";
            this.toolStripMenuItem_Page.Click += new System.EventHandler(this.toolStripMenuItem_Page_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(178, 6);
            // 
            // toolStripMenuItem_TitleCopy
            // 
            this.toolStripMenuItem_TitleCopy.Name = "toolStripMenuItem_TitleCopy";
            this.toolStripMenuItem_TitleCopy.Size = new System.Drawing.Size(181, 22);
            this.toolStripMenuItem_TitleCopy.Text = "番組名のコピー";
            this.toolStripMenuItem_TitleCopy.Click += new System.EventHandler(this.toolStripMenuItem_TitleCopy_Click);
            // 
            // toolStripMenuItem_PersonalityCopy
            // 
            this.toolStripMenuItem_PersonalityCopy.Name = "toolStripMenuItem_PersonalityCopy";
            this.toolStripMenuItem_PersonalityCopy.Size = new System.Drawing.Size(181, 22);
            this.toolStripMenuItem_PersonalityCopy.Text = "パーソナリティ名のコピー";
            this.toolStripMenuItem_PersonalityCopy.Click += new System.EventHandler(this.toolStripMenuItem_PersonalityCopy_Click);
            // 
            // toolStripMenuItem_CommentCopy
            // 
            this.toolStripMenuItem_CommentCopy.Name = "toolStripMenuItem_CommentCopy";
            this.toolStripMenuItem_CommentCopy.Size = new System.Drawing.Size(181, 22);
            this.toolStripMenuItem_CommentCopy.Text = "コメントのコピー";
            this.toolStripMenuItem_CommentCopy.Click += new System.EventHandler(this.toolStripMenuItem_CommentCopy_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(178, 6);
            // 
            // toolStripMenuItem_Refresh
            // 
            this.toolStripMenuItem_Refresh.Name = "toolStripMenuItem_Refresh";
            this.toolStripMenuItem_Refresh.Size = new System.Drawing.Size(181, 22);
            this.toolStripMenuItem_Refresh.Text = "再取得";
            this.toolStripMenuItem_Refresh.Click += new System.EventHandler(this.toolStripMenuItem_Refresh_Click);
            // 
            // toolStripMenuItem_Mode
            // 
            this.toolStripMenuItem_Mode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_Nikkan,
            this.toolStripMenuItem_Mufi,
            this.toolStripMenuItem_MufiMusic});
            this.toolStripMenuItem_Mode.Name = "toolStripMenuItem_Mode";
            this.toolStripMenuItem_Mode.Size = new System.Drawing.Size(181, 22);
            this.toolStripMenuItem_Mode.Text = "番組表モード";
            this.toolStripMenuItem_Mode.DropDownOpening += new System.EventHandler(this.toolStripMenuItem_Mode_DropDownOpening);
            // 
            // toolStripMenuItem_Nikkan
            // 
            this.toolStripMenuItem_Nikkan.Name = "toolStripMenuItem_Nikkan";
            this.toolStripMenuItem_Nikkan.Size = new System.Drawing.Size(168, 22);
            this.toolStripMenuItem_Nikkan.Text = "日刊スポーツ番組表";
            this.toolStripMenuItem_Nikkan.Click += new System.EventHandler(this.toolStripMenuItem_Nikkan_Click);
            // 
            // toolStripMenuItem_Mufi
            // 
            this.toolStripMenuItem_Mufi.Name = "toolStripMenuItem_Mufi";
            this.toolStripMenuItem_Mufi.Size = new System.Drawing.Size(168, 22);
            this.toolStripMenuItem_Mufi.Text = "Mufi番組表";
            this.toolStripMenuItem_Mufi.Click += new System.EventHandler(this.toolStripMenuItem_Mufi_Click);
            // 
            // toolStripMenuItem_MufiMusic
            // 
            this.toolStripMenuItem_MufiMusic.Name = "toolStripMenuItem_MufiMusic";
            this.toolStripMenuItem_MufiMusic.Size = new System.Drawing.Size(168, 22);
            this.toolStripMenuItem_MufiMusic.Text = "Mufiオンエア曲表";
            this.toolStripMenuItem_MufiMusic.Click += new System.EventHandler(this.toolStripMenuItem_MufiMusic_Click);
            // 
            // radioView1
            // 
            this.radioView1.BackColor = System.Drawing.Color.Gray;
            this.radioView1.ContextMenuStrip = this.contextMenuStrip1;
            this.radioView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radioView1.Location = new System.Drawing.Point(0, 24);
            this.radioView1.MinimumSize = new System.Drawing.Size(20, 20);
            this.radioView1.Name = "radioView1";
            this.radioView1.SelectedItem = null;
            this.radioView1.Size = new System.Drawing.Size(505, 315);
            this.radioView1.TabIndex = 3;
            this.radioView1.MouseItemChanged += new System.EventHandler(this.radioView1_MouseItemChanged);
            this.radioView1.ViewDateTimeChanged += new System.EventHandler(this.radioView1_ViewDateTimeChanged);
            this.radioView1.ViewMouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.radioView1_ViewMouseDoubleClick);
            this.radioView1.ViewModeChanged += new System.EventHandler(this.radioView1_ViewModeChanged);
            // 
            // toolStripMenuItem_SelectDate
            // 
            this.toolStripMenuItem_SelectDate.Name = "toolStripMenuItem_SelectDate";
            this.toolStripMenuItem_SelectDate.Size = new System.Drawing.Size(181, 22);
            this.toolStripMenuItem_SelectDate.Text = "日付の切り替え";
            this.toolStripMenuItem_SelectDate.Click += new System.EventHandler(this.toolStripMenuItem_SelectDate_Click);
            // 
            // RadioWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(505, 361);
            this.Controls.Add(this.radioView1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "RadioWindow";
            this.Text = "番組表";
            this.Load += new System.EventHandler(this.RadioWindow_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
