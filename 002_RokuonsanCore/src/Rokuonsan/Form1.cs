using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Web.UI;


using RokuonsanCore;
using DorteRa.Core.Radio;

#if SEPARATE_PROGRAM
using DorteRa.RokuonsanComponent;
#endif

namespace Rokuonsan {
	/// <summary>
	/// Rokuonsanのメインウィンドウ
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form {
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_File;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Cloce;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Tool;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Option;
		private System.Windows.Forms.ToolStripMenuItem ヘルプToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Version;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private DorteRa.Controls.ToolStripButtonEx toolStripButton_Rec;
		private System.Windows.Forms.ToolStripButton toolStripButton_Helpe;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private DorteRa.Controls.ToolStripStatusLabelEx toolStripStatusLabel_RecTime;
		private DorteRa.Controls.ToolStripButtonEx toolStripButton_RecStop;
		private System.Windows.Forms.Timer timer1;
		private DorteRa.Controls.ToolStripStatusLabelEx toolStripStatusLabel_State;
		private System.Windows.Forms.NotifyIcon notifyIcon1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip_TaskTray;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TaskTray_Quit;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
		private DorteRa.Controls.ToolStripStatusLabelEx toolStripStatusLabel_Device;
		private DorteRa.Controls.ToolStripButtonEx toolStripButton_View;
		private System.Windows.Forms.ToolStrip toolStrip2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
		private System.Windows.Forms.ToolStripButton toolStripButton_SaveGraph;
		private DorteRa.Controls.ToolStripButtonEx toolStripButton_TimerRec;
		private System.Windows.Forms.ToolStrip toolStrip3;
		private DorteRa.Controls.ToolStripComboBoxEx toolStripComboBox_Channel;
		private DorteRa.Controls.ToolStripTrackBar toolStripTrackBar_Channel;
		private DorteRa.Controls.ToolStripComboBoxEx toolStripComboBox_ProfileList;
		private DorteRa.Controls.ToolStripButtonEx toolStripButton_ProfileEdit;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
		private System.Windows.Forms.ToolStripLabel toolStripLabel2;
		private DorteRa.Controls.ToolStripButtonEx toolStripButton_CompressorEdit;
		private DorteRa.Controls.ToolStripComboBoxEx toolStripComboBox_Compressor;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
		private DorteRa.Controls.ToolStripLabelEx toolStripLabel_Volume;
		private DorteRa.Controls.ToolStripTrackBar toolStripTrackBar_Volume;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TaskTray_Preview;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TaskTray_Option;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1_TaskTray_Rec;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TaskTray_TimerRec;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TaskTray_RecStop;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TaskTray_Channel;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TaskTray_Profile;
		private DorteRa.Controls.IconResourceComponent iconResourceComponent_Red;
		private DorteRa.Controls.IconResourceComponent iconResourceComponent_Orange;
		private DorteRa.Controls.IconResourceComponent iconResourceComponent_Green;
		private DorteRa.Controls.IconResourceComponent iconResourceComponent_Yellow;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip_Schedule;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_AddSchedule;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_EditSchedule;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_DeleteSchedule;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton toolStripButton_AddSchedule;
		private System.Windows.Forms.BindingSource bindingSource2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TaskTray_Schedule;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Audio;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Mono;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Stereo;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Language1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Language2;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Language3;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TaskTray_VolumeUp;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TaskTray_VolumeDown;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ScheduleAction;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ScheduleAction_Non;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ScheduleAction_Shutdown;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ScheduleAction_Suspend;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ScheduleAction_Hibernate;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ScheduleAction_Close;
		private System.Windows.Forms.ToolStripButton toolStripButton_Server;
		private DorteRa.Controls.ToolStripButtonEx toolStripButton_TagRec;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TaskTray_TagRec;
		private System.Windows.Forms.ToolStrip toolStrip4;
		private DorteRa.Controls.ToolStripTrackBar toolStripTrackBar_Player_SeekBar;
		private DorteRa.Controls.ToolStripLabelEx toolStripLabel_Player_Time;
		private System.Windows.Forms.ToolStripLabel toolStripLabel3;
		private DorteRa.Controls.ToolStripLabelEx toolStripLabel_Player_Time_End;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TaskTray_Player_Play;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TaskTray_Player_Pause;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TaskTray_Player_Skip;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TaskTray_Player_Stop;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_AutoCreate_AudioInputDeviceProfile;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_AutoCreate_AudioCaptureDeviceProfile;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ShowFolder;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TaskTray_ScheduleAction;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TaskTray_ScheduleAction_Non;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TaskTray_ScheduleAction_Close;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TaskTray_ScheduleAction_Shutdown;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TaskTray_ScheduleAction_Suspend;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TaskTray_ScheduleAction_Hibernate;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_OutputDevice;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_OutputDevice_Default;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator19;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TaskTray_Player_BeginPlay;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TaskTray_Player_MaxPlay;
		private System.Windows.Forms.ToolStripButton toolStripButton_Bnagumi;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator20;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TaskTray_Bangumi;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_PlayedFiles;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_RecordedFiles;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator17;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator18;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TaskTray_PlayedFiles;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TaskTray_RecordedFiles;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator21;
		private DorteRa.Controls.ToolStripButtonEx bindableToolStripButton_ChannelPrev;
		private DorteRa.Controls.ToolStripButtonEx bindableToolStripButton_ChannelNext;
		private DorteRa.Controls.ToolStripButtonEx toolStripButton_ChannelEdit;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator22;
		private DorteRa.Controls.ToolStripDropDownButtonEx toolStripDropDownButton_AudioMode;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_AudioMode_Monaural;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_AudioMode_Stereo;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator23;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_AudioMode_Language1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_AudioMode_Language2;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_AudioMode_Language3;
		private DorteRa.Controls.ToolStripStatusLabelEx toolStripStatusLabel_CurrentProgram;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip_CurrentProgram;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_CurrentProgram_Recoding;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_CurrentProgram_Copy;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_CurrentProgram_Open;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ExternalToo;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_RecordingDirectory;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_SetRecordingDirectory;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ShowRecordingDirectory;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator24;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_EnableSchedule;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_OutputRecordingDevice;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_OutputRecordingDevice_Default;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator25;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_AllOutputDevice;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_AllOutputDevice_Default;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator26;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator27;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip_FileListViewColumn;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_FileListViewColumn_Add;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_FileListViewColumn_Edit;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_FileListViewColumn_Delete;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator28;
		private System.Windows.Forms.ToolStrip toolStrip5;
		private DorteRa.Controls.ToolStripButtonEx toolStripButton_Player_Play;
		private DorteRa.Controls.ToolStripButtonEx toolStripButton_Player_Stop;
		private DorteRa.Controls.ToolStripButtonEx toolStripButton_Player_Pause;
		private DorteRa.Controls.ToolStripButtonEx toolStripButton_Player_BackSkip;
		private DorteRa.Controls.ToolStripButtonEx toolStripButton_Player_Skip;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
		private DorteRa.Controls.ToolStripLabelEx bindableToolStripLabel_Player_Rate;
		private DorteRa.Controls.ToolStripTrackBar toolStripTrackBar_Player_Rate;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
		private DorteRa.Controls.ToolStripLabelEx toolStripLabel_Player_Tag;
		private DorteRa.Controls.FileListView fileListView1;
		private System.Windows.Forms.DataGridView dataGridView2;
		private System.Windows.Forms.DataGridViewCheckBoxColumn Column_Enable;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_Title;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_Waiting;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_Duplicate;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_Next;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_Last;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_BeginTime;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_RecordingTime;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_Week;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_RecordingDate;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_Profile;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_Compressor;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_Channel;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip_AudioData;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_AudioData_Copy;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_AudioData_Amazon;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator29;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_LeveMeter;
		private System.Windows.Forms.Timer timer2;
		private DorteRa.Controls.ToolStripTextBoxEx toolStripTextBoxEx_FileListFilter;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_KeyBind;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TaskTray_MainWindow;
		private DorteRa.Controls.ToolStripButtonEx toolStripButton_ChannelMode;
		private DorteRa.Controls.ToolStripDropDownButtonEx toolStripDropDownButton_Channel;
		private DorteRa.Controls.ToolStripDropDownButtonEx toolStripDropDownButton_Device;
		private DorteRa.Controls.ToolStripButtonEx toolStripButton_AllRecStop;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator30;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TaskTray_AllRecStop;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator31;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_IncidentalFileMove;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// DorteRa.Core.Radio.RadioWindowオブジェクト
		/// </summary>
		private DorteRa.Core.Radio.RadioWindow _radioWindow;
		
		/// <summary>
		/// RokuonsanScheduler
		/// </summary>
		private RokuonsanScheduler _scheduler;

		/// <summary>
		/// RokuonsanModel
		/// </summary>
		private RokuonsanCore.RokuonsanModel _model;

		/// <summary>
		/// アイコン
		/// </summary>
		private System.Drawing.Icon _appIcon;

		private bool _suspendSeek;

		/// <summary>
		/// 終了前、側ウィンドウを閉じた時の確認メッセージの表示を抑制するフラグ
		/// </summary>
		private bool _menuCloseFlag;

		private System.Windows.Forms.MenuItem _fileListViewMenuItem_ExternalTool;

		private DorteRa.Core.KeyBindManager _keyBindManager;

		private IRadioProgramGeterPlugin[] _geterPlugin;

		/// <summary>
		/// Form1を初期化します。
		/// </summary>
		public Form1() {
			// このパッドは、Windows フォーム デザイナに必要です。
			InitializeComponent();

			if (this.DesignMode) return;
			Init();
		}

		/// <summary>
		/// コンポーネントを破棄します。
		/// </summary>
		private void DisposeComponents() {
			if (components != null) {
				components.Dispose();
			}
		}

	}
}
