// Stand-in for the ACM audio codecs that DirectShow lists in the audio compressor category and wraps
// as filters (ACM Wrapper). The PCM converter ("pcm" in mediahost.ini) converts PCM between formats
// (rate, channels, bits); the MPEG Layer-3 codec ("mp3") encodes PCM to MP3 with Debian's libmp3lame (LameEnc.cs).
// Each lists the formats it can make (acmFormatEnum) and takes one of them as its output
// (IAMStreamConfig::SetFormat); whatever PCM reaches its input is converted to that format.
using System;
using System.Collections.Generic;
using static MediaHostStub.LameEnc;

namespace MediaHostStub
{
    /// <summary>ACM コーデックのフィルタ。</summary>
    public abstract class AcmCodec : Filter
    {
        /// <summary>出力形式 (WAVEFORMATEX または MPEGLAYER3WAVEFORMAT)。</summary>
        protected byte[] Output;
        /// <summary>入力の PCM を、出力の PCM (MP3 では符号化する前の PCM) にします。</summary>
        protected PcmConverter Converter;

        protected AcmCodec(string name) : base(name) { }

        public static AcmCodec Create(string name, string spec)
        {
            if (spec == "mp3") return new Mp3Codec(name);
            return new PcmCodec(name);
        }

        /// <summary>acmFormatEnum: 出力出来る形式の一覧。</summary>
        public abstract List<byte[]> Formats();

        /// <summary>ACM が知る PCM 形式 (8〜48 kHz、8/16 ビット、モノラル/ステレオ)。</summary>
        public static List<byte[]> PcmFormats()
        {
            List<byte[]> list = new List<byte[]>();
            foreach (int rate in new int[] { 8000, 11025, 16000, 22050, 32000, 44100, 48000 })
                foreach (int bits in new int[] { 8, 16 })
                    foreach (int channels in new int[] { 1, 2 })
                        list.Add(new WaveFormat { SampleRate = rate, BitsPerSample = bits, Channels = channels }.ToBytes());
            return list;
        }

        /// <summary>IAMStreamConfig::SetFormat。一覧に無い形式は VFW_E_INVALIDMEDIATYPE (NotSupported)。</summary>
        public void SetFormat(byte[] format)
        {
            foreach (byte[] each in Formats())
            {
                // wFormatTag, nChannels, nSamplesPerSec, nAvgBytesPerSec, nBlockAlign, wBitsPerSample
                int i = 0;
                while (format != null && format.Length >= 16 && i < 16 && each[i] == format[i]) i++;
                if (i == 16) { Output = format; return; }
            }
            throw new NotSupportedException(Name + " はこの形式を出力出来ません。");
        }

        /// <summary>出力の PCM 形式 (出力形式の標本化周波数とチャンネル数、PCM ならそのビット数、他は 16 ビット)。</summary>
        protected WaveFormat OutputPcm
        {
            get
            {
                return new WaveFormat { Channels = BitConverter.ToInt16(Output, 2), SampleRate = BitConverter.ToInt32(Output, 4),
                    BitsPerSample = BitConverter.ToInt16(Output, 0) == 1 ? BitConverter.ToInt16(Output, 14) : 16 };
            }
        }

        /// <summary>入力ピンの接続: 入力の形式から出力の PCM への変換を用意し、下流には出力の PCM を伝えます。</summary>
        public override void Connected(WaveFormat format)
        {
            if (Output == null) throw new InvalidOperationException(Name + " の出力形式が設定されていません。");
            Converter = new PcmConverter(format, OutputPcm);
            base.Connected(OutputPcm);
        }
    }

    /// <summary>ACM の PCM コンバータ。</summary>
    public class PcmCodec : AcmCodec
    {
        public PcmCodec(string name) : base(name) { }

        public override List<byte[]> Formats() { return PcmFormats(); }

        public override void Receive(byte[] buffer, int count)
        {
            byte[] pcm = Converter.Convert(buffer, count);
            base.Receive(pcm, pcm.Length);
        }
    }

    /// <summary>PCM の形式変換: 標本化周波数は線形補間で、チャンネルは平均か複製で、ビット数は量子化し直して変えます。</summary>
    public class PcmConverter
    {
        readonly WaveFormat _from, _to;
        long _in, _out;        // これまでに受け取った入力フレーム数と、出したフレーム数
        double[] _last;        // 前のバッファの最後のフレーム

        public PcmConverter(WaveFormat from, WaveFormat to)
        {
            _from = from;
            _to = to;
            _last = new double[from.Channels];
        }

        public byte[] Convert(byte[] buffer, int count)
        {
            int frames = count / _from.BlockAlign;
            long end = _in + frames;
            // 出力フレーム k は入力の位置 k * from / to。その前後のフレームが揃ったものまでを出します
            long limit = Math.Max(_out, ((end - 1) * _to.SampleRate + _from.SampleRate - 1) / _from.SampleRate);
            byte[] result = new byte[(limit - _out) * _to.BlockAlign];
            for (int o = 0; _out < limit; _out++, o += _to.BlockAlign)
            {
                long position = _out * _from.SampleRate;
                long index = position / _to.SampleRate;
                double t = (double)(position % _to.SampleRate) / _to.SampleRate;
                for (int c = 0; c < _to.Channels; c++)
                {
                    double v = Channel(buffer, index - _in, c) * (1 - t) + Channel(buffer, index + 1 - _in, c) * t;
                    if (_to.BitsPerSample == 8) result[o + c] = (byte)Math.Max(0, Math.Min(255, Math.Round(128 + v * 128)));
                    else BitConverter.GetBytes((short)Math.Max(-32768, Math.Min(32767, Math.Round(v * 32768)))).CopyTo(result, o + c * 2);
                }
            }
            if (frames > 0)
                for (int c = 0; c < _from.Channels; c++) _last[c] = _from.Sample(buffer, (frames - 1) * _from.BlockAlign + c * _from.BitsPerSample / 8);
            _in = end;
            return result;
        }

        /// <summary>バッファの frame 番目のフレーム (-1 は前のバッファの最後) の、出力チャンネル c の値 (-1..1)。</summary>
        double Channel(byte[] buffer, long frame, int c)
        {
            double sum = 0;
            int from = _to.Channels == _from.Channels ? c : _to.Channels == 1 ? 0 : Math.Min(c, _from.Channels - 1);
            int to = _to.Channels == 1 ? _from.Channels : from + 1;
            for (int i = from; i < to; i++)
                sum += frame < 0 ? _last[i] : _from.Sample(buffer, (int)frame * _from.BlockAlign + i * _from.BitsPerSample / 8);
            return sum / (to - from);
        }
    }

    /// <summary>ACM の MPEG Layer-3 コーデック。形式は MP3 のビットレートで、libmp3lame で符号化します。</summary>
    public class Mp3Codec : AcmCodec
    {
        IntPtr _lame;

        public Mp3Codec(string name) : base(name) { }

        /// <summary>MPEG-1 Layer III の標本化周波数、チャンネル数とビットレートの MPEGLAYER3WAVEFORMAT。</summary>
        public override List<byte[]> Formats()
        {
            // Only the MPEG-1 rates of 32, 44.1 and 48 kHz are listed, so SetFormat in this stub
            // rejects the lower-rate formats such as 8 kHz that the Windows MPEG Layer-3 codec
            // also offers.
            List<byte[]> list = new List<byte[]>();
            foreach (int rate in new int[] { 32000, 44100, 48000 })
                foreach (int channels in new int[] { 1, 2 })
                    foreach (int kbps in new int[] { 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320 })
                    {
                        byte[] f = new byte[30];
                        BitConverter.GetBytes((short)0x55).CopyTo(f, 0);            // WAVE_FORMAT_MPEGLAYER3
                        BitConverter.GetBytes((short)channels).CopyTo(f, 2);
                        BitConverter.GetBytes(rate).CopyTo(f, 4);
                        BitConverter.GetBytes(kbps * 1000 / 8).CopyTo(f, 8);          // nAvgBytesPerSec
                        BitConverter.GetBytes((short)1).CopyTo(f, 12);              // nBlockAlign
                        BitConverter.GetBytes((short)12).CopyTo(f, 16);             // cbSize
                        BitConverter.GetBytes((short)1).CopyTo(f, 18);              // wID = MPEGLAYER3_ID_MPEG
                        BitConverter.GetBytes(2).CopyTo(f, 20);                     // fdwFlags = PADDING_OFF
                        BitConverter.GetBytes((short)(144000 * kbps / rate)).CopyTo(f, 24); // nBlockSize
                        BitConverter.GetBytes((short)1).CopyTo(f, 26);              // nFramesPerBlock
                        list.Add(f);
                    }
            return list;
        }

        public override void Run()
        {
            if (_lame != IntPtr.Zero) return;
            WaveFormat f = Format;
            _lame = lame_init();
            lame_set_in_samplerate(_lame, f.SampleRate);
            lame_set_num_channels(_lame, f.Channels);
            lame_set_brate(_lame, BitConverter.ToInt32(Output, 8) * 8 / 1000);
            lame_set_mode(_lame, f.Channels == 1 ? 3 : 1); // MONO, JOINT_STEREO
            lame_set_bWriteVbrTag(_lame, 0);
            if (lame_init_params(_lame) < 0) throw new NotSupportedException(Name + ": libmp3lame がこの形式を受け付けません。");
        }

        public override void Receive(byte[] buffer, int count)
        {
            byte[] bytes = Converter.Convert(buffer, count);
            short[] pcm = new short[bytes.Length / 2];
            Buffer.BlockCopy(bytes, 0, pcm, 0, bytes.Length);
            int samples = pcm.Length / Format.Channels;
            byte[] mp3 = new byte[samples * 5 / 4 + 7200];
            int n = Format.Channels == 2 ? lame_encode_buffer_interleaved(_lame, pcm, samples, mp3, mp3.Length) : lame_encode_buffer(_lame, pcm, pcm, samples, mp3, mp3.Length);
            if (n > 0) base.Receive(mp3, n);
        }

        public override void Stop()
        {
            if (_lame == IntPtr.Zero) return;
            byte[] mp3 = new byte[7200];
            int n = lame_encode_flush(_lame, mp3, mp3.Length);
            if (n > 0) base.Receive(mp3, n);
            lame_close(_lame);
            _lame = IntPtr.Zero;
        }
    }
}
