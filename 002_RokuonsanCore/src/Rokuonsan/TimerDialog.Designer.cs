namespace Rokuonsan
{
	partial class TimerDialog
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.checkBox_AutoStart = new System.Windows.Forms.CheckBox();
			this.dateTimePicker_BeginTime = new System.Windows.Forms.DateTimePicker();
			this.checkBox_AutoStop = new System.Windows.Forms.CheckBox();
			this.dateTimePicker_EndTime = new System.Windows.Forms.DateTimePicker();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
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
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label7 = new System.Windows.Forms.Label();
			this.comboBox_Compressor = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.comboBox_Channel = new System.Windows.Forms.ComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.comboBox_BeforeExternalTool = new System.Windows.Forms.ComboBox();
			this.label10 = new System.Windows.Forms.Label();
			this.comboBox_ExternalTool = new System.Windows.Forms.ComboBox();
			this.button_OK = new System.Windows.Forms.Button();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.dateTimePicker_EndTime);
			this.groupBox1.Controls.Add(this.checkBox_AutoStop);
			this.groupBox1.Controls.Add(this.dateTimePicker_BeginTime);
			this.groupBox1.Controls.Add(this.checkBox_AutoStart);
			this.groupBox1.Location = new System.Drawing.Point(12, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(446, 80);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "予定";
			// 
			// checkBox_AutoStart
			// 
			this.checkBox_AutoStart.AutoSize = true;
			this.checkBox_AutoStart.Location = new System.Drawing.Point(10, 20);
			this.checkBox_AutoStart.Name = "checkBox_AutoStart";
			this.checkBox_AutoStart.Size = new System.Drawing.Size(129, 16);
			this.checkBox_AutoStart.TabIndex = 0;
			this.checkBox_AutoStart.Text = "開始時刻を指定する";
			this.checkBox_AutoStart.UseVisualStyleBackColor = true;
			this.checkBox_AutoStart.CheckedChanged += new System.EventHandler(this.checkBox_AutoStart_CheckedChanged);
			// 
			// dateTimePicker_BeginTime
			// 
			this.dateTimePicker_BeginTime.CustomFormat = "yyyy/MM/dd HH:mm:ss";
			this.dateTimePicker_BeginTime.Enabled = false;
			this.dateTimePicker_BeginTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePicker_BeginTime.Location = new System.Drawing.Point(170, 18);
			this.dateTimePicker_BeginTime.Name = "dateTimePicker_BeginTime";
			this.dateTimePicker_BeginTime.Size = new System.Drawing.Size(180, 19);
			this.dateTimePicker_BeginTime.TabIndex = 1;
			// 
			// checkBox_AutoStop
			// 
			this.checkBox_AutoStop.AutoSize = true;
			this.checkBox_AutoStop.Location = new System.Drawing.Point(10, 48);
			this.checkBox_AutoStop.Name = "checkBox_AutoStop";
			this.checkBox_AutoStop.Size = new System.Drawing.Size(129, 16);
			this.checkBox_AutoStop.TabIndex = 2;
			this.checkBox_AutoStop.Text = "録音時間を指定する";
			this.checkBox_AutoStop.UseVisualStyleBackColor = true;
			this.checkBox_AutoStop.CheckedChanged += new System.EventHandler(this.checkBox_AutoStop_CheckedChanged);
			// 
			// dateTimePicker_EndTime
			// 
			this.dateTimePicker_EndTime.CustomFormat = "HH:mm:ss";
			this.dateTimePicker_EndTime.Enabled = false;
			this.dateTimePicker_EndTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePicker_EndTime.Location = new System.Drawing.Point(170, 46);
			this.dateTimePicker_EndTime.Name = "dateTimePicker_EndTime";
			this.dateTimePicker_EndTime.ShowUpDown = true;
			this.dateTimePicker_EndTime.Size = new System.Drawing.Size(100, 19);
			this.dateTimePicker_EndTime.TabIndex = 3;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.textBox_Comments);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.textBox_Track);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.textBox_Genre);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.textBox_Album);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.textBox_Artist);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.textBox_Title);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Location = new System.Drawing.Point(12, 98);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(446, 175);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "タグ";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(10, 21);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(49, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "タイトル";
			// 
			// textBox_Title
			// 
			this.textBox_Title.Location = new System.Drawing.Point(95, 18);
			this.textBox_Title.Name = "textBox_Title";
			this.textBox_Title.Size = new System.Drawing.Size(340, 19);
			this.textBox_Title.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(10, 46);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(73, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "アーティスト";
			// 
			// textBox_Artist
			// 
			this.textBox_Artist.Location = new System.Drawing.Point(95, 43);
			this.textBox_Artist.Name = "textBox_Artist";
			this.textBox_Artist.Size = new System.Drawing.Size(340, 19);
			this.textBox_Artist.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(10, 71);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(49, 12);
			this.label3.TabIndex = 4;
			this.label3.Text = "アルバム";
			// 
			// textBox_Album
			// 
			this.textBox_Album.Location = new System.Drawing.Point(95, 68);
			this.textBox_Album.Name = "textBox_Album";
			this.textBox_Album.Size = new System.Drawing.Size(340, 19);
			this.textBox_Album.TabIndex = 5;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(10, 96);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(49, 12);
			this.label4.TabIndex = 6;
			this.label4.Text = "ジャンル";
			// 
			// textBox_Genre
			// 
			this.textBox_Genre.Location = new System.Drawing.Point(95, 93);
			this.textBox_Genre.Name = "textBox_Genre";
			this.textBox_Genre.Size = new System.Drawing.Size(340, 19);
			this.textBox_Genre.TabIndex = 7;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(10, 121);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(73, 12);
			this.label5.TabIndex = 8;
			this.label5.Text = "トラック番号";
			// 
			// textBox_Track
			// 
			this.textBox_Track.Location = new System.Drawing.Point(95, 118);
			this.textBox_Track.Name = "textBox_Track";
			this.textBox_Track.Size = new System.Drawing.Size(340, 19);
			this.textBox_Track.TabIndex = 9;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(10, 146);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(49, 12);
			this.label6.TabIndex = 10;
			this.label6.Text = "コメント";
			// 
			// textBox_Comments
			// 
			this.textBox_Comments.Location = new System.Drawing.Point(95, 143);
			this.textBox_Comments.Name = "textBox_Comments";
			this.textBox_Comments.Size = new System.Drawing.Size(340, 19);
			this.textBox_Comments.TabIndex = 11;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.comboBox_ExternalTool);
			this.groupBox3.Controls.Add(this.label10);
			this.groupBox3.Controls.Add(this.comboBox_BeforeExternalTool);
			this.groupBox3.Controls.Add(this.label9);
			this.groupBox3.Controls.Add(this.comboBox_Channel);
			this.groupBox3.Controls.Add(this.label8);
			this.groupBox3.Controls.Add(this.comboBox_Compressor);
			this.groupBox3.Controls.Add(this.label7);
			this.groupBox3.Location = new System.Drawing.Point(12, 279);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(446, 80);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "その他";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(10, 21);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(73, 12);
			this.label7.TabIndex = 0;
			this.label7.Text = "コンプレッサ";
			// 
			// comboBox_Compressor
			// 
			this.comboBox_Compressor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_Compressor.FormattingEnabled = true;
			this.comboBox_Compressor.Location = new System.Drawing.Point(85, 18);
			this.comboBox_Compressor.Name = "comboBox_Compressor";
			this.comboBox_Compressor.Size = new System.Drawing.Size(130, 20);
			this.comboBox_Compressor.TabIndex = 1;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(230, 21);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(61, 12);
			this.label8.TabIndex = 2;
			this.label8.Text = "チャンネル";
			// 
			// comboBox_Channel
			// 
			this.comboBox_Channel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_Channel.FormattingEnabled = true;
			this.comboBox_Channel.Location = new System.Drawing.Point(305, 18);
			this.comboBox_Channel.Name = "comboBox_Channel";
			this.comboBox_Channel.Size = new System.Drawing.Size(130, 20);
			this.comboBox_Channel.TabIndex = 3;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(10, 49);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(73, 12);
			this.label9.TabIndex = 4;
			this.label9.Text = "録音前ツール";
			// 
			// comboBox_BeforeExternalTool
			// 
			this.comboBox_BeforeExternalTool.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_BeforeExternalTool.FormattingEnabled = true;
			this.comboBox_BeforeExternalTool.Location = new System.Drawing.Point(85, 46);
			this.comboBox_BeforeExternalTool.Name = "comboBox_BeforeExternalTool";
			this.comboBox_BeforeExternalTool.Size = new System.Drawing.Size(130, 20);
			this.comboBox_BeforeExternalTool.TabIndex = 5;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(230, 49);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(73, 12);
			this.label10.TabIndex = 6;
			this.label10.Text = "録音後ツール";
			// 
			// comboBox_ExternalTool
			// 
			this.comboBox_ExternalTool.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_ExternalTool.FormattingEnabled = true;
			this.comboBox_ExternalTool.Location = new System.Drawing.Point(305, 46);
			this.comboBox_ExternalTool.Name = "comboBox_ExternalTool";
			this.comboBox_ExternalTool.Size = new System.Drawing.Size(130, 20);
			this.comboBox_ExternalTool.TabIndex = 7;
			// 
			// button_OK
			// 
			this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button_OK.Location = new System.Drawing.Point(302, 368);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(75, 23);
			this.button_OK.TabIndex = 3;
			this.button_OK.Text = "OK";
			this.button_OK.UseVisualStyleBackColor = true;
			// 
			// button_Cancel
			// 
			this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Cancel.Location = new System.Drawing.Point(383, 368);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(75, 23);
			this.button_Cancel.TabIndex = 4;
			this.button_Cancel.Text = "キャンセル";
			this.button_Cancel.UseVisualStyleBackColor = true;
			// 
			// TimerDialog
			// 
			this.AcceptButton = this.button_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button_Cancel;
			this.ClientSize = new System.Drawing.Size(470, 403);
			this.Controls.Add(this.button_Cancel);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TimerDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "録音タイマーの設定";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TimerDialog_FormClosing);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox checkBox_AutoStart;
		private System.Windows.Forms.DateTimePicker dateTimePicker_BeginTime;
		private System.Windows.Forms.CheckBox checkBox_AutoStop;
		private System.Windows.Forms.DateTimePicker dateTimePicker_EndTime;
		private System.Windows.Forms.GroupBox groupBox2;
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
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ComboBox comboBox_Compressor;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ComboBox comboBox_Channel;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.ComboBox comboBox_BeforeExternalTool;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.ComboBox comboBox_ExternalTool;
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Button button_Cancel;
	}
}
