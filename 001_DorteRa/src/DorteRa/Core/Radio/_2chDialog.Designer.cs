namespace DorteRa.Core.Radio
{
	partial class _2chDialog
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.button_OK = new System.Windows.Forms.Button();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.textBox_ThreadWord = new System.Windows.Forms.TextBox();
			this.listBox_Thread = new System.Windows.Forms.ListBox();
			this.listView_Value = new System.Windows.Forms.ListView();
			this.columnHeader_Num = new System.Windows.Forms.ColumnHeader();
			this.columnHeader_Name = new System.Windows.Forms.ColumnHeader();
			this.columnHeader_Value = new System.Windows.Forms.ColumnHeader();
			this.columnHeader_ID = new System.Windows.Forms.ColumnHeader();
			this.columnHeader_Time = new System.Windows.Forms.ColumnHeader();
			this.columnHeader_emaile = new System.Windows.Forms.ColumnHeader();
			this.treeView_Bord = new System.Windows.Forms.TreeView();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// button_OK
			// 
			this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button_OK.Location = new System.Drawing.Point(832, 578);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(75, 23);
			this.button_OK.TabIndex = 6;
			this.button_OK.Text = "OK";
			this.button_OK.UseVisualStyleBackColor = true;
			this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
			// 
			// button_Cancel
			// 
			this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Cancel.Location = new System.Drawing.Point(913, 578);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(75, 23);
			this.button_Cancel.TabIndex = 7;
			this.button_Cancel.Text = "キャンセル";
			this.button_Cancel.UseVisualStyleBackColor = true;
			this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(166, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(91, 12);
			this.label1.TabIndex = 3;
			this.label1.Text = "スレッド抽出ワード";
			// 
			// textBox_ThreadWord
			// 
			this.textBox_ThreadWord.Location = new System.Drawing.Point(168, 36);
			this.textBox_ThreadWord.Name = "textBox_ThreadWord";
			this.textBox_ThreadWord.Size = new System.Drawing.Size(168, 19);
			this.textBox_ThreadWord.TabIndex = 4;
			this.textBox_ThreadWord.TextChanged += new System.EventHandler(this.textBox_ThreadWord_TextChanged);
			// 
			// listBox_Thread
			// 
			this.listBox_Thread.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.listBox_Thread.FormattingEnabled = true;
			this.listBox_Thread.HorizontalScrollbar = true;
			this.listBox_Thread.ItemHeight = 12;
			this.listBox_Thread.Location = new System.Drawing.Point(168, 61);
			this.listBox_Thread.Name = "listBox_Thread";
			this.listBox_Thread.Size = new System.Drawing.Size(168, 496);
			this.listBox_Thread.TabIndex = 5;
			this.listBox_Thread.SelectedIndexChanged += new System.EventHandler(this.listBox_Thread_SelectedIndexChanged);
			// 
			// listView_Value
			// 
			this.listView_Value.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.listView_Value.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader_Num,
            this.columnHeader_Name,
            this.columnHeader_Value,
            this.columnHeader_ID,
            this.columnHeader_Time,
            this.columnHeader_emaile});
			this.listView_Value.FullRowSelect = true;
			this.listView_Value.GridLines = true;
			this.listView_Value.Location = new System.Drawing.Point(342, 15);
			this.listView_Value.Name = "listView_Value";
			this.listView_Value.Size = new System.Drawing.Size(646, 549);
			this.listView_Value.TabIndex = 8;
			this.listView_Value.UseCompatibleStateImageBehavior = false;
			this.listView_Value.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader_Num
			// 
			this.columnHeader_Num.Text = "番号";
			this.columnHeader_Num.Width = 39;
			// 
			// columnHeader_Name
			// 
			this.columnHeader_Name.Text = "名前";
			this.columnHeader_Name.Width = 96;
			// 
			// columnHeader_Value
			// 
			this.columnHeader_Value.Text = "内容";
			this.columnHeader_Value.Width = 244;
			// 
			// columnHeader_ID
			// 
			this.columnHeader_ID.Text = "ＩＤ";
			// 
			// columnHeader_Time
			// 
			this.columnHeader_Time.Text = "時間";
			this.columnHeader_Time.Width = 137;
			// 
			// columnHeader_emaile
			// 
			this.columnHeader_emaile.Text = "emaile";
			// 
			// treeView_Bord
			// 
			this.treeView_Bord.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.treeView_Bord.HideSelection = false;
			this.treeView_Bord.Location = new System.Drawing.Point(12, 15);
			this.treeView_Bord.Name = "treeView_Bord";
			this.treeView_Bord.Size = new System.Drawing.Size(150, 548);
			this.treeView_Bord.TabIndex = 9;
			this.treeView_Bord.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_Bord_AfterSelect);
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// _2chDialog
			// 
			this.AcceptButton = this.button_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button_Cancel;
			this.ClientSize = new System.Drawing.Size(1000, 613);
			this.Controls.Add(this.treeView_Bord);
			this.Controls.Add(this.listView_Value);
			this.Controls.Add(this.listBox_Thread);
			this.Controls.Add(this.textBox_ThreadWord);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.button_Cancel);
			this.Controls.Add(this.button_OK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "_2chDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "スレッド検索設定";
			this.Load += new System.EventHandler(this._2chDialog_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this._2chDialog_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Button button_Cancel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBox_ThreadWord;
		private System.Windows.Forms.ListBox listBox_Thread;
		private System.Windows.Forms.ListView listView_Value;
		private System.Windows.Forms.ColumnHeader columnHeader_Name;
		private System.Windows.Forms.ColumnHeader columnHeader_Value;
		private System.Windows.Forms.TreeView treeView_Bord;
		private System.Windows.Forms.ColumnHeader columnHeader_Num;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.ColumnHeader columnHeader_ID;
		private System.Windows.Forms.ColumnHeader columnHeader_Time;
		private System.Windows.Forms.ColumnHeader columnHeader_emaile;
	}
}
