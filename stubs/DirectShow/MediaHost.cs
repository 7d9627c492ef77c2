// Stand-in for Windows' DirectShow media host: the filter graph manager (IGraphBuilder,
// ICaptureGraphBuilder2, IMediaControl, IMediaSeeking/IMediaPosition, IMediaEventEx, IBasicAudio),
// the Infinite Pin Tee, the Sample Grabber, the audio renderer, the WAVE/MP3/WMA file source and the file
// sink that program-side writer filters plug into. PCM only; it does no format conversion, except that
// the file source decodes MP3 to PCM with the hip decoder of libmp3lame (as DirectShow's MP3 decoder would)
// and hands ASF (WMA) files to Debian's ffmpeg, which decodes them to a temporary WAVE file.
// Buffers flow from a source filter's thread, in real time, through connected filters.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace MediaHostStub
{
    /// <summary>WAVEFORMATEX (PCM のみ)。</summary>
    public class WaveFormat
    {
        public int Channels = 2;
        public int SampleRate = 44100;
        public int BitsPerSample = 16;
        public int BlockAlign { get { return Channels * BitsPerSample / 8; } }
        public int AverageBytesPerSecond { get { return SampleRate * BlockAlign; } }

        public byte[] ToBytes()
        {
            MemoryStream m = new MemoryStream();
            BinaryWriter w = new BinaryWriter(m);
            w.Write((short)1); w.Write((short)Channels); w.Write(SampleRate); w.Write(AverageBytesPerSecond);
            w.Write((short)BlockAlign); w.Write((short)BitsPerSample); w.Write((short)0);
            return m.ToArray();
        }

        public static WaveFormat FromBytes(byte[] b)
        {
            if (b == null || b.Length < 16) throw new ArgumentException("WAVEFORMATEX が短すぎます。");
            int tag = BitConverter.ToInt16(b, 0);
            // Only two format tags and only 8- or 16-bit samples are accepted; anything else
            // throws NotSupportedException, where a DirectShow media type can also carry
            // compressed formats. Block align and byte rate are not read from the bytes but are
            // recomputed from the channel count and bit depth.
            if (tag != 1 && tag != -2) throw new NotSupportedException("スタンドインのメディアホストは PCM 以外を扱えません (wFormatTag=" + tag + ")。");
            WaveFormat f = new WaveFormat();
            f.Channels = BitConverter.ToInt16(b, 2); f.SampleRate = BitConverter.ToInt32(b, 4); f.BitsPerSample = BitConverter.ToInt16(b, 14);
            if (f.BitsPerSample != 8 && f.BitsPerSample != 16) throw new NotSupportedException("スタンドインは 8/16 ビット PCM のみ扱えます。");
            return f;
        }

        public bool SameAs(WaveFormat o) { return o != null && o.Channels == Channels && o.SampleRate == SampleRate && o.BitsPerSample == BitsPerSample; }

        /// <summary>サンプルを -1..1 で読みます。</summary>
        public double Sample(byte[] buf, int offset)
        {
            return BitsPerSample == 8 ? (buf[offset] - 128) / 128.0 : BitConverter.ToInt16(buf, offset) / 32768.0;
        }

        public override string ToString() { return string.Format("PCM {0}Hz {1}bit {2}ch", SampleRate, BitsPerSample, Channels); }
    }

    /// <summary>IBaseFilter。出力は接続先すべてに配られます (Infinite Pin Tee 相当)。</summary>
    public class Filter : IDisposable
    {
        public string Name;
        public FilterGraph Graph;
        public WaveFormat Format;
        /// <summary>
        /// Each filter hands every buffer to all its outputs, synchronously on the source's pump
        /// thread, so any filter acts as a tee; DirectShow filters instead deliver samples through
        /// separate pins and allocators.
        /// </summary>
        public readonly List<Filter> Outputs = new List<Filter>();

        public Filter(string name) { Name = name; }

        public virtual void Connected(WaveFormat format)
        {
            Format = format;
            foreach (Filter o in Outputs) o.Connected(format);
        }

        public virtual void Receive(byte[] buffer, int count)
        {
            foreach (Filter o in Outputs) o.Receive(buffer, count);
        }

        /// <summary>ISpecifyPropertyPages + OleCreatePropertyFrame の代わり: フィルタの情報を表示します。</summary>
        public void ShowPropertyPage(System.Windows.Forms.IWin32Window owner)
        {
            // In place of a real property page, a message box shows the name, the format and, for
            // renderers, the volume in dB.
            string text = Name + "\r\n" + (Format == null ? "(未接続)" : Format.ToString());
            if (this is AudioRenderer) text += "\r\n音量 " + (((AudioRenderer)this).Volume / 100.0) + " dB";
            System.Windows.Forms.MessageBox.Show(owner, text, Name + " のプロパティ (スタンドイン)");
        }

        public virtual void Run() { }
        public virtual void Pause() { }
        public virtual void Stop() { }
        public virtual void Dispose() { }
    }

    /// <summary>ISampleGrabberCB::BufferCB。</summary>
    public interface ISampleGrabberCB
    {
        void BufferCB(double sampleTime, byte[] buffer, int count, WaveFormat format);
    }

    /// <summary>Sample Grabber: 通過するバッファをコールバックに見せます。</summary>
    public class SampleGrabber : Filter
    {
        public ISampleGrabberCB Callback;
        public SampleGrabber() : base("Sample Grabber") { }
        public override void Receive(byte[] buffer, int count)
        {
            ISampleGrabberCB cb = Callback;
            // The time given is the graph stopwatch's elapsed time at the moment the buffer
            // passes, not the time stamp of the media sample as the real Sample Grabber gives.
            if (cb != null) cb.BufferCB(Graph == null ? 0 : Graph.GetTime().TotalSeconds, buffer, count, Format);
            base.Receive(buffer, count);
        }
    }

    /// <summary>オーディオ レンダラ: サンプルを消費し、音量・ミュートを掛けてピークを出します (音は出しません)。</summary>
    public class AudioRenderer : Filter
    {
        int _volume; // IBasicAudio::put_Volume と同じ 1/100 dB (-10000..0)
        double[] _peak = new double[0];
        long _consumed;

        public AudioRenderer(string name) : base(name) { }

        /// <summary>
        /// Out-of-range values are clamped, where IBasicAudio::put_Volume returns E_INVALIDARG;
        /// Gain then maps hundredths of a dB to amplitude, e.g. -600 gives 10^-0.3 ≈ 0.5.
        /// </summary>
        public int Volume { get { return _volume; } set { _volume = Math.Max(-10000, Math.Min(0, value)); } }
        public double Gain { get { return _volume <= -10000 ? 0.0 : Math.Pow(10.0, _volume / 2000.0); } }
        /// <summary>最後に消費したバッファの、音量を掛けた後のチャンネル別ピーク (0..1)。</summary>
        public double[] Peak { get { lock (this) return (double[])_peak.Clone(); } }
        public long ConsumedBytes { get { return Interlocked.Read(ref _consumed); } }

        public override void Receive(byte[] buffer, int count)
        {
            WaveFormat f = Format;
            double gain = Gain;
            double[] peak = new double[f.Channels];
            for (int i = 0; i + f.BlockAlign <= count; i += f.BlockAlign)
                for (int c = 0; c < f.Channels; c++)
                    peak[c] = Math.Max(peak[c], Math.Abs(f.Sample(buffer, i + c * f.BitsPerSample / 8) * gain));
            lock (this) _peak = peak;
            Interlocked.Add(ref _consumed, count);
        }
    }

    /// <summary>書き込み側フィルタ (プログラム側のライタ) がスタンドインのグラフに差し込む口。</summary>
    public interface ISampleSink
    {
        void Begin(WaveFormat format);
        void Write(byte[] buffer, int count);
        void End();
    }

    /// <summary>ISampleSink をフィルタとしてグラフに置きます。Stop で End が呼ばれます。</summary>
    public class SinkFilter : Filter
    {
        readonly ISampleSink _sink;
        bool _begun;
        public SinkFilter(string name, ISampleSink sink) : base(name) { _sink = sink; }
        public override void Run()
        {
            if (!_begun) { _sink.Begin(Format); _begun = true; }
        }
        public override void Receive(byte[] buffer, int count)
        {
            if (_begun) _sink.Write(buffer, count);
        }
        public override void Stop()
        {
            if (_begun) { _begun = false; _sink.End(); }
        }
    }

    /// <summary>PCM を実時間で送り出すソース (キャプチャ デバイス / ファイル ソース) の共通部分。</summary>
    public abstract class PushSource : Filter
    {
        Thread _thread;
        volatile bool _stop;
        public double Rate = 1.0;

        protected PushSource(string name) : base(name) { }

        /// <summary>frames フレーム分を作ります。終わりなら null。</summary>
        protected abstract byte[] Produce(int frames);

        /// <summary>形式が決まっていなければ既定の形式で下流へ接続を伝えます。</summary>
        public void Prepare()
        {
            if (Format == null) Connected(DefaultFormat());
        }

        public override void Run()
        {
            if (_thread != null) return;
            Prepare();
            _stop = false;
            _thread = new Thread(Pump) { IsBackground = true, Name = Name };
            _thread.Start();
        }

        /// <summary>
        /// Pause stops the pump thread just as Stop does, whereas DirectShow keeps a paused graph
        /// cued; on the next Run the pacing stopwatch starts again from zero.
        /// </summary>
        public override void Pause() { Halt(); }
        public override void Stop() { Halt(); }
        public override void Dispose() { Halt(); }

        protected abstract WaveFormat DefaultFormat();

        void Halt()
        {
            Thread t = _thread;
            _stop = true;
            if (t != null && t != Thread.CurrentThread) t.Join();
            _thread = null;
        }

        void Pump()
        {
            Stopwatch sw = Stopwatch.StartNew();
            long sent = 0;
            try
            {
                while (!_stop)
                {
                    long due = (long)(sw.Elapsed.TotalSeconds * Rate * Format.SampleRate);
                    // Catch-up is capped at a tenth of a second per step, e.g. 4410 frames at
                    // 44100 Hz, so after a stall the source sends in bursts of that size until it
                    // is due again.
                    int frames = (int)Math.Min(due - sent, Format.SampleRate / 10);
                    if (frames > 0)
                    {
                        byte[] buf = Produce(frames);
                        // Here the source itself posts EC_COMPLETE when its data ends, once per
                        // source, while DirectShow's graph manager sends it once all renderers
                        // have finished.
                        if (buf == null) { if (Graph != null) Graph.Notify(FilterGraph.EC_COMPLETE, 0, 0); return; }
                        base.Receive(buf, buf.Length);
                        sent += frames;
                    }
                    Thread.Sleep(10);
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(Name + ": " + e);
                if (Graph != null) Graph.Notify(FilterGraph.EC_ERRORABORT, e.HResult, 0);
            }
        }
    }

    /// <summary>ファイル ソースが読むファイル (RenderFile が内容から選ぶソースとデコーダの代わり)。</summary>
    public abstract class AudioFileReader : IDisposable
    {
        public WaveFormat Format;
        public abstract long Frames { get; }
        /// <summary>音声データのバイト数 (MP3 ではフレームの合計)。</summary>
        public abstract long DataLength { get; }
        /// <summary>録音中で、まだ伸びるファイルかどうか。</summary>
        public virtual bool Recording { get { return false; } }
        public abstract int Read(long frame, byte[] buffer, int frames);
        public abstract void Dispose();

        /// <summary>先頭が RIFF なら WAVE、ASF のヘッダ オブジェクトなら WMA、それ以外は MP3 として開きます。</summary>
        public static AudioFileReader Open(string path)
        {
            byte[] head = new byte[4];
            using (FileStream s = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) s.Read(head, 0, 4);
            if (Encoding.ASCII.GetString(head) == "RIFF") return new WaveFileReader(path);
            // Any file that is neither RIFF nor ASF is tried as MP3, and Mp3FileReader throws if
            // it finds no Layer III frame header.
            if (BitConverter.ToUInt32(head, 0) == 0x75B22630) return new AsfFileReader(path, Path.GetTempFileName());
            return new Mp3FileReader(path);
        }
    }

    /// <summary>WAVE ファイル (RIFF/fmt/data) の読み取り。</summary>
    public class WaveFileReader : AudioFileReader
    {
        readonly FileStream _stream;
        public readonly long DataOffset;
        long _dataLength;
        bool _recording;
        /// <summary>録音中のファイルは、読んでいる間に伸びる末尾までです。</summary>
        public override long DataLength { get { return _recording ? _stream.Length - DataOffset : _dataLength; } }

        /// <summary>録音中 (data のサイズが未だ書かれていない) のファイルかどうか。録音が終わってサイズが書かれたら false になります。</summary>
        public override bool Recording
        {
            get
            {
                if (_recording)
                {
                    _stream.Position = DataOffset - 4;
                    uint size = new BinaryReader(_stream).ReadUInt32();
                    if (size != 0 && size != 0xFFFFFFFF) { _dataLength = Math.Min(size, _stream.Length - DataOffset); _recording = false; }
                }
                return _recording;
            }
        }

        public WaveFileReader(string path)
        {
            _stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            BinaryReader r = new BinaryReader(_stream);
            if (Encoding.ASCII.GetString(r.ReadBytes(4)) != "RIFF") throw new NotSupportedException(path + " は WAVE ファイルではありません (スタンドインは WAVE のみ読めます)。");
            r.ReadInt32();
            if (Encoding.ASCII.GetString(r.ReadBytes(4)) != "WAVE") throw new NotSupportedException(path + " は WAVE ファイルではありません。");
            while (_stream.Position + 8 <= _stream.Length)
            {
                string id = Encoding.ASCII.GetString(r.ReadBytes(4));
                long size = r.ReadUInt32();
                if (id == "fmt ") { Format = WaveFormat.FromBytes(r.ReadBytes((int)size)); }
                else if (id == "data")
                {
                    DataOffset = _stream.Position;
                    // 録音中 (サイズ未確定, 0 または 0xFFFFFFFF) のファイルは末尾までをデータとします
                    _recording = size == 0 || size == 0xFFFFFFFF;
                    _dataLength = (DataOffset + size > _stream.Length) ? _stream.Length - DataOffset : size;
                    break;
                }
                else _stream.Position += size + (size & 1);
            }
            if (Format == null || DataOffset == 0) throw new NotSupportedException(path + " に fmt/data チャンクがありません。");
        }

        public override long Frames { get { return DataLength / Format.BlockAlign; } }

        public override int Read(long frame, byte[] buffer, int frames)
        {
            long bytes = Math.Min((long)frames * Format.BlockAlign, DataLength - frame * Format.BlockAlign);
            if (bytes <= 0) return 0;
            _stream.Position = DataOffset + frame * Format.BlockAlign;
            return _stream.Read(buffer, 0, (int)bytes);
        }

        public override void Dispose() { _stream.Dispose(); }
    }

    /// <summary>ASF (WMA) ファイルの読み取り。Debian の ffmpeg で一時 WAVE ファイルに復号し、それを読みます。</summary>
    public class AsfFileReader : WaveFileReader
    {
        readonly string _wave;

        public AsfFileReader(string path, string wave) : base(Decode(path, wave)) { _wave = wave; }

        static string Decode(string path, string wave)
        {
            // ASF is decoded by running an external ffmpeg process into a temporary WAVE file and
            // waiting for it to finish; a nonzero exit code deletes that file and throws
            // NotSupportedException.
            ProcessStartInfo info = new ProcessStartInfo("ffmpeg", "-hide_banner -loglevel error -y -i " + WMAsfWriter.Quote(path) + " -f wav -c:a pcm_s16le " + WMAsfWriter.Quote(wave)) { UseShellExecute = false };
            using (Process ffmpeg = Process.Start(info))
            {
                ffmpeg.WaitForExit();
                if (ffmpeg.ExitCode != 0) { File.Delete(wave); throw new NotSupportedException(path + " を ffmpeg で復号出来ませんでした。"); }
            }
            return wave;
        }

        public override void Dispose() { base.Dispose(); File.Delete(_wave); }
    }

    /// <summary>
    /// MP3 ファイル (MPEG Layer-3) の読み取り。フレームの位置を数えて長さとシークに使い、
    /// libmp3lame の hip デコーダで 16 ビット PCM に復号します。ID3v2 タグは飛ばします。
    /// </summary>
    public class Mp3FileReader : AudioFileReader
    {
        const string LameLibrary = "libmp3lame.so.0";
        [DllImport(LameLibrary)] static extern IntPtr hip_decode_init();
        [DllImport(LameLibrary)] static extern int hip_decode_exit(IntPtr hip);
        [DllImport(LameLibrary)] static extern int hip_decode(IntPtr hip, byte[] mp3buf, IntPtr len, short[] pcm_l, short[] pcm_r);

        static readonly int[] Bitrates1 = { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320 };
        static readonly int[] Bitrates2 = { 0, 8, 16, 24, 32, 40, 48, 56, 64, 80, 96, 112, 128, 144, 160 };

        readonly FileStream _stream;
        readonly List<long> _offsets = new List<long>(); // 各フレームの位置と、最後に終わりの位置
        readonly int _samplesPerFrame;
        readonly short[] _left = new short[1152 * 16], _right = new short[1152 * 16];
        IntPtr _hip;
        int _next;           // 次にデコーダに渡すフレーム
        byte[] _pcm = new byte[0];
        int _pcmLength;      // 復号済みの PCM (バイト)
        long _pcmStart;      // その先頭のサンプル位置

        public Mp3FileReader(string path)
        {
            _stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            byte[] h = new byte[10];
            long pos = 0;
            if (_stream.Read(h, 0, 10) == 10 && h[0] == 'I' && h[1] == 'D' && h[2] == '3')
                pos = 10 + ((h[6] << 21) | (h[7] << 14) | (h[8] << 7) | h[9]) + ((h[5] & 0x10) != 0 ? 10 : 0);
            while (pos + 4 <= _stream.Length)
            {
                _stream.Position = pos;
                _stream.Read(h, 0, 4);
                int rate, channels, samples;
                int size = ParseHeader(h, out rate, out channels, out samples);
                if (size == 0) { pos++; continue; }
                if (pos + size > _stream.Length) break;
                if (Format == null) { Format = new WaveFormat { SampleRate = rate, Channels = channels }; _samplesPerFrame = samples; }
                _offsets.Add(pos);
                pos += size;
            }
            _offsets.Add(pos);
            if (Format == null) { _stream.Dispose(); throw new NotSupportedException(path + " は WAVE でも MP3 でも WMA でもありません (スタンドインはこの三つだけ読めます)。"); }
        }

        /// <summary>MPEG Audio Layer-3 のフレーム ヘッダならフレームのバイト数を、違えば 0 を返します。</summary>
        static int ParseHeader(byte[] h, out int rate, out int channels, out int samples)
        {
            int version = (h[1] >> 3) & 3; // 3: MPEG1, 2: MPEG2, 0: MPEG2.5
            int bitrate = h[2] >> 4, rateIndex = (h[2] >> 2) & 3;
            rate = channels = samples = 0;
            if (h[0] != 0xFF || (h[1] & 0xE0) != 0xE0 || version == 1 || ((h[1] >> 1) & 3) != 1 || bitrate == 0 || bitrate == 15 || rateIndex == 3) return 0;
            rate = new int[] { 44100, 48000, 32000 }[rateIndex] >> (version == 3 ? 0 : version == 2 ? 1 : 2);
            channels = (h[3] >> 6) == 3 ? 1 : 2;
            samples = version == 3 ? 1152 : 576;
            return samples / 8 * (version == 3 ? Bitrates1 : Bitrates2)[bitrate] * 1000 / rate + ((h[2] >> 1) & 1);
        }

        public override long Frames { get { return (long)(_offsets.Count - 1) * _samplesPerFrame; } }
        public override long DataLength { get { return _offsets[_offsets.Count - 1] - _offsets[0]; } }

        public override int Read(long frame, byte[] buffer, int frames)
        {
            int block = Format.BlockAlign;
            long end = Math.Min(frame + frames, Frames);
            if (frame >= end) return 0;
            if (_hip == IntPtr.Zero || frame < _pcmStart || frame > _pcmStart + _pcmLength / block + _samplesPerFrame) Restart(frame);
            // 読み終えた PCM は捨てて詰めます
            int done = (int)Math.Min(frame - _pcmStart, _pcmLength / block) * block;
            Buffer.BlockCopy(_pcm, done, _pcm, 0, _pcmLength - done);
            _pcmLength -= done;
            _pcmStart += done / block;
            while (_pcmStart + _pcmLength / block < end && _next < _offsets.Count - 1) Decode();
            // 復号出来なかった所は無音
            Array.Clear(buffer, 0, (int)(end - frame) * block);
            long from = Math.Max(frame, _pcmStart), to = Math.Min(end, _pcmStart + _pcmLength / block);
            if (from < to) Buffer.BlockCopy(_pcm, (int)(from - _pcmStart) * block, buffer, (int)(from - frame) * block, (int)(to - from) * block);
            return (int)(end - frame) * block;
        }

        /// <summary>frame を含む MP3 フレームより前から復号し直します (ビット リザーバは前のフレームの 511 バイトまで)。</summary>
        void Restart(long frame)
        {
            if (_hip != IntPtr.Zero) hip_decode_exit(_hip);
            _hip = hip_decode_init();
            int k = (int)(frame / _samplesPerFrame), start = k;
            while (start > 0 && (k - start < 2 || _offsets[k] - _offsets[start] < 1024)) start--;
            _next = start;
            _pcmStart = (long)start * _samplesPerFrame;
            _pcmLength = 0;
        }

        /// <summary>次のフレームをデコーダに渡します。出てきた PCM は、渡したフレームの終わりまでのものです。</summary>
        void Decode()
        {
            byte[] mp3 = new byte[_offsets[_next + 1] - _offsets[_next]];
            _stream.Position = _offsets[_next];
            _stream.Read(mp3, 0, mp3.Length);
            int n = hip_decode(_hip, mp3, (IntPtr)mp3.Length, _left, _right);
            _next++;
            if (n <= 0) return;
            int block = Format.BlockAlign;
            if (_pcmLength + n * block > _pcm.Length) Array.Resize(ref _pcm, _pcmLength + n * block);
            for (int i = 0; i < n; i++)
            {
                BitConverter.GetBytes(_left[i]).CopyTo(_pcm, _pcmLength + i * block);
                if (Format.Channels == 2) BitConverter.GetBytes(_right[i]).CopyTo(_pcm, _pcmLength + i * block + 2);
            }
            _pcmLength += n * block;
            _pcmStart = (long)_next * _samplesPerFrame - _pcmLength / block;
        }

        public override void Dispose()
        {
            if (_hip != IntPtr.Zero) hip_decode_exit(_hip);
            _hip = IntPtr.Zero;
            _stream.Dispose();
        }
    }

    /// <summary>WAVE/MP3/WMA ファイル ソース (再生用, IMediaSeeking の位置を持ちます)。</summary>
    public class FileSource : PushSource
    {
        readonly AudioFileReader _reader;
        long _frame;

        public FileSource(string path) : base(path)
        {
            _reader = AudioFileReader.Open(path);
            Format = _reader.Format;
        }

        protected override WaveFormat DefaultFormat() { return _reader.Format; }
        public TimeSpan Duration { get { return TimeSpan.FromTicks(_reader.Frames * TimeSpan.TicksPerSecond / Format.SampleRate); } }
        public TimeSpan Position
        {
            get { return TimeSpan.FromSeconds((double)Interlocked.Read(ref _frame) / Format.SampleRate); }
            set { Interlocked.Exchange(ref _frame, Math.Max(0, Math.Min(_reader.Frames, (long)(value.TotalSeconds * Format.SampleRate)))); }
        }

        protected override byte[] Produce(int frames)
        {
            byte[] buf = new byte[frames * Format.BlockAlign];
            int n = _reader.Read(Interlocked.Read(ref _frame), buf, frames);
            // 録音中のファイルの末尾では、続きが書かれるのを待ちます
            if (n <= 0) return _reader.Recording ? new byte[0] : null;
            Interlocked.Add(ref _frame, n / Format.BlockAlign);
            if (n < buf.Length) Array.Resize(ref buf, n);
            return buf;
        }

        public override void Dispose() { base.Dispose(); _reader.Dispose(); }
    }

    /// <summary>フィルタ グラフ マネージャ。</summary>
    public class FilterGraph : IDisposable
    {
        public const int EC_COMPLETE = 0x01;
        public const int EC_ERRORABORT = 0x03;

        readonly List<Filter> _filters = new List<Filter>();
        readonly Queue<int[]> _events = new Queue<int[]>();
        /// <summary>
        /// This is an auto-reset event, so one wait consumes the signal even when several events
        /// are queued; DirectShow's handle is manual-reset and stays signaled while the queue is
        /// not empty, so a waiter here must drain GetEvent after each wake.
        /// </summary>
        readonly AutoResetEvent _eventHandle = new AutoResetEvent(false);
        readonly Stopwatch _clock = new Stopwatch();
        _FilterState _state = _FilterState.State_Stopped;
        int _volume;

        public IList<Filter> Filters { get { return _filters; } }
        public _FilterState State { get { return _state; } }
        /// <summary>IMediaEventEx::GetEventHandle。</summary>
        public WaitHandle EventHandle { get { return _eventHandle; } }

        public void AddFilter(Filter filter, string name)
        {
            if (name != null) filter.Name = name;
            filter.Graph = this;
            if (filter is AudioRenderer) ((AudioRenderer)filter).Volume = _volume;
            _filters.Add(filter);
        }

        /// <summary>出力を入力へつなぎます (RenderStream / ConnectDirect)。</summary>
        public void Connect(Filter from, Filter to)
        {
            if (!_filters.Contains(from)) AddFilter(from, null);
            if (!_filters.Contains(to)) AddFilter(to, null);
            from.Outputs.Add(to);
            if (from.Format != null) to.Connected(from.Format);
        }

        public T Find<T>() where T : Filter
        {
            foreach (Filter f in _filters) if (f is T) return (T)f;
            return null;
        }

        public void Run()
        {
            // 形式を決めてから下流を動かし、最後にソースが送り始めます
            foreach (Filter f in _filters) if (f is PushSource) ((PushSource)f).Prepare();
            foreach (Filter f in _filters) if (!(f is PushSource)) f.Run();
            foreach (Filter f in _filters) if (f is PushSource) f.Run();
            // The graph clock is a plain stopwatch: Pause halts it and Stop resets it to zero.
            _clock.Start();
            _state = _FilterState.State_Running;
        }

        public void Pause()
        {
            foreach (Filter f in _filters) f.Pause();
            _clock.Stop();
            _state = _FilterState.State_Paused;
        }

        public void Stop()
        {
            // Sources stop first, so their pump threads are joined before SinkFilter calls End,
            // and no Write can come after End.
            foreach (Filter f in _filters) if (f is PushSource) f.Stop();
            foreach (Filter f in _filters) if (!(f is PushSource)) f.Stop();
            _clock.Reset();
            _state = _FilterState.State_Stopped;
        }

        /// <summary>グラフのストリーム時間 (IReferenceClock からの経過)。</summary>
        public TimeSpan GetTime() { return _clock.Elapsed; }

        /// <summary>IBasicAudio::put_Volume (1/100 dB)。全レンダラに掛けます。</summary>
        public int Volume
        {
            get { return _volume; }
            set
            {
                foreach (Filter f in _filters) if (f is AudioRenderer) ((AudioRenderer)f).Volume = value;
                // The requested value is stored and returned unclamped, even though each renderer
                // clamps its own copy to -10000..0.
                _volume = value;
            }
        }

        public void Notify(int code, int param1, int param2)
        {
            lock (_events) _events.Enqueue(new int[] { code, param1, param2 });
            _eventHandle.Set();
        }

        /// <summary>IMediaEventEx::GetEvent。無ければ false (E_ABORT)。</summary>
        public bool GetEvent(out int code, out int param1, out int param2)
        {
            // No timeout is taken and nothing waits: an empty queue returns false at once.
            lock (_events)
            {
                code = param1 = param2 = 0;
                if (_events.Count == 0) return false;
                int[] e = _events.Dequeue();
                code = e[0]; param1 = e[1]; param2 = e[2];
                return true;
            }
        }

        /// <summary>グラフを保存します。GRF (IStorage) は書けないので、フィルタと接続の一覧をテキストで書きます。</summary>
        public void Save(string path)
        {
            using (StreamWriter w = new StreamWriter(path, false, Encoding.UTF8))
            {
                w.WriteLine("; stand-in media host graph (not a GRF file)");
                foreach (Filter f in _filters)
                {
                    w.WriteLine("filter \"{0}\" {1} {2}", f.Name, f.GetType().Name, f.Format);
                    foreach (Filter o in f.Outputs) w.WriteLine("  -> \"{0}\"", o.Name);
                }
            }
        }

        public void Dispose()
        {
            Stop();
            foreach (Filter f in _filters) f.Dispose();
            _filters.Clear();
        }
    }
}

namespace MediaHostStub
{
    /// <summary>ICaptureGraphBuilder2: SetFiltergraph と RenderStream (ピンを介さずフィルタ同士をつなぎます)。</summary>
    public class CaptureGraphBuilder
    {
        public FilterGraph Graph;

        public void RenderStream(Filter source, Filter intermediate, Filter sink)
        {
            if (intermediate != null)
            {
                Graph.Connect(source, intermediate);
                source = intermediate;
            }
            // A null sink is passed straight to Connect, whereas
            // ICaptureGraphBuilder2::RenderStream chooses a default renderer when the sink is
            // null.
            Graph.Connect(source, sink);
        }
    }

    /// <summary>CoCreateInstance: メディア ホストが持つ標準のオブジェクトを CLSID から作ります。</summary>
    public static class FilterFactory
    {
        public static readonly Guid CLSID_FilterGraph = new Guid("E436EBB3-524F-11CE-9F53-0020AF0BA770");
        public static readonly Guid CLSID_CaptureGraphBuilder2 = new Guid("BF87B6E1-8C27-11d0-B3F0-00AA003761C5");
        public static readonly Guid CLSID_InfTee = new Guid("F8388A40-D5BB-11d0-BE5A-0080C706568E");
        public static readonly Guid CLSID_SampleGrabber = new Guid("C1F400A0-3F08-11d3-9F0B-006008039E37");
        public static readonly Guid CLSID_NullRenderer = new Guid("C1F400A4-3F08-11d3-9F0B-006008039E37");

        public static object Create(Guid clsid)
        {
            if (clsid == CLSID_FilterGraph) return new FilterGraph();
            if (clsid == CLSID_CaptureGraphBuilder2) return new CaptureGraphBuilder();
            if (clsid == CLSID_InfTee) return new Filter("Infinite Pin Tee Filter");
            if (clsid == CLSID_SampleGrabber) return new SampleGrabber();
            // The Null Renderer is built as an AudioRenderer, so unlike the real one it applies
            // volume and tracks peaks and consumed bytes; the Infinite Pin Tee above is a plain
            // Filter, since every filter here already fans out.
            if (clsid == CLSID_NullRenderer) return new AudioRenderer("Null Renderer");
            if (clsid == WMAsfWriter.CLSID) return new WMAsfWriter();
            // REGDB_E_CLASSNOTREG
            throw new System.Runtime.InteropServices.COMException("スタンドインのメディア ホストにないクラスです: " + clsid.ToString("B"), unchecked((int)0x80040154));
        }
    }
}
