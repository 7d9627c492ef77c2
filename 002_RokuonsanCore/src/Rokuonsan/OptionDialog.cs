/*
 * Copies the current options from MySettings.Instance and from the model's Capture and Player into
 * the controls. Each combo box is filled so that an item's index equals an enum value. Media-file
 * play modes are edited in a separate BindingList of copies that is bound to the grid. When the
 * form closes with DialogResult.OK, the FormClosing handler first checks the file name macros and
 * extensions. If the input is invalid, it cancels the close and reports the error. Otherwise it
 * writes the controls back to settings, model and scheduler, while any other result leaves them
 * untouched.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using RokuonsanCore;

namespace Rokuonsan
{
	/// <summary>
	/// オプションを設定するフォーム
	/// </summary>
	/// <remarks>OKボタンで閉じた時だけ、設定を<see cref="MySettings"/>とモデル、スケジューラーに反映します。</remarks>
	public partial class OptionDialog : Form
	{
		/// <summary>
		/// 再生方法の選択肢
		/// </summary>
		private class PlayModeItem
		{
			/// <summary>
			/// Value is what the grid cell stores (ValueMember) and Name is the text it shows
			/// (DisplayMember), so a cell holding RecordingPlay is displayed as its Name.
			/// </summary>
			public RokuonsanPlayMode Value { get; private set; }
			public string Name { get; private set; }

			public PlayModeItem(RokuonsanPlayMode value, string name)
			{
				Value = value;
				Name = name;
			}
		}

		/// <summary>
		/// ルオンさんのモデル
		/// </summary>
		private RokuonsanModel _model;
		/// <summary>
		/// 予約録音のスケジューラー
		/// </summary>
		private RokuonsanScheduler _scheduler;
		/// <summary>
		/// 編集中の再生方法の一覧
		/// </summary>
		private BindingList<RokuonsanModelMediaFilePlayMode> _mediaFilePlayModes = new BindingList<RokuonsanModelMediaFilePlayMode>();

		/// <summary>
		/// <see cref="OptionDialog"/>の初期化を行います。
		/// </summary>
		/// <param name="model">ルオンさんのモデル</param>
		/// <param name="scheduler">予約録音のスケジューラー</param>
		/// <exception cref="ArgumentNullException">model、schedulerの値が<c>null</c>です。</exception>
		public OptionDialog(RokuonsanModel model, RokuonsanScheduler scheduler)
		{
			// Both arguments are checked before InitializeComponent, so a null argument fails
			// before any control is created.
			if (model == null)
			{
				throw new ArgumentNullException("model");
			}
			if (scheduler == null)
			{
				throw new ArgumentNullException("scheduler");
			}

			_model = model;
			_scheduler = scheduler;

			// InitializeComponent must run first because every following line fills controls it
			// creates.
			this.InitializeComponent();

			// 選択肢の並びは列挙型の値の順
			this.comboBox_StartupPreviewResumeMode.Items.AddRange(new object[] { "前回の状態に戻す", "プレビューしない", "プレビューする" });
			// SelectedIndex is cast straight to and from the enums here and in FormClosing, so
			// each list must follow the enum's numeric order; a new enum member needs its text
			// added at the matching position.
			this.comboBox_SuspendPreviewResumeMode.Items.AddRange(new object[] { "スリープ前の状態に戻す", "プレビューしない", "プレビューする" });
			this.comboBox_DeviceChangePreview.Items.AddRange(new object[] { "プレビューを止める", "変更後のデバイスでプレビューを続ける", "変更前のデバイスのプレビューを続ける" });
			this.comboBox_AutoSetScheduleActionSuspend.Items.AddRange(new object[] { "終了後アクションを変えない", "終了後アクションをサスペンドにする", "終了後アクションを休止状態にする" });

			// ValueType tells the column that cells hold RokuonsanPlayMode values, so the enum in
			// the bound PlayMode property is matched against each PlayModeItem.Value.
			this.Column_PlayMode.DataSource = new PlayModeItem[] {
				new PlayModeItem(RokuonsanPlayMode.DefaultPlay, "通常の再生"),
				new PlayModeItem(RokuonsanPlayMode.External, "外部のプレーヤーで再生"),
				new PlayModeItem(RokuonsanPlayMode.RecordingPlay, "録音中のファイルも再生出来る再生") };
			this.Column_PlayMode.DisplayMember = "Name";
			this.Column_PlayMode.ValueMember = "Value";
			this.Column_PlayMode.ValueType = typeof(RokuonsanPlayMode);

			var settings = MySettings.Instance;

			// 全般
			this.checkBox_CloseButtonMinimum.Checked = settings.CloseButtonMinimum;
			this.checkBox_SaveFileFilterText.Checked = settings.SaveFileFilterText;
			this.checkBox_GuardPreviewSuspend.Checked = settings.GuardPreviewSuspend;
			// Some options come from MySettings and others from the model's Capture or Player;
			// FormClosing writes each control back to the same place it was read from here.
			this.checkBox_GraphErrorStop.Checked = _model.Capture.GraphErrorStop;
			this.comboBox_StartupPreviewResumeMode.SelectedIndex = (int)settings.StartupPreviewResumeMode;
			this.comboBox_SuspendPreviewResumeMode.SelectedIndex = (int)settings.SuspendPreviewResumeMode;
			this.comboBox_DeviceChangePreview.SelectedIndex = (int)_model.Capture.DeviceChangePreview;
			// NumericUpDown.Value throws ArgumentOutOfRangeException if a stored value lies
			// outside the control's Minimum–Maximum range.
			this.numericUpDown_MaxLogCount.Value = _model.MaxLogCount;

			// 録音
			this.textBox_FileNameMacro.Text = settings.FileNameMacro;
			this.textBox_ScheduleFileNameMacro.Text = settings.ScheduleFileNameMacro;
			this.numericUpDown_MaxFileNameLength.Value = _model.Capture.MaxFileNameLength;
			this.numericUpDown_TimerMargin.Value = settings.TimerMargin;
			this.numericUpDown_SuspendMargin.Value = settings.SuspendMargin;
			this.checkBox_TimerPopup.Checked = settings.TimerPopup;
			this.checkBox_DuplicateScheduleWarning.Checked = settings.DuplicateScheduleWarning;

			// 終了後アクション
			this.checkBox_SaveScheduleAction.Checked = settings.SaveScheduleAction;
			this.checkBox_AutoSetScheduleActionShutdown.Checked = settings.AutoSetScheduleActionShutdown;
			this.comboBox_AutoSetScheduleActionSuspend.SelectedIndex = (int)settings.AutoSetScheduleActionSuspend;
			this.numericUpDown_ScheduleActionWaitSecond.Value = settings.ScheduleActionWaitSecond;

			// 再生
			this.numericUpDown_SkipSecond.Value = settings.SkipSecond;
			this.numericUpDown_ReadWaitSecond.Value = _model.Player.ReadWaitSecond;
			this.checkBox_NotLogCompletePlayedFile.Checked = _model.Player.NotLogCompletePlayedFile;
			// 編集はコピーに対して行い、OKの時だけモデルに戻す
			foreach (RokuonsanModelMediaFilePlayMode mode in _model.Player.MediaFilePlayModes)
			{
				// New objects are created so that grid edits, added rows and deleted rows stay out
				// of the model's list until OK.
				_mediaFilePlayModes.Add(new RokuonsanModelMediaFilePlayMode(mode.Extension, mode.PlayMode));
			}
			// With AutoGenerateColumns off, only the columns declared on the grid appear, instead
			// of one per public property of the bound type.
			this.dataGridView_MediaFilePlayModes.AutoGenerateColumns = false;
			this.dataGridView_MediaFilePlayModes.DataSource = _mediaFilePlayModes;

			// iTunes
			this.checkBox_AddiTunes.Checked = _model.Capture.AddiTunesPlayList;
			this.textBox_DefaultPlayListName.Text = _model.Capture.DefaultiTunesPlayListName;
			// Each check box tests one flag bit, so for example iTunesTag = Title | Genre checks
			// only the title and genre boxes.
			this.checkBox_TitleToPlayList.Checked = (_model.Capture.iTunesTag & iTunesRegisterTag.Title) == iTunesRegisterTag.Title;
			this.checkBox_AlbumToPlayList.Checked = (_model.Capture.iTunesTag & iTunesRegisterTag.Album) == iTunesRegisterTag.Album;
			this.checkBox_ArtistToPlayList.Checked = (_model.Capture.iTunesTag & iTunesRegisterTag.Artist) == iTunesRegisterTag.Artist;
			this.checkBox_GenreToPlayList.Checked = (_model.Capture.iTunesTag & iTunesRegisterTag.Genre) == iTunesRegisterTag.Genre;
		}

		#region Event

		/// <summary>
		/// フォームが閉じられる前に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		/// <exception cref="RokuonsanFormException">入力した情報が不正です。</exception>
		private void OptionDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			// OKボタンなら
			if (this.DialogResult != DialogResult.OK)
			{
				// Nothing has been written yet, so any result other than OK, such as Cancel,
				// discards every edit.
				return;
			}

			try
			{
				// Only null or empty text is rejected; a macro consisting of spaces passes this
				// check.
				if (string.IsNullOrEmpty(this.textBox_FileNameMacro.Text) || string.IsNullOrEmpty(this.textBox_ScheduleFileNameMacro.Text))
				{
					throw new RokuonsanFormException("ファイル名を入力してください。");
				}
				foreach (RokuonsanModelMediaFilePlayMode mode in _mediaFilePlayModes)
				{
					// One row without an extension is enough to block the whole save.
					if (string.IsNullOrEmpty(mode.Extension))
					{
						throw new RokuonsanFormException("再生するファイルの拡張子を入力してください。");
					}
				}
			}
			catch (RokuonsanFormException ex)
			{
				// FormClosing から投げると Mono ではダイアログが閉じられなくなるので、ここで知らせる
				e.Cancel = true;
				// Setting Cancel keeps the dialog open with its edits so the user can correct
				// them. The return stops before any value is written, so a failed check changes
				// nothing.
				MySettings.MyThreadException(ex, true);
				return;
			}

			// The writes below run only after both checks have passed.
			var settings = MySettings.Instance;

			// 全般
			settings.CloseButtonMinimum = this.checkBox_CloseButtonMinimum.Checked;
			settings.SaveFileFilterText = this.checkBox_SaveFileFilterText.Checked;
			settings.GuardPreviewSuspend = this.checkBox_GuardPreviewSuspend.Checked;
			_model.Capture.GraphErrorStop = this.checkBox_GraphErrorStop.Checked;
			// These casts reverse the constructor's index mapping, so for example index 1 becomes
			// the enum member whose value is 1.
			settings.StartupPreviewResumeMode = (PreviewResumeMode)this.comboBox_StartupPreviewResumeMode.SelectedIndex;
			settings.SuspendPreviewResumeMode = (PreviewResumeMode)this.comboBox_SuspendPreviewResumeMode.SelectedIndex;
			_model.Capture.DeviceChangePreview = (DeviceChangePreviewMode)this.comboBox_DeviceChangePreview.SelectedIndex;
			// The (int) cast drops any fractional part of the decimal Value.
			_model.MaxLogCount = (int)this.numericUpDown_MaxLogCount.Value;

			// 録音
			settings.FileNameMacro = this.textBox_FileNameMacro.Text;
			settings.ScheduleFileNameMacro = this.textBox_ScheduleFileNameMacro.Text;
			_model.Capture.MaxFileNameLength = (int)this.numericUpDown_MaxFileNameLength.Value;
			settings.TimerMargin = (int)this.numericUpDown_TimerMargin.Value;
			settings.SuspendMargin = (int)this.numericUpDown_SuspendMargin.Value;
			settings.TimerPopup = this.checkBox_TimerPopup.Checked;
			settings.DuplicateScheduleWarning = this.checkBox_DuplicateScheduleWarning.Checked;
			// スケジューラーの余裕時間は録音タイマーと同じ秒数
			_scheduler.Margin = TimeSpan.FromSeconds(settings.TimerMargin);
			_scheduler.SuspendMargin = TimeSpan.FromSeconds(settings.SuspendMargin);

			// 終了後アクション
			settings.SaveScheduleAction = this.checkBox_SaveScheduleAction.Checked;
			settings.AutoSetScheduleActionShutdown = this.checkBox_AutoSetScheduleActionShutdown.Checked;
			settings.AutoSetScheduleActionSuspend = (AutoSetScheduleActionSuspendMode)this.comboBox_AutoSetScheduleActionSuspend.SelectedIndex;
			settings.ScheduleActionWaitSecond = (int)this.numericUpDown_ScheduleActionWaitSecond.Value;

			// 再生
			settings.SkipSecond = (int)this.numericUpDown_SkipSecond.Value;
			_model.Player.ReadWaitSecond = (int)this.numericUpDown_ReadWaitSecond.Value;
			_model.Player.NotLogCompletePlayedFile = this.checkBox_NotLogCompletePlayedFile.Checked;
			// Clear followed by AddRange replaces the model's list with the edited copies. The
			// grid's own objects become the model's entries from this point on.
			_model.Player.MediaFilePlayModes.Clear();
			_model.Player.MediaFilePlayModes.AddRange(_mediaFilePlayModes);

			// iTunes
			_model.Capture.AddiTunesPlayList = this.checkBox_AddiTunes.Checked;
			_model.Capture.DefaultiTunesPlayListName = this.textBox_DefaultPlayListName.Text;
			// Starts from Non and ORs in one flag per checked box. For example, Title and Artist
			// checked gives Title | Artist, and no box checked leaves Non.
			iTunesRegisterTag tag = iTunesRegisterTag.Non;
			tag |= this.checkBox_TitleToPlayList.Checked ? iTunesRegisterTag.Title : iTunesRegisterTag.Non;
			tag |= this.checkBox_AlbumToPlayList.Checked ? iTunesRegisterTag.Album : iTunesRegisterTag.Non;
			tag |= this.checkBox_ArtistToPlayList.Checked ? iTunesRegisterTag.Artist : iTunesRegisterTag.Non;
			tag |= this.checkBox_GenreToPlayList.Checked ? iTunesRegisterTag.Genre : iTunesRegisterTag.Non;
			_model.Capture.iTunesTag = tag;
		}

		#endregion
	}
}
