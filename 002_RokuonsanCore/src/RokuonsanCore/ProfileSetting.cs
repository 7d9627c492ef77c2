/*
 * Holds one capture profile's settings: its names, tuner and TV-input choices, crossbar routes,
 * per-device audio mixer settings, and clock and buffer options. Category and description
 * attributes from System.ComponentModel lay these settings out for a property grid. Most setters
 * only store the value. Title, CaptureDeviceName and DisplayName refuse null or empty text, and
 * only Title raises an event (TitleChanged). The constructor fills most numeric settings with -1,
 * which the buffer fields note as "not specified", and AudioInputMixerSetting uses -1 for values
 * it must leave unchanged.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;

namespace RokuonsanCore
{
    [DebuggerDisplay("プロファイル:{ToString all()}")]
    public class ProfileSetting
    {
        public ProfileSetting This
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Stays null until Title is first assigned; ToString returns this field, so an unnamed
        /// profile's ToString gives null.
        /// </summary>
        private string _title = null;
        /// <summary>
        /// プロファイル名
        /// </summary>
        /// <returns></returns>
        [Category("ファイル")]
        [Description("プロファイル名")]
        public string Title
        {
            get
            {
                return this._title;
            }
            set
            {
                // Null or empty text is rejected before trimming, so a whitespace-only title
                // passes this check and is then stored as an empty string: "   " becomes "".
                if (string.IsNullOrEmpty(value))
                    throw new ArgumentNullException("Title");

                if (!string.IsNullOrEmpty(value))
                    value = value.Trim();

                // The comparison uses the trimmed text, so assigning "News " when "News" is stored
                // changes nothing and raises no event.
                if (this._title != value)
                {
                    this._title = value;
                    // The handler is copied to a local first so that a subscriber removing itself
                    // between the null check and the call cannot cause a call through null.
                    EventHandler handler = this.TitleChanged;
                    if (handler != null)
                        handler(this, new EventArgs());
                }
            }
        }

        private string _captureDeviceName = null;
        /// <summary>
        /// キャプチャ デバイス名
        /// </summary>
        /// <returns></returns>
        [Category("ファイル")]
        [Description("キャプチャデバイス名")]
        public string CaptureDeviceName
        {
            get
            {
                return this._captureDeviceName;
            }
            set
            {
                // Empty text is refused with ArgumentNullException just like null, and no
                // parameter name is given.
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException();
                }

                // No change event exists for this property, so the comparison only skips a
                // repeated assignment.
                if (this._captureDeviceName != value)
                {
                    this._captureDeviceName = value;
                }
            }
        }

        private string _displayName = null;
        /// <summary>
        /// 表示名
        /// </summary>
        /// <returns></returns>
        [Category("ファイル")]
        [Description("表示名")]
        public string DisplayName
        {
            get
            {
                return this._displayName;
            }
            set
            {
                // Same rule as CaptureDeviceName: null or empty throws, and any other text is
                // stored as given, without trimming.
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException();
                }

                if (this._displayName != value)
                {
                    this._displayName = value;
                }
            }
        }

        /// <summary>
        /// オーディオ モード(設定用)
        /// </summary>
        /// <returns></returns>
        [Categorized("映像", EnumCategoryType.Video, true)]
        [Description("オーディオ モード(設定用)")]
        public AudioMode AudioModeSetting
        {
            get
            {
                return this._audioModeSetting;
            }
            set
            {
                if (this._audioModeSetting != value)
                {
                    this._audioModeSetting = value;
                }
            }
        }
        /// <summary>
        /// The constructor starts this at AudioMode.NON.
        /// </summary>
        private AudioMode _audioModeSetting;

        /// <summary>
        /// プレビュー後のフォーマット
        /// </summary>
        /// <returns></returns>
        [Category("映像")]
        [Description("プレビュー後のフォーマット")]
        public byte[] Format
        {
            get
            {
                return this._format;
            }
            set
            {
                // For arrays, != compares references. An array with equal contents still replaces
                // the stored one, and bytes changed inside the current array are never seen by
                // this setter.
                if (this._format != value)
                {
                    this._format = value;
                }
            }
        }
        private byte[] _format;

        #region チューナー関連

        /// <summary>
        /// RefreshProperties.All makes a property grid query every property again after this value
        /// changes.
        /// </summary>
        [Categorized("チューナー", EnumCategoryType.Tuner, true)]
        [Description("チューナー選択")]
        [RefreshProperties(RefreshProperties.All)]
        public Guid TunerGuid
        {
            get
            {
                return this._tunerGuid;
            }
            set
            {
                if (value != this._tunerGuid)
                {
                    this._tunerGuid = value;
                }
            }
        }
        /// <summary>
        /// The constructor does not set this, so it stays Guid.Empty until assigned.
        /// </summary>
        private Guid _tunerGuid;

        [Categorized("チューナー", EnumCategoryType.Tuner, true)]
        [Description("接続情報")]
        public string TunerSetting
        {
            get
            {
                return this._tunerSetting;
            }
            set
            {
                if (value != this._tunerSetting)
                {
                    this._tunerSetting = value;
                }
            }
        }
        /// <summary>
        /// Not set by the constructor, so it is null until assigned.
        /// </summary>
        private string _tunerSetting;

        [Categorized("チューナー", EnumCategoryType.Tuner, true)]
        [Description("チャンネル")]
        public int TunerChannel
        {
            get
            {
                return this._tunerChannel;
            }
            set
            {
                // Stored without comparison; the constructor starts it at -1.
                this._tunerChannel = value;
            }
        }
        private int _tunerChannel;

        [Categorized("チューナー", EnumCategoryType.Tuner, true)]
        [Description("選局方法")]
        [RefreshProperties(RefreshProperties.All)]
        public TunerModeType TunerMode
        {
            get
            {
                return this._tunerMode;
            }
            set
            {
                if (value != this._tunerMode)
                {
                    this._tunerMode = value;
                }
            }
        }
        /// <summary>
        /// The constructor starts both this and AvailableTunerMode at TunerModeType.Non.
        /// </summary>
        private TunerModeType _tunerMode;

        [Categorized("チューナー", EnumCategoryType.Tuner, true)]
        [Description("サポートしている選局方法")]
        [Readonly]
        [TypeConverter(typeof(FlagConverter))]
        public TunerModeType AvailableTunerMode
        {
            get
            {
                return this._availableTunerMode;
            }
            set
            {
                if (value != this._availableTunerMode)
                {
                    // Has a public setter even though it is described as supported modes, so the
                    // profile stores whatever value it is given; ITuner exposes a property of the
                    // same name and type.
                    this._availableTunerMode = value;
                }
            }
        }
        private TunerModeType _availableTunerMode;

        [Categorized("チューナー", EnumCategoryType.Tuner, true)]
        [Description("AMチャンネル")]
        public int AMTunerChannel
        {
            get
            {
                return this._amTunerChannel;
            }
            set
            {
                this._amTunerChannel = value;
            }
        }
        /// <summary>
        /// The constructor starts this at -1.
        /// </summary>
        private int _amTunerChannel;

        [Categorized("チューナー", EnumCategoryType.Tuner, true)]
        [Description("AM 放送フォーマット")]
        public int AMTunerMode
        {
            get
            {
                return this._amTunerMode;
            }
            set
            {
                if (value != this._amTunerMode)
                {
                    this._amTunerMode = value;
                }
            }
        }
        /// <summary>
        /// Unlike the other tuner numbers, the constructor starts this at 0, not -1.
        /// </summary>
        private int _amTunerMode;

        [Categorized("チューナー", EnumCategoryType.Tuner, true)]
        [Description("国コード(放送規格)")]
        public int CountryCode
        {
            get
            {
                return this._countryCode;
            }
            set
            {
                if (this._countryCode != value)
                {
                    this._countryCode = value;
                }
            }
        }
        /// <summary>
        /// The constructor starts this at -1, as it does TuningSpace.
        /// </summary>
        private int _countryCode;

        [Categorized("チューナー", EnumCategoryType.Tuner, true)]
        [Description("チューニング空間")]
        public int TuningSpace
        {
            get
            {
                return this._tuningSpace;
            }
            set
            {
                if (this._tuningSpace != value)
                {
                    this._tuningSpace = value;
                }
            }
        }
        private int _tuningSpace;

        [Categorized("TV 入力", EnumCategoryType.TVInput, true)]
        [Description("TV 入力の種類")]
        public EnumTunerInputType[] TunerInputTypes
        {
            get
            {
                return this._tunerInputTypes;
            }
            set
            {
                if (this._tunerInputTypes != value)
                {
                    this._tunerInputTypes = value;
                }
            }
        }
        /// <summary>
        /// Not set by the constructor, so it is null until assigned. The setter compares array
        /// references, not contents.
        /// </summary>
        private EnumTunerInputType[] _tunerInputTypes;

        [Categorized("TV 入力", EnumCategoryType.TVInput, true)]
        [Description("接続する入力ピン")]
        public int ConnectInput
        {
            get
            {
                return this._connectInput;
            }
            set
            {
                if (this._connectInput != value)
                {
                    this._connectInput = value;
                }
            }
        }
        /// <summary>
        /// The constructor starts this at -1.
        /// </summary>
        private int _connectInput;

        [Categorized("クロスバー", EnumCategoryType.Tuner, true)]
        [Description("ビデオ ルーティング")]
        public int[] CrossbarRoutes
        {
            get
            {
                return this._crossbarRoutes;
            }
            set
            {
                if (this._crossbarRoutes != value)
                {
                    this._crossbarRoutes = value;
                }
            }
        }
        /// <summary>
        /// By their descriptions, video routes are held here and audio routes in CrossbarRoutes2.
        /// The constructor sets both to null, and both setters compare array references only.
        /// </summary>
        private int[] _crossbarRoutes;

        [Categorized("クロスバー", EnumCategoryType.Tuner, true)]
        [Description("オーディオ ルーティング")]
        public int[] CrossbarRoutes2
        {
            get
            {
                return this._crossbarRoutes2;
            }
            set
            {
                if (this._crossbarRoutes2 != value)
                {
                    this._crossbarRoutes2 = value;
                }
            }
        }
        private int[] _crossbarRoutes2;

        #endregion

        #region オーディオ入力関連

        /// <summary>
        /// メイン入力デバイスのミキサー設定
        /// </summary>
        [Categorized("オーディオ入力", EnumCategoryType.AudioInput, true)]
        [Description("メイン入力デバイスのミキサー設定")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public AudioInputMixerSetting MainAudioInputMixerSetting
        {
            get
            {
                return this._mainAudioInputMixerSetting;
            }
            set
            {
                if (this._mainAudioInputMixerSetting != value)
                {
                    this._mainAudioInputMixerSetting = value;
                }
            }
        }
        /// <summary>
        /// Null by default. ExpandableObjectConverter on the property lets a property grid expand
        /// this object's own properties once it is set.
        /// </summary>
        private AudioInputMixerSetting _mainAudioInputMixerSetting;

        /// <summary>
        /// その他の入力デバイスのミキサー設定
        /// </summary>
        [Categorized("オーディオ入力", EnumCategoryType.AudioInput, true)]
        [Description("その他の入力デバイスのミキサー設定")]
        [TypeConverter(typeof(ArrayConverter))]
        [RefreshProperties(RefreshProperties.Repaint)]
        public AudioInputMixerSetting[] AudioInputMixerSettings
        {
            get
            {
                return this._audioInputMixerSettings;
            }
            set
            {
                if (this._audioInputMixerSettings != value)
                {
                    this._audioInputMixerSettings = value;
                }
            }
        }
        /// <summary>
        /// Null by default. ArrayConverter lets a grid list the elements, and
        /// RefreshProperties.Repaint repaints the grid after a change.
        /// </summary>
        private AudioInputMixerSetting[] _audioInputMixerSettings;

        #endregion

        [Category("映像")]
        [Description("プレビューモード")]
        public EnumPreviewMode PreviewMode
        {
            get
            {
                return this._previewMode;
            }
            set
            {
                this._previewMode = value;
            }
        }
        /// <summary>
        /// Not set by the constructor, so it holds the enum's zero value until assigned.
        /// </summary>
        private EnumPreviewMode _previewMode;

        [Category("ビデオ モード")]
        [Description("ビデオ プロパティ ページに示される最大誤差")]
        public int ErrorTolerance
        {
            get
            {
                return this._errorTolerance;
            }
            set
            {
                this._errorTolerance = value;
            }
        }
        /// <summary>
        /// The constructor starts this at -1.
        /// </summary>
        private int _errorTolerance;

        [Category("クロックの設定")]
        [Description("間欠ジャンプ対策で使用を試みるバッファ数")]
        public int BufferCount
        {
            get
            {
                return this._bufferCount;
            }
            set
            {
                this._bufferCount = value;
            }
        }
        private int _bufferCount; //バッファ数 -1で指定なし。

        [Category("クロックの設定")]
        [Description("間欠ジャンプ対策でバッファに使用を試みる総サイズ")]
        public int BufferSize
        {
            get
            {
                return this._bufferSize;
            }
            set
            {
                this._bufferSize = value;
            }
        }
        /// <summary>
        /// Together with BufferCount, -1 leaves the buffer choice unspecified; the constructor sets
        /// both to -1.
        /// </summary>
        private int _bufferSize; //-1で指定なし

        [Category("映像")]
        [Description("ミュートレベル")]
        public int MuteLevel
        {
            get
            {
                return this._muteLevel;
            }
            set
            {
                this._muteLevel = value;
            }
        }
        /// <summary>
        /// The field initializer and the constructor both give 21. The constructor's assignment
        /// runs after the initializer, so changing only one of them has no effect on new instances.
        /// </summary>
        private int _muteLevel = 21; //ミュートレベル

        [Category("ビデオ モード")]
        [Description("オーディオ レンダラをクロック元に使用する")]
        public bool UseAudioRendererClock
        {
            // MarshalAs U1 marshals this bool as a single byte in both directions.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this._useAudioRendererClock;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this._useAudioRendererClock = value;
            }
        }
        /// <summary>
        /// The field starts false, but the constructor sets the property to true, so new profiles
        /// use the audio renderer clock.
        /// </summary>
        private bool _useAudioRendererClock;

        [Category("クロックの設定")]
        [Description("コンプレッサ")]
        public int CompressorIndex
        {
            get
            {
                return this._compressorIndex;
            }
            set
            {
                this._compressorIndex = value;
            }
        }
        /// <summary>
        /// The constructor starts this at -1.
        /// </summary>
        private int _compressorIndex;


        #region イベント

        /// <summary>
        /// Raised only from the Title setter, and only when the trimmed value differs from the
        /// stored one.
        /// </summary>
        public event EventHandler TitleChanged;

        #endregion

        /// <summary>
        /// Every default goes through the property setters. Title, CaptureDeviceName and
        /// DisplayName are left unset here because their setters throw on null or empty text.
        /// </summary>
        public ProfileSetting()
        {
            //デフォルト値設定

            //チューナー--------------
            this.TunerChannel = -1;
            this.TunerMode = TunerModeType.Non;
            this.AvailableTunerMode = TunerModeType.Non;
            this.AMTunerChannel = -1;
            this.AMTunerMode = 0;
            this.CountryCode = -1;
            this.TuningSpace = -1;
            this.ConnectInput = -1;
            //-------------

            this.AudioModeSetting = AudioMode.NON;
            // These fields already default to null, so these assignments leave them as they were.
            this.CrossbarRoutes = null;
            this.CrossbarRoutes2 = null;
            this.Format = null;
            this.MainAudioInputMixerSetting = null;
            this.AudioInputMixerSettings = null;
            this.ErrorTolerance = -1;
            this.BufferCount = -1;
            this.BufferSize = -1;
            this.MuteLevel = 21;
            // The only bool default; it overrides the field's initial false.
            this.UseAudioRendererClock = true;
            this.CompressorIndex = -1;
        }

        public override string ToString()
        {
            // Returns null until a Title has been assigned.
            return this.Title;
        }
    }


    /// <summary>
    /// Holds one audio input filter's mixer values. For Enable, MixLevel, Loudness and Mono, -1
    /// means the current setting is left as it is; Enable, Loudness and Mono use 0 for off and 1
    /// for on.
    /// </summary>
    public class AudioInputMixerSetting
    {
        private string _deviceName;
        [Category("オーディオ入力")]
        [Description("フィルタ名")]
        [Readonly]
        public string DeviceName
        {
            get
            {
                return this._deviceName;
            }
            set
            {
                this._deviceName = value;
            }
        }
        private int _enable;
        [Category("オーディオ入力")]
        [Description("有効かどうか。-1は切り替えを行わない。0は無効。1は有効。")]
        public int Enable
        {
            get
            {
                return this._enable;
            }
            set
            {
                this._enable = value;
            }
        }
        /// <summary>
        /// By its description, with 3 filters mixed this should be 1/(3 - 1) = 0.5. The default of
        /// -1 leaves the filter's level untouched.
        /// </summary>
        private double _mixLevel;
        [Category("オーディオ入力")]
        [Description("ミキシングの際のフィルタの制御に使用します。ミキシングするフィルタの数が n の場合、\r\nこのメンバは、(1/(n - 1)) に設定してください。-1 の場合は値を変更しません。")]
        public double MixLevel
        {
            get
            {
                return this._mixLevel;
            }
            set
            {
                this._mixLevel = value;
            }
        }
        /// <summary>
        /// The setter stores any double unchanged. By the description, the value is clamped to the
        /// audio filter's range later, not here.
        /// </summary>
        private double _pan;
        [Category("オーディオ入力")]
        [Description("-50 から 50 (mono - stereo) までの範囲を指定しますが、このメンバは音声フィルタ\r\nが使用できるプロパティの範囲に丸められます。")]
        public double Pan
        {
            get
            {
                return this._pan;
            }
            set
            {
                this._pan = value;
            }
        }
        private int _loudness;
        [Category("オーディオ入力")]
        [Description("-1 は切り替えを行わない。0 はラウドネスを無効にする。1 は有効。")]
        public int Loudness
        {
            get
            {
                return this._loudness;
            }
            set
            {
                this._loudness = value;
            }
        }
        private int _mono;
        [Category("オーディオ入力")]
        [Description("-1 は切り替えを行わない。0 はモノラルをステレオにしてすべてのスピーカに配\r\n置する。1 はフィルタへの入力がリアスピーカへ配置されるモノラルとするか、また\r\nはモノラル入力チャネルがない場合は 2 つのステレオ チャネルへモノラルの音声を\r\n配置する。")]
        public int Mono
        {
            get
            {
                return this._mono;
            }
            set
            {
                this._mono = value;
            }
        }
        /// <summary>
        /// No explicit default, so it starts at 0.0, as Treble does.
        /// </summary>
        private double _bass;
        [Category("オーディオ入力")]
        [Description("-10 から 10 (dB) までの範囲を指定しますが、このメンバは音声フィルタ\r\nが使用できるプロパティの範囲に丸められます。")]
        public double Bass
        {
            get
            {
                return this._bass;
            }
            set
            {
                this._bass = value;
            }
        }
        private double _treble;
        [Category("オーディオ入力")]
        [Description("-10 から 10 (dB) までの範囲を指定しますが、このメンバは音声フィルタ\r\nが使用できるプロパティの範囲に丸められます。")]
        public double Treble
        {
            get
            {
                return this._treble;
            }
            set
            {
                this._treble = value;
            }
        }

        /// <summary>
        /// Sets the "leave unchanged" -1 on Enable, MixLevel, Loudness and Mono and sets Pan to 0.
        /// DeviceName, Bass and Treble keep their type defaults of null, 0.0 and 0.0.
        /// </summary>
        public AudioInputMixerSetting()
        {
            this._enable = -1;
            this._mixLevel = -1;
            this._pan = 0;
            this._loudness = -1;
            this._mono = -1;
        }

    }
}
