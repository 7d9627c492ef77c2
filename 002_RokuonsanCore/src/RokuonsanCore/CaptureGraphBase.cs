using System;
using System.Runtime.InteropServices;
using RokuonsanCore.Properties;
using RokuonsanComponent;

namespace RokuonsanCore
{
    public abstract partial class CaptureGraphBase : GraphBase
    {
        protected ITuner _tuner;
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

        #region 音声関係
        #region public bool GetStereo()
        /// <summary>
        /// ステレオの値を取得します
        /// </summary>
        /// <returns></returns>
        public bool GetStereo()
        {
            // True only when every bit of AudioMode.STEREO is set in the current mode, not just
            // some of them.
            var currentMode = GetTVAudioMode();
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
            // The current mode is read first so the language bits survive the change; only the
            // stereo or mono part is replaced.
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
            // The mask 0x10 + 0x20 + 0x40 keeps only these three bits; a value with none of them,
            // or with more than one, falls to the default and returns -1.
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
           
            // Only the upper bound is checked here; a negative value matches no case and leaves
            // the mode unchanged.
            if (value > 2)
            {
                throw new ArgumentOutOfRangeException("value");
            }

            // The MODE bits of the current value are kept so switching language does not change
            // stereo or mono.
            var currentMode = GetTVAudioMode();
            switch (value)
            {
                case 0:
                    {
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
        /// Each field is set to null after disposal, so a second call finds nothing left and does
        /// no work.
        /// </summary>
        void ReleaseInterfaces()
        {
            //IDisposableが実装されている場合はDisposeする

            if (_tuner != null)
            {
                // The tuner is disposed only when it implements IDisposable; either way the
                // reference is dropped.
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
        /// The graph's handles are released before the base class is disposed, and the finally
        /// block makes sure base.Dispose still runs if a release throws. On the finalizer path each
        /// handle's own finalizer does the release.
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
        /// Holds one level reading together with its rate and maximum; the fields can be written
        /// freely.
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
