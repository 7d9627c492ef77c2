namespace Rokuonsan
{
	partial class VersionDialog
	{
		private System.ComponentModel.IContainer components = null;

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
			this.label_Title = new System.Windows.Forms.Label();
			this.label_Copyright = new System.Windows.Forms.Label();
			this.linkLabel_HomePage = new System.Windows.Forms.LinkLabel();
			this.button_OK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label_Title
			// 
			this.label_Title.AutoSize = true;
			this.label_Title.Location = new System.Drawing.Point(12, 15);
			this.label_Title.Name = "label_Title";
			this.label_Title.Size = new System.Drawing.Size(35, 12);
			this.label_Title.TabIndex = 0;
			this.label_Title.Text = "録音さん";
			// 
			// label_Copyright
			// 
			this.label_Copyright.AutoSize = true;
			this.label_Copyright.Location = new System.Drawing.Point(12, 40);
			this.label_Copyright.Name = "label_Copyright";
			this.label_Copyright.Size = new System.Drawing.Size(53, 12);
			this.label_Copyright.TabIndex = 1;
			this.label_Copyright.Text = "Copyright";
			// 
			// linkLabel_HomePage
			// 
			this.linkLabel_HomePage.AutoSize = true;
			this.linkLabel_HomePage.Location = new System.Drawing.Point(12, 65);
			this.linkLabel_HomePage.Name = "linkLabel_HomePage";
			this.linkLabel_HomePage.Size = new System.Drawing.Size(53, 12);
			this.linkLabel_HomePage.TabIndex = 2;
			this.linkLabel_HomePage.TabStop = true;
			this.linkLabel_HomePage.Text = "ホームページ";
			this.linkLabel_HomePage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_HomePage_LinkClicked);
			// 
			// button_OK
			// 
			this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button_OK.Location = new System.Drawing.Point(205, 95);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(75, 23);
			this.button_OK.TabIndex = 3;
			this.button_OK.Text = "OK";
			this.button_OK.UseVisualStyleBackColor = true;
			// 
			// VersionDialog
			// 
			this.AcceptButton = this.button_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button_OK;
			this.ClientSize = new System.Drawing.Size(292, 130);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.linkLabel_HomePage);
			this.Controls.Add(this.label_Copyright);
			this.Controls.Add(this.label_Title);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VersionDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "バージョン情報";
			this.Load += new System.EventHandler(this.VersionDialog_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label label_Title;
		private System.Windows.Forms.Label label_Copyright;
		private System.Windows.Forms.LinkLabel linkLabel_HomePage;
		private System.Windows.Forms.Button button_OK;
	}
}
