using System;
using System.Windows.Forms;

namespace Rokuonsan
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Designer-built layout; docking relies on the Controls.Add order at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItem_File = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_PlayedFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_RecordedFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_Cloce = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Tool = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Option = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_ExternalToo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_ScheduleAction = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_ScheduleAction_Non = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_ScheduleAction_Close = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_ScheduleAction_Shutdown = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_ScheduleAction_Suspend = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_ScheduleAction_Hibernate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_KeyBind = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator31 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_RecordingDirectory = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_SetRecordingDirectory = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_ShowRecordingDirectory = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_ShowFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_IncidentalFileMove = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator27 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_AllOutputDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_AllOutputDevice_Default = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator26 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_OutputDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_OutputDevice_Default = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_OutputRecordingDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_OutputRecordingDevice_Default = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator25 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_AutoCreate_AudioCaptureDeviceProfile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_AutoCreate_AudioInputDeviceProfile = new System.Windows.Forms.ToolStripMenuItem();
            this.ヘルプToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Version = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripTextBoxEx_FileListFilter = new DorteRa.Controls.ToolStripTextBoxEx();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton_AddSchedule = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Bnagumi = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Server = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_SaveGraph = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_View = new DorteRa.Controls.ToolStripButtonEx();
            this.toolStripButton_Rec = new DorteRa.Controls.ToolStripButtonEx();
            this.toolStripButton_TagRec = new DorteRa.Controls.ToolStripButtonEx();
            this.toolStripButton_TimerRec = new DorteRa.Controls.ToolStripButtonEx();
            this.toolStripButton_RecStop = new DorteRa.Controls.ToolStripButtonEx();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_AllRecStop = new DorteRa.Controls.ToolStripButtonEx();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_Helpe = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel_State = new DorteRa.Controls.ToolStripStatusLabelEx();
            this.toolStripStatusLabel_Device = new DorteRa.Controls.ToolStripStatusLabelEx();
            this.toolStripStatusLabel_RecTime = new DorteRa.Controls.ToolStripStatusLabelEx();
            this.toolStripStatusLabel_LeveMeter = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_CurrentProgram = new DorteRa.Controls.ToolStripStatusLabelEx();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip_TaskTray = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem_TaskTray_Preview = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1_TaskTray_Rec = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_TaskTray_TagRec = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_TaskTray_TimerRec = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_TaskTray_RecStop = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator30 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_TaskTray_AllRecStop = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_TaskTray_Schedule = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_TaskTray_ScheduleAction = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_TaskTray_ScheduleAction_Non = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_TaskTray_ScheduleAction_Close = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_TaskTray_ScheduleAction_Shutdown = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_TaskTray_ScheduleAction_Suspend = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_TaskTray_ScheduleAction_Hibernate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_TaskTray_Profile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_TaskTray_Channel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Audio = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Mono = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Stereo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_Language1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Language2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Language3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_TaskTray_Player_Play = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_TaskTray_Player_BeginPlay = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_TaskTray_Player_MaxPlay = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_TaskTray_Player_Pause = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_TaskTray_Player_Skip = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_TaskTray_Player_Stop = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_TaskTray_VolumeUp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_TaskTray_VolumeDown = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_TaskTray_PlayedFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_TaskTray_RecordedFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_TaskTray_MainWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_TaskTray_Option = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_TaskTray_Bangumi = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_TaskTray_Quit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButton_Device = new DorteRa.Controls.ToolStripDropDownButtonEx();
            this.toolStripComboBox_ProfileList = new DorteRa.Controls.ToolStripComboBoxEx();
            this.toolStripButton_ProfileEdit = new DorteRa.Controls.ToolStripButtonEx();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBox_Compressor = new DorteRa.Controls.ToolStripComboBoxEx();
            this.toolStripButton_CompressorEdit = new DorteRa.Controls.ToolStripButtonEx();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel_Volume = new DorteRa.Controls.ToolStripLabelEx();
            this.toolStripTrackBar_Volume = new DorteRa.Controls.ToolStripTrackBar();
            this.toolStripSeparator22 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButton_AudioMode = new DorteRa.Controls.ToolStripDropDownButtonEx();
            this.toolStripMenuItem_AudioMode_Monaural = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_AudioMode_Stereo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator23 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_AudioMode_Language1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_AudioMode_Language2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_AudioMode_Language3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButton_Channel = new DorteRa.Controls.ToolStripDropDownButtonEx();
            this.toolStripComboBox_Channel = new DorteRa.Controls.ToolStripComboBoxEx();
            this.toolStripButton_ChannelEdit = new DorteRa.Controls.ToolStripButtonEx();
            this.bindableToolStripButton_ChannelPrev = new DorteRa.Controls.ToolStripButtonEx();
            this.bindableToolStripButton_ChannelNext = new DorteRa.Controls.ToolStripButtonEx();
            this.toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_ChannelMode = new DorteRa.Controls.ToolStripButtonEx();
            this.toolStripTrackBar_Channel = new DorteRa.Controls.ToolStripTrackBar();
            this.iconResourceComponent_Red = new DorteRa.Controls.IconResourceComponent();
            this.iconResourceComponent_Orange = new DorteRa.Controls.IconResourceComponent();
            this.iconResourceComponent_Green = new DorteRa.Controls.IconResourceComponent();
            this.iconResourceComponent_Yellow = new DorteRa.Controls.IconResourceComponent();
            this.contextMenuStrip_Schedule = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem_AddSchedule = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_EditSchedule = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_DeleteSchedule = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator24 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_EnableSchedule = new System.Windows.Forms.ToolStripMenuItem();
            this.bindingSource2 = new System.Windows.Forms.BindingSource(this.components);
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel_Player_Time = new DorteRa.Controls.ToolStripLabelEx();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel_Player_Time_End = new DorteRa.Controls.ToolStripLabelEx();
            this.toolStripTrackBar_Player_SeekBar = new DorteRa.Controls.ToolStripTrackBar();
            this.contextMenuStrip_FileListViewColumn = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem_FileListViewColumn_Add = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator28 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_FileListViewColumn_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_FileListViewColumn_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.contextMenuStrip_CurrentProgram = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem_CurrentProgram_Recoding = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_CurrentProgram_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_CurrentProgram_Open = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip5 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton_Player_Play = new DorteRa.Controls.ToolStripButtonEx();
            this.toolStripButton_Player_Stop = new DorteRa.Controls.ToolStripButtonEx();
            this.toolStripButton_Player_Pause = new DorteRa.Controls.ToolStripButtonEx();
            this.toolStripButton_Player_BackSkip = new DorteRa.Controls.ToolStripButtonEx();
            this.toolStripButton_Player_Skip = new DorteRa.Controls.ToolStripButtonEx();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.bindableToolStripLabel_Player_Rate = new DorteRa.Controls.ToolStripLabelEx();
            this.toolStripTrackBar_Player_Rate = new DorteRa.Controls.ToolStripTrackBar();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel_Player_Tag = new DorteRa.Controls.ToolStripLabelEx();
            this.fileListView1 = new DorteRa.Controls.FileListView();
            this.dataGridView2 = new System.Windows.Forms.DataGridView();
            this.Column_Enable = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column_Title = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Waiting = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Duplicate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Next = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Last = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_BeginTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_RecordingTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Week = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_RecordingDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Profile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Compressor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Channel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip_AudioData = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem_AudioData_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_AudioData_Amazon = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator29 = new System.Windows.Forms.ToolStripSeparator();
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.contextMenuStrip_TaskTray.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.contextMenuStrip_Schedule.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource2)).BeginInit();
            this.toolStrip4.SuspendLayout();
            this.contextMenuStrip_FileListViewColumn.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.contextMenuStrip_CurrentProgram.SuspendLayout();
            this.toolStrip5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
            this.contextMenuStrip_AudioData.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_File,
            this.toolStripMenuItem_Tool,
            this.ヘルプToolStripMenuItem,
            this.toolStripTextBoxEx_FileListFilter});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(835, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // toolStripMenuItem_File
            // 
            this.toolStripMenuItem_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_PlayedFiles,
            this.toolStripMenuItem_RecordedFiles,
            this.toolStripSeparator17,
            this.toolStripMenuItem_Cloce});
            this.toolStripMenuItem_File.Name = "toolStripMenuItem_File";
            this.toolStripMenuItem_File.Size = new System.Drawing.Size(66, 20);
            this.toolStripMenuItem_File.Text = "ファイル(&F)";
            this.toolStripMenuItem_File.DropDownOpening += new System.EventHandler(this.toolStripMenuItem_File_DropDownOpening);
            // 
            // toolStripMenuItem_PlayedFiles
            // 
            this.toolStripMenuItem_PlayedFiles.Name = "toolStripMenuItem_PlayedFiles";
            this.toolStripMenuItem_PlayedFiles.Size = new System.Drawing.Size(118, 22);
            this.toolStripMenuItem_PlayedFiles.Text = "再生履歴";
            // 
            // toolStripMenuItem_RecordedFiles
            // 
            this.toolStripMenuItem_RecordedFiles.Name = "toolStripMenuItem_RecordedFiles";
            this.toolStripMenuItem_RecordedFiles.Size = new System.Drawing.Size(118, 22);
            this.toolStripMenuItem_RecordedFiles.Text = "録音履歴";
            // 
            // toolStripSeparator17
            // 
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            this.toolStripSeparator17.Size = new System.Drawing.Size(115, 6);
            // 
            // toolStripMenuItem_Cloce
            // 
            this.toolStripMenuItem_Cloce.Name = "toolStripMenuItem_Cloce";
            this.toolStripMenuItem_Cloce.Size = new System.Drawing.Size(118, 22);
            this.toolStripMenuItem_Cloce.Text = "終了(&X)";
            this.toolStripMenuItem_Cloce.Click += new System.EventHandler(this.toolStripMenuItem_Cloce_Click);
            // 
            // toolStripMenuItem_Tool
            // 
            this.toolStripMenuItem_Tool.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_Option,
            this.toolStripMenuItem_ExternalToo,
            this.toolStripMenuItem_ScheduleAction,
            this.toolStripMenuItem_KeyBind,
            this.toolStripSeparator31,
            this.toolStripMenuItem_RecordingDirectory,
            this.toolStripMenuItem_ShowFolder,
            this.toolStripMenuItem_IncidentalFileMove,
            this.toolStripSeparator27,
            this.toolStripMenuItem_AllOutputDevice,
            this.toolStripMenuItem_OutputDevice,
            this.toolStripMenuItem_OutputRecordingDevice,
            this.toolStripSeparator12,
            this.toolStripMenuItem_AutoCreate_AudioCaptureDeviceProfile,
            this.toolStripMenuItem_AutoCreate_AudioInputDeviceProfile});
            this.toolStripMenuItem_Tool.Name = "toolStripMenuItem_Tool";
            this.toolStripMenuItem_Tool.Size = new System.Drawing.Size(61, 20);
            this.toolStripMenuItem_Tool.Text = "ツール(&T)";
            this.toolStripMenuItem_Tool.DropDownOpening += new System.EventHandler(this.toolStripMenuItem_Tool_DropDownOpening);
            // 
            // toolStripMenuItem_Option
            // 
            this.toolStripMenuItem_Option.Name = "toolStripMenuItem_Option";
            this.toolStripMenuItem_Option.Size = new System.Drawing.Size(351, 22);
            this.toolStripMenuItem_Option.Text = "オプション(&O)...";
            this.toolStripMenuItem_Option.Click += new System.EventHandler(this.toolStripMenuItem_Option_Click);
            // 
            // toolStripMenuItem_ExternalToo
            // 
            this.toolStripMenuItem_ExternalToo.Name = "toolStripMenuItem_ExternalToo";
            this.toolStripMenuItem_ExternalToo.Size = new System.Drawing.Size(351, 22);
            this.toolStripMenuItem_ExternalToo.Text = "外部ツール(&E)...";
            this.toolStripMenuItem_ExternalToo.Click += new System.EventHandler(this.toolStripMenuItem_ExternalToo_Click);
            // 
            // toolStripMenuItem_ScheduleAction
            // 
            this.toolStripMenuItem_ScheduleAction.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_ScheduleAction_Non,
            this.toolStripSeparator7,
            this.toolStripMenuItem_ScheduleAction_Close,
            this.toolStripMenuItem_ScheduleAction_Shutdown,
            this.toolStripMenuItem_ScheduleAction_Suspend,
            this.toolStripMenuItem_ScheduleAction_Hibernate});
            this.toolStripMenuItem_ScheduleAction.Name = "toolStripMenuItem_ScheduleAction";
            this.toolStripMenuItem_ScheduleAction.Size = new System.Drawing.Size(351, 22);
            this.toolStripMenuItem_ScheduleAction.Text = "スケジュール終了後アクション(&C)";
            this.toolStripMenuItem_ScheduleAction.DropDownOpening += new System.EventHandler(this.toolStripMenuItem_ScheduleAction_DropDownOpening);
            // 
            // toolStripMenuItem_ScheduleAction_Non
            // 
            this.toolStripMenuItem_ScheduleAction_Non.Name = "toolStripMenuItem_ScheduleAction_Non";
            this.toolStripMenuItem_ScheduleAction_Non.Size = new System.Drawing.Size(134, 22);
            this.toolStripMenuItem_ScheduleAction_Non.Text = "何もしない";
            this.toolStripMenuItem_ScheduleAction_Non.Click += new System.EventHandler(this.toolStripMenuItem_ScheduleAction_Non_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(131, 6);
            // 
            // toolStripMenuItem_ScheduleAction_Close
            // 
            this.toolStripMenuItem_ScheduleAction_Close.Name = "toolStripMenuItem_ScheduleAction_Close";
            this.toolStripMenuItem_ScheduleAction_Close.Size = new System.Drawing.Size(134, 22);
            this.toolStripMenuItem_ScheduleAction_Close.Text = "ソフト終了";
            this.toolStripMenuItem_ScheduleAction_Close.Click += new System.EventHandler(this.toolStripMenuItem_ScheduleAction_Close_Click);
            // 
            // toolStripMenuItem_ScheduleAction_Shutdown
            // 
            this.toolStripMenuItem_ScheduleAction_Shutdown.Name = "toolStripMenuItem_ScheduleAction_Shutdown";
            this.toolStripMenuItem_ScheduleAction_Shutdown.Size = new System.Drawing.Size(134, 22);
            this.toolStripMenuItem_ScheduleAction_Shutdown.Text = "シャットダウン";
            this.toolStripMenuItem_ScheduleAction_Shutdown.Click += new System.EventHandler(this.toolStripMenuItem_ScheduleAction_Shutdown_Click);
            // 
            // toolStripMenuItem_ScheduleAction_Suspend
            // 
            this.toolStripMenuItem_ScheduleAction_Suspend.Name = "toolStripMenuItem_ScheduleAction_Suspend";
            this.toolStripMenuItem_ScheduleAction_Suspend.Size = new System.Drawing.Size(134, 22);
            this.toolStripMenuItem_ScheduleAction_Suspend.Text = "省電力モード";
            this.toolStripMenuItem_ScheduleAction_Suspend.Click += new System.EventHandler(this.toolStripMenuItem_ScheduleAction_Suspend_Click);
            // 
            // toolStripMenuItem_ScheduleAction_Hibernate
            // 
            this.toolStripMenuItem_ScheduleAction_Hibernate.Name = "toolStripMenuItem_ScheduleAction_Hibernate";
            this.toolStripMenuItem_ScheduleAction_Hibernate.Size = new System.Drawing.Size(134, 22);
            this.toolStripMenuItem_ScheduleAction_Hibernate.Text = "休止状態";
            this.toolStripMenuItem_ScheduleAction_Hibernate.Click += new System.EventHandler(this.toolStripMenuItem_ScheduleAction_Hibernate_Click);
            // 
            // toolStripMenuItem_KeyBind
            // 
            this.toolStripMenuItem_KeyBind.Name = "toolStripMenuItem_KeyBind";
            this.toolStripMenuItem_KeyBind.Size = new System.Drawing.Size(351, 22);
            this.toolStripMenuItem_KeyBind.Text = "キー設定(&K)...";
            this.toolStripMenuItem_KeyBind.Click += new System.EventHandler(this.toolStripMenuItem_KeyBind_Click);
            // 
            // toolStripSeparator31
            // 
            this.toolStripSeparator31.Name = "toolStripSeparator31";
            this.toolStripSeparator31.Size = new System.Drawing.Size(348, 6);
            // 
            // toolStripMenuItem_RecordingDirectory
            // 
            this.toolStripMenuItem_RecordingDirectory.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_SetRecordingDirectory,
            this.toolStripMenuItem_ShowRecordingDirectory});
            this.toolStripMenuItem_RecordingDirectory.Name = "toolStripMenuItem_RecordingDirectory";
            this.toolStripMenuItem_RecordingDirectory.Size = new System.Drawing.Size(351, 22);
            this.toolStripMenuItem_RecordingDirectory.Text = "録音フォルダ";
            // 
            // toolStripMenuItem_SetRecordingDirectory
            // 
            this.toolStripMenuItem_SetRecordingDirectory.Name = "toolStripMenuItem_SetRecordingDirectory";
            this.toolStripMenuItem_SetRecordingDirectory.Size = new System.Drawing.Size(181, 22);
            this.toolStripMenuItem_SetRecordingDirectory.Text = "録音フォルダを設定する";
            this.toolStripMenuItem_SetRecordingDirectory.Click += new System.EventHandler(this.toolStripMenuItem_SetRecordingDirectory_Click);
            // 
            // toolStripMenuItem_ShowRecordingDirectory
            // 
            this.toolStripMenuItem_ShowRecordingDirectory.Name = "toolStripMenuItem_ShowRecordingDirectory";
            this.toolStripMenuItem_ShowRecordingDirectory.Size = new System.Drawing.Size(181, 22);
            this.toolStripMenuItem_ShowRecordingDirectory.Text = "録音フォルダを表示する";
            this.toolStripMenuItem_ShowRecordingDirectory.Click += new System.EventHandler(this.toolStripMenuItem_ShowRecordingDirectory_Click);
            // 
            // toolStripMenuItem_ShowFolder
            // 
            this.toolStripMenuItem_ShowFolder.Name = "toolStripMenuItem_ShowFolder";
            this.toolStripMenuItem_ShowFolder.Size = new System.Drawing.Size(351, 22);
            this.toolStripMenuItem_ShowFolder.Text = "ファイルリストにフォルダを表示する(&F)";
            this.toolStripMenuItem_ShowFolder.Click += new System.EventHandler(this.toolStripMenuItem_ShowFolder_Click);
            // 
            // toolStripMenuItem_IncidentalFileMove
            // 
            this.toolStripMenuItem_IncidentalFileMove.Name = "toolStripMenuItem_IncidentalFileMove";
            this.toolStripMenuItem_IncidentalFileMove.Size = new System.Drawing.Size(351, 22);
            this.toolStripMenuItem_IncidentalFileMove.Text = "付帯するファイル(ファイル名.*)の移動やリネームを同時に行う";
            this.toolStripMenuItem_IncidentalFileMove.Click += new System.EventHandler(this.toolStripMenuItem_IncidentalFileMove_Click);
            // 
            // toolStripSeparator27
            // 
            this.toolStripSeparator27.Name = "toolStripSeparator27";
            this.toolStripSeparator27.Size = new System.Drawing.Size(348, 6);
            // 
            // toolStripMenuItem_AllOutputDevice
            // 
            this.toolStripMenuItem_AllOutputDevice.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_AllOutputDevice_Default,
            this.toolStripSeparator26});
            this.toolStripMenuItem_AllOutputDevice.Name = "toolStripMenuItem_AllOutputDevice";
            this.toolStripMenuItem_AllOutputDevice.Size = new System.Drawing.Size(351, 22);
            this.toolStripMenuItem_AllOutputDevice.Text = "再生デバイスの一括設定";
            this.toolStripMenuItem_AllOutputDevice.DropDownOpening += new System.EventHandler(this.toolStripMenuItem_AllOutputDevice_DropDownOpening);
            // 
            // toolStripMenuItem_AllOutputDevice_Default
            // 
            this.toolStripMenuItem_AllOutputDevice_Default.Name = "toolStripMenuItem_AllOutputDevice_Default";
            this.toolStripMenuItem_AllOutputDevice_Default.Size = new System.Drawing.Size(114, 22);
            this.toolStripMenuItem_AllOutputDevice_Default.Text = "デフォルト";
            this.toolStripMenuItem_AllOutputDevice_Default.Click += new System.EventHandler(this.toolStripMenuItem_AllOutputDevice_Default_Click);
            // 
            // toolStripSeparator26
            // 
            this.toolStripSeparator26.Name = "toolStripSeparator26";
            this.toolStripSeparator26.Size = new System.Drawing.Size(111, 6);
            // 
            // toolStripMenuItem_OutputDevice
            // 
            this.toolStripMenuItem_OutputDevice.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_OutputDevice_Default,
            this.toolStripSeparator19});
            this.toolStripMenuItem_OutputDevice.Name = "toolStripMenuItem_OutputDevice";
            this.toolStripMenuItem_OutputDevice.Size = new System.Drawing.Size(351, 22);
            this.toolStripMenuItem_OutputDevice.Text = "再生デバイスの設定";
            this.toolStripMenuItem_OutputDevice.DropDownOpening += new System.EventHandler(this.toolStripMenuItem_OutputDevice_DropDownOpening);
            // 
            // toolStripMenuItem_OutputDevice_Default
            // 
            this.toolStripMenuItem_OutputDevice_Default.Name = "toolStripMenuItem_OutputDevice_Default";
            this.toolStripMenuItem_OutputDevice_Default.Size = new System.Drawing.Size(114, 22);
            this.toolStripMenuItem_OutputDevice_Default.Text = "デフォルト";
            this.toolStripMenuItem_OutputDevice_Default.Click += new System.EventHandler(this.toolStripMenuItem_OutputDevice_Default_Click);
            // 
            // toolStripSeparator19
            // 
            this.toolStripSeparator19.Name = "toolStripSeparator19";
            this.toolStripSeparator19.Size = new System.Drawing.Size(111, 6);
            // 
            // toolStripMenuItem_OutputRecordingDevice
            // 
            this.toolStripMenuItem_OutputRecordingDevice.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_OutputRecordingDevice_Default,
            this.toolStripSeparator25});
            this.toolStripMenuItem_OutputRecordingDevice.Name = "toolStripMenuItem_OutputRecordingDevice";
            this.toolStripMenuItem_OutputRecordingDevice.Size = new System.Drawing.Size(351, 22);
            this.toolStripMenuItem_OutputRecordingDevice.Text = "録音時に使用する再生デバイスの設定";
            this.toolStripMenuItem_OutputRecordingDevice.DropDownOpening += new System.EventHandler(this.toolStripMenuItem_OutputRecordingDevice_DropDownOpening);
            // 
            // toolStripMenuItem_OutputRecordingDevice_Default
            // 
            this.toolStripMenuItem_OutputRecordingDevice_Default.Name = "toolStripMenuItem_OutputRecordingDevice_Default";
            this.toolStripMenuItem_OutputRecordingDevice_Default.Size = new System.Drawing.Size(114, 22);
            this.toolStripMenuItem_OutputRecordingDevice_Default.Text = "デフォルト";
            this.toolStripMenuItem_OutputRecordingDevice_Default.Click += new System.EventHandler(this.toolStripMenuItem_OutputRecordingDevice_Default_Click);
            // 
            // toolStripSeparator25
            // 
            this.toolStripSeparator25.Name = "toolStripSeparator25";
            this.toolStripSeparator25.Size = new System.Drawing.Size(111, 6);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(348, 6);
            // 
            // toolStripMenuItem_AutoCreate_AudioCaptureDeviceProfile
            // 
            this.toolStripMenuItem_AutoCreate_AudioCaptureDeviceProfile.Name = "toolStripMenuItem_AutoCreate_AudioCaptureDeviceProfile";
            this.toolStripMenuItem_AutoCreate_AudioCaptureDeviceProfile.Size = new System.Drawing.Size(351, 22);
            this.toolStripMenuItem_AutoCreate_AudioCaptureDeviceProfile.Text = "ビデオキャプチャデバイスのプロファイル自動生成(&T)";
            this.toolStripMenuItem_AutoCreate_AudioCaptureDeviceProfile.Click += new System.EventHandler(this.toolStripMenuItem_AutoCreate_AudioCaptureDeviceProfile_Click);
            // 
            // toolStripMenuItem_AutoCreate_AudioInputDeviceProfile
            // 
            this.toolStripMenuItem_AutoCreate_AudioInputDeviceProfile.Name = "toolStripMenuItem_AutoCreate_AudioInputDeviceProfile";
            this.toolStripMenuItem_AutoCreate_AudioInputDeviceProfile.Size = new System.Drawing.Size(351, 22);
            this.toolStripMenuItem_AutoCreate_AudioInputDeviceProfile.Text = "オーディオキャプチャデバイスのプロファイル自動生成(&I)";
            this.toolStripMenuItem_AutoCreate_AudioInputDeviceProfile.Click += new System.EventHandler(this.toolStripMenuItem_AutoCreate_AudioInputDeviceProfile_Click);
            // 
            // ヘルプToolStripMenuItem
            // 
            this.ヘルプToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_Version});
            this.ヘルプToolStripMenuItem.Name = "ヘルプToolStripMenuItem";
            this.ヘルプToolStripMenuItem.Size = new System.Drawing.Size(62, 20);
            this.ヘルプToolStripMenuItem.Text = "ヘルプ(&H)";
            // 
            // toolStripMenuItem_Version
            // 
            this.toolStripMenuItem_Version.Name = "toolStripMenuItem_Version";
            this.toolStripMenuItem_Version.Size = new System.Drawing.Size(161, 22);
            this.toolStripMenuItem_Version.Text = "バージョン情報(&V)...";
            this.toolStripMenuItem_Version.Click += new System.EventHandler(this.toolStripMenuItem_Version_Click);
            // 
            // toolStripTextBoxEx_FileListFilter
            // 
            this.toolStripTextBoxEx_FileListFilter.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripTextBoxEx_FileListFilter.Name = "toolStripTextBoxEx_FileListFilter";
            this.toolStripTextBoxEx_FileListFilter.Size = new System.Drawing.Size(200, 20);
            // Mono の ToolStripTextBox は文字の幅を好みの幅にする (空なら 0) ので、この幅を下回らないようにします
            this.toolStripTextBoxEx_FileListFilter.TextBox.MinimumSize = new System.Drawing.Size(200, 0);
            this.toolStripTextBoxEx_FileListFilter.SubText = "ファイルリストフィルタ";
            this.toolStripTextBoxEx_FileListFilter.SubTextColor = System.Drawing.Color.DeepSkyBlue;
            // 
            // toolStrip1
            // 
            this.toolStrip1.CanOverflow = false;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton_AddSchedule,
            this.toolStripButton_Bnagumi,
            this.toolStripButton_Server,
            this.toolStripButton_SaveGraph,
            this.toolStripSeparator1,
            this.toolStripButton_View,
            this.toolStripButton_Rec,
            this.toolStripButton_TagRec,
            this.toolStripButton_TimerRec,
            this.toolStripButton_RecStop,
            this.toolStripSeparator9,
            this.toolStripButton_AllRecStop,
            this.toolStripSeparator13,
            this.toolStripButton_Helpe});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(835, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton_AddSchedule
            // 
            this.toolStripButton_AddSchedule.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_AddSchedule.Image")));
            this.toolStripButton_AddSchedule.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_AddSchedule.Name = "toolStripButton_AddSchedule";
            this.toolStripButton_AddSchedule.Size = new System.Drawing.Size(105, 22);
            this.toolStripButton_AddSchedule.Text = "スケジュール追加";
            this.toolStripButton_AddSchedule.Click += new System.EventHandler(this.toolStripButton_AddSchedule_Click);
            // 
            // toolStripButton_Bnagumi
            // 
            this.toolStripButton_Bnagumi.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_Bnagumi.Image")));
            this.toolStripButton_Bnagumi.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Bnagumi.Name = "toolStripButton_Bnagumi";
            this.toolStripButton_Bnagumi.Size = new System.Drawing.Size(61, 22);
            this.toolStripButton_Bnagumi.Text = "番組表";
            this.toolStripButton_Bnagumi.Click += new System.EventHandler(this.toolStripButton_Bnagumi_Click);
            // 
            // toolStripButton_Server
            // 
            this.toolStripButton_Server.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_Server.Image")));
            this.toolStripButton_Server.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Server.Name = "toolStripButton_Server";
            this.toolStripButton_Server.Size = new System.Drawing.Size(45, 22);
            this.toolStripButton_Server.Text = "test";
            this.toolStripButton_Server.Visible = false;
            this.toolStripButton_Server.Click += new System.EventHandler(this.toolStripButton_Server_Click);
            // 
            // toolStripButton_SaveGraph
            // 
            this.toolStripButton_SaveGraph.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_SaveGraph.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_SaveGraph.Image")));
            this.toolStripButton_SaveGraph.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_SaveGraph.Name = "toolStripButton_SaveGraph";
            this.toolStripButton_SaveGraph.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_SaveGraph.Text = "グラフ保存";
            this.toolStripButton_SaveGraph.Visible = false;
            this.toolStripButton_SaveGraph.Click += new System.EventHandler(this.toolStripButton_SaveGraph_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton_View
            // 
            this.toolStripButton_View.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_View.Image")));
            this.toolStripButton_View.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_View.Name = "toolStripButton_View";
            this.toolStripButton_View.Size = new System.Drawing.Size(69, 22);
            this.toolStripButton_View.Text = "プレビュー";
            this.toolStripButton_View.Click += new System.EventHandler(this.toolStripButton_View_Click);
            // 
            // toolStripButton_Rec
            // 
            this.toolStripButton_Rec.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_Rec.Image")));
            this.toolStripButton_Rec.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Rec.Name = "toolStripButton_Rec";
            this.toolStripButton_Rec.Size = new System.Drawing.Size(49, 22);
            this.toolStripButton_Rec.Text = "録音";
            this.toolStripButton_Rec.Click += new System.EventHandler(this.toolStripButton_Rec_Click);
            // 
            // toolStripButton_TagRec
            // 
            this.toolStripButton_TagRec.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_TagRec.Image")));
            this.toolStripButton_TagRec.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_TagRec.Name = "toolStripButton_TagRec";
            this.toolStripButton_TagRec.Size = new System.Drawing.Size(108, 22);
            this.toolStripButton_TagRec.Text = "タグ指定して録音";
            this.toolStripButton_TagRec.Click += new System.EventHandler(this.toolStripButton_TagRec_Click);
            // 
            // toolStripButton_TimerRec
            // 
            this.toolStripButton_TimerRec.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_TimerRec.Image")));
            this.toolStripButton_TimerRec.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_TimerRec.Name = "toolStripButton_TimerRec";
            this.toolStripButton_TimerRec.Size = new System.Drawing.Size(115, 22);
            this.toolStripButton_TimerRec.Text = "時間指定して録音";
            this.toolStripButton_TimerRec.Click += new System.EventHandler(this.toolStripButton_TimerRec_Click);
            // 
            // toolStripButton_RecStop
            // 
            this.toolStripButton_RecStop.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_RecStop.Image")));
            this.toolStripButton_RecStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_RecStop.Name = "toolStripButton_RecStop";
            this.toolStripButton_RecStop.Size = new System.Drawing.Size(73, 22);
            this.toolStripButton_RecStop.Text = "録音停止";
            this.toolStripButton_RecStop.Click += new System.EventHandler(this.toolStripButton_RecStop_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton_AllRecStop
            // 
            this.toolStripButton_AllRecStop.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_AllRecStop.Image")));
            this.toolStripButton_AllRecStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_AllRecStop.Name = "toolStripButton_AllRecStop";
            this.toolStripButton_AllRecStop.Size = new System.Drawing.Size(104, 22);
            this.toolStripButton_AllRecStop.Text = "全ての録音停止";
            this.toolStripButton_AllRecStop.Click += new System.EventHandler(this.toolStripButton_AllRecStop_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton_Helpe
            // 
            this.toolStripButton_Helpe.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Helpe.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_Helpe.Image")));
            this.toolStripButton_Helpe.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Helpe.Name = "toolStripButton_Helpe";
            this.toolStripButton_Helpe.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_Helpe.Text = "ヘルプ";
            this.toolStripButton_Helpe.Click += new System.EventHandler(this.toolStripButton_Helpe_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel_State,
            this.toolStripStatusLabel_Device,
            this.toolStripStatusLabel_RecTime,
            this.toolStripStatusLabel_LeveMeter,
            this.toolStripStatusLabel_CurrentProgram});
            this.statusStrip1.Location = new System.Drawing.Point(0, 488);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.ShowItemToolTips = true;
            this.statusStrip1.Size = new System.Drawing.Size(835, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel_State
            // 
            this.toolStripStatusLabel_State.AutoSize = false;
            this.toolStripStatusLabel_State.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabel_State.BorderStyle = System.Windows.Forms.Border3DStyle.Sunken;
            this.toolStripStatusLabel_State.Name = "toolStripStatusLabel_State";
            this.toolStripStatusLabel_State.Size = new System.Drawing.Size(150, 17);
            this.toolStripStatusLabel_State.Text = "待機中";
            this.toolStripStatusLabel_State.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel_Device
            // 
            this.toolStripStatusLabel_Device.AutoSize = false;
            this.toolStripStatusLabel_Device.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabel_Device.BorderStyle = System.Windows.Forms.Border3DStyle.Sunken;
            this.toolStripStatusLabel_Device.Name = "toolStripStatusLabel_Device";
            this.toolStripStatusLabel_Device.Size = new System.Drawing.Size(150, 17);
            this.toolStripStatusLabel_Device.Text = "デバイス名";
            this.toolStripStatusLabel_Device.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel_RecTime
            // 
            this.toolStripStatusLabel_RecTime.AutoSize = false;
            this.toolStripStatusLabel_RecTime.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabel_RecTime.BorderStyle = System.Windows.Forms.Border3DStyle.Sunken;
            this.toolStripStatusLabel_RecTime.Name = "toolStripStatusLabel_RecTime";
            this.toolStripStatusLabel_RecTime.Size = new System.Drawing.Size(60, 17);
            this.toolStripStatusLabel_RecTime.Text = "00:00:00";
            // 
            // toolStripStatusLabel_LeveMeter
            // 
            this.toolStripStatusLabel_LeveMeter.AutoSize = false;
            this.toolStripStatusLabel_LeveMeter.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabel_LeveMeter.Name = "toolStripStatusLabel_LeveMeter";
            this.toolStripStatusLabel_LeveMeter.Size = new System.Drawing.Size(200, 17);
            this.toolStripStatusLabel_LeveMeter.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripStatusLabel_LeveMeter_Paint);
            // 
            // toolStripStatusLabel_CurrentProgram
            // 
            this.toolStripStatusLabel_CurrentProgram.AutoSize = false;
            this.toolStripStatusLabel_CurrentProgram.AutoToolTip = true;
            this.toolStripStatusLabel_CurrentProgram.BackColor = System.Drawing.SystemColors.Window;
            this.toolStripStatusLabel_CurrentProgram.Name = "toolStripStatusLabel_CurrentProgram";
            this.toolStripStatusLabel_CurrentProgram.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripStatusLabel_CurrentProgram.Size = new System.Drawing.Size(260, 17);
            this.toolStripStatusLabel_CurrentProgram.Spring = true;
            this.toolStripStatusLabel_CurrentProgram.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripStatusLabel_CurrentProgram.MouseUp += new System.Windows.Forms.MouseEventHandler(this.toolStripStatusLabel_CurrentProgram_MouseUp);
            this.toolStripStatusLabel_CurrentProgram.DoubleClick += new System.EventHandler(this.toolStripStatusLabel_CurrentProgram_DoubleClick);
            this.toolStripStatusLabel_CurrentProgram.Click += new System.EventHandler(this.toolStripStatusLabel_CurrentProgram_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip_TaskTray;
            this.notifyIcon1.Text = "notifyIcon1";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseClick);
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            // 
            // contextMenuStrip_TaskTray
            // 
            this.contextMenuStrip_TaskTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_TaskTray_Preview,
            this.toolStripMenuItem1_TaskTray_Rec,
            this.toolStripMenuItem_TaskTray_TagRec,
            this.toolStripMenuItem_TaskTray_TimerRec,
            this.toolStripMenuItem_TaskTray_RecStop,
            this.toolStripSeparator30,
            this.toolStripMenuItem_TaskTray_AllRecStop,
            this.toolStripSeparator2,
            this.toolStripMenuItem_TaskTray_Schedule,
            this.toolStripMenuItem_TaskTray_ScheduleAction,
            this.toolStripSeparator16,
            this.toolStripMenuItem_TaskTray_Profile,
            this.toolStripMenuItem_TaskTray_Channel,
            this.toolStripMenuItem_Audio,
            this.toolStripSeparator11,
            this.toolStripMenuItem_TaskTray_Player_Play,
            this.toolStripMenuItem_TaskTray_Player_Pause,
            this.toolStripMenuItem_TaskTray_Player_Skip,
            this.toolStripMenuItem_TaskTray_Player_Stop,
            this.toolStripSeparator4,
            this.toolStripMenuItem_TaskTray_VolumeUp,
            this.toolStripMenuItem_TaskTray_VolumeDown,
            this.toolStripSeparator18,
            this.toolStripMenuItem_TaskTray_PlayedFiles,
            this.toolStripMenuItem_TaskTray_RecordedFiles,
            this.toolStripSeparator20,
            this.toolStripMenuItem_TaskTray_MainWindow,
            this.toolStripMenuItem_TaskTray_Option,
            this.toolStripMenuItem_TaskTray_Bangumi,
            this.toolStripSeparator5,
            this.toolStripMenuItem_TaskTray_Quit});
            this.contextMenuStrip_TaskTray.Name = "contextMenuStrip_TaskTray";
            this.contextMenuStrip_TaskTray.Size = new System.Drawing.Size(205, 558);
            this.contextMenuStrip_TaskTray.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_TaskTray_Opening);
            // 
            // toolStripMenuItem_TaskTray_Preview
            // 
            this.toolStripMenuItem_TaskTray_Preview.Name = "toolStripMenuItem_TaskTray_Preview";
            this.toolStripMenuItem_TaskTray_Preview.Size = new System.Drawing.Size(204, 22);
            this.toolStripMenuItem_TaskTray_Preview.Text = "プレビュー(&P)";
            this.toolStripMenuItem_TaskTray_Preview.Click += new System.EventHandler(this.toolStripMenuItem_TaskTray_Preview_Click);
            // 
            // toolStripMenuItem1_TaskTray_Rec
            // 
            this.toolStripMenuItem1_TaskTray_Rec.Name = "toolStripMenuItem1_TaskTray_Rec";
            this.toolStripMenuItem1_TaskTray_Rec.Size = new System.Drawing.Size(204, 22);
            this.toolStripMenuItem1_TaskTray_Rec.Text = "録音(&R)";
            this.toolStripMenuItem1_TaskTray_Rec.Click += new System.EventHandler(this.toolStripMenuItem1_TaskTray_Rec_Click);
            // 
            // toolStripMenuItem_TaskTray_TagRec
            // 
            this.toolStripMenuItem_TaskTray_TagRec.Name = "toolStripMenuItem_TaskTray_TagRec";
            this.toolStripMenuItem_TaskTray_TagRec.Size = new System.Drawing.Size(204, 22);
            this.toolStripMenuItem_TaskTray_TagRec.Text = "タグを指定して録音(&I)";
            this.toolStripMenuItem_TaskTray_TagRec.Click += new System.EventHandler(this.toolStripMenuItem_TaskTray_TagRec_Click);
            // 
            // toolStripMenuItem_TaskTray_TimerRec
            // 
            this.toolStripMenuItem_TaskTray_TimerRec.Name = "toolStripMenuItem_TaskTray_TimerRec";
            this.toolStripMenuItem_TaskTray_TimerRec.Size = new System.Drawing.Size(204, 22);
            this.toolStripMenuItem_TaskTray_TimerRec.Text = "時間指定して録音(&T)";
            this.toolStripMenuItem_TaskTray_TimerRec.Click += new System.EventHandler(this.toolStripMenuItem_TaskTray_TimerRec_Click);
            // 
            // toolStripMenuItem_TaskTray_RecStop
            // 
            this.toolStripMenuItem_TaskTray_RecStop.Name = "toolStripMenuItem_TaskTray_RecStop";
            this.toolStripMenuItem_TaskTray_RecStop.Size = new System.Drawing.Size(204, 22);
            this.toolStripMenuItem_TaskTray_RecStop.Text = "録音停止(&S)";
            this.toolStripMenuItem_TaskTray_RecStop.Click += new System.EventHandler(this.toolStripMenuItem_TaskTray_RecStop_Click);
            // 
            // toolStripSeparator30
            // 
            this.toolStripSeparator30.Name = "toolStripSeparator30";
            this.toolStripSeparator30.Size = new System.Drawing.Size(201, 6);
            // 
            // toolStripMenuItem_TaskTray_AllRecStop
            // 
            this.toolStripMenuItem_TaskTray_AllRecStop.Name = "toolStripMenuItem_TaskTray_AllRecStop";
            this.toolStripMenuItem_TaskTray_AllRecStop.Size = new System.Drawing.Size(204, 22);
            this.toolStripMenuItem_TaskTray_AllRecStop.Text = "すべての録音停止";
            this.toolStripMenuItem_TaskTray_AllRecStop.Click += new System.EventHandler(this.toolStripMenuItem_TaskTray_AllRecStop_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(201, 6);
            // 
            // toolStripMenuItem_TaskTray_Schedule
            // 
            this.toolStripMenuItem_TaskTray_Schedule.Name = "toolStripMenuItem_TaskTray_Schedule";
            this.toolStripMenuItem_TaskTray_Schedule.Size = new System.Drawing.Size(204, 22);
            this.toolStripMenuItem_TaskTray_Schedule.Text = "スケジュールの追加";
            this.toolStripMenuItem_TaskTray_Schedule.Click += new System.EventHandler(this.toolStripMenuItem_Schedule_Click);
            // 
            // toolStripMenuItem_TaskTray_ScheduleAction
            // 
            this.toolStripMenuItem_TaskTray_ScheduleAction.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_TaskTray_ScheduleAction_Non,
            this.toolStripSeparator6,
            this.toolStripMenuItem_TaskTray_ScheduleAction_Close,
            this.toolStripMenuItem_TaskTray_ScheduleAction_Shutdown,
            this.toolStripMenuItem_TaskTray_ScheduleAction_Suspend,
            this.toolStripMenuItem_TaskTray_ScheduleAction_Hibernate});
            this.toolStripMenuItem_TaskTray_ScheduleAction.Name = "toolStripMenuItem_TaskTray_ScheduleAction";
            this.toolStripMenuItem_TaskTray_ScheduleAction.Size = new System.Drawing.Size(204, 22);
            this.toolStripMenuItem_TaskTray_ScheduleAction.Text = "スケジュール終了後アクション";
            // 
            // toolStripMenuItem_TaskTray_ScheduleAction_Non
            // 
            this.toolStripMenuItem_TaskTray_ScheduleAction_Non.Name = "toolStripMenuItem_TaskTray_ScheduleAction_Non";
            this.toolStripMenuItem_TaskTray_ScheduleAction_Non.Size = new System.Drawing.Size(134, 22);
            this.toolStripMenuItem_TaskTray_ScheduleAction_Non.Text = "何もしない";
            this.toolStripMenuItem_TaskTray_ScheduleAction_Non.Click += new System.EventHandler(this.toolStripMenuItem_TaskTray_ScheduleAction_Non_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(131, 6);
            // 
            // toolStripMenuItem_TaskTray_ScheduleAction_Close
            // 
            this.toolStripMenuItem_TaskTray_ScheduleAction_Close.Name = "toolStripMenuItem_TaskTray_ScheduleAction_Close";
            this.toolStripMenuItem_TaskTray_ScheduleAction_Close.Size = new System.Drawing.Size(134, 22);
            this.toolStripMenuItem_TaskTray_ScheduleAction_Close.Text = "ソフト終了";
            this.toolStripMenuItem_TaskTray_ScheduleAction_Close.Click += new System.EventHandler(this.toolStripMenuItem_TaskTray_ScheduleAction_Close_Click);
            // 
            // toolStripMenuItem_TaskTray_ScheduleAction_Shutdown
            // 
            this.toolStripMenuItem_TaskTray_ScheduleAction_Shutdown.Name = "toolStripMenuItem_TaskTray_ScheduleAction_Shutdown";
            this.toolStripMenuItem_TaskTray_ScheduleAction_Shutdown.Size = new System.Drawing.Size(134, 22);
            this.toolStripMenuItem_TaskTray_ScheduleAction_Shutdown.Text = "シャットダウン";
            this.toolStripMenuItem_TaskTray_ScheduleAction_Shutdown.Click += new System.EventHandler(this.toolStripMenuItem_TaskTray_ScheduleAction_Shutdown_Click);
            // 
            // toolStripMenuItem_TaskTray_ScheduleAction_Suspend
            // 
            this.toolStripMenuItem_TaskTray_ScheduleAction_Suspend.Name = "toolStripMenuItem_TaskTray_ScheduleAction_Suspend";
            this.toolStripMenuItem_TaskTray_ScheduleAction_Suspend.Size = new System.Drawing.Size(134, 22);
            this.toolStripMenuItem_TaskTray_ScheduleAction_Suspend.Text = "省電力モード";
            this.toolStripMenuItem_TaskTray_ScheduleAction_Suspend.Click += new System.EventHandler(this.toolStripMenuItem_TaskTray_ScheduleAction_Suspend_Click);
            // 
            // toolStripMenuItem_TaskTray_ScheduleAction_Hibernate
            // 
            this.toolStripMenuItem_TaskTray_ScheduleAction_Hibernate.Name = "toolStripMenuItem_TaskTray_ScheduleAction_Hibernate";
            this.toolStripMenuItem_TaskTray_ScheduleAction_Hibernate.Size = new System.Drawing.Size(134, 22);
            this.toolStripMenuItem_TaskTray_ScheduleAction_Hibernate.Text = "休止状態";
            this.toolStripMenuItem_TaskTray_ScheduleAction_Hibernate.Click += new System.EventHandler(this.toolStripMenuItem_TaskTray_ScheduleAction_Hibernate_Click);
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            this.toolStripSeparator16.Size = new System.Drawing.Size(201, 6);
            // 
            // toolStripMenuItem_TaskTray_Profile
            // 
            this.toolStripMenuItem_TaskTray_Profile.Name = "toolStripMenuItem_TaskTray_Profile";
            this.toolStripMenuItem_TaskTray_Profile.Size = new System.Drawing.Size(204, 22);
            this.toolStripMenuItem_TaskTray_Profile.Text = "プロファイル(&D)";
            // 
            // toolStripMenuItem_TaskTray_Channel
            // 
            this.toolStripMenuItem_TaskTray_Channel.Name = "toolStripMenuItem_TaskTray_Channel";
            this.toolStripMenuItem_TaskTray_Channel.Size = new System.Drawing.Size(204, 22);
            this.toolStripMenuItem_TaskTray_Channel.Text = "チャンネル(&C)";
            // 
            // toolStripMenuItem_Audio
            // 
            this.toolStripMenuItem_Audio.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_Mono,
            this.toolStripMenuItem_Stereo,
            this.toolStripSeparator3,
            this.toolStripMenuItem_Language1,
            this.toolStripMenuItem_Language2,
            this.toolStripMenuItem_Language3});
            this.toolStripMenuItem_Audio.Name = "toolStripMenuItem_Audio";
            this.toolStripMenuItem_Audio.Size = new System.Drawing.Size(204, 22);
            this.toolStripMenuItem_Audio.Text = "オーディオ(&A)";
            // 
            // toolStripMenuItem_Mono
            // 
            this.toolStripMenuItem_Mono.Name = "toolStripMenuItem_Mono";
            this.toolStripMenuItem_Mono.Size = new System.Drawing.Size(132, 22);
            this.toolStripMenuItem_Mono.Text = "モノラル(&M)";
            this.toolStripMenuItem_Mono.Click += new System.EventHandler(this.toolStripMenuItem_Mono_Click);
            // 
            // toolStripMenuItem_Stereo
            // 
            this.toolStripMenuItem_Stereo.Name = "toolStripMenuItem_Stereo";
            this.toolStripMenuItem_Stereo.Size = new System.Drawing.Size(132, 22);
            this.toolStripMenuItem_Stereo.Text = "ステレオ(&S)";
            this.toolStripMenuItem_Stereo.Click += new System.EventHandler(this.toolStripMenuItem_Stereo_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(129, 6);
            // 
            // toolStripMenuItem_Language1
            // 
            this.toolStripMenuItem_Language1.Name = "toolStripMenuItem_Language1";
            this.toolStripMenuItem_Language1.Size = new System.Drawing.Size(132, 22);
            this.toolStripMenuItem_Language1.Text = "主音声(&1)";
            this.toolStripMenuItem_Language1.Click += new System.EventHandler(this.toolStripMenuItem_Language1_Click);
            // 
            // toolStripMenuItem_Language2
            // 
            this.toolStripMenuItem_Language2.Name = "toolStripMenuItem_Language2";
            this.toolStripMenuItem_Language2.Size = new System.Drawing.Size(132, 22);
            this.toolStripMenuItem_Language2.Text = "副音声(&2)";
            this.toolStripMenuItem_Language2.Click += new System.EventHandler(this.toolStripMenuItem_Language2_Click);
            // 
            // toolStripMenuItem_Language3
            // 
            this.toolStripMenuItem_Language3.Name = "toolStripMenuItem_Language3";
            this.toolStripMenuItem_Language3.Size = new System.Drawing.Size(132, 22);
            this.toolStripMenuItem_Language3.Text = "主副音声(&3)";
            this.toolStripMenuItem_Language3.Click += new System.EventHandler(this.toolStripMenuItem_Language3_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(201, 6);
            // 
            // toolStripMenuItem_TaskTray_Player_Play
            // 
            this.toolStripMenuItem_TaskTray_Player_Play.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_TaskTray_Player_BeginPlay,
            this.toolStripMenuItem_TaskTray_Player_MaxPlay});
            this.toolStripMenuItem_TaskTray_Player_Play.Name = "toolStripMenuItem_TaskTray_Player_Play";
            this.toolStripMenuItem_TaskTray_Player_Play.Size = new System.Drawing.Size(204, 22);
            this.toolStripMenuItem_TaskTray_Player_Play.Text = "追いかけ再生";
            this.toolStripMenuItem_TaskTray_Player_Play.Click += new System.EventHandler(this.toolStripMenuItem_TaskTray_Player_Play_Click);
            // 
            // toolStripMenuItem_TaskTray_Player_BeginPlay
            // 
            this.toolStripMenuItem_TaskTray_Player_BeginPlay.Name = "toolStripMenuItem_TaskTray_Player_BeginPlay";
            this.toolStripMenuItem_TaskTray_Player_BeginPlay.Size = new System.Drawing.Size(207, 22);
            this.toolStripMenuItem_TaskTray_Player_BeginPlay.Text = "最初から再生";
            this.toolStripMenuItem_TaskTray_Player_BeginPlay.Click += new System.EventHandler(this.toolStripMenuItem_TaskTray_Player_BeginPlay_Click);
            // 
            // toolStripMenuItem_TaskTray_Player_MaxPlay
            // 
            this.toolStripMenuItem_TaskTray_Player_MaxPlay.Name = "toolStripMenuItem_TaskTray_Player_MaxPlay";
            this.toolStripMenuItem_TaskTray_Player_MaxPlay.Size = new System.Drawing.Size(207, 22);
            this.toolStripMenuItem_TaskTray_Player_MaxPlay.Text = "録音されている位置から再生";
            this.toolStripMenuItem_TaskTray_Player_MaxPlay.Click += new System.EventHandler(this.toolStripMenuItem_TaskTray_Player_MaxPlay_Click);
            // 
            // toolStripMenuItem_TaskTray_Player_Pause
            // 
            this.toolStripMenuItem_TaskTray_Player_Pause.Name = "toolStripMenuItem_TaskTray_Player_Pause";
            this.toolStripMenuItem_TaskTray_Player_Pause.Size = new System.Drawing.Size(204, 22);
            this.toolStripMenuItem_TaskTray_Player_Pause.Text = "再生一時停止";
            this.toolStripMenuItem_TaskTray_Player_Pause.Click += new System.EventHandler(this.toolStripMenuItem_TaskTray_Player_Pause_Click);
            // 
            // toolStripMenuItem_TaskTray_Player_Skip
            // 
            this.toolStripMenuItem_TaskTray_Player_Skip.Name = "toolStripMenuItem_TaskTray_Player_Skip";
            this.toolStripMenuItem_TaskTray_Player_Skip.Size = new System.Drawing.Size(204, 22);
            this.toolStripMenuItem_TaskTray_Player_Skip.Text = "再生スキップ";
            this.toolStripMenuItem_TaskTray_Player_Skip.Click += new System.EventHandler(this.toolStripMenuItem_TaskTray_Player_Skip_Click);
            // 
            // toolStripMenuItem_TaskTray_Player_Stop
            // 
            this.toolStripMenuItem_TaskTray_Player_Stop.Name = "toolStripMenuItem_TaskTray_Player_Stop";
            this.toolStripMenuItem_TaskTray_Player_Stop.Size = new System.Drawing.Size(204, 22);
            this.toolStripMenuItem_TaskTray_Player_Stop.Text = "再生停止";
            this.toolStripMenuItem_TaskTray_Player_Stop.Click += new System.EventHandler(this.toolStripMenuItem_TaskTray_Player_Stop_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(201, 6);
            // 
            // toolStripMenuItem_TaskTray_VolumeUp
            // 
            this.toolStripMenuItem_TaskTray_VolumeUp.Name = "toolStripMenuItem_TaskTray_VolumeUp";
            this.toolStripMenuItem_TaskTray_VolumeUp.Size = new System.Drawing.Size(204, 22);
            this.toolStripMenuItem_TaskTray_VolumeUp.Text = "音量5%アップ(&U)";
            this.toolStripMenuItem_TaskTray_VolumeUp.Click += new System.EventHandler(this.toolStripMenuItem_VolumeUp_Click);
            // 
            // toolStripMenuItem_TaskTray_VolumeDown
            // 
            this.toolStripMenuItem_TaskTray_VolumeDown.Name = "toolStripMenuItem_TaskTray_VolumeDown";
            this.toolStripMenuItem_TaskTray_VolumeDown.Size = new System.Drawing.Size(204, 22);
            this.toolStripMenuItem_TaskTray_VolumeDown.Text = "音量5%ダウン(&D)";
            this.toolStripMenuItem_TaskTray_VolumeDown.Click += new System.EventHandler(this.toolStripMenuItem_VolumeDown_Click);
            // 
            // toolStripSeparator18
            // 
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            this.toolStripSeparator18.Size = new System.Drawing.Size(201, 6);
            // 
            // toolStripMenuItem_TaskTray_PlayedFiles
            // 
            this.toolStripMenuItem_TaskTray_PlayedFiles.Name = "toolStripMenuItem_TaskTray_PlayedFiles";
            this.toolStripMenuItem_TaskTray_PlayedFiles.Size = new System.Drawing.Size(204, 22);
            this.toolStripMenuItem_TaskTray_PlayedFiles.Text = "再生履歴";
            // 
            // toolStripMenuItem_TaskTray_RecordedFiles
            // 
            this.toolStripMenuItem_TaskTray_RecordedFiles.Name = "toolStripMenuItem_TaskTray_RecordedFiles";
            this.toolStripMenuItem_TaskTray_RecordedFiles.Size = new System.Drawing.Size(204, 22);
            this.toolStripMenuItem_TaskTray_RecordedFiles.Text = "録音履歴";
            // 
            // toolStripSeparator20
            // 
            this.toolStripSeparator20.Name = "toolStripSeparator20";
            this.toolStripSeparator20.Size = new System.Drawing.Size(201, 6);
            // 
            // toolStripMenuItem_TaskTray_MainWindow
            // 
            this.toolStripMenuItem_TaskTray_MainWindow.Name = "toolStripMenuItem_TaskTray_MainWindow";
            this.toolStripMenuItem_TaskTray_MainWindow.Size = new System.Drawing.Size(204, 22);
            this.toolStripMenuItem_TaskTray_MainWindow.Text = "メインウィンドゥの表示(&M)";
            this.toolStripMenuItem_TaskTray_MainWindow.Click += new System.EventHandler(this.toolStripMenuItem_TaskTray_MainWindow_Click);
            // 
            // toolStripMenuItem_TaskTray_Option
            // 
            this.toolStripMenuItem_TaskTray_Option.Name = "toolStripMenuItem_TaskTray_Option";
            this.toolStripMenuItem_TaskTray_Option.Size = new System.Drawing.Size(204, 22);
            this.toolStripMenuItem_TaskTray_Option.Text = "オプション(&O)...";
            this.toolStripMenuItem_TaskTray_Option.Click += new System.EventHandler(this.toolStripMenuItem_TaskTray_Option_Click);
            // 
            // toolStripMenuItem_TaskTray_Bangumi
            // 
            this.toolStripMenuItem_TaskTray_Bangumi.Name = "toolStripMenuItem_TaskTray_Bangumi";
            this.toolStripMenuItem_TaskTray_Bangumi.Size = new System.Drawing.Size(204, 22);
            this.toolStripMenuItem_TaskTray_Bangumi.Text = "番組表(&B)";
            this.toolStripMenuItem_TaskTray_Bangumi.Click += new System.EventHandler(this.toolStripMenuItem_TaskTray_Bangumi_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(201, 6);
            // 
            // toolStripMenuItem_TaskTray_Quit
            // 
            this.toolStripMenuItem_TaskTray_Quit.Name = "toolStripMenuItem_TaskTray_Quit";
            this.toolStripMenuItem_TaskTray_Quit.Size = new System.Drawing.Size(204, 22);
            this.toolStripMenuItem_TaskTray_Quit.Text = "終了(&X)";
            this.toolStripMenuItem_TaskTray_Quit.Click += new System.EventHandler(this.toolStripMenuItem_TaskTray_Quit_Click);
            // 
            // toolStrip2
            // 
            this.toolStrip2.CanOverflow = false;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButton_Device,
            this.toolStripComboBox_ProfileList,
            this.toolStripButton_ProfileEdit,
            this.toolStripSeparator10,
            this.toolStripLabel2,
            this.toolStripComboBox_Compressor,
            this.toolStripButton_CompressorEdit,
            this.toolStripSeparator8,
            this.toolStripLabel_Volume,
            this.toolStripTrackBar_Volume,
            this.toolStripSeparator22,
            this.toolStripDropDownButton_AudioMode});
            this.toolStrip2.Location = new System.Drawing.Point(0, 49);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(835, 26);
            this.toolStrip2.TabIndex = 6;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // toolStripDropDownButton_Device
            // 
            this.toolStripDropDownButton_Device.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton_Device.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton_Device.Image")));
            this.toolStripDropDownButton_Device.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton_Device.Name = "toolStripDropDownButton_Device";
            this.toolStripDropDownButton_Device.Size = new System.Drawing.Size(56, 23);
            this.toolStripDropDownButton_Device.Text = "デバイス";
            this.toolStripDropDownButton_Device.DropDownOpening += new System.EventHandler(this.toolStripDropDownButton_Device_DropDownOpening);
            // 
            // toolStripComboBox_ProfileList
            // 
            this.toolStripComboBox_ProfileList.DropDownHeight = 300;
            this.toolStripComboBox_ProfileList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBox_ProfileList.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.toolStripComboBox_ProfileList.IntegralHeight = false;
            this.toolStripComboBox_ProfileList.Name = "toolStripComboBox_ProfileList";
            this.toolStripComboBox_ProfileList.Size = new System.Drawing.Size(121, 26);
            this.toolStripComboBox_ProfileList.SelectionChangeCommitted += new System.EventHandler(this.toolStripComboBox_ProfileList_SelectionChangeCommitted);
            // 
            // toolStripButton_ProfileEdit
            // 
            this.toolStripButton_ProfileEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_ProfileEdit.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_ProfileEdit.Image")));
            this.toolStripButton_ProfileEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_ProfileEdit.Name = "toolStripButton_ProfileEdit";
            this.toolStripButton_ProfileEdit.Size = new System.Drawing.Size(23, 23);
            this.toolStripButton_ProfileEdit.Text = "プロファイル編集";
            this.toolStripButton_ProfileEdit.Click += new System.EventHandler(this.toolStripButton_ProfileEdit_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(6, 26);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(57, 23);
            this.toolStripLabel2.Text = "コンプレッサ";
            // 
            // toolStripComboBox_Compressor
            // 
            this.toolStripComboBox_Compressor.DropDownHeight = 300;
            this.toolStripComboBox_Compressor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBox_Compressor.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.toolStripComboBox_Compressor.IntegralHeight = false;
            this.toolStripComboBox_Compressor.Name = "toolStripComboBox_Compressor";
            this.toolStripComboBox_Compressor.Size = new System.Drawing.Size(121, 26);
            this.toolStripComboBox_Compressor.SelectionChangeCommitted += new System.EventHandler(this.toolStripComboBox_SelectedItem_SelectionChangeCommitted);
            // 
            // toolStripButton_CompressorEdit
            // 
            this.toolStripButton_CompressorEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_CompressorEdit.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_CompressorEdit.Image")));
            this.toolStripButton_CompressorEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_CompressorEdit.Name = "toolStripButton_CompressorEdit";
            this.toolStripButton_CompressorEdit.Size = new System.Drawing.Size(23, 23);
            this.toolStripButton_CompressorEdit.Text = "プロファイル編集";
            this.toolStripButton_CompressorEdit.Click += new System.EventHandler(this.toolStripButton_CompressorEdit_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 26);
            // 
            // toolStripLabel_Volume
            // 
            this.toolStripLabel_Volume.Name = "toolStripLabel_Volume";
            this.toolStripLabel_Volume.Size = new System.Drawing.Size(57, 23);
            this.toolStripLabel_Volume.Text = "音量 100%";
            // 
            // toolStripTrackBar_Volume
            // 
            this.toolStripTrackBar_Volume.Name = "toolStripTrackBar_Volume";
            this.toolStripTrackBar_Volume.Size = new System.Drawing.Size(100, 23);
            this.toolStripTrackBar_Volume.Text = "音量";
            // 
            // toolStripSeparator22
            // 
            this.toolStripSeparator22.Name = "toolStripSeparator22";
            this.toolStripSeparator22.Size = new System.Drawing.Size(6, 26);
            // 
            // toolStripDropDownButton_AudioMode
            // 
            this.toolStripDropDownButton_AudioMode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_AudioMode_Monaural,
            this.toolStripMenuItem_AudioMode_Stereo,
            this.toolStripSeparator23,
            this.toolStripMenuItem_AudioMode_Language1,
            this.toolStripMenuItem_AudioMode_Language2,
            this.toolStripMenuItem_AudioMode_Language3});
            this.toolStripDropDownButton_AudioMode.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton_AudioMode.Image")));
            this.toolStripDropDownButton_AudioMode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton_AudioMode.Name = "toolStripDropDownButton_AudioMode";
            this.toolStripDropDownButton_AudioMode.Size = new System.Drawing.Size(107, 23);
            this.toolStripDropDownButton_AudioMode.Text = "オーディオモード";
            this.toolStripDropDownButton_AudioMode.DropDownOpening += new System.EventHandler(this.toolStripDropDownButton_AudioMode_DropDownOpening);
            // 
            // toolStripMenuItem_AudioMode_Monaural
            // 
            this.toolStripMenuItem_AudioMode_Monaural.Name = "toolStripMenuItem_AudioMode_Monaural";
            this.toolStripMenuItem_AudioMode_Monaural.Size = new System.Drawing.Size(132, 22);
            this.toolStripMenuItem_AudioMode_Monaural.Text = "モノラル(&M)";
            this.toolStripMenuItem_AudioMode_Monaural.Click += new System.EventHandler(this.toolStripMenuItem_AudioMode_Monaural_Click);
            // 
            // toolStripMenuItem_AudioMode_Stereo
            // 
            this.toolStripMenuItem_AudioMode_Stereo.Name = "toolStripMenuItem_AudioMode_Stereo";
            this.toolStripMenuItem_AudioMode_Stereo.Size = new System.Drawing.Size(132, 22);
            this.toolStripMenuItem_AudioMode_Stereo.Text = "ステレオ(&S)";
            this.toolStripMenuItem_AudioMode_Stereo.Click += new System.EventHandler(this.toolStripMenuItem_AudioMode_Stereo_Click);
            // 
            // toolStripSeparator23
            // 
            this.toolStripSeparator23.Name = "toolStripSeparator23";
            this.toolStripSeparator23.Size = new System.Drawing.Size(129, 6);
            // 
            // toolStripMenuItem_AudioMode_Language1
            // 
            this.toolStripMenuItem_AudioMode_Language1.Name = "toolStripMenuItem_AudioMode_Language1";
            this.toolStripMenuItem_AudioMode_Language1.Size = new System.Drawing.Size(132, 22);
            this.toolStripMenuItem_AudioMode_Language1.Text = "主音声(&1)";
            this.toolStripMenuItem_AudioMode_Language1.Click += new System.EventHandler(this.toolStripMenuItem_AudioMode_Language1_Click);
            // 
            // toolStripMenuItem_AudioMode_Language2
            // 
            this.toolStripMenuItem_AudioMode_Language2.Name = "toolStripMenuItem_AudioMode_Language2";
            this.toolStripMenuItem_AudioMode_Language2.Size = new System.Drawing.Size(132, 22);
            this.toolStripMenuItem_AudioMode_Language2.Text = "副音声(&2)";
            this.toolStripMenuItem_AudioMode_Language2.Click += new System.EventHandler(this.toolStripMenuItem_AudioMode_Language2_Click);
            // 
            // toolStripMenuItem_AudioMode_Language3
            // 
            this.toolStripMenuItem_AudioMode_Language3.Name = "toolStripMenuItem_AudioMode_Language3";
            this.toolStripMenuItem_AudioMode_Language3.Size = new System.Drawing.Size(132, 22);
            this.toolStripMenuItem_AudioMode_Language3.Text = "主副音声(&3)";
            this.toolStripMenuItem_AudioMode_Language3.Click += new System.EventHandler(this.toolStripMenuItem_AudioMode_Language3_Click);
            // 
            // toolStrip3
            // 
            this.toolStrip3.CanOverflow = false;
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButton_Channel,
            this.toolStripComboBox_Channel,
            this.toolStripButton_ChannelEdit,
            this.bindableToolStripButton_ChannelPrev,
            this.bindableToolStripButton_ChannelNext,
            this.toolStripSeparator21,
            this.toolStripButton_ChannelMode,
            this.toolStripTrackBar_Channel});
            this.toolStrip3.Location = new System.Drawing.Point(0, 75);
            this.toolStrip3.MinimumSize = new System.Drawing.Size(600, 0);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(835, 26);
            this.toolStrip3.TabIndex = 7;
            this.toolStrip3.Text = "toolStrip3";
            // 
            // toolStripDropDownButton_Channel
            // 
            this.toolStripDropDownButton_Channel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton_Channel.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton_Channel.Image")));
            this.toolStripDropDownButton_Channel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton_Channel.Name = "toolStripDropDownButton_Channel";
            this.toolStripDropDownButton_Channel.Size = new System.Drawing.Size(64, 23);
            this.toolStripDropDownButton_Channel.Text = "チャンネル";
            this.toolStripDropDownButton_Channel.DropDownOpening += new System.EventHandler(this.toolStripDropDownButton_Channel_DropDownOpening);
            // 
            // toolStripComboBox_Channel
            // 
            this.toolStripComboBox_Channel.DropDownHeight = 300;
            this.toolStripComboBox_Channel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBox_Channel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.toolStripComboBox_Channel.IntegralHeight = false;
            this.toolStripComboBox_Channel.Name = "toolStripComboBox_Channel";
            this.toolStripComboBox_Channel.Size = new System.Drawing.Size(121, 26);
            this.toolStripComboBox_Channel.SelectionChangeCommitted += new System.EventHandler(this.toolStripComboBox_SelectedItem_SelectionChangeCommitted);
            // 
            // toolStripButton_ChannelEdit
            // 
            this.toolStripButton_ChannelEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_ChannelEdit.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_ChannelEdit.Image")));
            this.toolStripButton_ChannelEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_ChannelEdit.Name = "toolStripButton_ChannelEdit";
            this.toolStripButton_ChannelEdit.Size = new System.Drawing.Size(23, 23);
            this.toolStripButton_ChannelEdit.Text = "チャンネル編集";
            this.toolStripButton_ChannelEdit.Click += new System.EventHandler(this.toolStripButton_ChannelEdit_Click);
            // 
            // bindableToolStripButton_ChannelPrev
            // 
            this.bindableToolStripButton_ChannelPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindableToolStripButton_ChannelPrev.Image = ((System.Drawing.Image)(resources.GetObject("bindableToolStripButton_ChannelPrev.Image")));
            this.bindableToolStripButton_ChannelPrev.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bindableToolStripButton_ChannelPrev.Name = "bindableToolStripButton_ChannelPrev";
            this.bindableToolStripButton_ChannelPrev.Size = new System.Drawing.Size(23, 23);
            this.bindableToolStripButton_ChannelPrev.Text = "チャンネルを1下げる";
            this.bindableToolStripButton_ChannelPrev.Click += new System.EventHandler(this.bindableToolStripButton_ChannelPrev_Click);
            // 
            // bindableToolStripButton_ChannelNext
            // 
            this.bindableToolStripButton_ChannelNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindableToolStripButton_ChannelNext.Image = ((System.Drawing.Image)(resources.GetObject("bindableToolStripButton_ChannelNext.Image")));
            this.bindableToolStripButton_ChannelNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bindableToolStripButton_ChannelNext.Name = "bindableToolStripButton_ChannelNext";
            this.bindableToolStripButton_ChannelNext.Size = new System.Drawing.Size(23, 23);
            this.bindableToolStripButton_ChannelNext.Text = "チャンネルを1上げる";
            this.bindableToolStripButton_ChannelNext.Click += new System.EventHandler(this.bindableToolStripButton_ChannelNext_Click);
            // 
            // toolStripSeparator21
            // 
            this.toolStripSeparator21.Name = "toolStripSeparator21";
            this.toolStripSeparator21.Size = new System.Drawing.Size(6, 26);
            // 
            // toolStripButton_ChannelMode
            // 
            this.toolStripButton_ChannelMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_ChannelMode.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_ChannelMode.Image")));
            this.toolStripButton_ChannelMode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_ChannelMode.Name = "toolStripButton_ChannelMode";
            this.toolStripButton_ChannelMode.Size = new System.Drawing.Size(55, 23);
            this.toolStripButton_ChannelMode.Text = "チャンネル";
            this.toolStripButton_ChannelMode.Click += new System.EventHandler(this.toolStripButton_ChannelMode_Click);
            // 
            // toolStripTrackBar_Channel
            // 
            this.toolStripTrackBar_Channel.AutoToolTip = true;
            this.toolStripTrackBar_Channel.Name = "toolStripTrackBar_Channel";
            this.toolStripTrackBar_Channel.Size = new System.Drawing.Size(440, 23);
            this.toolStripTrackBar_Channel.Spring = true;
            // 
            // iconResourceComponent_Red
            // 
            this.iconResourceComponent_Red.Icon = ((System.Drawing.Icon)(resources.GetObject("iconResourceComponent_Red.Icon")));
            // 
            // iconResourceComponent_Orange
            // 
            this.iconResourceComponent_Orange.Icon = ((System.Drawing.Icon)(resources.GetObject("iconResourceComponent_Orange.Icon")));
            // 
            // iconResourceComponent_Green
            // 
            this.iconResourceComponent_Green.Icon = ((System.Drawing.Icon)(resources.GetObject("iconResourceComponent_Green.Icon")));
            // 
            // iconResourceComponent_Yellow
            // 
            this.iconResourceComponent_Yellow.Icon = ((System.Drawing.Icon)(resources.GetObject("iconResourceComponent_Yellow.Icon")));
            // 
            // contextMenuStrip_Schedule
            // 
            this.contextMenuStrip_Schedule.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_AddSchedule,
            this.toolStripMenuItem_EditSchedule,
            this.toolStripMenuItem_DeleteSchedule,
            this.toolStripSeparator24,
            this.toolStripMenuItem_EnableSchedule});
            this.contextMenuStrip_Schedule.Name = "contextMenuStrip_Schedule";
            this.contextMenuStrip_Schedule.Size = new System.Drawing.Size(176, 98);
            // 
            // toolStripMenuItem_AddSchedule
            // 
            this.toolStripMenuItem_AddSchedule.Name = "toolStripMenuItem_AddSchedule";
            this.toolStripMenuItem_AddSchedule.Size = new System.Drawing.Size(175, 22);
            this.toolStripMenuItem_AddSchedule.Text = "追加(&A)...";
            this.toolStripMenuItem_AddSchedule.Click += new System.EventHandler(this.toolStripMenuItem_AddSchedule_Click);
            // 
            // toolStripMenuItem_EditSchedule
            // 
            this.toolStripMenuItem_EditSchedule.Name = "toolStripMenuItem_EditSchedule";
            this.toolStripMenuItem_EditSchedule.Size = new System.Drawing.Size(175, 22);
            this.toolStripMenuItem_EditSchedule.Text = "編集(&E)...";
            this.toolStripMenuItem_EditSchedule.Click += new System.EventHandler(this.toolStripMenuItem_EditSchedule_Click);
            // 
            // toolStripMenuItem_DeleteSchedule
            // 
            this.toolStripMenuItem_DeleteSchedule.Name = "toolStripMenuItem_DeleteSchedule";
            this.toolStripMenuItem_DeleteSchedule.Size = new System.Drawing.Size(175, 22);
            this.toolStripMenuItem_DeleteSchedule.Text = "削除(&D)";
            this.toolStripMenuItem_DeleteSchedule.Click += new System.EventHandler(this.toolStripMenuItem_DeleteSchedule_Click);
            // 
            // toolStripSeparator24
            // 
            this.toolStripSeparator24.Name = "toolStripSeparator24";
            this.toolStripSeparator24.Size = new System.Drawing.Size(172, 6);
            // 
            // toolStripMenuItem_EnableSchedule
            // 
            this.toolStripMenuItem_EnableSchedule.Name = "toolStripMenuItem_EnableSchedule";
            this.toolStripMenuItem_EnableSchedule.Size = new System.Drawing.Size(175, 22);
            this.toolStripMenuItem_EnableSchedule.Text = "有効無効切り替え(&C)";
            this.toolStripMenuItem_EnableSchedule.Click += new System.EventHandler(this.toolStripMenuItem_EnableSchedule_Click);
            // 
            // toolStrip4
            // 
            this.toolStrip4.CanOverflow = false;
            this.toolStrip4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel_Player_Time,
            this.toolStripLabel3,
            this.toolStripLabel_Player_Time_End,
            this.toolStripTrackBar_Player_SeekBar});
            this.toolStrip4.Location = new System.Drawing.Point(0, 463);
            this.toolStrip4.MinimumSize = new System.Drawing.Size(600, 0);
            this.toolStrip4.Name = "toolStrip4";
            this.toolStrip4.Size = new System.Drawing.Size(835, 25);
            this.toolStrip4.TabIndex = 9;
            this.toolStrip4.Text = "toolStrip4";
            // 
            // toolStripLabel_Player_Time
            // 
            this.toolStripLabel_Player_Time.Name = "toolStripLabel_Player_Time";
            this.toolStripLabel_Player_Time.Size = new System.Drawing.Size(45, 22);
            this.toolStripLabel_Player_Time.Text = "00:00:00";
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(11, 22);
            this.toolStripLabel3.Text = "/";
            // 
            // toolStripLabel_Player_Time_End
            // 
            this.toolStripLabel_Player_Time_End.Name = "toolStripLabel_Player_Time_End";
            this.toolStripLabel_Player_Time_End.Size = new System.Drawing.Size(45, 22);
            this.toolStripLabel_Player_Time_End.Text = "00:00:00";
            // 
            // toolStripTrackBar_Player_SeekBar
            // 
            this.toolStripTrackBar_Player_SeekBar.Maximum = 200;
            this.toolStripTrackBar_Player_SeekBar.Name = "toolStripTrackBar_Player_SeekBar";
            this.toolStripTrackBar_Player_SeekBar.Size = new System.Drawing.Size(204, 22);
            this.toolStripTrackBar_Player_SeekBar.Spring = true;
            this.toolStripTrackBar_Player_SeekBar.TrackBarMouseUp += new System.Windows.Forms.MouseEventHandler(this.toolStripTrackBar_Player_SeekBar_TrackBarMouseUp);
            this.toolStripTrackBar_Player_SeekBar.TrackBarKeyDown += new System.Windows.Forms.KeyEventHandler(this.toolStripTrackBar_Player_SeekBar_TrackBarKeyDown);
            this.toolStripTrackBar_Player_SeekBar.TrackBarKeyUp += new System.Windows.Forms.KeyEventHandler(this.toolStripTrackBar_Player_SeekBar_TrackBarKeyUp);
            this.toolStripTrackBar_Player_SeekBar.TrackBarMouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStripTrackBar_Player_SeekBar_TrackBarMouseDown);
            // 
            // contextMenuStrip_FileListViewColumn
            // 
            this.contextMenuStrip_FileListViewColumn.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_FileListViewColumn_Add,
            this.toolStripSeparator28,
            this.toolStripMenuItem_FileListViewColumn_Edit,
            this.toolStripMenuItem_FileListViewColumn_Delete});
            this.contextMenuStrip_FileListViewColumn.Name = "contextMenuStrip_FileListViewColumn";
            this.contextMenuStrip_FileListViewColumn.Size = new System.Drawing.Size(132, 76);
            this.contextMenuStrip_FileListViewColumn.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_FileListViewColumn_Opening);
            // 
            // toolStripMenuItem_FileListViewColumn_Add
            // 
            this.toolStripMenuItem_FileListViewColumn_Add.Name = "toolStripMenuItem_FileListViewColumn_Add";
            this.toolStripMenuItem_FileListViewColumn_Add.Size = new System.Drawing.Size(131, 22);
            this.toolStripMenuItem_FileListViewColumn_Add.Text = "カラムの追加";
            this.toolStripMenuItem_FileListViewColumn_Add.Click += new System.EventHandler(this.toolStripMenuItem_FileListViewColumn_Add_Click);
            // 
            // toolStripSeparator28
            // 
            this.toolStripSeparator28.Name = "toolStripSeparator28";
            this.toolStripSeparator28.Size = new System.Drawing.Size(128, 6);
            // 
            // toolStripMenuItem_FileListViewColumn_Edit
            // 
            this.toolStripMenuItem_FileListViewColumn_Edit.Name = "toolStripMenuItem_FileListViewColumn_Edit";
            this.toolStripMenuItem_FileListViewColumn_Edit.Size = new System.Drawing.Size(131, 22);
            this.toolStripMenuItem_FileListViewColumn_Edit.Text = "カラム編集";
            this.toolStripMenuItem_FileListViewColumn_Edit.Click += new System.EventHandler(this.toolStripMenuItem_FileListViewColumn_Edit_Click);
            // 
            // toolStripMenuItem_FileListViewColumn_Delete
            // 
            this.toolStripMenuItem_FileListViewColumn_Delete.Name = "toolStripMenuItem_FileListViewColumn_Delete";
            this.toolStripMenuItem_FileListViewColumn_Delete.Size = new System.Drawing.Size(131, 22);
            this.toolStripMenuItem_FileListViewColumn_Delete.Text = "カラム削除";
            this.toolStripMenuItem_FileListViewColumn_Delete.Click += new System.EventHandler(this.toolStripMenuItem_FileListViewColumn_Delete_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(4, 21);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(827, 0);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "スケジュール";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabPage1
            // 
            this.tabPage1.Location = new System.Drawing.Point(4, 21);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(827, 0);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "録音ファイル";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl1.Location = new System.Drawing.Point(0, 101);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(835, 20);
            this.tabControl1.TabIndex = 10;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // contextMenuStrip_CurrentProgram
            // 
            this.contextMenuStrip_CurrentProgram.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_CurrentProgram_Recoding,
            this.toolStripMenuItem_CurrentProgram_Copy,
            this.toolStripMenuItem_CurrentProgram_Open});
            this.contextMenuStrip_CurrentProgram.Name = "contextMenuStrip_CurrentProgram";
            this.contextMenuStrip_CurrentProgram.Size = new System.Drawing.Size(181, 70);
            // 
            // toolStripMenuItem_CurrentProgram_Recoding
            // 
            this.toolStripMenuItem_CurrentProgram_Recoding.Name = "toolStripMenuItem_CurrentProgram_Recoding";
            this.toolStripMenuItem_CurrentProgram_Recoding.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem_CurrentProgram_Recoding.Text = "番組情報に従って録音";
            this.toolStripMenuItem_CurrentProgram_Recoding.Click += new System.EventHandler(this.toolStripMenuItem_CurrentProgram_Recoding_Click);
            // 
            // toolStripMenuItem_CurrentProgram_Copy
            // 
            this.toolStripMenuItem_CurrentProgram_Copy.Name = "toolStripMenuItem_CurrentProgram_Copy";
            this.toolStripMenuItem_CurrentProgram_Copy.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem_CurrentProgram_Copy.Text = "コピー";
            this.toolStripMenuItem_CurrentProgram_Copy.Click += new System.EventHandler(this.toolStripMenuItem_CurrentProgram_Copy_Click);
            // 
            // toolStripMenuItem_CurrentProgram_Open
            // 
            this.toolStripMenuItem_CurrentProgram_Open.Name = "toolStripMenuItem_CurrentProgram_Open";
            this.toolStripMenuItem_CurrentProgram_Open.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem_CurrentProgram_Open.Text = "関連ページを開く";
            this.toolStripMenuItem_CurrentProgram_Open.Click += new System.EventHandler(this.toolStripMenuItem_CurrentProgram_Open_Click);
            // 
            // toolStrip5
            // 
            this.toolStrip5.CanOverflow = false;
            this.toolStrip5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip5.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton_Player_Play,
            this.toolStripButton_Player_Stop,
            this.toolStripButton_Player_Pause,
            this.toolStripButton_Player_BackSkip,
            this.toolStripButton_Player_Skip,
            this.toolStripSeparator14,
            this.bindableToolStripLabel_Player_Rate,
            this.toolStripTrackBar_Player_Rate,
            this.toolStripSeparator15,
            this.toolStripLabel_Player_Tag});
            this.toolStrip5.Location = new System.Drawing.Point(0, 438);
            this.toolStrip5.MinimumSize = new System.Drawing.Size(600, 0);
            this.toolStrip5.Name = "toolStrip5";
            this.toolStrip5.Size = new System.Drawing.Size(835, 25);
            this.toolStrip5.TabIndex = 12;
            this.toolStrip5.Text = "toolStrip5";
            // 
            // toolStripButton_Player_Play
            // 
            this.toolStripButton_Player_Play.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Player_Play.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_Player_Play.Image")));
            this.toolStripButton_Player_Play.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Player_Play.Name = "toolStripButton_Player_Play";
            this.toolStripButton_Player_Play.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_Player_Play.Text = "再生";
            this.toolStripButton_Player_Play.Click += new System.EventHandler(this.toolStripButton_Player_Play_Click);
            // 
            // toolStripButton_Player_Stop
            // 
            this.toolStripButton_Player_Stop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Player_Stop.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_Player_Stop.Image")));
            this.toolStripButton_Player_Stop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Player_Stop.Name = "toolStripButton_Player_Stop";
            this.toolStripButton_Player_Stop.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_Player_Stop.Text = "停止";
            this.toolStripButton_Player_Stop.Click += new System.EventHandler(this.toolStripButton_Player_Stop_Click);
            // 
            // toolStripButton_Player_Pause
            // 
            this.toolStripButton_Player_Pause.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Player_Pause.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_Player_Pause.Image")));
            this.toolStripButton_Player_Pause.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Player_Pause.Name = "toolStripButton_Player_Pause";
            this.toolStripButton_Player_Pause.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_Player_Pause.Text = "一時停止";
            this.toolStripButton_Player_Pause.Click += new System.EventHandler(this.toolStripButton_Player_Pause_Click);
            // 
            // toolStripButton_Player_BackSkip
            // 
            this.toolStripButton_Player_BackSkip.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Player_BackSkip.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_Player_BackSkip.Image")));
            this.toolStripButton_Player_BackSkip.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Player_BackSkip.Name = "toolStripButton_Player_BackSkip";
            this.toolStripButton_Player_BackSkip.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_Player_BackSkip.Text = "スキップ(戻)";
            this.toolStripButton_Player_BackSkip.Click += new System.EventHandler(this.toolStripButton_Player_BackSkip_Click);
            // 
            // toolStripButton_Player_Skip
            // 
            this.toolStripButton_Player_Skip.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Player_Skip.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_Player_Skip.Image")));
            this.toolStripButton_Player_Skip.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Player_Skip.Name = "toolStripButton_Player_Skip";
            this.toolStripButton_Player_Skip.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_Player_Skip.Text = "スキップ";
            this.toolStripButton_Player_Skip.Click += new System.EventHandler(this.toolStripButton_Player_Skip_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(6, 25);
            // 
            // bindableToolStripLabel_Player_Rate
            // 
            this.bindableToolStripLabel_Player_Rate.Name = "bindableToolStripLabel_Player_Rate";
            this.bindableToolStripLabel_Player_Rate.Size = new System.Drawing.Size(57, 22);
            this.bindableToolStripLabel_Player_Rate.Text = "速度 100%";
            // 
            // toolStripTrackBar_Player_Rate
            // 
            this.toolStripTrackBar_Player_Rate.Maximum = 200;
            this.toolStripTrackBar_Player_Rate.Minimum = 1;
            this.toolStripTrackBar_Player_Rate.Name = "toolStripTrackBar_Player_Rate";
            this.toolStripTrackBar_Player_Rate.Size = new System.Drawing.Size(204, 22);
            this.toolStripTrackBar_Player_Rate.Text = "toolStripTrackBar1";
            this.toolStripTrackBar_Player_Rate.Value = 100;
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.toolStripSeparator15.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel_Player_Tag
            // 
            this.toolStripLabel_Player_Tag.AutoToolTip = true;
            this.toolStripLabel_Player_Tag.BackColor = System.Drawing.SystemColors.Window;
            this.toolStripLabel_Player_Tag.Name = "toolStripLabel_Player_Tag";
            this.toolStripLabel_Player_Tag.Size = new System.Drawing.Size(46, 22);
            this.toolStripLabel_Player_Tag.Spring = true;
            this.toolStripLabel_Player_Tag.Text = "タグ情報";
            this.toolStripLabel_Player_Tag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripLabel_Player_Tag.MouseUp += new System.Windows.Forms.MouseEventHandler(this.toolStripLabel_Player_Tag_MouseUp);
            this.toolStripLabel_Player_Tag.DoubleClick += new System.EventHandler(this.toolStripLabel_Player_Tag_DoubleClick);
            this.toolStripLabel_Player_Tag.Click += new System.EventHandler(this.toolStripLabel_Player_Tag_Click);
            // 
            // fileListView1
            // 
            this.fileListView1.AllowColumnReorder = true;
            this.fileListView1.AllowDrop = true;
            this.fileListView1.ColumnContextMenuStrip = this.contextMenuStrip_FileListViewColumn;
            this.fileListView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fileListView1.FilterColor = System.Drawing.Color.Red;
            this.fileListView1.FilterSubColor = System.Drawing.Color.Green;
            this.fileListView1.FullRowSelect = true;
            this.fileListView1.LabelEdit = true;
            this.fileListView1.Location = new System.Drawing.Point(0, 121);
            this.fileListView1.Name = "fileListView1";
            this.fileListView1.Size = new System.Drawing.Size(835, 317);
            this.fileListView1.TabIndex = 13;
            this.fileListView1.UseCompatibleStateImageBehavior = false;
            this.fileListView1.View = System.Windows.Forms.View.Details;
            this.fileListView1.OpenFile += new System.ComponentModel.CancelEventHandler(this.fileListView1_OpenFile);
            this.fileListView1.FileInitialize += new DorteRa.Controls.FileListView.FileChangedEventHandler(this.fileListView1_FileInitialize);
            this.fileListView1.FileChanged += new DorteRa.Controls.FileListView.FileChangedEventHandler(this.fileListView1_FileChanged);
            // 
            // dataGridView2
            // 
            this.dataGridView2.AllowUserToAddRows = false;
            this.dataGridView2.AllowUserToDeleteRows = false;
            this.dataGridView2.AllowUserToResizeColumns = false;
            this.dataGridView2.AllowUserToResizeRows = false;
            this.dataGridView2.AutoGenerateColumns = false;
            this.dataGridView2.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridView2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column_Enable,
            this.Column_Title,
            this.Column_Waiting,
            this.Column_Duplicate,
            this.Column_Next,
            this.Column_Last,
            this.Column_BeginTime,
            this.Column_RecordingTime,
            this.Column_Week,
            this.Column_RecordingDate,
            this.Column_Profile,
            this.Column_Compressor,
            this.Column_Channel});
            this.dataGridView2.ContextMenuStrip = this.contextMenuStrip_Schedule;
            this.dataGridView2.DataSource = this.bindingSource2;
            this.dataGridView2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView2.Location = new System.Drawing.Point(0, 121);
            this.dataGridView2.Margin = new System.Windows.Forms.Padding(0);
            this.dataGridView2.Name = "dataGridView2";
            this.dataGridView2.RowHeadersVisible = false;
            this.dataGridView2.RowTemplate.Height = 18;
            this.dataGridView2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView2.Size = new System.Drawing.Size(835, 317);
            this.dataGridView2.TabIndex = 14;
            this.dataGridView2.Visible = false;
            this.dataGridView2.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView2_ColumnHeaderMouseClick);
            this.dataGridView2.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView2_CellContentDoubleClick);
            this.dataGridView2.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridView2_CellFormatting);
            this.dataGridView2.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView2_CellClick);
            // 
            // Column_Enable
            // 
            this.Column_Enable.DataPropertyName = "Enable";
            this.Column_Enable.HeaderText = "";
            this.Column_Enable.Name = "Column_Enable";
            this.Column_Enable.ReadOnly = true;
            this.Column_Enable.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column_Enable.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Column_Enable.Width = 20;
            // 
            // Column_Title
            // 
            this.Column_Title.DataPropertyName = "Title";
            this.Column_Title.HeaderText = "タイトル";
            this.Column_Title.Name = "Column_Title";
            this.Column_Title.ReadOnly = true;
            this.Column_Title.Width = 150;
            // 
            // Column_Waiting
            // 
            this.Column_Waiting.DataPropertyName = "Waiting";
            this.Column_Waiting.HeaderText = "実行待ち";
            this.Column_Waiting.Name = "Column_Waiting";
            this.Column_Waiting.ReadOnly = true;
            this.Column_Waiting.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column_Waiting.Width = 60;
            // 
            // Column_Duplicate
            // 
            this.Column_Duplicate.DataPropertyName = "Duplicate";
            this.Column_Duplicate.HeaderText = "重複";
            this.Column_Duplicate.Name = "Column_Duplicate";
            this.Column_Duplicate.ReadOnly = true;
            this.Column_Duplicate.Width = 60;
            // 
            // Column_Next
            // 
            this.Column_Next.DataPropertyName = "Next";
            this.Column_Next.HeaderText = "次回予定";
            this.Column_Next.Name = "Column_Next";
            this.Column_Next.ReadOnly = true;
            // 
            // Column_Last
            // 
            this.Column_Last.DataPropertyName = "Last";
            this.Column_Last.HeaderText = "前回";
            this.Column_Last.Name = "Column_Last";
            this.Column_Last.ReadOnly = true;
            // 
            // Column_BeginTime
            // 
            this.Column_BeginTime.DataPropertyName = "Begin";
            this.Column_BeginTime.HeaderText = "開始時間";
            this.Column_BeginTime.Name = "Column_BeginTime";
            this.Column_BeginTime.ReadOnly = true;
            // 
            // Column_RecordingTime
            // 
            this.Column_RecordingTime.DataPropertyName = "Length";
            this.Column_RecordingTime.HeaderText = "録音時間";
            this.Column_RecordingTime.Name = "Column_RecordingTime";
            this.Column_RecordingTime.ReadOnly = true;
            // 
            // Column_Week
            // 
            this.Column_Week.DataPropertyName = "Week";
            this.Column_Week.HeaderText = "録音曜日";
            this.Column_Week.Name = "Column_Week";
            this.Column_Week.ReadOnly = true;
            // 
            // Column_RecordingDate
            // 
            this.Column_RecordingDate.DataPropertyName = "Date";
            this.Column_RecordingDate.HeaderText = "録音日時";
            this.Column_RecordingDate.Name = "Column_RecordingDate";
            this.Column_RecordingDate.ReadOnly = true;
            // 
            // Column_Profile
            // 
            this.Column_Profile.DataPropertyName = "Profile";
            this.Column_Profile.HeaderText = "プロファイル";
            this.Column_Profile.Name = "Column_Profile";
            this.Column_Profile.ReadOnly = true;
            // 
            // Column_Compressor
            // 
            this.Column_Compressor.DataPropertyName = "Compressor";
            this.Column_Compressor.HeaderText = "コンプレッサ";
            this.Column_Compressor.Name = "Column_Compressor";
            this.Column_Compressor.ReadOnly = true;
            // 
            // Column_Channel
            // 
            this.Column_Channel.DataPropertyName = "Channel";
            this.Column_Channel.HeaderText = "チャンネル";
            this.Column_Channel.Name = "Column_Channel";
            this.Column_Channel.ReadOnly = true;
            // 
            // contextMenuStrip_AudioData
            // 
            this.contextMenuStrip_AudioData.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_AudioData_Copy,
            this.toolStripMenuItem_AudioData_Amazon,
            this.toolStripSeparator29});
            this.contextMenuStrip_AudioData.Name = "contextMenuStrip_AudioData";
            this.contextMenuStrip_AudioData.Size = new System.Drawing.Size(145, 54);
            // 
            // toolStripMenuItem_AudioData_Copy
            // 
            this.toolStripMenuItem_AudioData_Copy.Name = "toolStripMenuItem_AudioData_Copy";
            this.toolStripMenuItem_AudioData_Copy.Size = new System.Drawing.Size(144, 22);
            this.toolStripMenuItem_AudioData_Copy.Text = "コピー";
            this.toolStripMenuItem_AudioData_Copy.Click += new System.EventHandler(this.toolStripMenuItem_AudioData_Copy_Click);
            // 
            // toolStripMenuItem_AudioData_Amazon
            // 
            this.toolStripMenuItem_AudioData_Amazon.Name = "toolStripMenuItem_AudioData_Amazon";
            this.toolStripMenuItem_AudioData_Amazon.Size = new System.Drawing.Size(144, 22);
            this.toolStripMenuItem_AudioData_Amazon.Text = "Amazonで検索";
            this.toolStripMenuItem_AudioData_Amazon.Click += new System.EventHandler(this.toolStripMenuItem_AudioData_Amazon_Click);
            // 
            // toolStripSeparator29
            // 
            this.toolStripSeparator29.Name = "toolStripSeparator29";
            this.toolStripSeparator29.Size = new System.Drawing.Size(141, 6);
            // 
            // timer2
            // 
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(835, 510);
            this.Controls.Add(this.dataGridView2);
            this.Controls.Add(this.fileListView1);
            this.Controls.Add(this.toolStrip5);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.toolStrip4);
            this.Controls.Add(this.toolStrip3);
            this.Controls.Add(this.toolStrip2);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(600, 300);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.contextMenuStrip_TaskTray.ResumeLayout(false);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.contextMenuStrip_Schedule.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource2)).EndInit();
            this.toolStrip4.ResumeLayout(false);
            this.toolStrip4.PerformLayout();
            this.contextMenuStrip_FileListViewColumn.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.contextMenuStrip_CurrentProgram.ResumeLayout(false);
            this.toolStrip5.ResumeLayout(false);
            this.toolStrip5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
            this.contextMenuStrip_AudioData.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
