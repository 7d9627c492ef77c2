namespace DorteRa.Core.Radio
{
    partial class YahooDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.TreeView treeView_Station;
        private RadioView radioView1;
        private System.Windows.Forms.Button button_Test;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_Tree;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Reload;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.treeView_Station = new System.Windows.Forms.TreeView();
            this.contextMenuStrip_Tree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem_Reload = new System.Windows.Forms.ToolStripMenuItem();
            this.radioView1 = new DorteRa.Core.Radio.RadioView();
            this.button_Test = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.contextMenuStrip_Tree.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_OK.Location = new System.Drawing.Point(371, 544);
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
            this.button_Cancel.Location = new System.Drawing.Point(452, 544);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 1;
            this.button_Cancel.Text = "キャンセル";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // treeView_Station
            // 
            this.treeView_Station.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.treeView_Station.ContextMenuStrip = this.contextMenuStrip_Tree;
            this.treeView_Station.HideSelection = false;
            this.treeView_Station.Location = new System.Drawing.Point(12, 24);
            this.treeView_Station.Name = "treeView_Station";
            this.treeView_Station.Size = new System.Drawing.Size(213, 510);
            this.treeView_Station.TabIndex = 2;
            this.treeView_Station.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeView_Station_MouseClick);
            this.treeView_Station.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_Station_AfterSelect);
            this.treeView_Station.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_Station_NodeMouseClick);
            // 
            // contextMenuStrip_Tree
            // 
            this.contextMenuStrip_Tree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_Reload});
            this.contextMenuStrip_Tree.Name = "contextMenuStrip_Tree";
            this.contextMenuStrip_Tree.Size = new System.Drawing.Size(151, 26);
            this.contextMenuStrip_Tree.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Tree_Opening);
            // 
            // toolStripMenuItem_Reload
            // 
            this.toolStripMenuItem_Reload.Name = "toolStripMenuItem_Reload";
            this.toolStripMenuItem_Reload.Size = new System.Drawing.Size(150, 22);
            this.toolStripMenuItem_Reload.Text = "局の再読み込み";
            this.toolStripMenuItem_Reload.Click += new System.EventHandler(this.toolStripMenuItem_Reload_Click);
            // 
            // radioView1
            // 
            this.radioView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.radioView1.BackColor = System.Drawing.Color.Gray;
            this.radioView1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.radioView1.ItemWidth = 80;
            this.radioView1.Location = new System.Drawing.Point(231, 24);
            this.radioView1.MinimumSize = new System.Drawing.Size(20, 20);
            this.radioView1.Name = "radioView1";
            this.radioView1.SelectedItem = null;
            this.radioView1.SelectedSchedule = null;
            this.radioView1.SelectedStation = null;
            this.radioView1.Size = new System.Drawing.Size(296, 481);
            this.radioView1.TabIndex = 3;
            // 
            // button_Test
            // 
            this.button_Test.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Test.Location = new System.Drawing.Point(371, 511);
            this.button_Test.Name = "button_Test";
            this.button_Test.Size = new System.Drawing.Size(75, 23);
            this.button_Test.TabIndex = 4;
            this.button_Test.Text = "テスト";
            this.button_Test.UseVisualStyleBackColor = true;
            this.button_Test.Click += new System.EventHandler(this.button_Test_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(521, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "*仕様上、午前4時以前に始まり午前4時以降に終了する番組については正しい番組情報を取得出来ません。";
            // 
            // YahooDialog
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(539, 579);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button_Test);
            this.Controls.Add(this.radioView1);
            this.Controls.Add(this.treeView_Station);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "YahooDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Yahoo番組表設定";
            this.Load += new System.EventHandler(this.YahooDialog_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.YahooDialog_FormClosing);
            this.contextMenuStrip_Tree.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
