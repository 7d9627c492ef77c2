namespace Rokuonsan
{
partial class ReplaceMacroDialog
{
	private System.Windows.Forms.Button button_OK;
	private System.Windows.Forms.Button button_Cancel;
	private System.Windows.Forms.TreeView treeView_Macro;
	private TextBoxExt.FormTextBox textBox_Macro;
	private System.Windows.Forms.Label label1;
	private TextBoxExt.FormTextBox textBox_Result;
	private System.Windows.Forms.Label label2;
	private System.ComponentModel.Container components;

	#region Windows フォーム デザイナで生成されたコード

	private void InitializeComponent()
	{
		this.button_OK = new System.Windows.Forms.Button();
		this.button_Cancel = new System.Windows.Forms.Button();
		this.treeView_Macro = new System.Windows.Forms.TreeView();
		this.textBox_Macro = new TextBoxExt.FormTextBox();
		this.label1 = new System.Windows.Forms.Label();
		this.textBox_Result = new TextBoxExt.FormTextBox();
		this.label2 = new System.Windows.Forms.Label();
		this.SuspendLayout();
		// 
		// button_OK
		// 
		this.button_OK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.button_OK.Location = new System.Drawing.Point(370, 509);
		this.button_OK.Name = "button_OK";
		this.button_OK.Size = new System.Drawing.Size(75, 23);
		this.button_OK.TabIndex = 0;
		this.button_OK.Text = "OK";
		this.button_OK.UseVisualStyleBackColor = true;
		this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
		// 
		// button_Cancel
		// 
		this.button_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.button_Cancel.Location = new System.Drawing.Point(451, 509);
		this.button_Cancel.Name = "button_Cancel";
		this.button_Cancel.Size = new System.Drawing.Size(75, 23);
		this.button_Cancel.TabIndex = 1;
		this.button_Cancel.Text = "キャンセル";
		this.button_Cancel.UseVisualStyleBackColor = true;
		// 
		// treeView_Macro
		// 
		this.treeView_Macro.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.treeView_Macro.Location = new System.Drawing.Point(12, 62);
		this.treeView_Macro.Name = "treeView_Macro";
		this.treeView_Macro.ShowNodeToolTips = true;
		this.treeView_Macro.Size = new System.Drawing.Size(514, 441);
		this.treeView_Macro.TabIndex = 2;
		this.treeView_Macro.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_Macro_NodeMouseDoubleClick);
		// 
		// textBox_Macro
		// 
		this.textBox_Macro.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.textBox_Macro.Location = new System.Drawing.Point(129, 12);
		this.textBox_Macro.Name = "textBox_Macro";
		this.textBox_Macro.Size = new System.Drawing.Size(397, 19);
		this.textBox_Macro.TabIndex = 3;
		this.textBox_Macro.TextChanged += new System.EventHandler(this.textBox_Macro_TextChanged);
		// 
		// label1
		// 
		this.label1.AutoSize = true;
		this.label1.Location = new System.Drawing.Point(12, 15);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(73, 12);
		this.label1.TabIndex = 4;
		this.label1.Text = "置き換えマクロ";
		// 
		// textBox_Result
		// 
		this.textBox_Result.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.textBox_Result.BackColor = System.Drawing.SystemColors.Window;
		this.textBox_Result.Location = new System.Drawing.Point(129, 37);
		this.textBox_Result.Name = "textBox_Result";
		this.textBox_Result.ReadOnly = true;
		this.textBox_Result.Size = new System.Drawing.Size(397, 19);
		this.textBox_Result.TabIndex = 5;
		// 
		// label2
		// 
		this.label2.AutoSize = true;
		this.label2.Location = new System.Drawing.Point(12, 40);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(43, 12);
		this.label2.TabIndex = 6;
		this.label2.Text = "サンプル";
		// 
		// ReplaceMacroDialog
		// 
		this.AcceptButton = this.button_OK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.CancelButton = this.button_Cancel;
		this.ClientSize = new System.Drawing.Size(538, 544);
		this.Controls.Add(this.label2);
		this.Controls.Add(this.textBox_Result);
		this.Controls.Add(this.label1);
		this.Controls.Add(this.textBox_Macro);
		this.Controls.Add(this.treeView_Macro);
		this.Controls.Add(this.button_Cancel);
		this.Controls.Add(this.button_OK);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "ReplaceMacroDialog";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "置き換えマクロの編集";
		this.Load += new System.EventHandler(this.ReplaceMacroDialog_Load);
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	#endregion
}
}
