namespace DorteRa.Controls
{
	partial class ReplaceMacroDialog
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

		private void InitializeComponent()
		{
			this.button_OK = new System.Windows.Forms.Button();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.textBox_Input = new FormTextBox();
			this.splitContainer3 = new System.Windows.Forms.SplitContainer();
			this.label1 = new System.Windows.Forms.Label();
			this.textBox_Sample = new System.Windows.Forms.TextBox();
			this.replaceMacroTreeView1 = new ReplaceMacroTreeView();
			this.splitContainer3.Panel1.SuspendLayout();
			this.splitContainer3.Panel2.SuspendLayout();
			this.splitContainer3.SuspendLayout();
			this.SuspendLayout();
			// 
			// button_OK
			// 
			this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button_OK.Location = new System.Drawing.Point(639, 409);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(75, 23);
			this.button_OK.TabIndex = 1;
			this.button_OK.Text = "OK";
			this.button_OK.UseVisualStyleBackColor = true;
			// 
			// button_Cancel
			// 
			this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Cancel.Location = new System.Drawing.Point(720, 409);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(75, 23);
			this.button_Cancel.TabIndex = 2;
			this.button_Cancel.Text = "キャンセル";
			this.button_Cancel.UseVisualStyleBackColor = true;
			// 
			// textBox_Input
			// 
			this.textBox_Input.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox_Input.HideSelection = false;
			this.textBox_Input.Location = new System.Drawing.Point(0, 0);
			this.textBox_Input.Multiline = true;
			this.textBox_Input.Name = "textBox_Input";
			this.textBox_Input.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBox_Input.Size = new System.Drawing.Size(514, 189);
			this.textBox_Input.TabIndex = 0;
			this.textBox_Input.WordWrap = false;
			this.textBox_Input.TextChanged += new System.EventHandler(this.textBox_Input_TextChanged);
			// 
			// splitContainer3
			// 
			this.splitContainer3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.splitContainer3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.splitContainer3.IsSplitterFixed = true;
			this.splitContainer3.Location = new System.Drawing.Point(277, 12);
			this.splitContainer3.Name = "splitContainer3";
			this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer3.Panel1
			// 
			this.splitContainer3.Panel1.Controls.Add(this.textBox_Input);
			// 
			// splitContainer3.Panel2
			// 
			this.splitContainer3.Panel2.Controls.Add(this.label1);
			this.splitContainer3.Panel2.Controls.Add(this.textBox_Sample);
			this.splitContainer3.Size = new System.Drawing.Size(518, 391);
			this.splitContainer3.SplitterDistance = 193;
			this.splitContainer3.TabIndex = 4;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 3);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(67, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "出力サンプル";
			// 
			// textBox_Sample
			// 
			this.textBox_Sample.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.textBox_Sample.Location = new System.Drawing.Point(0, 18);
			this.textBox_Sample.Multiline = true;
			this.textBox_Sample.Name = "textBox_Sample";
			this.textBox_Sample.ReadOnly = true;
			this.textBox_Sample.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBox_Sample.Size = new System.Drawing.Size(514, 172);
			this.textBox_Sample.TabIndex = 1;
			this.textBox_Sample.WordWrap = false;
			// 
			// replaceMacroTreeView1
			// 
			this.replaceMacroTreeView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.replaceMacroTreeView1.Location = new System.Drawing.Point(12, 12);
			this.replaceMacroTreeView1.Name = "replaceMacroTreeView1";
			this.replaceMacroTreeView1.Size = new System.Drawing.Size(259, 391);
			this.replaceMacroTreeView1.TabIndex = 0;
			this.replaceMacroTreeView1.TargetTextBox = this.textBox_Input;
			// 
			// ReplaceMacroDialog
			// 
			this.AcceptButton = this.button_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button_Cancel;
			this.ClientSize = new System.Drawing.Size(807, 444);
			this.Controls.Add(this.splitContainer3);
			this.Controls.Add(this.replaceMacroTreeView1);
			this.Controls.Add(this.button_Cancel);
			this.Controls.Add(this.button_OK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReplaceMacroDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "置き換えマクロの入力";
			this.Load += new System.EventHandler(this.ReplaceMacroDialog_Load);
			this.splitContainer3.Panel1.ResumeLayout(false);
			this.splitContainer3.Panel1.PerformLayout();
			this.splitContainer3.Panel2.ResumeLayout(false);
			this.splitContainer3.Panel2.PerformLayout();
			this.splitContainer3.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Button button_Cancel;
		private ReplaceMacroTreeView replaceMacroTreeView1;
		private System.Windows.Forms.SplitContainer splitContainer3;
		private FormTextBox textBox_Input;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBox_Sample;
	}
}
