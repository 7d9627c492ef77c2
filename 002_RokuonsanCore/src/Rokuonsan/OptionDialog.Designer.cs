namespace Rokuonsan
{
	partial class OptionDialog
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
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage_General = new System.Windows.Forms.TabPage();
			this.checkBox_CloseButtonMinimum = new System.Windows.Forms.CheckBox();
			this.checkBox_SaveFileFilterText = new System.Windows.Forms.CheckBox();
			this.checkBox_GuardPreviewSuspend = new System.Windows.Forms.CheckBox();
			this.checkBox_GraphErrorStop = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBox_StartupPreviewResumeMode = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBox_SuspendPreviewResumeMode = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.comboBox_DeviceChangePreview = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.numericUpDown_MaxLogCount = new System.Windows.Forms.NumericUpDown();
			this.tabPage_Recording = new System.Windows.Forms.TabPage();
			this.label5 = new System.Windows.Forms.Label();
			this.textBox_FileNameMacro = new DorteRa.Controls.FormTextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.textBox_ScheduleFileNameMacro = new DorteRa.Controls.FormTextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.numericUpDown_MaxFileNameLength = new System.Windows.Forms.NumericUpDown();
			this.label8 = new System.Windows.Forms.Label();
			this.numericUpDown_TimerMargin = new System.Windows.Forms.NumericUpDown();
			this.label9 = new System.Windows.Forms.Label();
			this.numericUpDown_SuspendMargin = new System.Windows.Forms.NumericUpDown();
			this.checkBox_TimerPopup = new System.Windows.Forms.CheckBox();
			this.checkBox_DuplicateScheduleWarning = new System.Windows.Forms.CheckBox();
			this.tabPage_ScheduleAction = new System.Windows.Forms.TabPage();
			this.checkBox_SaveScheduleAction = new System.Windows.Forms.CheckBox();
			this.checkBox_AutoSetScheduleActionShutdown = new System.Windows.Forms.CheckBox();
			this.label10 = new System.Windows.Forms.Label();
			this.comboBox_AutoSetScheduleActionSuspend = new System.Windows.Forms.ComboBox();
			this.label11 = new System.Windows.Forms.Label();
			this.numericUpDown_ScheduleActionWaitSecond = new System.Windows.Forms.NumericUpDown();
			this.tabPage_Player = new System.Windows.Forms.TabPage();
			this.label12 = new System.Windows.Forms.Label();
			this.numericUpDown_SkipSecond = new System.Windows.Forms.NumericUpDown();
			this.label13 = new System.Windows.Forms.Label();
			this.numericUpDown_ReadWaitSecond = new System.Windows.Forms.NumericUpDown();
			this.checkBox_NotLogCompletePlayedFile = new System.Windows.Forms.CheckBox();
			this.label14 = new System.Windows.Forms.Label();
			this.dataGridView_MediaFilePlayModes = new System.Windows.Forms.DataGridView();
			this.Column_Extension = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column_PlayMode = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.tabPage_iTunes = new System.Windows.Forms.TabPage();
			this.checkBox_AddiTunes = new System.Windows.Forms.CheckBox();
			this.label15 = new System.Windows.Forms.Label();
			this.textBox_DefaultPlayListName = new DorteRa.Controls.FormTextBox();
			this.label16 = new System.Windows.Forms.Label();
			this.checkBox_TitleToPlayList = new System.Windows.Forms.CheckBox();
			this.checkBox_AlbumToPlayList = new System.Windows.Forms.CheckBox();
			this.checkBox_ArtistToPlayList = new System.Windows.Forms.CheckBox();
			this.checkBox_GenreToPlayList = new System.Windows.Forms.CheckBox();
			this.button_OK = new System.Windows.Forms.Button();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.tabControl1.SuspendLayout();
			this.tabPage_General.SuspendLayout();
			this.tabPage_Recording.SuspendLayout();
			this.tabPage_ScheduleAction.SuspendLayout();
			this.tabPage_Player.SuspendLayout();
			this.tabPage_iTunes.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MaxLogCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MaxFileNameLength)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_TimerMargin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SuspendMargin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ScheduleActionWaitSecond)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SkipSecond)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ReadWaitSecond)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView_MediaFilePlayModes)).BeginInit();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage_General);
			this.tabControl1.Controls.Add(this.tabPage_Recording);
			this.tabControl1.Controls.Add(this.tabPage_ScheduleAction);
			this.tabControl1.Controls.Add(this.tabPage_Player);
			this.tabControl1.Controls.Add(this.tabPage_iTunes);
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Location = new System.Drawing.Point(12, 12);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(436, 325);
			this.tabControl1.TabIndex = 0;
			// 
			// tabPage_General
			// 
			this.tabPage_General.Controls.Add(this.numericUpDown_MaxLogCount);
			this.tabPage_General.Controls.Add(this.label4);
			this.tabPage_General.Controls.Add(this.comboBox_DeviceChangePreview);
			this.tabPage_General.Controls.Add(this.label3);
			this.tabPage_General.Controls.Add(this.comboBox_SuspendPreviewResumeMode);
			this.tabPage_General.Controls.Add(this.label2);
			this.tabPage_General.Controls.Add(this.comboBox_StartupPreviewResumeMode);
			this.tabPage_General.Controls.Add(this.label1);
			this.tabPage_General.Controls.Add(this.checkBox_GraphErrorStop);
			this.tabPage_General.Controls.Add(this.checkBox_GuardPreviewSuspend);
			this.tabPage_General.Controls.Add(this.checkBox_SaveFileFilterText);
			this.tabPage_General.Controls.Add(this.checkBox_CloseButtonMinimum);
			this.tabPage_General.Location = new System.Drawing.Point(4, 22);
			this.tabPage_General.Name = "tabPage_General";
			this.tabPage_General.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage_General.Size = new System.Drawing.Size(428, 299);
			this.tabPage_General.TabIndex = 0;
			this.tabPage_General.Text = "全般";
			this.tabPage_General.UseVisualStyleBackColor = true;
			// 
			// checkBox_CloseButtonMinimum
			// 
			this.checkBox_CloseButtonMinimum.AutoSize = true;
			this.checkBox_CloseButtonMinimum.Location = new System.Drawing.Point(10, 12);
			this.checkBox_CloseButtonMinimum.Name = "checkBox_CloseButtonMinimum";
			this.checkBox_CloseButtonMinimum.Size = new System.Drawing.Size(165, 16);
			this.checkBox_CloseButtonMinimum.TabIndex = 0;
			this.checkBox_CloseButtonMinimum.Text = "閉じるボタンで最小化する";
			this.checkBox_CloseButtonMinimum.UseVisualStyleBackColor = true;
			// 
			// checkBox_SaveFileFilterText
			// 
			this.checkBox_SaveFileFilterText.AutoSize = true;
			this.checkBox_SaveFileFilterText.Location = new System.Drawing.Point(10, 36);
			this.checkBox_SaveFileFilterText.Name = "checkBox_SaveFileFilterText";
			this.checkBox_SaveFileFilterText.Size = new System.Drawing.Size(213, 16);
			this.checkBox_SaveFileFilterText.TabIndex = 1;
			this.checkBox_SaveFileFilterText.Text = "ファイルリストフィルタを保存する";
			this.checkBox_SaveFileFilterText.UseVisualStyleBackColor = true;
			// 
			// checkBox_GuardPreviewSuspend
			// 
			this.checkBox_GuardPreviewSuspend.AutoSize = true;
			this.checkBox_GuardPreviewSuspend.Location = new System.Drawing.Point(10, 60);
			this.checkBox_GuardPreviewSuspend.Name = "checkBox_GuardPreviewSuspend";
			this.checkBox_GuardPreviewSuspend.Size = new System.Drawing.Size(237, 16);
			this.checkBox_GuardPreviewSuspend.TabIndex = 2;
			this.checkBox_GuardPreviewSuspend.Text = "再生、プレビュー中はスリープさせない";
			this.checkBox_GuardPreviewSuspend.UseVisualStyleBackColor = true;
			// 
			// checkBox_GraphErrorStop
			// 
			this.checkBox_GraphErrorStop.AutoSize = true;
			this.checkBox_GraphErrorStop.Location = new System.Drawing.Point(10, 84);
			this.checkBox_GraphErrorStop.Name = "checkBox_GraphErrorStop";
			this.checkBox_GraphErrorStop.Size = new System.Drawing.Size(201, 16);
			this.checkBox_GraphErrorStop.TabIndex = 3;
			this.checkBox_GraphErrorStop.Text = "グラフのエラーで録音を停止する";
			this.checkBox_GraphErrorStop.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(10, 113);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(109, 12);
			this.label1.TabIndex = 4;
			this.label1.Text = "起動時のプレビュー";
			// 
			// comboBox_StartupPreviewResumeMode
			// 
			this.comboBox_StartupPreviewResumeMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_StartupPreviewResumeMode.FormattingEnabled = true;
			this.comboBox_StartupPreviewResumeMode.Location = new System.Drawing.Point(180, 110);
			this.comboBox_StartupPreviewResumeMode.Name = "comboBox_StartupPreviewResumeMode";
			this.comboBox_StartupPreviewResumeMode.Size = new System.Drawing.Size(235, 20);
			this.comboBox_StartupPreviewResumeMode.TabIndex = 5;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(10, 141);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(157, 12);
			this.label2.TabIndex = 6;
			this.label2.Text = "スリープ復帰時のプレビュー";
			// 
			// comboBox_SuspendPreviewResumeMode
			// 
			this.comboBox_SuspendPreviewResumeMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_SuspendPreviewResumeMode.FormattingEnabled = true;
			this.comboBox_SuspendPreviewResumeMode.Location = new System.Drawing.Point(180, 138);
			this.comboBox_SuspendPreviewResumeMode.Name = "comboBox_SuspendPreviewResumeMode";
			this.comboBox_SuspendPreviewResumeMode.Size = new System.Drawing.Size(235, 20);
			this.comboBox_SuspendPreviewResumeMode.TabIndex = 7;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(10, 169);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(157, 12);
			this.label3.TabIndex = 8;
			this.label3.Text = "デバイス変更時のプレビュー";
			// 
			// comboBox_DeviceChangePreview
			// 
			this.comboBox_DeviceChangePreview.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_DeviceChangePreview.FormattingEnabled = true;
			this.comboBox_DeviceChangePreview.Location = new System.Drawing.Point(180, 166);
			this.comboBox_DeviceChangePreview.Name = "comboBox_DeviceChangePreview";
			this.comboBox_DeviceChangePreview.Size = new System.Drawing.Size(235, 20);
			this.comboBox_DeviceChangePreview.TabIndex = 9;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(10, 197);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(49, 12);
			this.label4.TabIndex = 10;
			this.label4.Text = "履歴の数";
			// 
			// numericUpDown_MaxLogCount
			// 
			this.numericUpDown_MaxLogCount.Location = new System.Drawing.Point(180, 195);
			this.numericUpDown_MaxLogCount.Maximum = new decimal(new int[] {
			100,
			0,
			0,
			0});
			this.numericUpDown_MaxLogCount.Minimum = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.numericUpDown_MaxLogCount.Name = "numericUpDown_MaxLogCount";
			this.numericUpDown_MaxLogCount.Size = new System.Drawing.Size(80, 19);
			this.numericUpDown_MaxLogCount.TabIndex = 11;
			// 
			// tabPage_Recording
			// 
			this.tabPage_Recording.Controls.Add(this.checkBox_DuplicateScheduleWarning);
			this.tabPage_Recording.Controls.Add(this.checkBox_TimerPopup);
			this.tabPage_Recording.Controls.Add(this.numericUpDown_SuspendMargin);
			this.tabPage_Recording.Controls.Add(this.label9);
			this.tabPage_Recording.Controls.Add(this.numericUpDown_TimerMargin);
			this.tabPage_Recording.Controls.Add(this.label8);
			this.tabPage_Recording.Controls.Add(this.numericUpDown_MaxFileNameLength);
			this.tabPage_Recording.Controls.Add(this.label7);
			this.tabPage_Recording.Controls.Add(this.textBox_ScheduleFileNameMacro);
			this.tabPage_Recording.Controls.Add(this.label6);
			this.tabPage_Recording.Controls.Add(this.textBox_FileNameMacro);
			this.tabPage_Recording.Controls.Add(this.label5);
			this.tabPage_Recording.Location = new System.Drawing.Point(4, 22);
			this.tabPage_Recording.Name = "tabPage_Recording";
			this.tabPage_Recording.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage_Recording.Size = new System.Drawing.Size(428, 299);
			this.tabPage_Recording.TabIndex = 1;
			this.tabPage_Recording.Text = "録音";
			this.tabPage_Recording.UseVisualStyleBackColor = true;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(10, 15);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(61, 12);
			this.label5.TabIndex = 0;
			this.label5.Text = "ファイル名";
			// 
			// textBox_FileNameMacro
			// 
			this.textBox_FileNameMacro.Location = new System.Drawing.Point(180, 12);
			this.textBox_FileNameMacro.Name = "textBox_FileNameMacro";
			this.textBox_FileNameMacro.Size = new System.Drawing.Size(235, 19);
			this.textBox_FileNameMacro.TabIndex = 1;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(10, 40);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(169, 12);
			this.label6.TabIndex = 2;
			this.label6.Text = "スケジュール録音のファイル名";
			// 
			// textBox_ScheduleFileNameMacro
			// 
			this.textBox_ScheduleFileNameMacro.Location = new System.Drawing.Point(180, 37);
			this.textBox_ScheduleFileNameMacro.Name = "textBox_ScheduleFileNameMacro";
			this.textBox_ScheduleFileNameMacro.Size = new System.Drawing.Size(235, 19);
			this.textBox_ScheduleFileNameMacro.TabIndex = 3;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(10, 65);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(133, 12);
			this.label7.TabIndex = 4;
			this.label7.Text = "ファイル名の最大文字数";
			// 
			// numericUpDown_MaxFileNameLength
			// 
			this.numericUpDown_MaxFileNameLength.Location = new System.Drawing.Point(180, 63);
			this.numericUpDown_MaxFileNameLength.Maximum = new decimal(new int[] {
			255,
			0,
			0,
			0});
			this.numericUpDown_MaxFileNameLength.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.numericUpDown_MaxFileNameLength.Name = "numericUpDown_MaxFileNameLength";
			this.numericUpDown_MaxFileNameLength.Size = new System.Drawing.Size(80, 19);
			this.numericUpDown_MaxFileNameLength.TabIndex = 5;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(10, 90);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(157, 12);
			this.label8.TabIndex = 6;
			this.label8.Text = "録音タイマーの余裕時間(秒)";
			// 
			// numericUpDown_TimerMargin
			// 
			this.numericUpDown_TimerMargin.Location = new System.Drawing.Point(180, 88);
			this.numericUpDown_TimerMargin.Maximum = new decimal(new int[] {
			3600,
			0,
			0,
			0});
			this.numericUpDown_TimerMargin.Minimum = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.numericUpDown_TimerMargin.Name = "numericUpDown_TimerMargin";
			this.numericUpDown_TimerMargin.Size = new System.Drawing.Size(80, 19);
			this.numericUpDown_TimerMargin.TabIndex = 7;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(10, 115);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(157, 12);
			this.label9.TabIndex = 8;
			this.label9.Text = "スリープ復帰の余裕時間(秒)";
			// 
			// numericUpDown_SuspendMargin
			// 
			this.numericUpDown_SuspendMargin.Location = new System.Drawing.Point(180, 113);
			this.numericUpDown_SuspendMargin.Maximum = new decimal(new int[] {
			3600,
			0,
			0,
			0});
			this.numericUpDown_SuspendMargin.Minimum = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.numericUpDown_SuspendMargin.Name = "numericUpDown_SuspendMargin";
			this.numericUpDown_SuspendMargin.Size = new System.Drawing.Size(80, 19);
			this.numericUpDown_SuspendMargin.TabIndex = 9;
			// 
			// checkBox_TimerPopup
			// 
			this.checkBox_TimerPopup.AutoSize = true;
			this.checkBox_TimerPopup.Location = new System.Drawing.Point(10, 140);
			this.checkBox_TimerPopup.Name = "checkBox_TimerPopup";
			this.checkBox_TimerPopup.Size = new System.Drawing.Size(213, 16);
			this.checkBox_TimerPopup.TabIndex = 10;
			this.checkBox_TimerPopup.Text = "タイマーをポップアップで知らせる";
			this.checkBox_TimerPopup.UseVisualStyleBackColor = true;
			// 
			// checkBox_DuplicateScheduleWarning
			// 
			this.checkBox_DuplicateScheduleWarning.AutoSize = true;
			this.checkBox_DuplicateScheduleWarning.Location = new System.Drawing.Point(10, 164);
			this.checkBox_DuplicateScheduleWarning.Name = "checkBox_DuplicateScheduleWarning";
			this.checkBox_DuplicateScheduleWarning.Size = new System.Drawing.Size(153, 16);
			this.checkBox_DuplicateScheduleWarning.TabIndex = 11;
			this.checkBox_DuplicateScheduleWarning.Text = "重複した予約を警告する";
			this.checkBox_DuplicateScheduleWarning.UseVisualStyleBackColor = true;
			// 
			// tabPage_ScheduleAction
			// 
			this.tabPage_ScheduleAction.Controls.Add(this.numericUpDown_ScheduleActionWaitSecond);
			this.tabPage_ScheduleAction.Controls.Add(this.label11);
			this.tabPage_ScheduleAction.Controls.Add(this.comboBox_AutoSetScheduleActionSuspend);
			this.tabPage_ScheduleAction.Controls.Add(this.label10);
			this.tabPage_ScheduleAction.Controls.Add(this.checkBox_AutoSetScheduleActionShutdown);
			this.tabPage_ScheduleAction.Controls.Add(this.checkBox_SaveScheduleAction);
			this.tabPage_ScheduleAction.Location = new System.Drawing.Point(4, 22);
			this.tabPage_ScheduleAction.Name = "tabPage_ScheduleAction";
			this.tabPage_ScheduleAction.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage_ScheduleAction.Size = new System.Drawing.Size(428, 299);
			this.tabPage_ScheduleAction.TabIndex = 2;
			this.tabPage_ScheduleAction.Text = "終了後アクション";
			this.tabPage_ScheduleAction.UseVisualStyleBackColor = true;
			// 
			// checkBox_SaveScheduleAction
			// 
			this.checkBox_SaveScheduleAction.AutoSize = true;
			this.checkBox_SaveScheduleAction.Location = new System.Drawing.Point(10, 12);
			this.checkBox_SaveScheduleAction.Name = "checkBox_SaveScheduleAction";
			this.checkBox_SaveScheduleAction.Size = new System.Drawing.Size(177, 16);
			this.checkBox_SaveScheduleAction.TabIndex = 0;
			this.checkBox_SaveScheduleAction.Text = "終了後アクションを保存する";
			this.checkBox_SaveScheduleAction.UseVisualStyleBackColor = true;
			// 
			// checkBox_AutoSetScheduleActionShutdown
			// 
			this.checkBox_AutoSetScheduleActionShutdown.AutoSize = true;
			this.checkBox_AutoSetScheduleActionShutdown.Location = new System.Drawing.Point(10, 36);
			this.checkBox_AutoSetScheduleActionShutdown.Name = "checkBox_AutoSetScheduleActionShutdown";
			this.checkBox_AutoSetScheduleActionShutdown.Size = new System.Drawing.Size(453, 16);
			this.checkBox_AutoSetScheduleActionShutdown.TabIndex = 1;
			this.checkBox_AutoSetScheduleActionShutdown.Text = "録音中にシャットダウンを止めたら、終了後アクションをシャットダウンにする";
			this.checkBox_AutoSetScheduleActionShutdown.UseVisualStyleBackColor = true;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(10, 65);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(157, 12);
			this.label10.TabIndex = 2;
			this.label10.Text = "録音中にスリープを止めたら";
			// 
			// comboBox_AutoSetScheduleActionSuspend
			// 
			this.comboBox_AutoSetScheduleActionSuspend.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_AutoSetScheduleActionSuspend.FormattingEnabled = true;
			this.comboBox_AutoSetScheduleActionSuspend.Location = new System.Drawing.Point(180, 62);
			this.comboBox_AutoSetScheduleActionSuspend.Name = "comboBox_AutoSetScheduleActionSuspend";
			this.comboBox_AutoSetScheduleActionSuspend.Size = new System.Drawing.Size(235, 20);
			this.comboBox_AutoSetScheduleActionSuspend.TabIndex = 3;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(10, 93);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(181, 12);
			this.label11.TabIndex = 4;
			this.label11.Text = "終了後アクションの待ち時間(秒)";
			// 
			// numericUpDown_ScheduleActionWaitSecond
			// 
			this.numericUpDown_ScheduleActionWaitSecond.Location = new System.Drawing.Point(180, 91);
			this.numericUpDown_ScheduleActionWaitSecond.Maximum = new decimal(new int[] {
			3600,
			0,
			0,
			0});
			this.numericUpDown_ScheduleActionWaitSecond.Minimum = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.numericUpDown_ScheduleActionWaitSecond.Name = "numericUpDown_ScheduleActionWaitSecond";
			this.numericUpDown_ScheduleActionWaitSecond.Size = new System.Drawing.Size(80, 19);
			this.numericUpDown_ScheduleActionWaitSecond.TabIndex = 5;
			// 
			// tabPage_Player
			// 
			this.tabPage_Player.Controls.Add(this.dataGridView_MediaFilePlayModes);
			this.tabPage_Player.Controls.Add(this.label14);
			this.tabPage_Player.Controls.Add(this.checkBox_NotLogCompletePlayedFile);
			this.tabPage_Player.Controls.Add(this.numericUpDown_ReadWaitSecond);
			this.tabPage_Player.Controls.Add(this.label13);
			this.tabPage_Player.Controls.Add(this.numericUpDown_SkipSecond);
			this.tabPage_Player.Controls.Add(this.label12);
			this.tabPage_Player.Location = new System.Drawing.Point(4, 22);
			this.tabPage_Player.Name = "tabPage_Player";
			this.tabPage_Player.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage_Player.Size = new System.Drawing.Size(428, 299);
			this.tabPage_Player.TabIndex = 3;
			this.tabPage_Player.Text = "再生";
			this.tabPage_Player.UseVisualStyleBackColor = true;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(10, 15);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(97, 12);
			this.label12.TabIndex = 0;
			this.label12.Text = "スキップする秒数";
			// 
			// numericUpDown_SkipSecond
			// 
			this.numericUpDown_SkipSecond.Location = new System.Drawing.Point(180, 13);
			this.numericUpDown_SkipSecond.Maximum = new decimal(new int[] {
			3600,
			0,
			0,
			0});
			this.numericUpDown_SkipSecond.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.numericUpDown_SkipSecond.Name = "numericUpDown_SkipSecond";
			this.numericUpDown_SkipSecond.Size = new System.Drawing.Size(80, 19);
			this.numericUpDown_SkipSecond.TabIndex = 1;
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(10, 40);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(133, 12);
			this.label13.TabIndex = 2;
			this.label13.Text = "読み込みの待ち時間(秒)";
			// 
			// numericUpDown_ReadWaitSecond
			// 
			this.numericUpDown_ReadWaitSecond.Location = new System.Drawing.Point(180, 38);
			this.numericUpDown_ReadWaitSecond.Maximum = new decimal(new int[] {
			60,
			0,
			0,
			0});
			this.numericUpDown_ReadWaitSecond.Minimum = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.numericUpDown_ReadWaitSecond.Name = "numericUpDown_ReadWaitSecond";
			this.numericUpDown_ReadWaitSecond.Size = new System.Drawing.Size(80, 19);
			this.numericUpDown_ReadWaitSecond.TabIndex = 3;
			// 
			// checkBox_NotLogCompletePlayedFile
			// 
			this.checkBox_NotLogCompletePlayedFile.AutoSize = true;
			this.checkBox_NotLogCompletePlayedFile.Location = new System.Drawing.Point(10, 64);
			this.checkBox_NotLogCompletePlayedFile.Name = "checkBox_NotLogCompletePlayedFile";
			this.checkBox_NotLogCompletePlayedFile.Size = new System.Drawing.Size(261, 16);
			this.checkBox_NotLogCompletePlayedFile.TabIndex = 4;
			this.checkBox_NotLogCompletePlayedFile.Text = "最後まで再生したファイルは履歴に残さない";
			this.checkBox_NotLogCompletePlayedFile.UseVisualStyleBackColor = true;
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(10, 90);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(133, 12);
			this.label14.TabIndex = 5;
			this.label14.Text = "再生するファイルの種類";
			// 
			// dataGridView_MediaFilePlayModes
			// 
			this.dataGridView_MediaFilePlayModes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.Column_Extension,
			this.Column_PlayMode});
			this.dataGridView_MediaFilePlayModes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.dataGridView_MediaFilePlayModes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView_MediaFilePlayModes.Location = new System.Drawing.Point(10, 108);
			this.dataGridView_MediaFilePlayModes.Name = "dataGridView_MediaFilePlayModes";
			this.dataGridView_MediaFilePlayModes.RowTemplate.Height = 21;
			this.dataGridView_MediaFilePlayModes.Size = new System.Drawing.Size(405, 180);
			this.dataGridView_MediaFilePlayModes.TabIndex = 6;
			// 
			// Column_Extension
			// 
			this.Column_Extension.DataPropertyName = "Extension";
			this.Column_Extension.HeaderText = "拡張子";
			this.Column_Extension.Name = "Column_Extension";
			// 
			// Column_PlayMode
			// 
			this.Column_PlayMode.DataPropertyName = "PlayMode";
			this.Column_PlayMode.HeaderText = "再生方法";
			this.Column_PlayMode.Name = "Column_PlayMode";
			this.Column_PlayMode.Width = 200;
			// 
			// tabPage_iTunes
			// 
			this.tabPage_iTunes.Controls.Add(this.checkBox_GenreToPlayList);
			this.tabPage_iTunes.Controls.Add(this.checkBox_ArtistToPlayList);
			this.tabPage_iTunes.Controls.Add(this.checkBox_AlbumToPlayList);
			this.tabPage_iTunes.Controls.Add(this.checkBox_TitleToPlayList);
			this.tabPage_iTunes.Controls.Add(this.label16);
			this.tabPage_iTunes.Controls.Add(this.textBox_DefaultPlayListName);
			this.tabPage_iTunes.Controls.Add(this.label15);
			this.tabPage_iTunes.Controls.Add(this.checkBox_AddiTunes);
			this.tabPage_iTunes.Location = new System.Drawing.Point(4, 22);
			this.tabPage_iTunes.Name = "tabPage_iTunes";
			this.tabPage_iTunes.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage_iTunes.Size = new System.Drawing.Size(428, 299);
			this.tabPage_iTunes.TabIndex = 4;
			this.tabPage_iTunes.Text = "iTunes";
			this.tabPage_iTunes.UseVisualStyleBackColor = true;
			// 
			// checkBox_AddiTunes
			// 
			this.checkBox_AddiTunes.AutoSize = true;
			this.checkBox_AddiTunes.Location = new System.Drawing.Point(10, 12);
			this.checkBox_AddiTunes.Name = "checkBox_AddiTunes";
			this.checkBox_AddiTunes.Size = new System.Drawing.Size(225, 16);
			this.checkBox_AddiTunes.TabIndex = 0;
			this.checkBox_AddiTunes.Text = "録音したファイルをiTunesに登録する";
			this.checkBox_AddiTunes.UseVisualStyleBackColor = true;
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(10, 41);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(85, 12);
			this.label15.TabIndex = 1;
			this.label15.Text = "プレイリスト名";
			// 
			// textBox_DefaultPlayListName
			// 
			this.textBox_DefaultPlayListName.Location = new System.Drawing.Point(180, 38);
			this.textBox_DefaultPlayListName.Name = "textBox_DefaultPlayListName";
			this.textBox_DefaultPlayListName.Size = new System.Drawing.Size(235, 19);
			this.textBox_DefaultPlayListName.TabIndex = 2;
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(10, 68);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(265, 12);
			this.label16.TabIndex = 3;
			this.label16.Text = "次のタグと同じ名前のプレイリストにも登録する";
			// 
			// checkBox_TitleToPlayList
			// 
			this.checkBox_TitleToPlayList.AutoSize = true;
			this.checkBox_TitleToPlayList.Location = new System.Drawing.Point(20, 88);
			this.checkBox_TitleToPlayList.Name = "checkBox_TitleToPlayList";
			this.checkBox_TitleToPlayList.Size = new System.Drawing.Size(69, 16);
			this.checkBox_TitleToPlayList.TabIndex = 4;
			this.checkBox_TitleToPlayList.Text = "タイトル";
			this.checkBox_TitleToPlayList.UseVisualStyleBackColor = true;
			// 
			// checkBox_AlbumToPlayList
			// 
			this.checkBox_AlbumToPlayList.AutoSize = true;
			this.checkBox_AlbumToPlayList.Location = new System.Drawing.Point(20, 112);
			this.checkBox_AlbumToPlayList.Name = "checkBox_AlbumToPlayList";
			this.checkBox_AlbumToPlayList.Size = new System.Drawing.Size(69, 16);
			this.checkBox_AlbumToPlayList.TabIndex = 5;
			this.checkBox_AlbumToPlayList.Text = "アルバム";
			this.checkBox_AlbumToPlayList.UseVisualStyleBackColor = true;
			// 
			// checkBox_ArtistToPlayList
			// 
			this.checkBox_ArtistToPlayList.AutoSize = true;
			this.checkBox_ArtistToPlayList.Location = new System.Drawing.Point(20, 136);
			this.checkBox_ArtistToPlayList.Name = "checkBox_ArtistToPlayList";
			this.checkBox_ArtistToPlayList.Size = new System.Drawing.Size(93, 16);
			this.checkBox_ArtistToPlayList.TabIndex = 6;
			this.checkBox_ArtistToPlayList.Text = "アーティスト";
			this.checkBox_ArtistToPlayList.UseVisualStyleBackColor = true;
			// 
			// checkBox_GenreToPlayList
			// 
			this.checkBox_GenreToPlayList.AutoSize = true;
			this.checkBox_GenreToPlayList.Location = new System.Drawing.Point(20, 160);
			this.checkBox_GenreToPlayList.Name = "checkBox_GenreToPlayList";
			this.checkBox_GenreToPlayList.Size = new System.Drawing.Size(69, 16);
			this.checkBox_GenreToPlayList.TabIndex = 7;
			this.checkBox_GenreToPlayList.Text = "ジャンル";
			this.checkBox_GenreToPlayList.UseVisualStyleBackColor = true;
			// 
			// button_OK
			// 
			this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button_OK.Location = new System.Drawing.Point(292, 345);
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
			this.button_Cancel.Location = new System.Drawing.Point(373, 345);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(75, 23);
			this.button_Cancel.TabIndex = 2;
			this.button_Cancel.Text = "キャンセル";
			this.button_Cancel.UseVisualStyleBackColor = true;
			// 
			// OptionDialog
			// 
			this.AcceptButton = this.button_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button_Cancel;
			this.ClientSize = new System.Drawing.Size(460, 380);
			this.Controls.Add(this.button_Cancel);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.tabControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OptionDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "オプション";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OptionDialog_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MaxLogCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MaxFileNameLength)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_TimerMargin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SuspendMargin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ScheduleActionWaitSecond)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SkipSecond)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ReadWaitSecond)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView_MediaFilePlayModes)).EndInit();
			this.tabPage_iTunes.ResumeLayout(false);
			this.tabPage_iTunes.PerformLayout();
			this.tabPage_Player.ResumeLayout(false);
			this.tabPage_Player.PerformLayout();
			this.tabPage_ScheduleAction.ResumeLayout(false);
			this.tabPage_ScheduleAction.PerformLayout();
			this.tabPage_Recording.ResumeLayout(false);
			this.tabPage_Recording.PerformLayout();
			this.tabPage_General.ResumeLayout(false);
			this.tabPage_General.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage_General;
		private System.Windows.Forms.CheckBox checkBox_CloseButtonMinimum;
		private System.Windows.Forms.CheckBox checkBox_SaveFileFilterText;
		private System.Windows.Forms.CheckBox checkBox_GuardPreviewSuspend;
		private System.Windows.Forms.CheckBox checkBox_GraphErrorStop;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBox_StartupPreviewResumeMode;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox comboBox_SuspendPreviewResumeMode;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox comboBox_DeviceChangePreview;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.NumericUpDown numericUpDown_MaxLogCount;
		private System.Windows.Forms.TabPage tabPage_Recording;
		private System.Windows.Forms.Label label5;
		private DorteRa.Controls.FormTextBox textBox_FileNameMacro;
		private System.Windows.Forms.Label label6;
		private DorteRa.Controls.FormTextBox textBox_ScheduleFileNameMacro;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.NumericUpDown numericUpDown_MaxFileNameLength;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.NumericUpDown numericUpDown_TimerMargin;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.NumericUpDown numericUpDown_SuspendMargin;
		private System.Windows.Forms.CheckBox checkBox_TimerPopup;
		private System.Windows.Forms.CheckBox checkBox_DuplicateScheduleWarning;
		private System.Windows.Forms.TabPage tabPage_ScheduleAction;
		private System.Windows.Forms.CheckBox checkBox_SaveScheduleAction;
		private System.Windows.Forms.CheckBox checkBox_AutoSetScheduleActionShutdown;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.ComboBox comboBox_AutoSetScheduleActionSuspend;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.NumericUpDown numericUpDown_ScheduleActionWaitSecond;
		private System.Windows.Forms.TabPage tabPage_Player;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.NumericUpDown numericUpDown_SkipSecond;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.NumericUpDown numericUpDown_ReadWaitSecond;
		private System.Windows.Forms.CheckBox checkBox_NotLogCompletePlayedFile;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.DataGridView dataGridView_MediaFilePlayModes;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_Extension;
		private System.Windows.Forms.DataGridViewComboBoxColumn Column_PlayMode;
		private System.Windows.Forms.TabPage tabPage_iTunes;
		private System.Windows.Forms.CheckBox checkBox_AddiTunes;
		private System.Windows.Forms.Label label15;
		private DorteRa.Controls.FormTextBox textBox_DefaultPlayListName;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.CheckBox checkBox_TitleToPlayList;
		private System.Windows.Forms.CheckBox checkBox_AlbumToPlayList;
		private System.Windows.Forms.CheckBox checkBox_ArtistToPlayList;
		private System.Windows.Forms.CheckBox checkBox_GenreToPlayList;
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Button button_Cancel;
	}
}
