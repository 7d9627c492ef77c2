namespace DorteRa.Controls
{
	partial class ReplaceMacroTreeView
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

		#region コンポーネント デザイナで生成されたコード

		private void InitializeComponent()
		{
			this.treeView_Macro = new System.Windows.Forms.TreeView();
			this.SuspendLayout();
			// 
			// treeView_Macro
			// 
			this.treeView_Macro.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView_Macro.Location = new System.Drawing.Point(0, 0);
			this.treeView_Macro.Name = "treeView_Macro";
			this.treeView_Macro.ShowNodeToolTips = true;
			this.treeView_Macro.Size = new System.Drawing.Size(150, 150);
			this.treeView_Macro.TabIndex = 1;
			this.treeView_Macro.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_Macro_NodeMouseDoubleClick);
			this.treeView_Macro.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_Macro_AfterSelect);
			// 
			// ReplaceMacroTreeView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.treeView_Macro);
			this.Name = "ReplaceMacroTreeView";
			this.Load += new System.EventHandler(this.ReplaceMacroTreeView_Load);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TreeView treeView_Macro;
	}
}
