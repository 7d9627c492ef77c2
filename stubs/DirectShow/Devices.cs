// Stand-in for the Windows device catalogue that DirectShow enumerates through the System Device
// Enumerator (ICreateDevEnum / IMoniker / IPropertyBag): audio capture devices, audio renderers and
// ACM audio compressors. The devices are named by a setting: the ini file in the environment
// variable ROKUONSAN_MEDIAHOST, else mediahost.ini beside the program (see stubs/mediahost.ini).
// Each capture device does real work: it plays a WAV file in a loop or makes a sine tone.
// A capture device may also stand in for a TV card's audio multiplex (IAMTVAudio), keeping its mode,
// and for its tuner (IAMTVTuner), keeping its mode and channel or frequency.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace MediaHostStub
{
    public class DeviceEntry
    {
        public Guid Category;
        public string Name;
        public string Spec;
        /// <summary>IMoniker::GetDisplayName 相当 ("@device:stub:{分類}\名前")。</summary>
        public string DisplayName { get { return "@device:stub:" + Category.ToString("B") + "\\" + Name; } }
    }

    public static class DeviceCatalog
    {
        public static readonly Guid AudioInputDeviceCategory = new Guid("33D9A762-90C8-11d0-BD43-00A0C911CE86");
        public static readonly Guid AudioRendererCategory = new Guid("E0F158E1-CB04-11d0-BD4E-00A0C911CE86");
        public static readonly Guid AudioCompressorCategory = new Guid("33D9A761-90C8-11d0-BD43-00A0C911CE86");

        /// <summary>分類に属する機器の一覧 (ICreateDevEnum::CreateClassEnumerator)。毎回設定を読み直します。</summary>
        public static List<DeviceEntry> GetDevices(Guid category)
        {
            List<DeviceEntry> list = new List<DeviceEntry>();
            foreach (DeviceEntry e in Load()) if (e.Category == category) list.Add(e);
            return list;
        }

        public static DeviceEntry Find(string displayNameOrName)
        {
            foreach (DeviceEntry e in Load())
                if (e.DisplayName == displayNameOrName || e.Name == displayNameOrName) return e;
            return null;
        }

        /// <summary>IMoniker::BindToObject(IBaseFilter)。</summary>
        public static Filter CreateFilter(DeviceEntry e)
        {
            if (e.Category == AudioInputDeviceCategory) return new CaptureSource(e.Name, e.Spec);
            if (e.Category == AudioRendererCategory) return new AudioRenderer(e.Name);
            if (e.Category == AudioCompressorCategory) return AcmCodec.Create(e.Name, e.Spec);
            throw new NotSupportedException(e.Name);
        }

        static List<DeviceEntry> Load()
        {
            string path = Environment.GetEnvironmentVariable("ROKUONSAN_MEDIAHOST");
            if (string.IsNullOrEmpty(path)) path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mediahost.ini");
            string[] lines = File.Exists(path) ? File.ReadAllLines(path, Encoding.UTF8)
                : new string[] { "[AudioInput]", "Stand-in tone 440Hz = tone:440,tvaudio", "[AudioRenderer]", "Stand-in audio renderer = null", "[AudioCompressor]", "PCM = pcm" };
            List<DeviceEntry> list = new List<DeviceEntry>();
            Guid category = Guid.Empty;
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith(";")) continue;
                if (line == "[AudioInput]") { category = AudioInputDeviceCategory; continue; }
                if (line == "[AudioRenderer]") { category = AudioRendererCategory; continue; }
                if (line == "[AudioCompressor]") { category = AudioCompressorCategory; continue; }
                int eq = line.IndexOf('=');
                if (eq <= 0 || category == Guid.Empty) continue;
                list.Add(new DeviceEntry { Category = category, Name = line.Substring(0, eq).Trim(), Spec = line.Substring(eq + 1).Trim() });
            }
            return list;
        }
    }

    /// <summary>キャプチャ デバイス: "tone:周波数" ならサイン波、"wav:パス" なら WAVE ファイルを繰り返し送ります。</summary>
    public class CaptureSource : PushSource
    {
        readonly string _spec;
        WaveFileReader _wav;
        long _frame;

        /// <summary>IAMTVAudio。設定の末尾に ",tvaudio" がある機器だけが持ちます (TV チューナの音声多重)。</summary>
        public readonly TVAudio TVAudio;

        /// <summary>IAMTVTuner。設定の末尾に ",tvtuner" がある機器だけが持ちます (",tvaudio" はその前)。</summary>
        public readonly TVTuner TVTuner;

        public CaptureSource(string name, string spec) : base(name)
        {
            if (spec.EndsWith(",tvtuner", StringComparison.OrdinalIgnoreCase)) { TVTuner = new TVTuner(); spec = spec.Substring(0, spec.Length - 8); }
            if (spec.EndsWith(",tvaudio", StringComparison.OrdinalIgnoreCase)) { TVAudio = new TVAudio(); spec = spec.Substring(0, spec.Length - 8); }
            _spec = spec;
        }

        /// <summary>IAMStreamConfig::SetFormat。WAVE ファイルの機器はファイルの形式のみ。</summary>
        public void SetFormat(WaveFormat format)
        {
            if (IsWav && !format.SameAs(Wav.Format))
                throw new NotSupportedException(Name + " は " + Wav.Format + " のみ出力できます (スタンドインは形式変換をしません)。");
            Connected(format);
        }

        bool IsWav { get { return _spec.StartsWith("wav:", StringComparison.OrdinalIgnoreCase); } }
        WaveFileReader Wav { get { return _wav ?? (_wav = new WaveFileReader(_spec.Substring(4))); } }

        protected override WaveFormat DefaultFormat() { return IsWav ? Wav.Format : new WaveFormat(); }

        protected override byte[] Produce(int frames)
        {
            WaveFormat f = Format;
            byte[] buf = new byte[frames * f.BlockAlign];
            if (IsWav)
            {
                int done = 0;
                while (done < buf.Length)
                {
                    byte[] part = new byte[buf.Length - done];
                    int n = Wav.Read(_frame, part, part.Length / f.BlockAlign);
                    if (n <= 0) { _frame = 0; if (Wav.Frames == 0) break; continue; }
                    Buffer.BlockCopy(part, 0, buf, done, n);
                    done += n; _frame += n / f.BlockAlign;
                }
                return buf;
            }
            double freq = double.Parse(_spec.Substring(_spec.IndexOf(':') + 1), System.Globalization.CultureInfo.InvariantCulture);
            for (int i = 0; i < frames; i++, _frame++)
            {
                double v = 0.5 * Math.Sin(2 * Math.PI * freq * _frame / f.SampleRate);
                for (int c = 0; c < f.Channels; c++)
                {
                    int o = i * f.BlockAlign + c * f.BitsPerSample / 8;
                    if (f.BitsPerSample == 8) buf[o] = (byte)(128 + v * 127);
                    else { short s = (short)(v * 32767); buf[o] = (byte)s; buf[o + 1] = (byte)(s >> 8); }
                }
            }
            return buf;
        }

        public override void Dispose() { base.Dispose(); if (_wav != null) _wav.Dispose(); }
    }

    /// <summary>
    /// IAMTVTuner の代わり: TV (チャンネル番号)、FM と AM (周波数 Hz) のチューナ。今のモードとチャンネル、国コードとチューニング空間を機器として覚えます。
    /// モードの値は AMTunerModeType (TV 1, FM_RADIO 2, AM_RADIO 4)、範囲と刻みはモードごとの日本の放送帯。局は刻みの 5 つごと (FM は 0.5MHz ごと) にあるとします。
    /// </summary>
    public class TVTuner
    {
        // モードごとの 最小, 最大, 刻み (KSPROPERTY_TUNER_MODE_CAPS)
        static readonly Dictionary<int, int[]> Caps = new Dictionary<int, int[]> { { 1, new[] { 1, 62, 1 } }, { 2, new[] { 76000000, 90000000, 100000 } }, { 4, new[] { 531000, 1602000, 9000 } } };
        public int AvailableModes = 1 | 2 | 4;
        public int Mode = 2;
        public int Channel = 76000000;
        public int CountryCode = 81;
        public int TuningSpace = 0;

        public int MinChannel { get { return Caps[Mode][0]; } }
        public int MaxChannel { get { return Caps[Mode][1]; } }
        public int Granularity { get { return Caps[Mode][2]; } }

        /// <summary>IAMTuner::put_Mode。機器に無いモードは E_INVALIDARG。モードが変わるとチャンネルはその帯の最小になります。</summary>
        public void PutMode(int mode)
        {
            if (!Caps.ContainsKey(mode) || (AvailableModes & mode) == 0) throw new ArgumentException("対応していないチューナのモードです。(" + mode + ")");
            if (mode != Mode) { Mode = mode; Channel = MinChannel; }
        }

        /// <summary>IAMTuner::put_Channel。今のモードの範囲の外は E_INVALIDARG。</summary>
        public void PutChannel(int channel)
        {
            if (channel < MinChannel || channel > MaxChannel) throw new ArgumentException("範囲の外のチャンネルです。(" + channel + ")");
            Channel = channel;
        }

        /// <summary>IAMTuner::SignalPresent: 局のあるところで AMTUNER_SIGNALPRESENT (1)、ほかは AMTUNER_NOSIGNAL (0)。</summary>
        public int SignalPresent()
        {
            return (Channel - MinChannel) / Granularity % 5 == 0 ? 1 : 0;
        }
    }

    /// <summary>
    /// IAMTVAudio の代わり: 音声多重 (モノラル/ステレオ、主音声/副音声/主+副) の今のモードを機器として覚えています。
    /// ビットは TVAudioMode と同じ (MONO 1, STEREO 2, LANG_A 0x10, LANG_B 0x20, LANG_C 0x40)。放送はステレオの二か国語とします。
    /// </summary>
    public class TVAudio
    {
        public const int HardwareSupportedModes = 0x1 | 0x2 | 0x10 | 0x20 | 0x40;
        public int AvailableModes = HardwareSupportedModes;
        public int Mode = 0x2 | 0x10;

        /// <summary>IAMTVAudio::put_TVAudioMode。機器に無いモードは E_INVALIDARG。</summary>
        public void PutMode(int mode)
        {
            if ((mode & ~HardwareSupportedModes) != 0) throw new ArgumentException("対応していない音声モードです。(0x" + mode.ToString("X") + ")");
            Mode = mode;
        }
    }
}
