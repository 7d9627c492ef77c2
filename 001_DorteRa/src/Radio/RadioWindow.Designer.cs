namespace DorteRa.Core.Radio {
	partial class RadioWindow {
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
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
			this.toolStripMenuItem_TitlePersonalityCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_CommentCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem_SelectDate = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Refresh = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Mode = new System.Windows.Forms.ToolStripMenuItem();
			this.radioView1 = new RadioView();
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
			this.toolStripMenuItem_TitlePersonalityCopy,
			this.toolStripMenuItem_CommentCopy,
			this.toolStripSeparator1,
			this.toolStripMenuItem_SelectDate,
			this.toolStripMenuItem_Refresh,
			this.toolStripMenuItem_Mode});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(226, 192);
			this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
			// 
			// toolStripMenuItem_Page
			// 
			this.toolStripMenuItem_Page.Name = "toolStripMenuItem_Page";
			this.toolStripMenuItem_Page.Size = new System.Drawing.Size(225, 22);
			this.toolStripMenuItem_Page.Text = "関連ページ";
			this.toolStripMenuItem_Page.Click += new System.EventHandler(this.toolStripMenuItem_Page_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(222, 6);
			// 
			// toolStripMenuItem_TitleCopy
			// 
			this.toolStripMenuItem_TitleCopy.Name = "toolStripMenuItem_TitleCopy";
			this.toolStripMenuItem_TitleCopy.Size = new System.Drawing.Size(225, 22);
			this.toolStripMenuItem_TitleCopy.Text = "番組名のコピー";
			this.toolStripMenuItem_TitleCopy.Click += new System.EventHandler(this.toolStripMenuItem_TitleCopy_Click);
			// 
			// toolStripMenuItem_PersonalityCopy
			// 
			this.toolStripMenuItem_PersonalityCopy.Name = "toolStripMenuItem_PersonalityCopy";
			this.toolStripMenuItem_PersonalityCopy.Size = new System.Drawing.Size(225, 22);
			this.toolStripMenuItem_PersonalityCopy.Text = "パーソナリティ名のコピー";
			this.toolStripMenuItem_PersonalityCopy.Click += new System.EventHandler(this.toolStripMenuItem_PersonalityCopy_Click);
			// 
			// toolStripMenuItem_TitlePersonalityCopy
			// 
			this.toolStripMenuItem_TitlePersonalityCopy.Name = "toolStripMenuItem_TitlePersonalityCopy";
			this.toolStripMenuItem_TitlePersonalityCopy.Size = new System.Drawing.Size(225, 22);
			this.toolStripMenuItem_TitlePersonalityCopy.Text = "番組名とパーソナリティ名のコピー";
			this.toolStripMenuItem_TitlePersonalityCopy.Click += new System.EventHandler(this.toolStripMenuItem_TitlePersonalityCopy_Click);
			// 
			// toolStripMenuItem_CommentCopy
			// 
			this.toolStripMenuItem_CommentCopy.Name = "toolStripMenuItem_CommentCopy";
			this.toolStripMenuItem_CommentCopy.Size = new System.Drawing.Size(225, 22);
			this.toolStripMenuItem_CommentCopy.Text = "コメントのコピー";
			this.toolStripMenuItem_CommentCopy.Click += new System.EventHandler(this.toolStripMenuItem_CommentCopy_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(222, 6);
			// 
			// toolStripMenuItem_SelectDate
			// 
			this.toolStripMenuItem_SelectDate.Name = "toolStripMenuItem_SelectDate";
			this.toolStripMenuItem_SelectDate.Size = new System.Drawing.Size(225, 22);
			this.toolStripMenuItem_SelectDate.Text = "日付の切り替え";
			this.toolStripMenuItem_SelectDate.Click += new System.EventHandler(this.toolStripMenuItem_SelectDate_Click);
			// 
			// toolStripMenuItem_Refresh
			// 
			this.toolStripMenuItem_Refresh.Name = "toolStripMenuItem_Refresh";
			this.toolStripMenuItem_Refresh.Size = new System.Drawing.Size(225, 22);
			this.toolStripMenuItem_Refresh.Text = "再取得";
			this.toolStripMenuItem_Refresh.Click += new System.EventHandler(this.toolStripMenuItem_Refresh_Click);
			// 
			// toolStripMenuItem_Mode
			// 
			this.toolStripMenuItem_Mode.Name = "toolStripMenuItem_Mode";
			this.toolStripMenuItem_Mode.Size = new System.Drawing.Size(225, 22);
			this.toolStripMenuItem_Mode.Text = "番組表モード";
			// 
			// radioView1
			// 
			this.radioView1.BackColor = System.Drawing.Color.Gray;
			this.radioView1.ContextMenuStrip = this.contextMenuStrip1;
			this.radioView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.radioView1.ItemWidth = 80;
			this.radioView1.Location = new System.Drawing.Point(0, 24);
			this.radioView1.MinimumSize = new System.Drawing.Size(20, 20);
			this.radioView1.Name = "radioView1";
			this.radioView1.SelectedItem = null;
			this.radioView1.Size = new System.Drawing.Size(505, 315);
			this.radioView1.TabIndex = 3;
			this.radioView1.MouseItemChanged += new System.EventHandler(this.radioView1_MouseItemChanged);
			this.radioView1.ViewDateTimeChanged += new System.EventHandler(this.radioView1_ViewDateTimeChanged);
			this.radioView1.ViewMouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.radioView1_ViewMouseDoubleClick);
			this.radioView1.RadioProgramGeterChanged += new System.EventHandler(this.radioView1_RadioProgramGeterChanged);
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

		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem ファイルToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Close;
		private System.Windows.Forms.ToolStripMenuItem ツールToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Edit;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private RadioView radioView1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Page;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TitleCopy;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_CommentCopy;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Refresh;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Mode;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_ProgramName;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_ShowDate;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_Mode;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_PersonalityCopy;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_SelectDate;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TitlePersonalityCopy;
	}
}
