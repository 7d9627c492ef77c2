/*
 * Builds an audio capture graph for one device and owns every native reference it creates. The
 * builder is attached to the shared graph first, then the device filter is looked up by display
 * name and added. Stream format and TV tuner state can then be applied, and the capture output is
 * split by an InfTee into a level-metering sample grabber and, unless preview is off, an audio
 * renderer. When the profile names one, a tuner plugin is created last. The handles are kept in
 * fields until Dispose passes through ReleaseInterfaces. Any failure while building disposes the
 * partial graph and rethrows as GraphException. The profile constructor then restores the tuner
 * mode, channel and TV audio mode on the finished graph. The level meter and the TV audio and
 * tuner helpers read the live device through these handles.
 */
using System;
using System.Runtime.InteropServices;
using MediaHostStub;

namespace RokuonsanCore
{
    public abstract partial class CaptureGraphBase : GraphBase
    {
        /// <summary>
        /// Set only by a tuner plugin's CreateTuner; stays null when no tuner GUID is set or the
        /// plugin factory returns null.
        /// </summary>
        protected ITuner _tuner;
        /// <summary>
        /// Each handle below owns one native reference. A field left null was not created for this
        /// device or profile, and ReleaseInterfaces disposes each non-null one.
        /// </summary>
        CaptureGraphBuilderHandle _captureGraphBuilder2;
        CaptureFilterHandle _captureFilter;
        PinHandle _pin;
        TVTunerHandle _tvTuner;
        StreamConfigHandle _streamConfig;
        IAMBufferNegotiation _bufferNegotiation;
        TVAudioHandle _tvAudio;
        CrossbarHandle _crossbar;
        CrossbarHandle _crossbar2;
        AudioInputMixerHandle _audioInputMixer;
        CaptureFilterHandle _soundRender;
        CaptureFilterHandle _infTee;
        SampleGrabberHandle _sampleGrabberCB;

        /// <summary>
        /// Reads through the handle on each access, so the pointer is null after the handle is
        /// released, and any use needs the builder to exist.
        /// </summary>
        protected unsafe NativeValueType5* CaptureGraphBuilder2 { get { return CaptureGraphBuilderHandle.op_PointerDereference(_captureGraphBuilder2); } }

        protected string DisplayName { get { return _displayName; } }
        protected string _displayName;

        public ITuner Tuner { get { return _tuner; } }

        public unsafe NativeValueType8* CaptureFilter { get { return CaptureFilterHandle.op_PointerDereference(_captureFilter); } }

        #region プロファイルからの補足

        public bool UseAudioRendererClock { get { return _useAudioRendererClock; } }
        protected int _bufferCount;
        protected int _bufferSize;
        protected EnumPreviewMode _previewMode;
        protected bool _useAudioRendererClock;
        protected Guid _tunerGuid;
        protected string _tunerSettingText;
        public EnumPreviewMode PreviewMode { get { return _previewMode; } }

        public Guid TunerGuid { get { return _tunerGuid; } }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// displayNameのデバイスでキャプチャグラフを作成します。
        /// </summary>
        /// <param name="displayName">デバイスのモニカ表示名</param>
        public CaptureGraphBase(string displayName)
        {
            // The display-name constructor reads no profile: _tunerGuid stays Guid.Empty, so no
            // tuner plugin is created, and a null profile means the TV tuner state is not
            // restored.
            _displayName = displayName;
            _previewMode = EnumPreviewMode.CapturePin;
            _bufferCount = -1;
            _bufferSize = -1;
            CreateCaptureGraph(null, null, null);
        }

        /// <summary>
        /// プロファイルのデバイス・形式・チューナでキャプチャグラフを作成します。
        /// </summary>
        /// <param name="profile">プロファイル</param>
        /// <param name="outputDevice">プレビューの出力デバイス名 (null で既定)</param>
        public CaptureGraphBase(ProfileSetting profile, string outputDevice)
        {
            // Checked before any profile field is read, so a null profile fails before a graph is
            // built.
            if (profile == null) throw new ArgumentNullException("profile");
            _displayName = profile.DisplayName;
            _previewMode = profile.PreviewMode;
            _bufferCount = profile.BufferCount;
            _bufferSize = profile.BufferSize;
            _useAudioRendererClock = profile.UseAudioRendererClock;
            _tunerGuid = profile.TunerGuid;
            _tunerSettingText = profile.TunerSetting;
            MuteLevel = profile.MuteLevel;
            // CreateCaptureGraph disposes and throws on failure, so the tuner code below only runs
            // on a fully built graph.
            CreateCaptureGraph(profile.Format, outputDevice, profile);

            // チューナが対応する選局方法をプロファイルに記録し、チューナをプロファイルの選局に合わせる
            profile.AvailableTunerMode = (_tuner != null) ? _tuner.AvailableTunerMode : TunerModeType.Non;
            // The requested mode is applied only when ANDing it with the tuner's available modes
            // gives it back whole; a mode with any bit the tuner lacks is skipped without error.
            if (_tuner != null && profile.TunerMode != TunerModeType.Non && (_tuner.AvailableTunerMode & profile.TunerMode) == profile.TunerMode)
            {
                try
                {
                    _tuner.TunerMode = profile.TunerMode;
                    // A channel outside MinChannel..MaxChannel is ignored, leaving the tuner on
                    // its current channel while the new mode still applies.
                    if (profile.TunerChannel >= _tuner.MinChannel && profile.TunerChannel <= _tuner.MaxChannel) _tuner.Channel = profile.TunerChannel;
                }
                catch (ITuner.TunerException exception)
                {
                    // The caller never receives this object when the constructor throws, so the
                    // graph is released here first.
                    Dispose();
                    throw new GraphException("チューナを選局出来ませんでした。", exception);
                }
            }
            // プロファイルに記録したオーディオモードに戻す
            if (_tvAudio != null && (profile.AudioModeSetting & (AudioMode.MODE | AudioMode.LANG)) != AudioMode.NON) SetTVAudioMode(profile.AudioModeSetting & (AudioMode.MODE | AudioMode.LANG));
        }

        /// <summary>
        /// キャプチャフィルタ → InfTee → (サンプルグラバ, レンダラ) をつなぎ、チューナを作成します。
        /// 失敗したときは作りかけのグラフを解放して GraphException を投げます。
        /// </summary>
        /// <param name="profile">TV チューナを戻すプロファイル (null で戻さない)</param>
        unsafe void CreateCaptureGraph(byte[] format, string outputDevice, ProfileSetting profile)
        {
            try
            {
                // The graph comes from GraphBase; every filter below is added to or connected in
                // this one graph.
                FilterGraph graph = Graph;
                // ICaptureGraphBuilder2
                _captureGraphBuilder2 = new CaptureGraphBuilderHandle(ComCookie.Wrap<NativeValueType5>(FilterFactory.Create(FilterFactory.CLSID_CaptureGraphBuilder2)));
                CaptureGraphBuilder builder = ComCookie.Get<CaptureGraphBuilder>(CaptureGraphBuilder2);
                // The builder must know the graph before RenderStream is used on it.
                builder.Graph = graph;

                // モニカからキャプチャフィルタ
                DeviceEntry device = DeviceCatalog.Find(_displayName);
                // Only an audio input device qualifies; a missing or other-category device throws
                // into the catch below, which disposes what was built so far.
                if (device == null || device.Category != DeviceCatalog.AudioInputDeviceCategory)
                {
                    throw new GraphException("キャプチャデバイスが見つかりません。(" + _displayName + ")");
                }
                Filter capture = DeviceCatalog.CreateFilter(device);
                // The filter is added under the device's catalog name.
                graph.AddFilter(capture, device.Name);
                _captureFilter = new CaptureFilterHandle(ComCookie.Wrap<NativeValueType8>(capture));
                // TV オーディオ (IAMTVAudio) を持つデバイスなら使う
                CaptureSource source = capture as CaptureSource;
                // Only a device filter that is a CaptureSource exposing TVAudio gets a TV audio
                // handle; otherwise the TV audio methods report NON or throw.
                if (source != null && source.TVAudio != null) _tvAudio = new TVAudioHandle(ComCookie.Wrap<NativeValueType9>(source.TVAudio));
                // TV チューナ (IAMTVTuner) を持つデバイスなら使い、プロファイルに記録した状態に戻す
                if (source != null && source.TVTuner != null)
                {
                    _tvTuner = new TVTunerHandle(ComCookie.Wrap<NativeValueType7>(source.TVTuner));
                    // Restoring happens only for the profile constructor and before the format is
                    // set and the filters are connected.
                    if (profile != null) RestoreTVTuner(profile);
                }

                // 出力形式
                if (format != null && format.Length > 0)
                {
                    IAMStreamConfig* config = (IAMStreamConfig*)Marshal.AllocHGlobal(sizeof(int));
                    Module1.GetStreamConfig(config, CaptureFilter);
                    // Wrapping the config right after it is obtained means a failed
                    // SetStreamFormat below still has it released by Dispose.
                    _streamConfig = new StreamConfigHandle(config);
                    int hr;
                    // fixed pins the managed array so the native call reads a stable address.
                    fixed (byte* p = format)
                    {
                        hr = Module1.SetStreamFormat(config, p, format.Length);
                    }
                    // A negative HRESULT is a COM failure; the code is kept as the inner
                    // exception.
                    if (hr < 0) throw new GraphException("キャプチャ形式を設定出来ませんでした。", new GraphException(hr));
                }

                // InfTee
                _infTee = new CaptureFilterHandle(CreateFilter(FilterFactory.CLSID_InfTee));
                Filter infTee = ComCookie.Get<Filter>(CaptureFilterHandle.op_PointerDereference(_infTee));
                // The capture output is rendered into the InfTee, whose outputs then feed both the
                // grabber and the renderer.
                builder.RenderStream(capture, null, infTee);

                // レベルメーター用のサンプルグラバ
                NativeValueType8* grabberFilter = CreateFilter(FilterFactory.CLSID_SampleGrabber);
                SampleGrabber grabber = ComCookie.Get<SampleGrabber>(grabberFilter);
                _sampleGrabberCB = new SampleGrabberHandle(ComCookie.Wrap<ISampleGrabber>(grabber));
                // This passes the raw pointer to Module1.evk, the same call
                // CaptureFilterHandle.Release makes; from here on only _sampleGrabberCB holds the
                // grabber.
                Module1.evk(grabberFilter, 1u);
                _levelGrabber = new SampleLevelGrabber();
                // The callback is set before the grabber is connected, so samples that flow once
                // connected reach _levelGrabber.
                grabber.Callback = _levelGrabber;
                graph.Connect(infTee, grabber);

                // プレビュー (レンダラ)
                if (_previewMode != EnumPreviewMode.NonPreview)
                {
                    _soundRender = AddAudioRenderer(outputDevice);
                    graph.Connect(infTee, ComCookie.Get<Filter>(CaptureFilterHandle.op_PointerDereference(_soundRender)));
                }

                // チューナ
                if (_tunerGuid != Guid.Empty)
                {
                    ITunerPlugin plugin = BaseTunerPlugin.CreateTunerPlugin(_tunerGuid);
                    if (plugin != null)
                    {
                        // The setting text must reach the plugin before CreateTuner, which builds
                        // the tuner from it.
                        if (!string.IsNullOrEmpty(_tunerSettingText)) plugin.SettingText = _tunerSettingText;
                        // デフォルトチューナにはデバイスの IAMTVTuner を渡す (チューナが自分で解放する参照)
                        AMTunerWrapperTunerPlugin amTunerPlugin = plugin as AMTunerWrapperTunerPlugin;
                        // _tvTuner being set means source was non-null and had a TVTuner; the
                        // plugin gets a separate handle over the same interface, so the plugin and
                        // ReleaseInterfaces each release their own.
                        if (amTunerPlugin != null && _tvTuner != null) amTunerPlugin.TVTuner = new TVTunerHandle(ComCookie.Wrap<NativeValueType7>(source.TVTuner));
                        _tuner = plugin.CreateTuner();
                    }
                }
            }
            catch (Exception exception)
            {
                // Dispose runs before either throw, so no partial handle outlives the failed
                // constructor.
                Dispose();
                if (exception is ITuner.TunerException) throw new GraphException("チューナを生成出来ませんでした。", exception);
                throw ToGraphException(exception);
            }
        }

        /// <summary>
        /// CLSIDのフィルタを作成します。
        /// </summary>
        static unsafe NativeValueType8* CreateFilter(Guid clsid)
        {
            // Allocates unmanaged memory, lets Module1.CreateMyFiler fill it for the CLSID, and
            // returns it; the caller decides whether to wrap it in a handle.
            NativeValueType8* filter = (NativeValueType8*)Marshal.AllocHGlobal(sizeof(int));
            Module1.CreateMyFiler(filter, (_GUID*)&clsid);
            return filter;
        }
        #endregion

        /// <summary>
        /// サウンドレンダラのプロパティページを表示します。
        /// </summary>
        public void ShowSoundRender(System.Windows.Forms.IWin32Window owner)
        {
            // Also throws after Dispose, since ReleaseInterfaces nulls _soundRender.
            if (_soundRender == null)
            {
                throw new GraphException("サウンドレンダラがありません。");
            }
            unsafe
            {
                ComCookie.Get<Filter>(CaptureFilterHandle.op_PointerDereference(_soundRender)).ShowPropertyPage(owner);
            }
        }

        #region TVチューナ
        // IAMTVTuner を持たないデバイスでは _tvTuner は作られません。

        unsafe TVTuner TVTuner { get { return (_tvTuner == null) ? null : ComCookie.Get<TVTuner>(TVTunerHandle.op_PointerDereference(_tvTuner)); } }

        /// <summary>
        /// TV チューナをプロファイルに記録した国コード・チューニング空間・モード・チャンネルに戻します (-1 とモードの 0 は記録なし)。
        /// </summary>
        void RestoreTVTuner(ProfileSetting profile)
        {
            // Each value is restored on its own; the country code and tuning space are set before
            // the mode and the channel.
            if (profile.CountryCode >= 0) TVTuner.CountryCode = profile.CountryCode;
            if (profile.TuningSpace >= 0) TVTuner.TuningSpace = profile.TuningSpace;
            if (profile.AMTunerMode != 0) TVTuner.PutMode(profile.AMTunerMode);
            if (profile.AMTunerChannel >= 0) TVTuner.PutChannel(profile.AMTunerChannel);
        }

        /// <summary>
        /// TV チューナの今の国コード・チューニング空間・モード・チャンネルをプロファイルに記録します。
        /// </summary>
        public void SaveTVTuner(ProfileSetting profile)
        {
            // Without a TV tuner the profile keeps whatever values it already had.
            if (TVTuner == null) return;
            profile.CountryCode = TVTuner.CountryCode;
            profile.TuningSpace = TVTuner.TuningSpace;
            profile.AMTunerMode = TVTuner.Mode;
            profile.AMTunerChannel = TVTuner.Channel;
        }
        #endregion

        #region TVオーディオ
        // IAMTVAudio を持たないデバイスでは _tvAudio は作られません。その場合、モードは NON で、変更は出来ません。

        unsafe TVAudio TVAudio { get { return (_tvAudio == null) ? null : ComCookie.Get<TVAudio>(TVAudioHandle.op_PointerDereference(_tvAudio)); } }

        public AudioMode GetTVAudioMode()
        {
            // The device mode is cast straight to AudioMode flags; NON also stands for a device
            // without TV audio.
            return (TVAudio == null) ? AudioMode.NON : (AudioMode)TVAudio.Mode;
        }

        public void SetTVAudioMode(AudioMode value)
        {
            if (TVAudio == null) throw new GraphException("TVオーディオがありません。");
            try
            {
                // The ArgumentException the device wrapper throws for a rejected mode is turned
                // into GraphException; other exceptions pass through.
                TVAudio.PutMode((int)value);
            }
            catch (ArgumentException exception)
            {
                throw new GraphException("TVオーディオのモードを設定出来ませんでした。", exception);
            }
        }

        public AudioMode GetAvailableTVAudioModes()
        {
            return (TVAudio == null) ? AudioMode.NON : (AudioMode)TVAudio.AvailableModes;
        }

        public AudioMode GetHardwareSupportedTVAudioModes()
        {
            return (TVAudio == null) ? AudioMode.NON : (AudioMode)TVAudio.HardwareSupportedModes;
        }
        #endregion

        #region レベルメーター
        /// <summary>
        /// Created in CreateCaptureGraph before the graph is connected, and it lives as long as
        /// this object.
        /// </summary>
        SampleLevelGrabber _levelGrabber;

        /// <summary>
        /// チャンネルごとの現在のピークを取得します。まだサンプルが届いていないときは null。
        /// </summary>
        public Peak[] GetCurrentPeak()
        {
            if (_levelGrabber == null) return null;
            return _levelGrabber.GetPeak();
        }

        /// <summary>
        /// サンプルグラバのコールバック (CSampleLevelGrabberCB)。
        /// Level は前回の取得からのピーク、LevelRate はゆっくり下がるピークホールド、MaxLevel は開始からの最大 (すべて 0～1)。
        /// </summary>
        class SampleLevelGrabber : ISampleGrabberCB
        {
            // ピークホールドが 1 秒に下がる量
            const double FallPerSecond = 0.5;
            /// <summary>
            /// Per-channel peak since the last GetPeak call. The arrays below are held decay values
            /// and all-time maxima, all indexed by channel.
            /// </summary>
            double[] _level;
            double[] _hold;
            double[] _max;
            /// <summary>
            /// Starts at construction, so the first GetPeak decays the hold by the time since the
            /// grabber was created.
            /// </summary>
            DateTime _last = DateTime.Now;

            public void BufferCB(double sampleTime, byte[] buffer, int count, WaveFormat format)
            {
                // BufferCB and GetPeak lock the same object, so a read never sees arrays
                // half-updated or reallocated.
                lock (this)
                {
                    // A change in channel count replaces all three arrays, which also resets hold
                    // and max to zero.
                    if (_level == null || _level.Length != format.Channels)
                    {
                        _level = new double[format.Channels];
                        _hold = new double[format.Channels];
                        _max = new double[format.Channels];
                    }
                    // Steps one frame of BlockAlign bytes at a time and skips a trailing partial
                    // frame; for example, with 16-bit stereo (BlockAlign 4) and a count of 10,
                    // frames at 0 and 4 are read and bytes 8–9 are ignored.
                    for (int i = 0; i + format.BlockAlign <= count; i += format.BlockAlign)
                    {
                        for (int c = 0; c < format.Channels; c++)
                        {
                            // Channel c starts c sample widths into the frame: with 16-bit audio,
                            // channel 1 is read at i + 2.
                            double v = Math.Abs(format.Sample(buffer, i + c * format.BitsPerSample / 8));
                            if (v > _level[c]) _level[c] = v;
                        }
                    }
                }
            }

            public Peak[] GetPeak()
            {
                lock (this)
                {
                    // Null until the first buffer arrives, matching GetCurrentPeak's contract.
                    if (_level == null) return null;
                    DateTime now = DateTime.Now;
                    // Elapsed time times the fall rate: 0.2 s since the last call gives a fall of
                    // 0.1.
                    double fall = (now - _last).TotalSeconds * FallPerSecond;
                    _last = now;
                    Peak[] peaks = new Peak[_level.Length];
                    for (int c = 0; c < _level.Length; c++)
                    {
                        // The hold never drops below the new peak: a hold of 0.8, level 0.3 and
                        // fall 0.1 gives 0.7.
                        _hold[c] = Math.Max(_level[c], _hold[c] - fall);
                        _max[c] = Math.Max(_max[c], _level[c]);
                        // Only the returned values are capped at 1.0; the stored values keep their
                        // raw size.
                        peaks[c] = new Peak(Math.Min(1.0, _level[c]), Math.Min(1.0, _hold[c]), Math.Min(1.0, _max[c]));
                        // Resetting makes the next Level cover only buffers received after this
                        // call.
                        _level[c] = 0;
                    }
                    return peaks;
                }
            }
        }
        #endregion

        #region 音声関係
        #region public bool GetStereo()
        /// <summary>
        /// ステレオの値を取得します
        /// </summary>
        /// <returns></returns>
        public bool GetStereo()
        {
            var currentMode = GetTVAudioMode();
            // False when the device has no TV audio, because the mode is then NON.
            return (currentMode & AudioMode.STEREO) == AudioMode.STEREO;
        }
        #endregion

        #region public void SetStereo(bool value)
        /// <summary>
        /// ステレオの値を設定します
        /// </summary>
        /// <param name="value"></param>
        public void SetStereo(bool value)
        {
            // Keeps the language bits and replaces the mode bits; throws GraphException when the
            // device has no TV audio.
            var currentMode = GetTVAudioMode();
            if (value)
            {
                // MODE 除く LANG ビット + STEREO ビットON
                SetTVAudioMode((currentMode & AudioMode.LANG) | AudioMode.STEREO);
            }
            else
            {
                // MODE 除く LANG ビット + MONO
                SetTVAudioMode((currentMode & AudioMode.LANG) | AudioMode.MONO);
            }
        }
        #endregion

        #region public int GetLanguage()
        /// <summary>
        /// 言語番号を取得します
        /// </summary>
        /// <returns></returns>
        public int GetLanguage()
        {
            var currentMode = GetTVAudioMode();
            // Masks the three language bits; exactly one set bit maps to 0, 1 or 2, while none or
            // several (such as 0x30) give -1.
            int lang = (int)currentMode & (0x10 + 0x20 + 0x40);
            switch (lang)
            {
                case 0x10:
                    {
                        return 0;
                    }
                case 0x20:
                    {
                        return 1;
                    }
                case 0x40:
                    {
                        return 2;
                    }
                default:
                    {
                        return -1;
                    }
            }
        }
        #endregion

        #region public void SetLanguage(int value)
        /// <summary>
        /// 言語番号を設定します
        /// </summary>
        /// <param name="value"></param>
        public void SetLanguage(int value)
        {
           
            // Values above 2 throw; a negative value passes this check but matches no case below,
            // so nothing is set.
            if (value > 2)
            {
                throw new ArgumentOutOfRangeException("value");
            }

            var currentMode = GetTVAudioMode();
            switch (value)
            {
                case 0:
                    {
                        // Keeps the current mode bits and replaces whichever language bits were
                        // set.
                        SetTVAudioMode((currentMode & AudioMode.MODE) | AudioMode.LANG_A);
                        break;
                    }
                case 1:
                    {
                        SetTVAudioMode((currentMode & AudioMode.MODE) | AudioMode.LANG_B);
                        break;
                    }
                case 2:
                    {
                        SetTVAudioMode((currentMode & AudioMode.MODE) | AudioMode.LANG_C);
                        break;
                    }
            }
        }
        #endregion 
        #endregion

        #region Dispose
        /// <summary>
        /// The tuner is released first because a plugin tuner may hold its own TVTunerHandle. Each
        /// field is nulled after disposal, so a second call skips it.
        /// </summary>
        void ReleaseInterfaces()
        {
            //IDisposableが実装されている場合はDisposeする

            if (_tuner != null)
            {
                if (_tuner is IDisposable) ((IDisposable)_tuner).Dispose();
                _tuner = null;
            }

            #region
            if (_tvTuner != null)
            {
                if (_tvTuner != null) ((IDisposable)_tvTuner).Dispose();
                _tvTuner = null;
            }
            if (_streamConfig != null)
            {
                if (_streamConfig != null) ((IDisposable)_streamConfig).Dispose();
                _streamConfig = null;
            }
            if (_bufferNegotiation != null)
            {
                if (_bufferNegotiation != null) ((IDisposable)_bufferNegotiation).Dispose();
                _bufferNegotiation = null;
            }
            if (_tvAudio != null)
            {
                if (_tvAudio != null) ((IDisposable)_tvAudio).Dispose();
                _tvAudio = null;
            }
            if (_crossbar != null)
            {
                if (_crossbar != null) ((IDisposable)_crossbar).Dispose();
                _crossbar = null;
            }
            if (_crossbar2 != null)
            {
                if (_crossbar2 != null) ((IDisposable)_crossbar2).Dispose();
                _crossbar2 = null;
            }
            if (_audioInputMixer != null)
            {
                if (_audioInputMixer != null) ((IDisposable)_audioInputMixer).Dispose();
                _audioInputMixer = null;
            }
            if (_captureFilter != null)
            {
                if (_captureFilter != null) ((IDisposable)_captureFilter).Dispose();
                _captureFilter = null;
            }
            if (_captureGraphBuilder2 != null)
            {
                if (_captureGraphBuilder2 != null) ((IDisposable)_captureGraphBuilder2).Dispose();
                _captureGraphBuilder2 = null;
            }
            if (_infTee != null)
            {
                if (_infTee != null) ((IDisposable)_infTee).Dispose();
                _infTee = null;
            }
            if (_soundRender != null)
            {
                if (_soundRender != null) ((IDisposable)_soundRender).Dispose();
                _soundRender = null;
            }
            if (_pin != null)
            {
                if (_pin != null) ((IDisposable)_pin).Dispose();
                _pin = null;
            }
            if (_sampleGrabberCB != null)
            {
                if (_sampleGrabberCB != null) ((IDisposable)_sampleGrabberCB).Dispose();
                _sampleGrabberCB = null;
            }
            #endregion
        }
        #endregion
        /// <summary>
        /// base.Dispose runs in finally, so the graph is still released if a handle throws; the
        /// finalizer path skips the handles, which have their own critical finalizers.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseInterfaces();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
        /// <summary>
        /// One channel's readings as returned by GetPeak, each capped at 1.0.
        /// </summary>
        public class Peak
        {
            public Peak(double level, double levelRate, double maxLevel)
            {
                Level = level; LevelRate = levelRate; MaxLevel = maxLevel;
            }
            public double Level;
            public double LevelRate;
            public double MaxLevel;
        }
    }
}
