namespace Radio
{
    partial class RadioStationEditDialog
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
        /// デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.listView_ViewLsit = new DragSortableListView.DragSortableListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip_ViewLsit = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem_ViewLsit_New = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_ViewLsit_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_ViewLsit_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.listView_IDList = new System.Windows.Forms.ListView();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip_IDList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem_IDList_Add = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_IDList_Refresh = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.radioView1 = new Radio.RadioView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip_ViewLsit.SuspendLayout();
            this.contextMenuStrip_IDList.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_OK.Location = new System.Drawing.Point(368, 492);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 0;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(449, 492);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 1;
            this.button_Cancel.Text = "キャンセル";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // listView_ViewLsit
            // 
            this.listView_ViewLsit.AllowDrop = true;
            this.listView_ViewLsit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.listView_ViewLsit.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.listView_ViewLsit.ContextMenuStrip = this.contextMenuStrip_ViewLsit;
            this.listView_ViewLsit.FullRowSelect = true;
            this.listView_ViewLsit.LabelEdit = true;
            this.listView_ViewLsit.Location = new System.Drawing.Point(14, 348);
            this.listView_ViewLsit.Name = "listView_ViewLsit";
            this.listView_ViewLsit.Size = new System.Drawing.Size(510, 138);
            this.listView_ViewLsit.TabIndex = 2;
            this.listView_ViewLsit.UseCompatibleStateImageBehavior = false;
            this.listView_ViewLsit.View = System.Windows.Forms.View.Details;
            this.listView_ViewLsit.DoubleClick += new System.EventHandler(this.listView_ViewLsit_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "局名";
            this.columnHeader1.Width = 98;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "周波数";
            this.columnHeader2.Width = 82;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "MufiID";
            this.columnHeader4.Width = 82;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "日刊スポーツID";
            this.columnHeader5.Width = 90;
            // 
            // contextMenuStrip_ViewLsit
            // 
            this.contextMenuStrip_ViewLsit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_ViewLsit_New,
            this.toolStripMenuItem_ViewLsit_Edit,
            this.toolStripMenuItem_ViewLsit_Delete});
            this.contextMenuStrip_ViewLsit.Name = "contextMenuStrip1";
            this.contextMenuStrip_ViewLsit.Size = new System.Drawing.Size(119, 70);
            // 
            // toolStripMenuItem_ViewLsit_New
            // 
            this.toolStripMenuItem_ViewLsit_New.Name = "toolStripMenuItem_ViewLsit_New";
            this.toolStripMenuItem_ViewLsit_New.Size = new System.Drawing.Size(118, 22);
            this.toolStripMenuItem_ViewLsit_New.Text = "新規登録";
            this.toolStripMenuItem_ViewLsit_New.Click += new System.EventHandler(this.toolStripMenuItem_ViewLsit_New_Click);
            // 
            // toolStripMenuItem_ViewLsit_Edit
            // 
            this.toolStripMenuItem_ViewLsit_Edit.Name = "toolStripMenuItem_ViewLsit_Edit";
            this.toolStripMenuItem_ViewLsit_Edit.Size = new System.Drawing.Size(118, 22);
            this.toolStripMenuItem_ViewLsit_Edit.Text = "編集";
            this.toolStripMenuItem_ViewLsit_Edit.Click += new System.EventHandler(this.toolStripMenuItem_ViewLsit_Edit_Click);
            // 
            // toolStripMenuItem_ViewLsit_Delete
            // 
            this.toolStripMenuItem_ViewLsit_Delete.Name = "toolStripMenuItem_ViewLsit_Delete";
            this.toolStripMenuItem_ViewLsit_Delete.Size = new System.Drawing.Size(118, 22);
            this.toolStripMenuItem_ViewLsit_Delete.Text = "削除";
            this.toolStripMenuItem_ViewLsit_Delete.Click += new System.EventHandler(this.toolStripMenuItem_ViewLsit_Delete_Click);
            // 
            // listView_IDList
            // 
            this.listView_IDList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.listView_IDList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader6,
            this.columnHeader7});
            this.listView_IDList.ContextMenuStrip = this.contextMenuStrip_IDList;
            this.listView_IDList.FullRowSelect = true;
            this.listView_IDList.GridLines = true;
            this.listView_IDList.Location = new System.Drawing.Point(14, 27);
            this.listView_IDList.MultiSelect = false;
            this.listView_IDList.Name = "listView_IDList";
            this.listView_IDList.Size = new System.Drawing.Size(286, 315);
            this.listView_IDList.TabIndex = 4;
            this.listView_IDList.UseCompatibleStateImageBehavior = false;
            this.listView_IDList.View = System.Windows.Forms.View.Details;
            this.listView_IDList.SelectedIndexChanged += new System.EventHandler(this.listView_IDList_SelectedIndexChanged);
            this.listView_IDList.DoubleClick += new System.EventHandler(this.listView_IDList_DoubleClick);
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "日刊スポーツID";
            this.columnHeader6.Width = 120;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "局名";
            this.columnHeader7.Width = 137;
            // 
            // contextMenuStrip_IDList
            // 
            this.contextMenuStrip_IDList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_IDList_Add,
            this.toolStripSeparator2,
            this.toolStripMenuItem_IDList_Refresh});
            this.contextMenuStrip_IDList.Name = "contextMenuStrip2";
            this.contextMenuStrip_IDList.Size = new System.Drawing.Size(153, 54);
            // 
            // toolStripMenuItem_IDList_Add
            // 
            this.toolStripMenuItem_IDList_Add.Name = "toolStripMenuItem_IDList_Add";
            this.toolStripMenuItem_IDList_Add.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem_IDList_Add.Text = "このIDで追加する";
            this.toolStripMenuItem_IDList_Add.Click += new System.EventHandler(this.toolStripMenuItem_IDList_Add_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(149, 6);
            // 
            // toolStripMenuItem_IDList_Refresh
            // 
            this.toolStripMenuItem_IDList_Refresh.Name = "toolStripMenuItem_IDList_Refresh";
            this.toolStripMenuItem_IDList_Refresh.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem_IDList_Refresh.Text = "再読み込み";
            this.toolStripMenuItem_IDList_Refresh.Click += new System.EventHandler(this.toolStripMenuItem_IDList_Refresh_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "日刊スポーツ局ID";
            // 
            // radioView1
            // 
            this.radioView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.radioView1.BackColor = System.Drawing.Color.Gray;
            this.radioView1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.radioView1.Location = new System.Drawing.Point(306, 12);
            this.radioView1.MinimumSize = new System.Drawing.Size(20, 20);
            this.radioView1.Name = "radioView1";
            this.radioView1.SelectedItem = null;
            this.radioView1.Size = new System.Drawing.Size(218, 330);
            this.radioView1.TabIndex = 3;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "モード";
            // 
            // RadioStationEditDialog
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(536, 527);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.listView_IDList);
            this.Controls.Add(this.radioView1);
            this.Controls.Add(this.listView_ViewLsit);
            this.Controls.Add(this.button_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RadioStationEditDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "表示局の編集";
            this.Load += new System.EventHandler(this.RadioStationEditDialog_Load);
            this.contextMenuStrip_ViewLsit.ResumeLayout(false);
            this.contextMenuStrip_IDList.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
        private DragSortableListView.DragSortableListView listView_ViewLsit;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private RadioView radioView1;
        private System.Windows.Forms.ListView listView_IDList;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_ViewLsit;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ViewLsit_Delete;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_IDList;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_IDList_Add;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ViewLsit_New;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ViewLsit_Edit;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_IDList_Refresh;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ColumnHeader columnHeader3;
    }
}
