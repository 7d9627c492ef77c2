/*
 * Builds the capture graph for each compression setting. Each CreateGraph takes the capture filter
 * and connects it, sometimes through an ACM codec, to a sink filter that writes the output file,
 * attaching the tag in that format's own form: a LIST chunk, an ID3 block or WMA attributes. The
 * sinks are driven with Begin and the wave format, then Write calls with sample bytes, then End.
 * Write and End use the stream and state that Begin creates. WaveFileWriter writes a RIFF header
 * with placeholder sizes and patches them on End; Mp3FileWriter reuses it without a header, and
 * LameWriter encodes PCM with libmp3lame.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using MediaHostStub;
using static MediaHostStub.LameEnc;

namespace RokuonsanCore
{
#region 各コンプレッサのグラフ作成

public partial class WAVECompressorSetting
{
	/// <summary>
	/// PCMのままWAVEファイルに書き込み、最後にLISTタグを付けます。
	/// </summary>
	public override unsafe void CreateGraph(string foldername, NativeValueType3* graphBuilder, NativeValueType5* captureGraphBuilder2, NativeValueType8* captureFilter, AudioTag tag)
	{
		// SizeZero writes zero sizes that End later patches; a null tag means no LIST chunk is
		// appended.
		WaveFileWriter writer = new WaveFileWriter(foldername, PipeCompressorSetting.WaveHeaderMode.SizeZero, tag == null ? null : tag.LISTTag_Create());
		ComCookie.Get<CaptureGraphBuilder>(captureGraphBuilder2).RenderStream(ComCookie.Get<Filter>(captureFilter), null, new SinkFilter("WAV Dest", writer));
	}
}

public partial class RIFFCompressorSetting
{
	/// <summary>
	/// DisplayNameのACMコーデックでFormatに変換し、WAVEファイル(LISTタグ付き)に書き込みます。
	/// </summary>
	public override unsafe void CreateGraph(string foldername, NativeValueType3* graphBuilder, NativeValueType5* captureGraphBuilder2, NativeValueType8* captureFilter, AudioTag tag)
	{
		Filter capture = ComCookie.Get<Filter>(captureFilter);
		// The codec is created and checked before RenderStream, so a missing or mismatched codec
		// throws before anything is connected.
		AcmCodec acm = CreateAcmCodec(this.DisplayName, capture, this.InputFormat, this.Format);
		WaveFileWriter writer = new WaveFileWriter(foldername, PipeCompressorSetting.WaveHeaderMode.SizeZero, tag == null ? null : tag.LISTTag_Create());
		ComCookie.Get<CaptureGraphBuilder>(captureGraphBuilder2).RenderStream(capture, acm, new SinkFilter("WAV Dest", writer));
	}

	/// <summary>
	/// 名前(またはDisplayName)のACMコーデックを作り、出力形式をformatにします。
	/// </summary>
	internal static AcmCodec CreateAcmCodec(string name, Filter capture, byte[] inputFormat, byte[] format)
	{
		// Only a device in the audio compressor category is accepted; a match in any other
		// category is treated as not found.
		DeviceEntry codec = DeviceCatalog.Find(name);
		if (codec == null || codec.Category != DeviceCatalog.AudioCompressorCategory)
		{
			throw new GraphBase.GraphException("ACMコーデックが見つかりません。(" + name + ")");
		}
		AcmCodec acm = (AcmCodec)DeviceCatalog.CreateFilter(codec);
		try
		{
			// 入力形式はキャプチャの形式と同じでなければならない
			if (inputFormat != null && inputFormat.Length > 0 && capture.Format != null && !WaveFormat.FromBytes(inputFormat).SameAs(capture.Format))
			{
				throw new GraphBase.GraphException("コーデックの入力形式がキャプチャの形式と違います。");
			}
			acm.SetFormat(format);
		}
		catch (NotSupportedException exception)
		{
			// Any NotSupportedException raised in this block is wrapped in GraphException with the
			// same message, so callers deal with a single exception type.
			throw new GraphBase.GraphException(exception.Message, exception);
		}
		return acm;
	}
}

public partial class MP3CompressorSetting
{
	/// <summary>
	/// ACMのMPEG Layer-3コーデックでFormatに圧縮し、ID3タグを付けて書き込みます。
	/// </summary>
	public override unsafe void CreateGraph(string foldername, NativeValueType3* graphBuilder, NativeValueType5* captureGraphBuilder2, NativeValueType8* captureFilter, AudioTag tag)
	{
		byte[] id3 = null;
		try
		{
			// An ArgumentException from building the tag becomes GraphException, so no graph is
			// built when the tag cannot be made.
			if (tag != null) id3 = tag.ID3Tag_Create(this.Encoding, this.Version, false);
		}
		catch (ArgumentException exception)
		{
			throw new GraphBase.GraphException(exception.Message, exception);
		}
		Filter capture = ComCookie.Get<Filter>(captureFilter);
		// Uses the same codec path as RIFF, but with the fixed name "MPEG Layer-3" instead of
		// DisplayName; the compressed output goes straight to the file with the ID3 block in
		// front.
		AcmCodec acm = RIFFCompressorSetting.CreateAcmCodec("MPEG Layer-3", capture, this.InputFormat, this.Format);
		ComCookie.Get<CaptureGraphBuilder>(captureGraphBuilder2).RenderStream(capture, acm, new SinkFilter("File Writer", new Mp3FileWriter(foldername, id3)));
	}
}

public partial class LameCompressorSetting
{
	/// <summary>
	/// LAMEでMP3に圧縮し、先頭にID3タグを付けて書き込みます。
	/// </summary>
	public override unsafe void CreateGraph(string foldername, NativeValueType3* graphBuilder, NativeValueType5* captureGraphBuilder2, NativeValueType8* captureFilter, AudioTag tag)
	{
		byte[] id3 = null;
		try
		{
			if (tag != null) id3 = tag.ID3Tag_Create(this.Encoding, this.Version, false);
		}
		catch (ArgumentException exception)
		{
			throw new GraphBase.GraphException(exception.Message, exception);
		}
		// LAME takes raw PCM from the capture filter, so no intermediate filter is passed to
		// RenderStream.
		LameWriter writer = new LameWriter(foldername, this.Bitrate, this.Stereo, id3);
		ComCookie.Get<CaptureGraphBuilder>(captureGraphBuilder2).RenderStream(ComCookie.Get<Filter>(captureFilter), null, new SinkFilter("LAME MP3 Encoder", writer));
	}
}

public partial class WMACompressorSetting
{
	// WM ASF Writer
	static readonly Guid CLSID_WMAsfWriter = new Guid("7C23220E-55BB-11D3-8B16-00C04FB6BD3D");

	/// <summary>
	/// WM ASF WriterでProfileのWMAファイルを書き込みます。
	/// </summary>
	public override unsafe void CreateGraph(string foldername, NativeValueType3* graphBuilder, NativeValueType5* captureGraphBuilder2, NativeValueType8* captureFilter, AudioTag tag)
	{
		// CreateMyFiler fills this slot; if creation throws, the slot is freed here before the
		// exception is rethrown.
		NativeValueType8* writer = (NativeValueType8*)Marshal.AllocHGlobal(sizeof(int));
		Guid clsid = CLSID_WMAsfWriter;
		try
		{
			Module1.CreateMyFiler(writer, (_GUID*)&clsid);
		}
		catch (COMException exception)
		{
			Marshal.FreeHGlobal((IntPtr)writer);
			throw new GraphBase.GraphException("WMAのファイル出力を作成出来ませんでした。", exception);
		}
		try
		{
			WMAsfWriter asf = ComCookie.Get<WMAsfWriter>(writer);
			asf.SetFileName(foldername);
			// プロファイルマネージャでProfileを読み、WM ASF Writerに設定する
			IWMProfileManager* manager;
			// A negative return is a failure HRESULT.
			if (Module1.MyWMCreateProfileManager(&manager) < 0)
			{
				throw new GraphBase.GraphException("WMAのプロファイルマネージャを作成出来ませんでした。");
			}
			try
			{
				asf.ConfigureFilterUsingProfile(ComCookie.Get<WMProfileManager>(manager).LoadProfileByData(this.Profile));
			}
			catch (COMException exception)
			{
				throw new GraphBase.GraphException("WMAのプロファイルを設定出来ませんでした。", exception);
			}
			finally
			{
				// The manager is deleted whether or not loading or applying the profile succeeded.
				ComCookie.Delete(manager);
			}
			// タグ (IWMHeaderInfo)
			if (tag != null)
			{
				// Attribute names and values alternate; the loop steps by two and skips empty
				// values, so only the fields the tag has are written.
				string[] values = { "Title", tag.Title, "Author", tag.Artist, "WM/AlbumTitle", tag.Album, "WM/Genre", tag.Genre, "WM/TrackNumber", tag.Track, "Description", tag.Comments };
				for (int i = 0; i < values.Length; i += 2)
				{
					if (!string.IsNullOrEmpty(values[i + 1])) asf.SetAttribute(values[i], values[i + 1]);
				}
			}
			ComCookie.Get<CaptureGraphBuilder>(captureGraphBuilder2).RenderStream(ComCookie.Get<Filter>(captureFilter), null, asf);
		}
		finally
		{
			Module1.evk(writer, 1u);
		}
	}
}

public partial class PipeSetting
{
	/// <summary>
	/// PipeCompressorSettingと同じく外部エンコーダの標準入力にWAVEを送ります。
	/// </summary>
	public override unsafe void CreateGraph(string foldername, NativeValueType3* graphBuilder, NativeValueType5* captureGraphBuilder2, NativeValueType8* captureFilter, AudioTag tag)
	{
		// Copies the three settings into a new PipeCompressorSetting and delegates to it, so both
		// settings share one graph path. HeaderMode is cast between the two enums by numeric
		// value.
		PipeCompressorSetting setting = new PipeCompressorSetting();
		setting.CommandLine = this.CommandLine;
		setting.FileEextension = this.FileEextension;
		setting.HeaderMode = (PipeCompressorSetting.WaveHeaderMode)this.HeaderMode;
		setting.CreateGraph(foldername, graphBuilder, captureGraphBuilder2, captureFilter, tag);
	}
}

#endregion

#region 書き込みフィルタ

/// <summary>
/// PCMをWAVEの形でストリームに書き込みます(WAV Dest + File Writer)。
/// ファイルのときは終了時にLISTタグを足してサイズを書き直します。
/// </summary>
internal class WaveFileWriter : ISampleSink
{
	readonly string _path;
	readonly PipeCompressorSetting.WaveHeaderMode _mode;
	readonly byte[] _listTag;
	protected Stream _stream;
	/// <summary>
	/// Counts the sample bytes written so far; End uses it for padding and for the data chunk size.
	/// </summary>
	long _dataLength;

	public WaveFileWriter(string path, PipeCompressorSetting.WaveHeaderMode mode, byte[] listTag)
	{
		_path = path;
		_mode = mode;
		_listTag = listTag;
	}

	/// <summary>
	/// Virtual so that a subclass can write bytes before the header, as Mp3FileWriter does.
	/// </summary>
	protected virtual Stream Open()
	{
		return new FileStream(_path, FileMode.Create, FileAccess.Write, FileShare.Read);
	}

	public void Begin(WaveFormat format)
	{
		_stream = Open();
		_dataLength = 0;
		if (_mode == PipeCompressorSetting.WaveHeaderMode.HeaderNon)
		{
			return;
		}
		// SizeZeroはサイズ0、SizeMaxは0xFFFFFFFFで書き、ファイルなら終了時に書き直す
		uint size = (_mode == PipeCompressorSetting.WaveHeaderMode.SizeMax) ? 0xFFFFFFFF : 0;
		BinaryWriter w = new BinaryWriter(_stream);
		// The header is 44 bytes: the RIFF size at offset 4, a 16-byte fmt chunk, and the data
		// size at offset 40. End rewrites both size fields.
		w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(size); w.Write(Encoding.ASCII.GetBytes("WAVE"));
		// Only the first 16 bytes of the format are written, which matches the declared fmt length
		// of 16.
		w.Write(Encoding.ASCII.GetBytes("fmt ")); w.Write(16); w.Write(format.ToBytes(), 0, 16);
		w.Write(Encoding.ASCII.GetBytes("data")); w.Write(size);
		w.Flush();
	}

	public void Write(byte[] buffer, int count)
	{
		_stream.Write(buffer, 0, count);
		_dataLength += count;
	}

	public virtual void End()
	{
		// A stream that cannot seek keeps the placeholder sizes, and HeaderNon has no header to
		// patch; either way the stream is only closed.
		if (_stream.CanSeek && _mode != PipeCompressorSetting.WaveHeaderMode.HeaderNon)
		{
			BinaryWriter w = new BinaryWriter(_stream);
			// RIFF chunks are padded to an even length, so an odd data length gets one zero byte
			// before the LIST chunk.
			if ((_dataLength & 1) != 0) w.Write((byte)0);
			if (_listTag != null) w.Write(_listTag);
			w.Flush();
			// The RIFF size counts everything after the first 8 bytes. Example: 1001 data bytes
			// with no tag gives 44 + 1001 + 1 = 1046 bytes, so the RIFF size is 1038 and the data
			// size 1001.
			uint riffSize = (uint)(_stream.Length - 8);
			_stream.Position = 4; w.Write(riffSize);
			_stream.Position = 40; w.Write((uint)_dataLength);
			w.Flush();
		}
		_stream.Close();
	}
}

/// <summary>
/// ACMで圧縮したMP3をそのままファイルに書き込みます(File Writer)。ID3タグはファイルの先頭に置きます。
/// </summary>
internal class Mp3FileWriter : WaveFileWriter
{
	readonly byte[] _id3;

	/// <summary>
	/// With HeaderNon, Begin writes no header and End does not patch, so the file holds the ID3
	/// bytes followed by the codec output.
	/// </summary>
	public Mp3FileWriter(string path, byte[] id3)
		: base(path, PipeCompressorSetting.WaveHeaderMode.HeaderNon, null)
	{
		_id3 = id3;
	}

	protected override Stream Open()
	{
		Stream stream = base.Open();
		if (_id3 != null) stream.Write(_id3, 0, _id3.Length);
		return stream;
	}
}

/// <summary>
/// LAME(libmp3lame)でMP3に圧縮してファイルに書き込みます。ID3タグはファイルの先頭に置きます。
/// </summary>
internal class LameWriter : ISampleSink
{
	readonly string _path;
	readonly int _bitrate;
	readonly LameCompressorSetting.StereoMode _stereo;
	readonly byte[] _id3;
	IntPtr _lame;
	FileStream _stream;
	WaveFormat _format;

	public LameWriter(string path, int bitrate, LameCompressorSetting.StereoMode stereo, byte[] id3)
	{
		_path = path;
		_bitrate = bitrate;
		_stereo = stereo;
		_id3 = id3;
	}

	public void Begin(WaveFormat format)
	{
		// Streams with more than two channels are rejected before lame_init, so no handle is
		// created for them.
		if (format.Channels > 2) throw new NotSupportedException("LAMEは2チャンネルまでです。");
		_format = format;
		_lame = lame_init();
		if (_lame == IntPtr.Zero) throw new InvalidOperationException("LAMEを初期化出来ませんでした。");
		lame_set_in_samplerate(_lame, format.SampleRate);
		lame_set_num_channels(_lame, format.Channels);
		lame_set_brate(_lame, _bitrate);
		// A mono source always uses mono mode, whatever the stereo setting.
		lame_set_mode(_lame, format.Channels == 1 ? (int)CLameEncoder.StereoMode.Mono : (int)ToLameMode(_stereo));
		// Turns off LAME's VBR info frame.
		lame_set_bWriteVbrTag(_lame, 0);
		if (lame_init_params(_lame) < 0) throw new InvalidOperationException("LAMEの設定が不正です。(" + _bitrate + "kbps)");
		// The file is created only after LAME accepts the parameters, so a bad bitrate leaves no
		// output file.
		_stream = new FileStream(_path, FileMode.Create, FileAccess.Write, FileShare.Read);
		if (_id3 != null) _stream.Write(_id3, 0, _id3.Length);
	}

	static CLameEncoder.StereoMode ToLameMode(LameCompressorSetting.StereoMode mode)
	{
		switch (mode)
		{
			case LameCompressorSetting.StereoMode.Monaural: return CLameEncoder.StereoMode.Mono;
			case LameCompressorSetting.StereoMode.Stereo: return CLameEncoder.StereoMode.Stereo;
			case LameCompressorSetting.StereoMode.DualChannel: return CLameEncoder.StereoMode.DualChannel;
			default: return CLameEncoder.StereoMode.JointStereo;
		}
	}

	public void Write(byte[] buffer, int count)
	{
		// Counts whole frames of BlockAlign bytes; a trailing partial frame is dropped. Example:
		// 16-bit stereo has BlockAlign 4, so 4410 bytes give 1102 frames and 2 bytes are lost.
		int samples = count / _format.BlockAlign;
		short[] pcm = new short[samples * _format.Channels];
		for (int i = 0; i < pcm.Length; i++)
		{
			// Each value is read at byte offset i * BitsPerSample / 8, multiplied by 32767 and
			// cast to short. Example: 16-bit, i = 3 reads offset 6.
			pcm[i] = (short)(_format.Sample(buffer, i * _format.BitsPerSample / 8) * 32767);
		}
		// Sized as 1.25 × frames + 7200 bytes, the worst-case output bound used with LAME.
		// Example: 1102 frames give 1377 + 7200 = 8577.
		byte[] mp3 = new byte[samples * 5 / 4 + 7200];
		// Stereo uses the interleaved call; mono passes the same buffer as both left and right.
		int n = (_format.Channels == 2)
			? lame_encode_buffer_interleaved(_lame, pcm, samples, mp3, mp3.Length)
			: lame_encode_buffer(_lame, pcm, pcm, samples, mp3, mp3.Length);
		if (n < 0) throw new InvalidOperationException("LAMEのエンコードに失敗しました。(" + n + ")");
		_stream.Write(mp3, 0, n);
	}

	public void End()
	{
		byte[] mp3 = new byte[7200];
		// The flush writes the frames LAME still holds into this buffer.
		int n = lame_encode_flush(_lame, mp3, mp3.Length);
		if (n > 0) _stream.Write(mp3, 0, n);
		// The handle is cleared after closing so that it no longer refers to the freed encoder.
		lame_close(_lame);
		_lame = IntPtr.Zero;
		_stream.Close();
	}
}

#endregion
}
