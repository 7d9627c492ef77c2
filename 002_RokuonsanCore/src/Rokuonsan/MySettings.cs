/*
 * Holds the application's user settings as a single cached instance, together with static file
 * paths, addresses and exception-handling helpers. On first access, Instance loads the object with
 * SettingSerializer from settings.xml in the startup folder and keeps it for later calls. The
 * constructor supplies the defaults: window geometry, file-list columns, file-naming macros, media
 * play modes and key bindings. SaveDirectory and ViewDirectory store null when given their
 * fallback value, so the fallback is recomputed on each read. MyThreadException decides whether an
 * exception lets the program continue; on an unexpected one it sets ExceptionExit and shuts the
 * application down.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using DorteRa.Core;
using RokuonsanCore;
using System.Xml.Serialization;
using System.Reflection;


namespace Rokuonsan
{
    /// <summary>
    /// アプリケーションの設定を保持します。
    /// </summary>
    public class MySettings
    {
        /// <summary>
        /// Backing fields for the public properties below. Only _saveDirectory and _viewDirectory
        /// use null or empty to mean "use the computed fallback"; the other fields hold their
        /// values as given.
        /// </summary>
        private FormSetting _mainFormSetting;
        private FormSetting _radioFormSetting;
        private SortOrder _fileSortOrder;
        private int _fileSortColumnIndex;
        private bool _showFolder;
        private bool _saveFileFilterText;
        private string _fileFilterText;
        private string _saveDirectory;
        private string _viewDirectory;
        private ColumnSetting[] _columnSettings;
        private bool _incidentalFileMove;
        private bool _closeButtonMinimum;
        private bool _showNextProgram;
        private PlayAudioInfoType _playAudioInfo;
        private int _skipSecond;
        private int _timerMargin;
        private int _suspendMargin;
        private bool _timerPopup;
        private bool _duplicateScheduleWarning;
        private bool _saveScheduleAction;
        private bool _autoSetScheduleActionShutdown;
        private AutoSetScheduleActionSuspendMode _autoSetScheduleActionSuspend;
        private string _fileNameMacro;
        private string _scheduleFileNameMacro;
        private int _scheduleActionWaitSecond;
        private bool _guardPreviewSuspend;
        private PreviewResumeMode _startupPreviewResumeMode;
        private PreviewResumeMode _suspendPreviewResumeMode;
        private bool _isPreview;
        private int _volume;
        private double _rate;
        private string _outputDevice;
        private string _outputRecordingDevice;
        private string[] _playedFiles;
        private string[] _recordedFiles;
        private int _maxLogCount;
        private bool _notLogCompletePlayedFile;
        private int _readWaitSecond;
        private RokuonsanModelMediaFilePlayMode[] _mediaFilePlayModes;
        private ScheduleCompleteAction _scheduleCompleteAction;
        private int _maxFileNameLength;
        private bool _graphErrorStop;
        private DeviceChangePreviewMode _deviceChangePreview;
        private bool _addiTunes;
        private string _defaultPlayListName;
        private bool _titleToPlayList;
        private bool _albumToPlayList;
        private bool _artistToPlayList;
        private bool _genreToPlayList;
        private int _radioViewItemWidth;
        private int _radioViewItemHeight;
        /// <summary>
        /// Not serialized directly; RecordingTimerTime reads and writes this value as a count of
        /// milliseconds.
        /// </summary>
        private TimeSpan _recordingTimerTimeSpan;
        private bool _recordingTimerAutoStart;
        private bool _recordingTimerAutoStop;
        private string _version;
        private bool _firstStart;
        private KeyBindSetting[] _keyBindSettings;




        public FormSetting MainFormSetting{get{return _mainFormSetting; } set { _mainFormSetting = value; }}

        public FormSetting RadioFormSetting { get { return _radioFormSetting; } set { _radioFormSetting = value; } }

        /// <summary>
        /// ソートの方向を取得または設定します。
        /// </summary>
        public SortOrder FileSortOrder { get { return _fileSortOrder; } set { _fileSortOrder = value; } }
        /// <summary>
        /// ソートする列を取得または設定します。
        /// </summary>
        public int FileSortColumnIndex { get { return _fileSortColumnIndex; } set { _fileSortColumnIndex = value; } }
        /// <summary>
        /// フォルダを表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowFolder { get { return _showFolder; } set { _showFolder = value; } }
        /// <summary>
        /// ファイルのフィルタの文字列を保存するかどうかを取得または設定します。
        /// </summary>
        public bool SaveFileFilterText { get { return _saveFileFilterText; } set { _saveFileFilterText = value; } }
        /// <summary>
        /// ファイルのフィルタの文字列を取得または設定します。
        /// </summary>
        public string FileFilterText { get { return _fileFilterText; } set { _fileFilterText = value; } }
        /// <summary>
        /// 保存ディレクトリを取得または設定します。
        /// </summary>
        public string SaveDirectory
        {
            // A null or empty stored value means the default folder is used. The default is
            // rebuilt from the user name and SettingsDirectory on every read.
            get
            {
                if (string.IsNullOrEmpty(_saveDirectory))
                {
                    return DefaultSaveDirectory;
                }
                else
                {
                    return _saveDirectory;
                }
            }
            set
            {
                // A value equal to the default, ignoring case, is stored as null so that it keeps
                // tracking DefaultSaveDirectory. For example, assigning the default path in
                // different casing clears the field, and the getter still returns the default.
                // Null or empty is stored as given, and also reads back as the default.
                if((!string.IsNullOrEmpty(value)) &&  value.ToLower() == DefaultSaveDirectory.ToLower())
                {
                    _saveDirectory = null;
                }else
                {
                    _saveDirectory = value;
                }
               
            }
        }

        /// <summary>
        /// Builds a folder path from the login name inside SettingsDirectory. Each character that
        /// is invalid in a file name becomes '_', so a user name of "a:b" gives
        /// SettingsDirectory\a_b.
        /// </summary>
        public static string DefaultSaveDirectory
        {
            get
            {
                string uname = System.Environment.UserName;
                foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                {
                    uname = uname.Replace(c, '_');
                }
                return System.IO.Path.Combine(SettingsDirectory, uname);
            }
        }


        /// <summary>
        /// 閲覧ディレクトリを取得または設定します。
        /// </summary>
        public string ViewDirectory
        {
            // Falls back to SaveDirectory, which may itself fall back to DefaultSaveDirectory. An
            // unset ViewDirectory therefore follows both of those.
            get
            {
                if (string.IsNullOrEmpty(_viewDirectory))
                {
                    return SaveDirectory;
                }
                else
                {
                    return _viewDirectory;
                }
            }
            set
            {
                // The comparison uses the current SaveDirectory, so the stored result depends on
                // SaveDirectory having been assigned first. A view folder equal to the save
                // folder, ignoring case, is stored as null and keeps following it.
                if ((!string.IsNullOrEmpty(value)) && value.ToLower() == SaveDirectory.ToLower())
                {
                    _viewDirectory = null;
                }
                else
                {
                    _viewDirectory = value;
                }
            }
        }
        /// <summary>
        /// 列設定をシリアル化するための配列を取得または設定します。
        /// </summary>
        public ColumnSetting[] ColumnSettings { get { return _columnSettings; } set { _columnSettings = value; } }
        /// <summary>
        /// 付随するファイルも移動するかどうかを取得または設定します。
        /// </summary>
        public bool IncidentalFileMove { get { return _incidentalFileMove; } set { _incidentalFileMove = value; } }
        /// <summary>
        /// 閉じるボタンで最小化するかどうかを取得または設定します。
        /// </summary>
        public bool CloseButtonMinimum { get { return _closeButtonMinimum; } set { _closeButtonMinimum = value; } }
        /// <summary>
        /// 次の番組を表示するかどうかを取得または設定します。
        /// </summary>
        public bool ShowNextProgram { get { return _showNextProgram; } set { _showNextProgram = value; } }
        /// <summary>
        /// プレビューの情報に Title,FileName の何れを使用するを取得または設定します。
        /// </summary>
        public PlayAudioInfoType PlayAudioInfo { get { return _playAudioInfo; } set { _playAudioInfo = value; } }
        /// <summary>
        /// プレビューの早送り秒数を取得または設定します。
        /// </summary>
        public int SkipSecond { get { return _skipSecond; } set { _skipSecond = value; } }
        /// <summary>
        /// 録音タイマーの余裕時間を取得または設定します。
        /// </summary>
        public int TimerMargin { get { return _timerMargin; } set { _timerMargin = value; } }
        /// <summary>
        /// 重複した番組予約をした場合に警告するかどうかを取得または設定します。
        /// </summary>
        public bool DuplicateScheduleWarning { get { return _duplicateScheduleWarning; } set { _duplicateScheduleWarning = value; } }
        /// <summary>
        /// サスペンドの余裕時間を取得または設定します。
        /// </summary>
        public int SuspendMargin { get { return _suspendMargin; } set { _suspendMargin = value; } }
        /// <summary>
        /// タイマーのポップアップを行うかどうかを取得または設定します。
        /// </summary>
        public bool TimerPopup { get { return _timerPopup; } set { _timerPopup = value; } }
        /// <summary>
        /// スケジュール実行アクションを保存するかどうかを取得または設定します。
        /// </summary>
        public bool SaveScheduleAction { get { return _saveScheduleAction; } set { _saveScheduleAction = value; } }
        /// <summary>
        /// スケジュール実行アクションに自動的にシャットダウンを設定するかどうかを取得または設定します。
        /// </summary>
        public bool AutoSetScheduleActionShutdown { get { return _autoSetScheduleActionShutdown; } set { _autoSetScheduleActionShutdown = value; } }
        /// <summary>
        /// スケジュール実行アクションに自動的に設定するサスペンドの種類を取得または設定します。
        /// </summary>
        public AutoSetScheduleActionSuspendMode AutoSetScheduleActionSuspend { get { return _autoSetScheduleActionSuspend; } set { _autoSetScheduleActionSuspend = value; } }
        /// <summary>
        /// 命名規則を取得または設定します。
        /// </summary>
        public string FileNameMacro { get { return _fileNameMacro; } set { _fileNameMacro = value; } }
        /// <summary>
        /// スケジュール録音用の命名規則を取得または設定します。
        /// </summary>
        public string ScheduleFileNameMacro { get { return _scheduleFileNameMacro; } set { _scheduleFileNameMacro = value; } }
        /// <summary>
        /// スケジュール実行アクションの待ち秒を取得または設定します。
        /// </summary>
        public int ScheduleActionWaitSecond { get { return _scheduleActionWaitSecond; } set { _scheduleActionWaitSecond = value; } }
        /// <summary>
        /// プレビュー中のサスペンドを防止するかどうかを取得または設定します。
        /// </summary>
        public bool GuardPreviewSuspend { get { return _guardPreviewSuspend; } set { _guardPreviewSuspend = value; } }
        /// <summary>
        /// 起動時にプレビュー再開をするか選択するかを取得または設定します。
        /// </summary>
        public PreviewResumeMode StartupPreviewResumeMode { get { return _startupPreviewResumeMode; } set { _startupPreviewResumeMode = value; } }
        /// <summary>
        /// スリープ復帰時にプレビュー再開をするか選択するかを取得または設定します。
        /// </summary>
        public PreviewResumeMode SuspendPreviewResumeMode { get { return _suspendPreviewResumeMode; } set { _suspendPreviewResumeMode = value; } }

        public bool IsPreview { get { return _isPreview; } set { _isPreview = value; } }

        public int Volume { get { return _volume; } set { _volume = value; } }

        public double Rate { get { return _rate; } set { _rate = value; } }

        public string OutputDevice { get { return _outputDevice; } set { _outputDevice = value; } }

        public string OutputRecordingDevice { get { return _outputRecordingDevice; } set { _outputRecordingDevice = value; } }

        public string[] PlayedFiles { get { return _playedFiles; } set { _playedFiles = value; } }
        public string[] RecordedFiles { get { return _recordedFiles; } set { _recordedFiles = value; } }
        /// <summary>
        /// The setter writes only when the value differs from the current one, so assigning the
        /// same count has no effect.
        /// </summary>
        public int MaxLogCount { get { return _maxLogCount; } set { if (value != MaxLogCount) { _maxLogCount = value; } } }

        public bool NotLogCompletePlayedFile { get { return _notLogCompletePlayedFile; } set { if (_notLogCompletePlayedFile != value) { _notLogCompletePlayedFile = value; } } }

        public int ReadWaitSecond { get { return _readWaitSecond; } set { _readWaitSecond = value; } }

        public RokuonsanModelMediaFilePlayMode[] MediaFilePlayModes { get { return _mediaFilePlayModes; } set { _mediaFilePlayModes = value; } }

        public ScheduleCompleteAction ScheduleCompleteAction { get { return _scheduleCompleteAction; } set { _scheduleCompleteAction = value; } }

        public int MaxFileNameLength { get { return _maxFileNameLength; } set { _maxFileNameLength = value; } }


        /// <summary>
        /// As with the other compare-before-write setters, assigning an equal value leaves the
        /// field untouched.
        /// </summary>
        public bool GraphErrorStop { get { return _graphErrorStop; } set { if (_graphErrorStop != value) { _graphErrorStop = value; } } }

        public DeviceChangePreviewMode DeviceChangePreview { get { return _deviceChangePreview; } set { if (value != DeviceChangePreview) { _deviceChangePreview = value; } } }

        public bool AddiTunes { get { return _addiTunes; } set { _addiTunes = value; } }

        public string DefaultPlayListName { get { return _defaultPlayListName; } set { _defaultPlayListName = value; } }

        public bool TitleToPlayList { get { return _titleToPlayList; } set { _titleToPlayList = value; } }
        public bool AlbumToPlayList { get { return _albumToPlayList; } set { _albumToPlayList = value; } }
        public bool ArtistToPlayList { get { return _artistToPlayList; } set { _artistToPlayList = value; } }
        public bool GenreToPlayList { get { return _genreToPlayList; } set { _genreToPlayList = value; } }

        public int RadioViewItemWidth { get { return _radioViewItemWidth; } set { _radioViewItemWidth = value; } }

        public int RadioViewItemHeight { get { return _radioViewItemHeight; } set { _radioViewItemHeight = value; } }

        /// <summary>
        /// Kept out of XML serialization; the value is saved and restored through
        /// RecordingTimerTime instead.
        /// </summary>
        [XmlIgnore]
        public TimeSpan RecordingTimerTimeSpan { get { return _recordingTimerTimeSpan; } set { _recordingTimerTimeSpan = value; } }

        /// <summary>
        /// Read together with RecordingTimerTimeSpan, which the constructor sets to one hour.
        /// </summary>
        public bool RecordingTimerAutoStart { get { return _recordingTimerAutoStart; } set { _recordingTimerAutoStart = value; } }

        public bool RecordingTimerAutoStop { get { return _recordingTimerAutoStop; } set { _recordingTimerAutoStop = value; } }

        ///<summary>
        ///録音用タイマーの時間をシリアライズ用に取得、設定を行います
        ///</summary>
        public long RecordingTimerTime { get { return (long)_recordingTimerTimeSpan.TotalMilliseconds; } set { TimeSpan ts = TimeSpan.FromMilliseconds(value); _recordingTimerTimeSpan = ts; } }

        /// <summary>
        /// 最初の起動であることを取得、設定を行います
        /// </summary>
        public bool FirstStart { get { return _firstStart; } set { _firstStart = value; } }

        /// <summary>
        /// バージョンを取得、設定を行います
        /// </summary>
        public string Version { get { return _version; } set { _version = value; } }

        /// <summary>
        /// キー割り当ての設定の一覧を取得、設定を行います
        /// </summary>
        public KeyBindSetting[] KeyBindSettings { get { return _keyBindSettings; } set { _keyBindSettings = value; } }

        /// <summary>
        /// アプリケーション名を表す文字列
        /// </summary>
        public static string ApplicationTitle { get { return MyMessage.ApplicationTitle; } }
        /// <summary>
        /// アプリケーションのバージョンを表す文字列
        /// </summary>
        public static string ApplicationVersion { get { return MyMessage.ApplicationVersion; } }
        /// <summary>
        /// バージョン込みのアプリケーションのタイトル
        /// </summary>
        public static string ApplicationVersionTitle { get { return MyMessage.ApplicationVersionTitle; } }

        /// <summary>
        /// Stored as a boxed ValueType that starts as TimeSpan.MinValue. Callers must cast it back
        /// to whatever type they assigned.
        /// </summary>
        private static ValueType _startedTime = TimeSpan.MinValue;
        /// <summary>
        /// アプリケーションの起動の日時
        /// </summary>
        public static ValueType StartedTime { get { return _startedTime; } set { _startedTime = value; } }
        /// <summary>
        /// アプリケーションの著作権表示
        /// </summary>
        public static string Copyright
        {
            get
            {
                AssemblyCopyrightAttribute copyright = null;
                copyright = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCopyrightAttribute));
                // The result depends on the attribute being present on the assembly;
                // Attribute.GetCustomAttribute returns null when it is absent.
                return copyright.Copyright;
            }
        }

        /// <summary>
        /// 設定の配置場所
        /// </summary>
        public static string SettingsDirectory = Application.StartupPath;

        /// <summary>
        /// 設定ファイルの配置場所
        /// </summary>
        public static string SettingsFilePath = SettingsDirectory + @"\settings.xml";

        /// <summary>
        /// プロファイルの配置場所
        /// </summary>
        public static string ProfileFilePath = SettingsDirectory + @"\profile.xml";

        /// <summary>
        /// 放送局のファイルの配置場所
        /// </summary>
        public static string StationsFilePath = SettingsDirectory + @"\stations.xml";

        /// <summary>
        /// 予約録音の配置場所
        /// </summary>
        public static string ScheduleFilePath = SettingsDirectory + @"\schedules.xml";

        /// <summary>
        /// 例外が発生して終了した場合は真
        /// </summary>
        public static bool ExceptionExit { get { return _exceptionExit; } }

        /// <summary>
        /// Set only by MyThreadException on an unexpected exception; exposed read-only through
        /// ExceptionExit.
        /// </summary>
        private static bool _exceptionExit = false;

        /// <summary>
        /// Shared name of the mutex used by the application.
        /// </summary>
        public static string MutexName = "RokuonsanMutex";
        public static string HomePageAddress = "http://radio-recorder.example/";
        public static string HelpAddress = "http://radio-recorder.example/article/110315941.html";

        /// <summary>
        /// アプリケーションのインスタンスを取得します。
        /// </summary>
        public static MySettings Instance { get { if (_instance == null) { _instance = SettingSerializer.Load<MySettings>(SettingsFilePath); } return _instance; } }

        private static MySettings _instance = null;

        /// <summary>
        /// Assigns the defaults that apply to a new settings object. FirstStart starts as true
        /// here.
        /// </summary>
        public MySettings()
        {
            FirstStart = true;
            // Both windows default to an 800 by 500 size at position 100,100.
            MainFormSetting = new FormSetting(new Size(800, 500), new Point(100, 100));
            RadioFormSetting = new FormSetting(new Size(800, 500), new Point(100, 100));
            CloseButtonMinimum = false;
            ShowNextProgram = false;
            PlayAudioInfo = PlayAudioInfoType.Title;
            IsPreview = false;
            Volume = 100;
            Rate = 1.0;
            PlayedFiles = new string[] { };
            RecordedFiles = new string[] { };
            MaxLogCount = 10;
            MaxFileNameLength = 50;
            NotLogCompletePlayedFile = true;
            ReadWaitSecond = 1;
            // Only the wav and mp3 entries use RecordingPlay; every other listed extension uses
            // DefaultPlay.
            MediaFilePlayModes = new RokuonsanModelMediaFilePlayMode[] { 
                new RokuonsanModelMediaFilePlayMode("wav",RokuonsanPlayMode.RecordingPlay),
                new RokuonsanModelMediaFilePlayMode("mp3",RokuonsanPlayMode.RecordingPlay),
                new RokuonsanModelMediaFilePlayMode("wma",RokuonsanPlayMode.DefaultPlay),
                new RokuonsanModelMediaFilePlayMode("ogg",RokuonsanPlayMode.DefaultPlay),
                new RokuonsanModelMediaFilePlayMode("aac",RokuonsanPlayMode.DefaultPlay),
                new RokuonsanModelMediaFilePlayMode("flac",RokuonsanPlayMode.DefaultPlay),
                new RokuonsanModelMediaFilePlayMode("tac",RokuonsanPlayMode.DefaultPlay)
            };
            ScheduleActionWaitSecond = 10;
            SkipSecond = 15;
            
            SuspendMargin = 60;
            TimerMargin = 10;
            TimerPopup = true;
            DuplicateScheduleWarning = true;
            SaveScheduleAction = false;
            AutoSetScheduleActionShutdown = true;
            AutoSetScheduleActionSuspend = AutoSetScheduleActionSuspendMode.Suspend;
            // Column index 2 with descending order is the default sort for the file list.
            FileSortOrder = SortOrder.Descending;
            FileSortColumnIndex = 2;
            SaveFileFilterText = true;
            // Each entry takes a key, a Japanese header caption and a width in pixels. The length
            // column also carries an extra numeric argument, and its key matches that number.
            ColumnSettings = new ColumnSetting[]{
            new ColumnSetting("FileName","ファイル名",350),
            new ColumnSetting("Flag","フラグ",65),
            new ColumnSetting("Date","日付",150),
            new ColumnSetting("Size","サイズ",65),
            new ColumnSetting("21","長さ",65,21),
            new ColumnSetting("State","状態",200)
            };
            RadioViewItemWidth = 100;
            RadioViewItemHeight = 50;
            GraphErrorStop = true;
            AddiTunes = false;
            DefaultPlayListName = "MyRadioRecording";
            // Both macros use the same default pattern, built from @-prefixed tokens with Japanese
            // date and time separators.
            FileNameMacro = "" + "@YEA年@MON月@DAY日(@WEE)@HOU時@MIN分 @NAM"; ;
            ScheduleFileNameMacro ="" + "@YEA年@MON月@DAY日(@WEE)@HOU時@MIN分 @NAM";
            ShowFolder = true;
            IncidentalFileMove = false;
            ScheduleCompleteAction = ScheduleCompleteAction.Non;
            GuardPreviewSuspend = false;
            // The recording timer defaults to one hour.
            TimeSpan ts = new TimeSpan(1, 0, 0);
            RecordingTimerTimeSpan = ts;
            DeviceChangePreview = DeviceChangePreviewMode.After;

            // Takes the GUID of each listener plugin, so every binding below names the source that
            // raises its event.
            Guid nic = NotifyIconListenerPlugin.ListenerPluginGuid;
            Guid hkeylist = HotkeyListenerPlugin.ListenerPluginGuid;
            // One event can drive more than one command. WheelUp, WheelDown and MButton each
            // appear twice, paired with a channel action and a skip action. ActiveChange's second
            // argument joins LButton and Active with a comma. Only the last entry, the hotkey
            // binding, starts disabled.
            KeyBindSettings = new KeyBindSetting[]
            {
                new KeyBindSetting(true,"Show",nic,NotifyIconEventFlag.LButton.ToString()),
                new KeyBindSetting(true,"ActiveChange",nic,NotifyIconEventFlag.LButton.ToString()+","+NotifyIconEventFormFlag.Active.ToString()),
                new KeyBindSetting(true,"NextChannel",nic,NotifyIconEventFlag.WheelUp.ToString()),
                new KeyBindSetting(true,"Skip",nic,NotifyIconEventFlag.WheelUp.ToString()),
                new KeyBindSetting(true,"NextChannel",nic,NotifyIconEventFlag.WheelDown.ToString()),
                new KeyBindSetting(true,"Skip",nic,NotifyIconEventFlag.WheelDown.ToString()),
                new KeyBindSetting(true,"PrevChannel",nic,NotifyIconEventFlag.MButton.ToString()),
                new KeyBindSetting(true,"PrevSkip",nic,NotifyIconEventFlag.MButton.ToString()),
                new KeyBindSetting(true,"ShowProgram",nic,NotifyIconEventFlag.DLButton.ToString()),
                new KeyBindSetting(false,"ActiveChange",hkeylist,"None+MediaPlayPause")
            };

        }

        /// <summary>
        /// ヘルプを表示します。
        /// </summary>
        public static void ShowHelp()
        {
            // Any failure from Process.Start is caught and shown through MyMessage.Err.Message
            // rather than passed up to the caller.
            Exception err = null;
            try
            {
                Process.Start(HelpAddress);
            }
            catch (Exception ex)
            {
                err = ex;
                MyMessage.Err.Message(err);
            }
        }

        /// <summary>
        /// アプリケーションのホームページを起動します。
        /// </summary>
        public static void ShowHomePage()
        {
            // Works like ShowHelp but opens HomePageAddress; failures are shown to the user and
            // swallowed.
            Exception err = null;
            try
            {
                Process.Start(HomePageAddress);
            }
            catch (Exception ex)
            {
                err = ex;
                MyMessage.Err.Message(err);
            }
        }

        /// <summary>
        /// このアプリケーションで予想される例外かを検査します。
        /// </summary>
        /// <param name="err">検査対象の例外</param>
        public static bool CheckException(Exception err)
        {
            // Returns true for null and for exceptions whose runtime type is CheckedException or
            // derives from it. Any other exception type returns false.
            return (err == null) //nullならエラーでないからOK
                || typeof(CheckedException).IsAssignableFrom(err.GetType());
        }

        /// <summary>
        /// 復帰不能な例外を検査して終了可否を返します。
        /// </summary>
        public static bool MyThreadException(Exception err,bool dialog)
        {

            // Returns true when the program may continue and false after it has begun shutting
            // down. A null error counts as no error.
            if (err == null)
            {
                //nullならエラーでない
                return true;
            }
            else if (CheckException(err))
            {
                //予想可能なエラー。ダイアログを表示して継続（有効にした場合に）
                if (dialog)
                {
                    MyMessage.Err.Message(err);
                }
                return true;
            }
            else
            {
                //予想不能なエラー。ダイアログを表示して終了
                _exceptionExit = true;
                MyMessage.Err.Message("予期しない内部エラーが発生しました。詳細については｢Rokuonsan.log｣を確認してください。", err);
                Application.Exit();
                return false;
            }
        }
    }
}
