namespace Rokuonsan
{
	partial class ScheduleDialog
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
			this.components = new System.ComponentModel.Container();
			this.checkBox_Week_Sunday = new System.Windows.Forms.CheckBox();
			this.checkBox_Week_Saturday = new System.Windows.Forms.CheckBox();
			this.checkBox_Week_Friday = new System.Windows.Forms.CheckBox();
			this.checkBox_Week_Thursday = new System.Windows.Forms.CheckBox();
			this.checkBox_Week_Wednesday = new System.Windows.Forms.CheckBox();
			this.checkBox_Week_Tuesday = new System.Windows.Forms.CheckBox();
			this.checkBox_Week_Monday = new System.Windows.Forms.CheckBox();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.label9 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.comboBox_Channel = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.comboBox_Compressor = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.comboBox_Device = new System.Windows.Forms.ComboBox();
			this.dateTimePicker_Date = new System.Windows.Forms.DateTimePicker();
			this.textBox_Title = new DorteRa.Controls.FormTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.button_OK = new System.Windows.Forms.Button();
			this.dateTimePicker_RecordingTime = new System.Windows.Forms.DateTimePicker();
			this.dateTimePicker_BeginTime = new System.Windows.Forms.DateTimePicker();
			this.button_Set = new System.Windows.Forms.Button();
			this.button_SetNow = new System.Windows.Forms.Button();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.button_CommentMacro = new System.Windows.Forms.Button();
			this.label16 = new System.Windows.Forms.Label();
			this.textBox_Comment = new DorteRa.Controls.FormTextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.textBox_Track = new DorteRa.Controls.FormTextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.textBox_Genre = new DorteRa.Controls.FormTextBox();
			this.textBox_Album = new DorteRa.Controls.FormTextBox();
			this.textBox_Artist = new DorteRa.Controls.FormTextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.button_Macro = new System.Windows.Forms.Button();
			this.textBox_Directory = new DorteRa.Controls.FormTextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.button_Today = new System.Windows.Forms.Button();
			this.label13 = new System.Windows.Forms.Label();
			this.textBox_RecordingTime = new System.Windows.Forms.TextBox();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.label14 = new System.Windows.Forms.Label();
			this.comboBox_ExternalTool = new System.Windows.Forms.ComboBox();
			this.label15 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.button_SetMinutes = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label17 = new System.Windows.Forms.Label();
			this.comboBox_BeforeExternalTool = new System.Windows.Forms.ComboBox();
			this.button_ArtistMacro = new System.Windows.Forms.Button();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// checkBox_Week_Sunday
			// 
			this.checkBox_Week_Sunday.AutoSize = true;
			this.checkBox_Week_Sunday.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
			this.checkBox_Week_Sunday.Enabled = false;
			this.checkBox_Week_Sunday.Location = new System.Drawing.Point(238, 231);
			this.checkBox_Week_Sunday.Name = "checkBox_Week_Sunday";
			this.checkBox_Week_Sunday.Size = new System.Drawing.Size(21, 30);
			this.checkBox_Week_Sunday.TabIndex = 19;
			this.checkBox_Week_Sunday.Text = "日";
			this.checkBox_Week_Sunday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.checkBox_Week_Sunday.UseVisualStyleBackColor = true;
			// 
			// checkBox_Week_Saturday
			// 
			this.checkBox_Week_Saturday.AutoSize = true;
			this.checkBox_Week_Saturday.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
			this.checkBox_Week_Saturday.Enabled = false;
			this.checkBox_Week_Saturday.Location = new System.Drawing.Point(211, 231);
			this.checkBox_Week_Saturday.Name = "checkBox_Week_Saturday";
			this.checkBox_Week_Saturday.Size = new System.Drawing.Size(21, 30);
			this.checkBox_Week_Saturday.TabIndex = 18;
			this.checkBox_Week_Saturday.Text = "土";
			this.checkBox_Week_Saturday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.checkBox_Week_Saturday.UseVisualStyleBackColor = true;
			// 
			// checkBox_Week_Friday
			// 
			this.checkBox_Week_Friday.AutoSize = true;
			this.checkBox_Week_Friday.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
			this.checkBox_Week_Friday.Enabled = false;
			this.checkBox_Week_Friday.Location = new System.Drawing.Point(184, 231);
			this.checkBox_Week_Friday.Name = "checkBox_Week_Friday";
			this.checkBox_Week_Friday.Size = new System.Drawing.Size(21, 30);
			this.checkBox_Week_Friday.TabIndex = 17;
			this.checkBox_Week_Friday.Text = "金";
			this.checkBox_Week_Friday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.checkBox_Week_Friday.UseVisualStyleBackColor = true;
			// 
			// checkBox_Week_Thursday
			// 
			this.checkBox_Week_Thursday.AutoSize = true;
			this.checkBox_Week_Thursday.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
			this.checkBox_Week_Thursday.Enabled = false;
			this.checkBox_Week_Thursday.Location = new System.Drawing.Point(157, 231);
			this.checkBox_Week_Thursday.Name = "checkBox_Week_Thursday";
			this.checkBox_Week_Thursday.Size = new System.Drawing.Size(21, 30);
			this.checkBox_Week_Thursday.TabIndex = 16;
			this.checkBox_Week_Thursday.Text = "木";
			this.checkBox_Week_Thursday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.checkBox_Week_Thursday.UseVisualStyleBackColor = true;
			// 
			// checkBox_Week_Wednesday
			// 
			this.checkBox_Week_Wednesday.AutoSize = true;
			this.checkBox_Week_Wednesday.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
			this.checkBox_Week_Wednesday.Enabled = false;
			this.checkBox_Week_Wednesday.Location = new System.Drawing.Point(130, 231);
			this.checkBox_Week_Wednesday.Name = "checkBox_Week_Wednesday";
			this.checkBox_Week_Wednesday.Size = new System.Drawing.Size(21, 30);
			this.checkBox_Week_Wednesday.TabIndex = 15;
			this.checkBox_Week_Wednesday.Text = "水";
			this.checkBox_Week_Wednesday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.checkBox_Week_Wednesday.UseVisualStyleBackColor = true;
			// 
			// checkBox_Week_Tuesday
			// 
			this.checkBox_Week_Tuesday.AutoSize = true;
			this.checkBox_Week_Tuesday.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
			this.checkBox_Week_Tuesday.Enabled = false;
			this.checkBox_Week_Tuesday.Location = new System.Drawing.Point(103, 231);
			this.checkBox_Week_Tuesday.Name = "checkBox_Week_Tuesday";
			this.checkBox_Week_Tuesday.Size = new System.Drawing.Size(21, 30);
			this.checkBox_Week_Tuesday.TabIndex = 14;
			this.checkBox_Week_Tuesday.Text = "火";
			this.checkBox_Week_Tuesday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.checkBox_Week_Tuesday.UseVisualStyleBackColor = true;
			// 
			// checkBox_Week_Monday
			// 
			this.checkBox_Week_Monday.AutoSize = true;
			this.checkBox_Week_Monday.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
			this.checkBox_Week_Monday.Enabled = false;
			this.checkBox_Week_Monday.Location = new System.Drawing.Point(76, 231);
			this.checkBox_Week_Monday.Name = "checkBox_Week_Monday";
			this.checkBox_Week_Monday.Size = new System.Drawing.Size(21, 30);
			this.checkBox_Week_Monday.TabIndex = 13;
			this.checkBox_Week_Monday.Text = "月";
			this.checkBox_Week_Monday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.checkBox_Week_Monday.UseVisualStyleBackColor = true;
			// 
			// radioButton2
			// 
			this.radioButton2.AutoSize = true;
			this.radioButton2.Location = new System.Drawing.Point(10, 237);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(47, 16);
			this.radioButton2.TabIndex = 12;
			this.radioButton2.Text = "毎週";
			this.radioButton2.UseVisualStyleBackColor = true;
			this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
			// 
			// radioButton1
			// 
			this.radioButton1.AutoSize = true;
			this.radioButton1.Checked = true;
			this.radioButton1.Location = new System.Drawing.Point(10, 178);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(47, 16);
			this.radioButton1.TabIndex = 9;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "単発";
			this.radioButton1.UseVisualStyleBackColor = true;
			this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(8, 130);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(53, 12);
			this.label9.TabIndex = 5;
			this.label9.Text = "終了時刻";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(8, 21);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(53, 12);
			this.label8.TabIndex = 0;
			this.label8.Text = "開始時刻";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(10, 92);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(51, 12);
			this.label5.TabIndex = 7;
			this.label5.Text = "チャンネル";
			// 
			// comboBox_Channel
			// 
			this.comboBox_Channel.DropDownHeight = 506;
			this.comboBox_Channel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_Channel.FormattingEnabled = true;
			this.comboBox_Channel.IntegralHeight = false;
			this.comboBox_Channel.Location = new System.Drawing.Point(88, 89);
			this.comboBox_Channel.Name = "comboBox_Channel";
			this.comboBox_Channel.Size = new System.Drawing.Size(347, 20);
			this.comboBox_Channel.TabIndex = 8;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(10, 66);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(57, 12);
			this.label4.TabIndex = 5;
			this.label4.Text = "コンプレッサ";
			// 
			// comboBox_Compressor
			// 
			this.comboBox_Compressor.DropDownHeight = 506;
			this.comboBox_Compressor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_Compressor.FormattingEnabled = true;
			this.comboBox_Compressor.IntegralHeight = false;
			this.comboBox_Compressor.Location = new System.Drawing.Point(88, 63);
			this.comboBox_Compressor.Name = "comboBox_Compressor";
			this.comboBox_Compressor.Size = new System.Drawing.Size(347, 20);
			this.comboBox_Compressor.TabIndex = 6;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(10, 40);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(43, 12);
			this.label3.TabIndex = 3;
			this.label3.Text = "デバイス";
			// 
			// comboBox_Device
			// 
			this.comboBox_Device.DropDownHeight = 506;
			this.comboBox_Device.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_Device.FormattingEnabled = true;
			this.comboBox_Device.IntegralHeight = false;
			this.comboBox_Device.Location = new System.Drawing.Point(88, 37);
			this.comboBox_Device.Name = "comboBox_Device";
			this.comboBox_Device.Size = new System.Drawing.Size(347, 20);
			this.comboBox_Device.TabIndex = 4;
			this.comboBox_Device.SelectedIndexChanged += new System.EventHandler(this.comboBox_Device_SelectedIndexChanged);
			// 
			// dateTimePicker_Date
			// 
			this.dateTimePicker_Date.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.dateTimePicker_Date.Location = new System.Drawing.Point(76, 177);
			this.dateTimePicker_Date.Name = "dateTimePicker_Date";
			this.dateTimePicker_Date.Size = new System.Drawing.Size(342, 19);
			this.dateTimePicker_Date.TabIndex = 10;
			// 
			// textBox_Title
			// 
			this.textBox_Title.Location = new System.Drawing.Point(88, 12);
			this.textBox_Title.Name = "textBox_Title";
			this.textBox_Title.Size = new System.Drawing.Size(318, 19);
			this.textBox_Title.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(10, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "タイトル";
			// 
			// button_Cancel
			// 
			this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Cancel.Location = new System.Drawing.Point(789, 392);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(75, 23);
			this.button_Cancel.TabIndex = 13;
			this.button_Cancel.Text = "キャンセル";
			this.button_Cancel.UseVisualStyleBackColor = true;
			// 
			// button_OK
			// 
			this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button_OK.Location = new System.Drawing.Point(712, 392);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(75, 23);
			this.button_OK.TabIndex = 12;
			this.button_OK.Text = "OK";
			this.button_OK.UseVisualStyleBackColor = true;
			// 
			// dateTimePicker_RecordingTime
			// 
			this.dateTimePicker_RecordingTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.dateTimePicker_RecordingTime.CustomFormat = "HH時 mm分 ss秒";
			this.dateTimePicker_RecordingTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePicker_RecordingTime.Location = new System.Drawing.Point(76, 127);
			this.dateTimePicker_RecordingTime.Name = "dateTimePicker_RecordingTime";
			this.dateTimePicker_RecordingTime.ShowUpDown = true;
			this.dateTimePicker_RecordingTime.Size = new System.Drawing.Size(341, 19);
			this.dateTimePicker_RecordingTime.TabIndex = 6;
			this.dateTimePicker_RecordingTime.ValueChanged += new System.EventHandler(this.dateTimePicker_RecordingTime_ValueChanged);
			// 
			// dateTimePicker_BeginTime
			// 
			this.dateTimePicker_BeginTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.dateTimePicker_BeginTime.CustomFormat = "HH時 mm分 ss秒";
			this.dateTimePicker_BeginTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePicker_BeginTime.Location = new System.Drawing.Point(76, 18);
			this.dateTimePicker_BeginTime.Name = "dateTimePicker_BeginTime";
			this.dateTimePicker_BeginTime.ShowUpDown = true;
			this.dateTimePicker_BeginTime.Size = new System.Drawing.Size(341, 19);
			this.dateTimePicker_BeginTime.TabIndex = 1;
			this.dateTimePicker_BeginTime.ValueChanged += new System.EventHandler(this.dateTimePicker_BeginTime_ValueChanged);
			// 
			// button_Set
			// 
			this.button_Set.Location = new System.Drawing.Point(76, 101);
			this.button_Set.Name = "button_Set";
			this.button_Set.Size = new System.Drawing.Size(125, 23);
			this.button_Set.TabIndex = 4;
			this.button_Set.Text = "1時間単位で切り上げ";
			this.button_Set.UseVisualStyleBackColor = true;
			this.button_Set.Click += new System.EventHandler(this.button_Set_Click);
			// 
			// button_SetNow
			// 
			this.button_SetNow.Location = new System.Drawing.Point(76, 43);
			this.button_SetNow.Name = "button_SetNow";
			this.button_SetNow.Size = new System.Drawing.Size(125, 23);
			this.button_SetNow.TabIndex = 2;
			this.button_SetNow.Text = "現在時刻に設定";
			this.button_SetNow.UseVisualStyleBackColor = true;
			this.button_SetNow.Click += new System.EventHandler(this.button_SetNow_Click);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.button_ArtistMacro);
			this.groupBox3.Controls.Add(this.button_CommentMacro);
			this.groupBox3.Controls.Add(this.label16);
			this.groupBox3.Controls.Add(this.textBox_Comment);
			this.groupBox3.Controls.Add(this.label11);
			this.groupBox3.Controls.Add(this.label2);
			this.groupBox3.Controls.Add(this.textBox_Track);
			this.groupBox3.Controls.Add(this.label6);
			this.groupBox3.Controls.Add(this.label7);
			this.groupBox3.Controls.Add(this.textBox_Genre);
			this.groupBox3.Controls.Add(this.textBox_Album);
			this.groupBox3.Controls.Add(this.textBox_Artist);
			this.groupBox3.Controls.Add(this.label10);
			this.groupBox3.Location = new System.Drawing.Point(441, 12);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(423, 199);
			this.groupBox3.TabIndex = 10;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "タグ";
			// 
			// button_CommentMacro
			// 
			this.button_CommentMacro.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.button_CommentMacro.Location = new System.Drawing.Point(394, 130);
			this.button_CommentMacro.Name = "button_CommentMacro";
			this.button_CommentMacro.Size = new System.Drawing.Size(23, 23);
			this.button_CommentMacro.TabIndex = 12;
			this.button_CommentMacro.Text = "...";
			this.button_CommentMacro.UseVisualStyleBackColor = true;
			this.button_CommentMacro.Click += new System.EventHandler(this.button_CommentMacro_Click);
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(8, 133);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(38, 12);
			this.label16.TabIndex = 10;
			this.label16.Text = "コメント";
			// 
			// textBox_Comment
			// 
			this.textBox_Comment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.textBox_Comment.Location = new System.Drawing.Point(98, 130);
			this.textBox_Comment.Multiline = true;
			this.textBox_Comment.Name = "textBox_Comment";
			this.textBox_Comment.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBox_Comment.Size = new System.Drawing.Size(290, 60);
			this.textBox_Comment.TabIndex = 11;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(101, 115);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(220, 12);
			this.label11.TabIndex = 9;
			this.label11.Text = "*スケジュールが実行される度に加算されます。";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(6, 96);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 12);
			this.label2.TabIndex = 7;
			this.label2.Text = "トラック番号";
			// 
			// textBox_Track
			// 
			this.textBox_Track.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.textBox_Track.Location = new System.Drawing.Point(98, 93);
			this.textBox_Track.Name = "textBox_Track";
			this.textBox_Track.Size = new System.Drawing.Size(319, 19);
			this.textBox_Track.TabIndex = 8;
			this.textBox_Track.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_Track_Validating);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(6, 71);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(42, 12);
			this.label6.TabIndex = 5;
			this.label6.Text = "ジャンル";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(6, 46);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(44, 12);
			this.label7.TabIndex = 3;
			this.label7.Text = "アルバム";
			// 
			// textBox_Genre
			// 
			this.textBox_Genre.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.textBox_Genre.Location = new System.Drawing.Point(98, 68);
			this.textBox_Genre.Name = "textBox_Genre";
			this.textBox_Genre.Size = new System.Drawing.Size(319, 19);
			this.textBox_Genre.TabIndex = 6;
			// 
			// textBox_Album
			// 
			this.textBox_Album.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.textBox_Album.Location = new System.Drawing.Point(98, 43);
			this.textBox_Album.Name = "textBox_Album";
			this.textBox_Album.Size = new System.Drawing.Size(319, 19);
			this.textBox_Album.TabIndex = 4;
			// 
			// textBox_Artist
			// 
			this.textBox_Artist.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.textBox_Artist.Location = new System.Drawing.Point(98, 18);
			this.textBox_Artist.Name = "textBox_Artist";
			this.textBox_Artist.Size = new System.Drawing.Size(290, 19);
			this.textBox_Artist.TabIndex = 1;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(6, 21);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(57, 12);
			this.label10.TabIndex = 0;
			this.label10.Text = "アーティスト";
			// 
			// button_Macro
			// 
			this.button_Macro.Location = new System.Drawing.Point(412, 10);
			this.button_Macro.Name = "button_Macro";
			this.button_Macro.Size = new System.Drawing.Size(23, 23);
			this.button_Macro.TabIndex = 2;
			this.button_Macro.Text = "...";
			this.button_Macro.UseVisualStyleBackColor = true;
			this.button_Macro.Click += new System.EventHandler(this.button_Macro_Click);
			// 
			// textBox_Directory
			// 
			this.textBox_Directory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.textBox_Directory.Location = new System.Drawing.Point(98, 18);
			this.textBox_Directory.Name = "textBox_Directory";
			this.textBox_Directory.Size = new System.Drawing.Size(319, 19);
			this.textBox_Directory.TabIndex = 1;
			this.textBox_Directory.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_Directory_Validating);
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(8, 21);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(76, 12);
			this.label12.TabIndex = 0;
			this.label12.Text = "保存フォルダ名";
			// 
			// button_Today
			// 
			this.button_Today.Location = new System.Drawing.Point(76, 202);
			this.button_Today.Name = "button_Today";
			this.button_Today.Size = new System.Drawing.Size(125, 23);
			this.button_Today.TabIndex = 11;
			this.button_Today.Text = "今日に設定";
			this.button_Today.UseVisualStyleBackColor = true;
			this.button_Today.Click += new System.EventHandler(this.button_Today_Click);
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(8, 155);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(53, 12);
			this.label13.TabIndex = 7;
			this.label13.Text = "録音時間";
			// 
			// textBox_RecordingTime
			// 
			this.textBox_RecordingTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.textBox_RecordingTime.Location = new System.Drawing.Point(76, 152);
			this.textBox_RecordingTime.Name = "textBox_RecordingTime";
			this.textBox_RecordingTime.ReadOnly = true;
			this.textBox_RecordingTime.Size = new System.Drawing.Size(341, 19);
			this.textBox_RecordingTime.TabIndex = 8;
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(101, 40);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(161, 12);
			this.label14.TabIndex = 2;
			this.label14.Text = "*録音フォルダ下に作成されます。";
			// 
			// comboBox_ExternalTool
			// 
			this.comboBox_ExternalTool.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.comboBox_ExternalTool.DropDownHeight = 506;
			this.comboBox_ExternalTool.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_ExternalTool.FormattingEnabled = true;
			this.comboBox_ExternalTool.IntegralHeight = false;
			this.comboBox_ExternalTool.Location = new System.Drawing.Point(98, 81);
			this.comboBox_ExternalTool.Name = "comboBox_ExternalTool";
			this.comboBox_ExternalTool.Size = new System.Drawing.Size(319, 20);
			this.comboBox_ExternalTool.TabIndex = 6;
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(8, 84);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(70, 12);
			this.label15.TabIndex = 5;
			this.label15.Text = "録音後ツール";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.button_SetMinutes);
			this.groupBox1.Controls.Add(this.dateTimePicker_BeginTime);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.button_SetNow);
			this.groupBox1.Controls.Add(this.button_Set);
			this.groupBox1.Controls.Add(this.textBox_RecordingTime);
			this.groupBox1.Controls.Add(this.dateTimePicker_RecordingTime);
			this.groupBox1.Controls.Add(this.label13);
			this.groupBox1.Controls.Add(this.dateTimePicker_Date);
			this.groupBox1.Controls.Add(this.button_Today);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.radioButton1);
			this.groupBox1.Controls.Add(this.radioButton2);
			this.groupBox1.Controls.Add(this.checkBox_Week_Monday);
			this.groupBox1.Controls.Add(this.checkBox_Week_Tuesday);
			this.groupBox1.Controls.Add(this.checkBox_Week_Thursday);
			this.groupBox1.Controls.Add(this.checkBox_Week_Wednesday);
			this.groupBox1.Controls.Add(this.checkBox_Week_Friday);
			this.groupBox1.Controls.Add(this.checkBox_Week_Sunday);
			this.groupBox1.Controls.Add(this.checkBox_Week_Saturday);
			this.groupBox1.Location = new System.Drawing.Point(12, 115);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(423, 266);
			this.groupBox1.TabIndex = 9;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "予定";
			// 
			// button_SetMinutes
			// 
			this.button_SetMinutes.Location = new System.Drawing.Point(76, 72);
			this.button_SetMinutes.Name = "button_SetMinutes";
			this.button_SetMinutes.Size = new System.Drawing.Size(125, 23);
			this.button_SetMinutes.TabIndex = 3;
			this.button_SetMinutes.Text = "1分単位で切り上げ";
			this.button_SetMinutes.UseVisualStyleBackColor = true;
			this.button_SetMinutes.Click += new System.EventHandler(this.button_SetMinutes_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label17);
			this.groupBox2.Controls.Add(this.comboBox_BeforeExternalTool);
			this.groupBox2.Controls.Add(this.textBox_Directory);
			this.groupBox2.Controls.Add(this.label12);
			this.groupBox2.Controls.Add(this.comboBox_ExternalTool);
			this.groupBox2.Controls.Add(this.label15);
			this.groupBox2.Controls.Add(this.label14);
			this.groupBox2.Location = new System.Drawing.Point(441, 217);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(423, 164);
			this.groupBox2.TabIndex = 11;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "その他";
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(8, 58);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(70, 12);
			this.label17.TabIndex = 3;
			this.label17.Text = "録音前ツール";
			// 
			// comboBox_BeforeExternalTool
			// 
			this.comboBox_BeforeExternalTool.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.comboBox_BeforeExternalTool.DropDownHeight = 506;
			this.comboBox_BeforeExternalTool.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_BeforeExternalTool.FormattingEnabled = true;
			this.comboBox_BeforeExternalTool.IntegralHeight = false;
			this.comboBox_BeforeExternalTool.Location = new System.Drawing.Point(98, 55);
			this.comboBox_BeforeExternalTool.Name = "comboBox_BeforeExternalTool";
			this.comboBox_BeforeExternalTool.Size = new System.Drawing.Size(319, 20);
			this.comboBox_BeforeExternalTool.TabIndex = 4;
			// 
			// button_ArtistMacro
			// 
			this.button_ArtistMacro.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.button_ArtistMacro.Location = new System.Drawing.Point(394, 16);
			this.button_ArtistMacro.Name = "button_ArtistMacro";
			this.button_ArtistMacro.Size = new System.Drawing.Size(23, 23);
			this.button_ArtistMacro.TabIndex = 2;
			this.button_ArtistMacro.Text = "...";
			this.button_ArtistMacro.UseVisualStyleBackColor = true;
			this.button_ArtistMacro.Click += new System.EventHandler(this.button_ArtistMacro_Click);
			// 
			// ScheduleDialog
			// 
			this.AcceptButton = this.button_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button_Cancel;
			this.ClientSize = new System.Drawing.Size(876, 427);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.button_Macro);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.comboBox_Channel);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.comboBox_Compressor);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.comboBox_Device);
			this.Controls.Add(this.textBox_Title);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.button_Cancel);
			this.Controls.Add(this.button_OK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ScheduleDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "スケジュールの入力";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ScheduleDialog_FormClosing);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.CheckBox checkBox_Week_Sunday;
		private System.Windows.Forms.CheckBox checkBox_Week_Saturday;
		private System.Windows.Forms.CheckBox checkBox_Week_Friday;
		private System.Windows.Forms.CheckBox checkBox_Week_Thursday;
		private System.Windows.Forms.CheckBox checkBox_Week_Wednesday;
		private System.Windows.Forms.CheckBox checkBox_Week_Tuesday;
		private System.Windows.Forms.CheckBox checkBox_Week_Monday;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox comboBox_Channel;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox comboBox_Compressor;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox comboBox_Device;
		private System.Windows.Forms.DateTimePicker dateTimePicker_Date;
		private DorteRa.Controls.FormTextBox textBox_Title;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button_Cancel;
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.DateTimePicker dateTimePicker_RecordingTime;
		private System.Windows.Forms.DateTimePicker dateTimePicker_BeginTime;
		private System.Windows.Forms.Button button_Set;
		private System.Windows.Forms.Button button_SetNow;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private DorteRa.Controls.FormTextBox textBox_Genre;
		private DorteRa.Controls.FormTextBox textBox_Album;
		private DorteRa.Controls.FormTextBox textBox_Artist;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label2;
		private DorteRa.Controls.FormTextBox textBox_Track;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Button button_Macro;
		private DorteRa.Controls.FormTextBox textBox_Directory;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Button button_Today;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TextBox textBox_RecordingTime;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.ComboBox comboBox_ExternalTool;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button button_SetMinutes;
		private System.Windows.Forms.Label label16;
		private DorteRa.Controls.FormTextBox textBox_Comment;
		private System.Windows.Forms.Button button_CommentMacro;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.ComboBox comboBox_BeforeExternalTool;
		private System.Windows.Forms.Button button_ArtistMacro;
	}
}
