namespace Rokuonsan
{
	partial class TagDialog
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
			this.label1 = new System.Windows.Forms.Label();
			this.textBox_Title = new DorteRa.Controls.FormTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.textBox_Artist = new DorteRa.Controls.FormTextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.textBox_Album = new DorteRa.Controls.FormTextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.textBox_Genre = new DorteRa.Controls.FormTextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.textBox_Track = new DorteRa.Controls.FormTextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.textBox_Comments = new DorteRa.Controls.FormTextBox();
			this.button_OK = new System.Windows.Forms.Button();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(49, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "タイトル";
			// 
			// textBox_Title
			// 
			this.textBox_Title.Location = new System.Drawing.Point(95, 12);
			this.textBox_Title.Name = "textBox_Title";
			this.textBox_Title.Size = new System.Drawing.Size(265, 19);
			this.textBox_Title.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(73, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "アーティスト";
			// 
			// textBox_Artist
			// 
			this.textBox_Artist.Location = new System.Drawing.Point(95, 37);
			this.textBox_Artist.Name = "textBox_Artist";
			this.textBox_Artist.Size = new System.Drawing.Size(265, 19);
			this.textBox_Artist.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(12, 65);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(49, 12);
			this.label3.TabIndex = 4;
			this.label3.Text = "アルバム";
			// 
			// textBox_Album
			// 
			this.textBox_Album.Location = new System.Drawing.Point(95, 62);
			this.textBox_Album.Name = "textBox_Album";
			this.textBox_Album.Size = new System.Drawing.Size(265, 19);
			this.textBox_Album.TabIndex = 5;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(12, 90);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(49, 12);
			this.label4.TabIndex = 6;
			this.label4.Text = "ジャンル";
			// 
			// textBox_Genre
			// 
			this.textBox_Genre.Location = new System.Drawing.Point(95, 87);
			this.textBox_Genre.Name = "textBox_Genre";
			this.textBox_Genre.Size = new System.Drawing.Size(265, 19);
			this.textBox_Genre.TabIndex = 7;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(12, 115);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(73, 12);
			this.label5.TabIndex = 8;
			this.label5.Text = "トラック番号";
			// 
			// textBox_Track
			// 
			this.textBox_Track.Location = new System.Drawing.Point(95, 112);
			this.textBox_Track.Name = "textBox_Track";
			this.textBox_Track.Size = new System.Drawing.Size(265, 19);
			this.textBox_Track.TabIndex = 9;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(12, 140);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(49, 12);
			this.label6.TabIndex = 10;
			this.label6.Text = "コメント";
			// 
			// textBox_Comments
			// 
			this.textBox_Comments.Location = new System.Drawing.Point(95, 137);
			this.textBox_Comments.Name = "textBox_Comments";
			this.textBox_Comments.Size = new System.Drawing.Size(265, 19);
			this.textBox_Comments.TabIndex = 11;
			// 
			// button_OK
			// 
			this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button_OK.Location = new System.Drawing.Point(204, 165);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(75, 23);
			this.button_OK.TabIndex = 12;
			this.button_OK.Text = "OK";
			this.button_OK.UseVisualStyleBackColor = true;
			// 
			// button_Cancel
			// 
			this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Cancel.Location = new System.Drawing.Point(285, 165);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(75, 23);
			this.button_Cancel.TabIndex = 13;
			this.button_Cancel.Text = "キャンセル";
			this.button_Cancel.UseVisualStyleBackColor = true;
			// 
			// TagDialog
			// 
			this.AcceptButton = this.button_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button_Cancel;
			this.ClientSize = new System.Drawing.Size(372, 200);
			this.Controls.Add(this.button_Cancel);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.textBox_Comments);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.textBox_Track);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.textBox_Genre);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.textBox_Album);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.textBox_Artist);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textBox_Title);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TagDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "タグの入力";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label label1;
		private DorteRa.Controls.FormTextBox textBox_Title;
		private System.Windows.Forms.Label label2;
		private DorteRa.Controls.FormTextBox textBox_Artist;
		private System.Windows.Forms.Label label3;
		private DorteRa.Controls.FormTextBox textBox_Album;
		private System.Windows.Forms.Label label4;
		private DorteRa.Controls.FormTextBox textBox_Genre;
		private System.Windows.Forms.Label label5;
		private DorteRa.Controls.FormTextBox textBox_Track;
		private System.Windows.Forms.Label label6;
		private DorteRa.Controls.FormTextBox textBox_Comments;
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Button button_Cancel;
	}
}
