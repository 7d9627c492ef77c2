/*
 * Builds and parses metadata for recorded audio. One AudioTag instance holds the text fields:
 * ID3Tag_Create turns them into a complete ID3v2.3 or v2.4 tag, and LISTTag_Create turns them into
 * a RIFF LIST/INFO chunk, both returned as byte arrays. ID3 creation first sums frame sizes to
 * size its buffer and writes each non-empty field as a frame through the shared static writers. It
 * then rewrites frame sizes as synchsafe for v2.4, optionally applies the 0xFF escape, and adds
 * the header and padding. Read goes the other way: it detects an ID3 header or a WAVE file at the
 * start of a file and fills a new instance from its frames or INFO subchunks. The size helpers
 * must stay in step with the writers, because buffer capacities and frame header sizes both come
 * from them.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

namespace RokuonsanCore
{
	public partial class AudioTag
	{
		// 録音タグ型定義

		/*
		 * ID3タグ作成用関数群
		 */

		/// <summary>
		/// ID3タグのエンコード方法。
		/// 注意: ID3V2.3でUTF-16BEとUTF-8は使用できない。(ID3_Createの規定)
		/// </summary>
		public enum ID3Encoding : uint
		{
			/// <summary>
			/// Each value is the ID3 text-encoding byte itself. The writers emit 0x00 to 0x03 as a
			/// frame's first byte, and ID3Tag_ReadFrames casts that byte back to this type.
			/// </summary>
			Default = 0,
			UTF16LE = 1,
			UTF16BE = 2,
			UTF8 = 3
		};
		/// <summary>
		/// ID3タグのバージョン。
		/// ID3V2_3: ID3TagV2.3
		/// ID3V2_4: ID3TagV2.4
		/// </summary>
		public enum ID3Version : uint
		{
			/// <summary>
			/// These values are not written to the file. ID3Tag_Create maps them to the header
			/// version byte 0x03 or 0x04, and v2.4 also switches frame sizes to synchsafe and the
			/// year frame to TDRC.
			/// </summary>
			ID3V2_3 = 0,
			ID3V2_4 = 1
		};


		//録音用タグ
		//情報は埋め込み時にデフォルトで埋め込まれるが、
		//すべて埋め込みfalseの標準音声ファイルでは自動では埋め込まれない。
		//このタグを使用して録音時に記述する。

		private string _title;
		private string _artist;
		private string _album;
		private string _year;
		private string _genre;
		/// <summary>
		/// Track is stored as text, and TrackNumber parses and writes this same field, so the two
		/// properties always show the same value.
		/// </summary>
		private string _track;
		private string _comments;
		private string _encoder;
		private string _media;

		/// <summary>
		/// タイトルです。
		/// </summary>
		public string Title
		{
			get
			{
				return _title;
			}
			set
			{
				_title = value;
			}
		}

		/// <summary>
		/// アーティストです。
		/// </summary>
		public string Artist
		{
			get
			{
				return _artist;
			}
			set
			{
				_artist = value;
			}
		}

		/// <summary>
		/// アルバム名です。
		/// </summary>
		public string Album
		{
			get
			{
				return _album;
			}
			set
			{
				_album = value;
			}
		}

		/// <summary>
		/// 年です。
		/// </summary>
		public string Year
		{
			get
			{
				return _year;
			}
			set
			{
				_year = value;
			}
		}

		/// <summary>
		/// ジャンルです。
		/// </summary>
		public string Genre
		{
			get
			{
				return _genre;
			}
			set
			{
				_genre = value;
			}
		}

		/// <summary>
		/// トラック番号です。
		/// TrackNumberと同じです。
		/// </summary>
		public string Track
		{
			get
			{
				return _track;
			}
			set
			{
				_track = value;
			}
		}

		/// <summary>
		/// トラック番号を取得、設定します。
		/// </summary>
		public int TrackNumber
		{
			get
			{
				int value = 0;
				// TryParse leaves value at 0 on failure, so null, empty or non-numeric text such
				// as "3/12" reads as 0, while "03" reads as 3.
				Int32.TryParse(_track, out value);
				return value;
			}
			set
			{
				// Writes the number back as plain decimal text, so setting 3 stores "3" in Track.
				_track = value.ToString();
			}
		}

		/// <summary>
		/// エンコーダーです。
		/// </summary>
		public string Encoder
		{
			get
			{
				return _encoder;
			}
			set
			{
				_encoder = value;
			}
		}

		/// <summary>
		/// コメント欄です。
		/// </summary>
		public string Comments
		{
			get
			{
				return _comments;
			}
			set
			{
				_comments = value;
			}
		}

		/// <summary>
		/// メディア情報です。
		/// </summary>
		public string Media
		{
			get
			{
				return _media;
			}
			set
			{
				_media = value;
			}
		}



		/// <summary>
		/// AudioTagクラスのコンストラクタです。
		/// </summary>
		/// <param name="title">タイトル</param>
		/// <param name="artist">アーティスト名</param>
		/// <param name="album">アルバム名</param>
		/// <param name="genre">ジャンル</param>
		/// <param name="track">トラック番号</param>
		/// <param name="comments">コメント</param>
		public AudioTag(string title, string artist, string album, string genre, string track, string comments)
		{
			_title = title;
			_artist = artist;
			_album = album;
			_genre = genre;
			_track = track;
			_comments = comments;
			// Every constructor presets Year to the current four-digit year. A tag built without a
			// year still writes one, and Read returns this year for files that carry none.
			Year = DateTime.Today.ToString("yyyy");
		}


		/// <summary>
		/// AudioTagクラスのコンストラクタです。
		/// </summary>
		/// <param name="title">タイトル</param>
		/// <param name="artist">アーティスト名</param>
		/// <param name="album">アルバム名</param>
		/// <param name="genre">ジャンル</param>
		/// <param name="track">トラック番号</param>
		public AudioTag(string title, string artist, string album, string genre, string track)
		{
			_title = title;
			_artist = artist;
			_album = album;
			_genre = genre;
			_track = track;
			Year = DateTime.Today.ToString("yyyy");
		}

		/// <summary>
		/// AudioTagクラスのコンストラクタです。
		/// </summary>
		/// <param name="title">タイトル</param>
		public AudioTag(string title)
		{
			_title = title;
			Year = DateTime.Today.ToString("yyyy");
		}

		/// <summary>
		/// AudioTagクラスのデフォルトコンストラクタです。
		/// </summary>
		public AudioTag()
		{
			Year = DateTime.Today.ToString("yyyy");
		}

		/// <summary>
		/// ID3Tag言語用フレームを書き込みます。
		/// ストリームのシークは行われないので、あらかじめ書き込みを行う座標に
		/// シークさせておいてください。
		/// </summary>
		/// <param name="stream">書き込み先のストリーム。</param>
		/// <param name="tag">タグ名。COMMを使用してください。</param>
		/// <param name="text">書き込む値。</param>
		/// <param name="enc">エンコーディング。</param>
		public static void ID3Tag_WriteLanguageTextFrame(System.IO.Stream stream, string tag, string text, ID3Encoding enc)
		{
			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}
			if (String.IsNullOrEmpty(tag))
			{
				throw new ArgumentNullException("tag");
			}
			// Only the first letter is checked, so any four-character id starting with C passes,
			// and the body below lays it out as encoding, language, descriptor and text.
			if (tag.Length != 4 || tag[0] != 'C')
			{
				throw new ArgumentException("不正なタグ名です。");
			}
			// Null or empty text writes nothing at all, matching ID3Tag_GetLanguageTextFrameSize
			// returning 0, so the precomputed total stays exact.
			if (!String.IsNullOrEmpty(text))
			{
				byte[] value = ID3EncodingToEncoding(enc).GetBytes(text);
				// The size helper returns the whole frame including its 10-byte header, so 10 is
				// subtracted to get the body size the header records. Example for UTF-16LE text
				// "ab" (4 bytes): 10+1+3+2+4+4+2 = 26, so the header records 16.
				AudioTag.ID3Tag_WriteFrameHeader(stream, tag, (int)ID3Tag_GetLanguageTextFrameSize(enc, text) - 10);
				switch (enc)
				{
					case ID3Encoding.Default:
						stream.WriteByte(0x00); //エンコーディング
						// The language code is encoded with the Default mapping whatever enc is,
						// so it is written as three single-byte characters.
						stream.Write(ID3EncodingToEncoding(ID3Encoding.Default).GetBytes("jpn"), 0, 3); //Language
						stream.WriteByte(0x00); //コメント用ディスクリプター
						stream.Write(value, 0, value.Length); //文字列本体
						stream.WriteByte(0x00); //文字列終端
						break;
					case ID3Encoding.UTF16LE:
						stream.WriteByte(0x01); //エンコーディング
						stream.Write(ID3EncodingToEncoding(ID3Encoding.Default).GetBytes("jpn"), 0, 3); //Language
						// In UTF-16LE both the empty descriptor and the text get their own FF FE
						// mark, because GetBytes on the encoding returns no mark. These are the 4
						// bytes the size helper counts as DataTag.
						stream.WriteByte(0xFF); //UTFラベル
						stream.WriteByte(0xFE); //UTFラベル
						stream.WriteByte(0x00); //コメント用ディスクリプター(\0)
						stream.WriteByte(0x00); //コメント用ディスクリプター(\0)
						stream.WriteByte(0xFF); //UTFラベル
						stream.WriteByte(0xFE); //UTFラベル
						stream.Write(value, 0, value.Length); //文字列本体
						stream.WriteByte(0x00); //文字列終端(\0)
						stream.WriteByte(0x00); //文字列終端(\0)
						break;
					case ID3Encoding.UTF16BE:
						// UTF-16BE is written without a byte-order mark, and the size helper
						// mirrors this by adding no DataTag bytes for this encoding.
						stream.WriteByte(0x02);
						stream.Write(ID3EncodingToEncoding(ID3Encoding.Default).GetBytes("jpn"), 0, 3); //Language
						stream.WriteByte(0x00); //コメント用ディスクリプター(\0)
						stream.WriteByte(0x00); //コメント用ディスクリプター(\0)
						stream.Write(value, 0, value.Length); //文字列本体
						stream.WriteByte(0x00); //文字列終端(\0)
						stream.WriteByte(0x00); //文字列終端(\0)
						break;
					case ID3Encoding.UTF8:
						stream.WriteByte(0x03); //エンコーディング
						stream.Write(ID3EncodingToEncoding(ID3Encoding.Default).GetBytes("jpn"), 0, 3); //Language
						stream.WriteByte(0x00); //コメント用ディスクリプター
						stream.Write(value, 0, value.Length); //文字列本体
						stream.WriteByte(0x00); //文字列終端
						break;
				}
			}
		}


		/// <summary>
		/// ID3Tagのテキストフレームを書き込みます。
		/// ストリームのシークは行われないので、あらかじめ書き込みを行う座標に
		/// シークさせておいてください。
		/// </summary>
		/// <param name="stream">書き込み先のストリーム。</param>
		/// <param name="tag">タグ名。Tで始まるものに限る。</param>
		/// <param name="text">書き込む値。</param>
		/// <param name="enc">エンコーディング。</param>
		public static void ID3Tag_WriteTextFrame(System.IO.Stream stream, string tag, string text, ID3Encoding enc)
		{

			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}
			if (String.IsNullOrEmpty(tag))
			{
				throw new ArgumentNullException("tag");
			}
			if (tag.Length != 4 || tag[0] != 'T')
			{
				throw new ArgumentException("不正なタグ名です。");
			}
			// Null or empty fields produce no frame, consistent with ID3Tag_GetTextFrameSize
			// returning 0 for them.
			if (!String.IsNullOrEmpty(text))
			{
				byte[] value = ID3EncodingToEncoding(enc).GetBytes(text);
				// Example: Default (Shift_JIS) text "abc" gives 10+1+0+3+1 = 15 from the helper.
				// The header therefore records a 5-byte body: the encoding byte, three text bytes
				// and the terminator.
				AudioTag.ID3Tag_WriteFrameHeader(stream, tag, (int)ID3Tag_GetTextFrameSize(enc, text) - 10);
				switch (enc)
				{
					case ID3Encoding.Default:
						stream.WriteByte(0x00); //エンコーディング
						stream.Write(value, 0, value.Length); //文字列本体
						stream.WriteByte(0x00); //文字列終端
						break;
					case ID3Encoding.UTF16LE:
						stream.WriteByte(0x01); //エンコーディング
						// The FF FE mark is added by hand because the encoder's GetBytes omits it.
						// It accounts for DataTag = 2 in ID3Tag_GetTextFrameSize.
						stream.WriteByte(0xFF); //UTFラベル
						stream.WriteByte(0xFE); //UTFラベル
						stream.Write(value, 0, value.Length); //文字列本体
						stream.WriteByte(0x00); //文字列終端(\0)
						stream.WriteByte(0x00); //文字列終端(\0)
						break;
					case ID3Encoding.UTF16BE:
						stream.WriteByte(0x02);
						stream.Write(value, 0, value.Length); //文字列本体
						stream.WriteByte(0x00); //文字列終端(\0)
						stream.WriteByte(0x00); //文字列終端(\0)
						break;
					case ID3Encoding.UTF8:
						stream.WriteByte(0x03); //エンコーディング
						stream.Write(value, 0, value.Length); //文字列本体
						stream.WriteByte(0x00); //文字列終端
						break;
				}
			}
		}

		/// <summary>
		/// ID3Tagの指定されたフレームヘッダを書き込みます。
		/// ストリームのシークは行われないので、あらかじめ書き込みを行う座標に
		/// シークさせておいてください。
		/// </summary>
		/// <param name="stream">書き込み先のストリーム</param>
		/// <param name="tag">タグ名。</param>
		/// <param name="valueSize">書き込む値のサイズ。</param>
		public static void ID3Tag_WriteFrameHeader(System.IO.Stream stream, string tag, int valueSize)
		{
			//valueSizeにこのヘッダのサイズ(10byte)は入っていない
			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}
			if (String.IsNullOrEmpty(tag))
			{
				throw new ArgumentNullException("tag");
			}
			if (tag.Length != 4)
			{
				throw new ArgumentException("不正なタグ名です。");
			}

			// The id is encoded with the Default mapping and exactly 4 bytes are written, so the
			// id's four characters must each encode to one byte.
			stream.Write(ID3EncodingToEncoding(ID3Encoding.Default).GetBytes(tag), 0, 4);

			// The size is written as plain big-endian 32 bits here; ID3Tag_Create makes it synchsafe
			// for version 2.4.
			byte[] size = BitConverter.GetBytes((UInt32)valueSize);
			// On a little-endian host, BitConverter emits the low byte first, so reversing gives
			// big-endian order; for example, 300 becomes 00 00 01 2C.
			Array.Reverse(size);//ID3の値はビッグエンディアンなので反転
			stream.Write(size, 0, 4);
			// Both frame flag bytes are zero, so no per-frame options are set.
			stream.WriteByte(0x00);//フラグ
			stream.WriteByte(0x00);//フラグ
		}

		/// <summary>
		/// 指定されたエンコーディングにおける、言語識別用フレームのフレームサイズを取得する。
		/// valueがnullまたは空の場合は0を返す。
		/// これは音声埋め込みの時に必要なデータサイズを決定するときに使用する。
		/// </summary>
		/// <param name="enc">エンコーディング。</param>
		/// <param name="value">値。</param>
		/// <returns>フレームサイズ。</returns>
		public static uint ID3Tag_GetLanguageTextFrameSize(ID3Encoding enc, string value)
		{
			int BOM;
			int StringEOM;
			uint total;

			System.Text.Encoding encoder = null;

			// A null or empty value yields 0, matching the writer, which skips such frames
			// entirely.
			if (String.IsNullOrEmpty(value))
			{
				total = 0;
			}
			else
			{
				encoder = AudioTag.ID3EncodingToEncoding(enc);
				int HeaderSize = 10;
				int EncodingSize = 1;
				int LangugageSize = 3;
				int ContentTag = 1;
				int DataTag;
				if (enc == ID3Encoding.UTF16LE)
				{
					DataTag = 4;//ディスクリプターと本文のUTFラベル
				}
				else
				{
					DataTag = 0;
				}
				// In this frame, BOM counts the descriptor's terminator width (one byte, or two
				// for UTF-16), and StringEOM is the text terminator of the same width. DataTag
				// adds the two FF FE marks that only the UTF-16LE writer emits.
				switch (enc)
				{
					case ID3Encoding.UTF16LE:
					case ID3Encoding.UTF16BE:
						BOM = 2;
						break;
					default:
						BOM = 1;
						break;
				}
				StringEOM = BOM;
				// Example for Default text "abc": 10+1+3+1+0+3+1 = 19, which is the 9-byte body
				// written by ID3Tag_WriteLanguageTextFrame plus its header.
				total = (uint)(HeaderSize + EncodingSize + LangugageSize + BOM + DataTag + encoder.GetBytes(value).Length + StringEOM);
			}
			return total;
		}

		/// <summary>
		/// 指定されたエンコーディングにおける、テキストフレームのサイズを取得する。
		/// valueがnullまたは空の場合は0を返す。
		/// これは音声埋め込みの時に必要なデータサイズを決定するときに使用する。
		/// </summary>
		/// <param name="enc">エンコーディング。</param>
		/// <param name="value">値。</param>
		/// <returns>フレームサイズ。</returns>
		public static uint ID3Tag_GetTextFrameSize(ID3Encoding enc, string value)
		{
			int BOM;
			int StringEOM;
			uint total;

			System.Text.Encoding encoder = null;

			if (String.IsNullOrEmpty(value))
			{
				total = 0;
			}
			else
			{
				encoder = AudioTag.ID3EncodingToEncoding(enc);
				int HeaderSize = 10;
				int EncodingSize = 1;
				int DataTag;
				if (enc == ID3Encoding.UTF16LE)
				{
					DataTag = 2;
				}
				else
				{
					DataTag = 0;
				}
				// Here BOM only sets the terminator width copied into StringEOM and is not itself
				// added, while DataTag covers the FF FE mark written for UTF-16LE.
				switch (enc)
				{
					case ID3Encoding.UTF16LE:
					case ID3Encoding.UTF16BE:
						BOM = 2;
						break;
					default:
						BOM = 1;
						break;
				}
				StringEOM = BOM;
				// Example for UTF-16LE "ab": 10+1+2+4+2 = 19 bytes in all.
				total = (uint)(HeaderSize + EncodingSize + DataTag + encoder.GetBytes(value).Length + StringEOM);
			}
			return total;
		}

		/// <summary>
		/// 指定されたID3TagのエンコーディングをSystem.Text.Encodingに変換します。
		/// UTF16BEはunicodeFFFE、UTF16LEはutf-16に変換されます。
		/// これはMicrosoft .netのサポートしているものにあわせて決定しています。
		/// Mono for winなら利用可能かもしれませんが動作は保障されません。変更する場合は
		/// この関数を書き換えてください。
		/// </summary>
		/// <param name="enc">エンコーディング</param>
		/// <returns>Encoding</returns>
		public static System.Text.Encoding ID3EncodingToEncoding(ID3Encoding enc)
		{
			System.Text.Encoding returnVal;
			switch (enc)
			{
				case ID3Encoding.Default:
					// Default maps to Shift_JIS, and the same mapping encodes the frame ids, the
					// "ID3" marker and the COMM language code.
					returnVal = System.Text.Encoding.GetEncoding("Shift_JIS");
					break;
				case ID3Encoding.UTF16LE:
					// In .NET, "utf-16" is little-endian and "unicodeFFFE" is big-endian. Neither
					// emits a byte-order mark from GetBytes, which is why the writers add one
					// where they need it.
					returnVal = System.Text.Encoding.GetEncoding("utf-16");
					break;
				case ID3Encoding.UTF16BE:
					returnVal = System.Text.Encoding.GetEncoding("unicodeFFFE");
					break;
				case ID3Encoding.UTF8:
					returnVal = System.Text.Encoding.UTF8;
					break;
				// Any value outside the four members throws here. ID3Tag_ReadFrames avoids
				// reaching this by decoding only encoding bytes from 0 to 3.
				default:
					throw new ArgumentException("ありえない値");
			}
			return returnVal;
		}


		/// <summary>
		/// ID3用にデータをエンコードします。
		/// 0xFFの直後に0x00または上位3ビットが立ったバイトが続く場合、0x00を挿入します。
		/// </summary>
		/// <param name="frame">エンコードする値。</param>
		/// <returns>エンコードされた値。</returns>
		public static MemoryStream EncodeAsync(byte[] frame)
		{
			//フレームエンコード
			System.IO.MemoryStream asyncStream = null;
			int i;

			asyncStream = new System.IO.MemoryStream(frame.Length);
			bool insertEscape = false;
			// A 0x00 is inserted after a 0xFF only when the next byte is 0x00 or has its top three
			// bits set. Example: FF E3 becomes FF 00 E3, FF 00 becomes FF 00 00, and FF 41 is left
			// as is.
			for (i = 0; i < frame.Length; i++)
			{
				if (insertEscape == true)
				{
					if ((frame[i] & 0xE0) == 0xE0 || frame[i] == 0x00)
					{
						asyncStream.WriteByte(0x00);
					}
				}
				// The flag is taken from the original byte, so an inserted 0x00 never triggers a
				// further escape.
				insertEscape = ((frame[i] & 0xFF) == 0xFF);
				asyncStream.WriteByte(frame[i]);
			}
			// The stream is returned with its position at the end. ID3Tag_Create reads it through
			// ToArray, Length and WriteTo, none of which depend on position.
			return asyncStream;
		}


		/// <summary>
		/// ID3Tagを作成します。
		/// </summary>
		/// <param name="enc">利用するエンコーディング</param>
		/// <param name="ver">バージョン</param>
		/// <param name="async">非同期化するか否か</param>
		/// <returns>ID3Tagのバイト配列</returns>
		public byte[] ID3Tag_Create(ID3Encoding enc, ID3Version ver, [MarshalAs(UnmanagedType.U1)]bool async)
		{
			System.IO.MemoryStream frames_stream = null;
			System.IO.MemoryStream final = null;
			byte[] dat;

			// v2.3 only allows encodings 0 and 1, so UTF-16BE and UTF-8 are rejected before
			// anything is written.
			if (ID3Version.ID3V2_3 == ver)
			{
				if (enc == ID3Encoding.UTF16BE)
				{
					throw new ArgumentException("ID3V2.3でUTF-16BEは使用できません。");
				}
				if (enc == ID3Encoding.UTF8)
				{
					throw new ArgumentException("ID3V2.3でUTF-8は使用できません。");
				}
			}
			// The capacity is the sum from ID3Tag_GetTotalFrameSize, which uses the same size
			// helpers that the frame writers use for each header.
			frames_stream = new System.IO.MemoryStream(
				(int)(ID3Tag_GetTotalFrameSize(enc)));
			// Frames are written in a fixed order, and the writers skip empty fields, so the block
			// holds frames only for fields that have text.
			ID3Tag_WriteTextFrame(frames_stream, "TIT2", this.Title, enc);
			ID3Tag_WriteTextFrame(frames_stream, "TPE1", this.Artist, enc);
			ID3Tag_WriteTextFrame(frames_stream, "TALB", this.Album, enc);
			if (ID3Version.ID3V2_4 == ver)
			{
				ID3Tag_WriteTextFrame(frames_stream, "TDRC", this.Year, enc);//TYER frame is deprecated.
			}
			else
			{
				ID3Tag_WriteTextFrame(frames_stream, "TYER", this.Year, enc);
			}

			ID3Tag_WriteTextFrame(frames_stream, "TCON", this.Genre, enc);
			ID3Tag_WriteTextFrame(frames_stream, "TRCK", this.Track, enc);
			ID3Tag_WriteTextFrame(frames_stream, "TSSE", this.Encoder, enc);
			ID3Tag_WriteTextFrame(frames_stream, "TMED", this.Media, enc);
			ID3Tag_WriteLanguageTextFrame(frames_stream, "COMM", this.Comments, enc);

			// Version 2.4 stores frame sizes as synchsafe integers.
			if (ID3Version.ID3V2_4 == ver)
			{
				// Sizes are rewritten only after all frames exist, because ID3Tag_WriteFrameHeader
				// writes plain big-endian. This must happen before unsynchronisation, since
				// inserted bytes would shift the offsets that ID3Tag_ToSynchsafeFrameSizes walks
				// by.
				byte[] rawFrames = frames_stream.ToArray();
				ID3Tag_ToSynchsafeFrameSizes(rawFrames);
				frames_stream = new System.IO.MemoryStream(rawFrames);
			}

			if (async == true)
			{
				// Unsynchronisation runs on the whole frame block and can make it longer, so the
				// sizes below use the escaped length.
				frames_stream = EncodeAsync(frames_stream.ToArray());
			}


			uint total_size;
			total_size = (uint)10;//=header
			total_size += (uint)frames_stream.Length;
			int padding;
			padding = 512;//usually
			// Pads up to the next multiple of 512, and adds a full 512 when the total already is
			// one. Example: 300 bytes of frames give 310, padded to 512; 502 bytes give 512,
			// padded to 1024.
			total_size += (uint)(padding - (total_size % padding));

			final = new System.IO.MemoryStream((int)total_size);

			//total_streamにヘッダ書き込み
			final.Write(ID3EncodingToEncoding(ID3Encoding.Default).GetBytes("ID3"), 0, 3);
			if (ID3Version.ID3V2_3 == ver)
			{
				final.WriteByte(0x03);//Version
			}
			else
			{
				final.WriteByte(0x04);//Version
			}
			final.WriteByte(0x00);//Revision
			byte flags = 0x00;
			if (async)
			{
				// Bit 7 of the header flags marks the tag as unsynchronised, and Read checks it to
				// undo the escaping.
				flags = (byte)(flags | 0x80);//B7 async
			}
			final.WriteByte(flags);//Flags
			// The header size covers the frames plus padding but not the 10-byte header, and it is
			// synchsafe in both versions. For example, a total of 1024 stores 1014 as 00 00 07 76.
			final.Write(BitConverter.GetBytes(ID3Tag_FrameSizeToWrite(total_size - 10)), 0, 4);//Size
			//パディングを除く本体書き込み
			frames_stream.WriteTo(final);
			//パディング書き込み
			while (final.Position < total_size)
			{
				// The zero padding lets a reader stop at the first 0x00 where a frame id would
				// begin, as ID3Tag_ReadFrames does.
				final.WriteByte(0x00);
			}
			//配列にして終了
			dat = final.ToArray();
			return dat;
		}


		/// <summary>
		/// ID3ヘッダのサイズ値を作成します。
		/// サイズは7ビットずつ4バイトのビッグエンディアン(synchsafe)で、
		/// BitConverter.GetBytesでそのまま書き込めるバイト順の値を返します。
		/// </summary>
		/// <param name="size">ヘッダを除くタグのサイズ。</param>
		/// <returns>書き込む値。</returns>
		public static uint ID3Tag_FrameSizeToWrite(uint size)
		{
			// Splits the low 28 bits into four 7-bit groups, most significant first, and drops any
			// higher bits. Example: 1000 gives 00 00 07 68.
			byte[] synchsafe = new byte[4];
			synchsafe[0] = (byte)((size >> 21) & 0x7F);
			synchsafe[1] = (byte)((size >> 14) & 0x7F);
			synchsafe[2] = (byte)((size >> 7) & 0x7F);
			synchsafe[3] = (byte)(size & 0x7F);
			// Packing the bytes with ToUInt32 and unpacking with GetBytes keeps the same byte
			// order on any host, so callers get big-endian synchsafe bytes from
			// BitConverter.GetBytes.
			return BitConverter.ToUInt32(synchsafe, 0);
		}

		/// <summary>
		/// フレーム列の各フレームサイズを同期安全整数に書き換えます。
		/// </summary>
		/// <param name="frames">フレーム列。</param>
		private static void ID3Tag_ToSynchsafeFrameSizes(byte[] frames)
		{
			int pos = 0;
			// Reads each frame's plain big-endian size at offset 4 before overwriting it, then
			// skips the header and body. A trailing run shorter than a header is left untouched.
			while (pos + 10 <= frames.Length)
			{
				int size = (frames[pos + 4] << 24) | (frames[pos + 5] << 16) | (frames[pos + 6] << 8) | frames[pos + 7];
				BitConverter.GetBytes(ID3Tag_FrameSizeToWrite((uint)size)).CopyTo(frames, pos + 4);
				pos += 10 + size;
			}
		}


		/// <summary>
		/// エンコード前のID3フレームの合計サイズを取得します。
		/// </summary>
		/// <returns>フレームサイズの合計。</returns>
		public uint ID3Tag_GetTotalFrameSize(ID3Encoding enc)
		{
			uint tagSize;
			//フレームサイズ取得

			tagSize = 0;
			// Sums the fields ID3Tag_Create writes. Year is counted once, since only one of TYER
			// or TDRC is written and both have the same size. The result excludes the tag header,
			// the padding and any unsynchronisation growth.
			tagSize += ID3Tag_GetTextFrameSize(enc, this.Title);
			tagSize += ID3Tag_GetTextFrameSize(enc, this.Artist);
			tagSize += ID3Tag_GetTextFrameSize(enc, this.Album);
			tagSize += ID3Tag_GetTextFrameSize(enc, this.Year);
			tagSize += ID3Tag_GetTextFrameSize(enc, this.Genre);
			tagSize += ID3Tag_GetTextFrameSize(enc, this.Track);
			tagSize += ID3Tag_GetTextFrameSize(enc, this.Encoder);
			tagSize += ID3Tag_GetTextFrameSize(enc, this.Media);
			tagSize += ID3Tag_GetLanguageTextFrameSize(enc, this.Comments);
			return tagSize;
		}


		/// <summary>
		/// LISTタグを作成します。
		/// </summary>
		public byte[] LISTTag_Create()
		{
			System.IO.MemoryStream stream = null;
			System.Text.Encoding encoder = null;
			byte[] data = null;
			byte[] Title_B = null;
			byte[] Artist_B = null;
			byte[] Album_B = null;
			byte[] Year_B = null;
			byte[] Genre_B = null;
			byte[] Encoder_B = null;
			byte[] Media_B = null;
			byte[] Comments_B = null;

			encoder = System.Text.Encoding.GetEncoding("Shift_JIS");
			uint PseudoFileSize = 12;//LIST(4) + size(4) + INFO(4)分
			uint TotalChunkSize = LISTTag_GetTotalChunkSize();
			PseudoFileSize += TotalChunkSize;
			stream = new System.IO.MemoryStream((int)PseudoFileSize);
			stream.Write(encoder.GetBytes("LIST"), 0, 4);
			//TotalChunkSize+INFO4byte
			stream.Write(BitConverter.GetBytes(TotalChunkSize + (uint)4), 0, 4);
			stream.Write(encoder.GetBytes("INFO"), 0, 4);
			// Each field becomes a subchunk: the id, a little-endian size counting the value plus
			// its nul, the bytes, the nul, and a pad byte when that size is odd. Example: "ab" has
			// size 3 and takes 4+4+3+1 = 12 bytes, while "abc" has size 4 and takes 12 bytes with
			// no pad.
			if (!String.IsNullOrEmpty(this.Title))
			{
				stream.Write(encoder.GetBytes("INAM"), 0, 4);//タイトル
				Title_B = encoder.GetBytes(this.Title);
				stream.Write(BitConverter.GetBytes((uint)(Title_B.Length + 1)), 0, 4);
				stream.Write(Title_B, 0, Title_B.Length);//値本体
				stream.WriteByte(0x00);//nul
				if ((Title_B.Length + 1) % 2 != 0)
				{
					stream.WriteByte(0x00);//pad
				}
			}

			if (!String.IsNullOrEmpty(this.Artist))
			{
				stream.Write(encoder.GetBytes("IART"), 0, 4);//アーティスト
				Artist_B = encoder.GetBytes(this.Artist);
				stream.Write(BitConverter.GetBytes((uint)(Artist_B.Length + 1)), 0, 4);
				stream.Write(Artist_B, 0, Artist_B.Length);//値本体
				stream.WriteByte(0x00);//nul
				if ((Artist_B.Length + 1) % 2 != 0)
				{
					stream.WriteByte(0x00);//pad
				}
			}
			if (!String.IsNullOrEmpty(this.Album))
			{
				stream.Write(encoder.GetBytes("IPRD"), 0, 4);//アルバム
				Album_B = encoder.GetBytes(this.Album);
				stream.Write(BitConverter.GetBytes((uint)(Album_B.Length + 1)), 0, 4);
				stream.Write(Album_B, 0, Album_B.Length);//値本体
				stream.WriteByte(0x00);//nul
				if ((Album_B.Length + 1) % 2 != 0)
				{
					stream.WriteByte(0x00);//pad
				}
			}
			if (!String.IsNullOrEmpty(this.Year))
			{
				stream.Write(encoder.GetBytes("ICRD"), 0, 4);
				Year_B = encoder.GetBytes(this.Year);
				stream.Write(BitConverter.GetBytes((uint)(Year_B.Length + 1)), 0, 4);
				stream.Write(Year_B, 0, Year_B.Length);//値本体
				stream.WriteByte(0x00);//nul
				if ((Year_B.Length + 1) % 2 != 0)
				{
					stream.WriteByte(0x00);//pad
				}
			}
			if (!String.IsNullOrEmpty(this.Genre))
			{
				stream.Write(encoder.GetBytes("IGNR"), 0, 4);
				Genre_B = encoder.GetBytes(this.Genre);
				stream.Write(BitConverter.GetBytes((uint)(Genre_B.Length + 1)), 0, 4);
				stream.Write(Genre_B, 0, Genre_B.Length);//値本体
				stream.WriteByte(0x00);//nul
				if ((Genre_B.Length + 1) % 2 != 0)
				{
					stream.WriteByte(0x00);//pad
				}
			}
			if (!String.IsNullOrEmpty(this.Encoder))
			{
				stream.Write(encoder.GetBytes("ISFT"), 0, 4);//エンコーダー名
				Encoder_B = encoder.GetBytes(this.Encoder);
				stream.Write(BitConverter.GetBytes((uint)(Encoder_B.Length + 1)), 0, 4);
				stream.Write(Encoder_B, 0, Encoder_B.Length);//値本体
				stream.WriteByte(0x00);//nul
				if ((Encoder_B.Length + 1) % 2 != 0)
				{
					stream.WriteByte(0x00);//pad
				}
			}
			if (!String.IsNullOrEmpty(this.Media))
			{
				stream.Write(encoder.GetBytes("IMED"), 0, 4);//メディア情報
				Media_B = encoder.GetBytes(this.Media);
				stream.Write(BitConverter.GetBytes((uint)(Media_B.Length + 1)), 0, 4);
				stream.Write(Media_B, 0, Media_B.Length);//値本体
				stream.WriteByte(0x00);//nul
				if ((Media_B.Length + 1) % 2 != 0)
				{
					stream.WriteByte(0x00);//pad
				}
			}
			if (!String.IsNullOrEmpty(this.Comments))
			{
				stream.Write(encoder.GetBytes("ICMT"), 0, 4);
				Comments_B = encoder.GetBytes(this.Comments);
				stream.Write(BitConverter.GetBytes((uint)(Comments_B.Length + 1)), 0, 4);
				stream.Write(Comments_B, 0, Comments_B.Length);//値本体
				stream.WriteByte(0x00);//nul
				if ((Comments_B.Length + 1) % 2 != 0)
				{
					stream.WriteByte(0x00);//pad
				}
			}
			// Track gets no subchunk here, matching LISTTag_GetTotalChunkSize and
			// LISTTag_ReadChunks, which also leave it out.
			return (data = stream.ToArray());
		}

		/// <summary>
		/// LISTタグの要求するデータサイズを取得します。
		/// </summary>
		/// <returns></returns>
		public uint LISTTag_GetTotalChunkSize()
		{
			uint total;
			System.Text.Encoding encoder = null;

			total = 0;
			encoder = System.Text.Encoding.GetEncoding("Shift_JIS");
			if (!(String.IsNullOrEmpty(this.Title)))
			{
				total += (uint)(encoder.GetBytes(this.Title).Length + 9);//チャンクID(4byte)+サイズ(4byte)+\0(1byte)=9bytes
				// Total is even before each field, so rounding it up after the addition equals
				// adding that field's pad byte, and the sum matches what LISTTag_Create writes.
				if ((total % 2) != 0)//偶数ビットになるように調整
				{
					total++;
				}
			}
			if (!(String.IsNullOrEmpty(this.Artist)))
			{
				total += (uint)(encoder.GetBytes(this.Artist).Length + 9);
				if ((total % 2) != 0)//偶数ビットになるように調整
				{
					total++;
				}
			}
			if (!(String.IsNullOrEmpty(this.Album)))
			{
				total += (uint)(encoder.GetBytes(this.Album).Length + 9);
				if ((total % 2) != 0)//偶数ビットになるように調整
				{
					total++;
				}
			}
			if (!(String.IsNullOrEmpty(this.Year)))
			{
				total += (uint)(encoder.GetBytes(this.Year).Length + 9);
				if ((total % 2) != 0)//偶数ビットになるように調整
				{
					total++;
				}
			}
			if (!(String.IsNullOrEmpty(this.Genre)))
			{
				total += (uint)(encoder.GetBytes(this.Genre).Length + 9);
				if ((total % 2) != 0)//偶数ビットになるように調整
				{
					total++;
				}
			}
			if (!(String.IsNullOrEmpty(this.Encoder)))
			{
				total += (uint)(encoder.GetBytes(this.Encoder).Length + 9);
				if ((total % 2) != 0)//偶数ビットになるように調整
				{
					total++;
				}
			}
			if (!(String.IsNullOrEmpty(this.Media)))
			{
				total += (uint)(encoder.GetBytes(this.Media).Length + 9);
				if ((total % 2) != 0)//偶数ビットになるように調整
				{
					total++;
				}
			}
			if (!(String.IsNullOrEmpty(this.Comments)))
			{
				total += (uint)(encoder.GetBytes(this.Comments).Length + 9);
				if ((total % 2) != 0)//偶数ビットになるように調整
				{
					total++;
				}
			}


			// The result excludes the 12 bytes of LIST, size and INFO. LISTTag_Create adds 4 for
			// INFO in the size field and 12 for its buffer.
			return total;
		}


		/*
		 * タグ読み込み用関数群 (ID3Tag_Create、LISTTag_Createの書いたものを読む)
		 */

		/// <summary>
		/// ファイルのタグを読み込みます。
		/// 先頭のID3v2タグ、またはWAVEファイルのLIST(INFO)チャンクを読み、無ければ空のタグを返します。
		/// </summary>
		/// <param name="path">読み込むファイル。</param>
		/// <returns>読み込んだタグ。</returns>
		public static AudioTag Read(string path)
		{
			AudioTag tag = new AudioTag();
			// FileShare.ReadWrite allows the file to be opened while another handle still writes
			// to it, such as a recording in progress.
			using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				BinaryReader reader = new BinaryReader(stream);
				// Twelve bytes cover both the 10-byte ID3 header and the RIFF id, size and WAVE
				// type. A shorter file matches neither branch and yields a tag holding only the
				// current year.
				byte[] header = reader.ReadBytes(12);
				if (header.Length == 12 && header[0] == 'I' && header[1] == 'D' && header[2] == '3')
				{
					//サイズはヘッダを除いた7ビットずつのビッグエンディアン
					int size = (header[6] << 21) | (header[7] << 14) | (header[8] << 7) | header[9];
					// Twelve bytes were already read, so the position moves back to the first
					// frame at offset 10.
					stream.Position = 10;
					// ReadBytes returns fewer bytes on a short file, and ID3Tag_ReadFrames
					// bounds-checks against the actual length.
					byte[] frames = reader.ReadBytes(size);
					if ((header[5] & 0x80) != 0)
					{
						// Header flag bit 7 means the frames were escaped as EncodeAsync does, so
						// the escaping is undone before parsing.
						frames = ID3Tag_DecodeAsync(frames);
					}
					// Only version byte 4 selects synchsafe frame sizes; every other version is
					// parsed with plain big-endian sizes.
					tag.ID3Tag_ReadFrames(frames, header[3] == 0x04);
				}
				else if (header.Length == 12 && System.Text.Encoding.ASCII.GetString(header, 0, 4) == "RIFF" && System.Text.Encoding.ASCII.GetString(header, 8, 4) == "WAVE")
				{
					// Chunks are walked from offset 12, right after the WAVE type, reading each id
					// and little-endian size.
					while (stream.Position + 8 <= stream.Length)
					{
						string id = System.Text.Encoding.ASCII.GetString(reader.ReadBytes(4));
						uint size = reader.ReadUInt32();
						if (id == "LIST")
						{
							// Only the first LIST chunk is parsed. If it is not an INFO list,
							// LISTTag_ReadChunks leaves the tag unchanged and the search still
							// ends.
							tag.LISTTag_ReadChunks(reader.ReadBytes((int)size));
							break;
						}
						//録音中のdataチャンクはサイズが0のままで、LISTはまだ無い
						if (size == 0 || size == 0xFFFFFFFF)
						{
							break;
						}
						// Chunk bodies are padded to even length, so an odd size skips one extra
						// byte; for example, 17 skips 18.
						stream.Position += size + (size & 1);
					}
				}
			}
			return tag;
		}

		/// <summary>
		/// EncodeAsyncの逆で、0xFFの直後に挿入された0x00を取り除きます。
		/// </summary>
		private static byte[] ID3Tag_DecodeAsync(byte[] data)
		{
			MemoryStream stream = new MemoryStream(data.Length);
			for (int i = 0; i < data.Length; i++)
			{
				// A 0x00 is dropped when the input byte before it is 0xFF, checked against the
				// input rather than the output. Example: FF 00 E3 becomes FF E3, and FF 00 00
				// becomes FF 00.
				if (!(data[i] == 0x00 && i > 0 && data[i - 1] == 0xFF))
				{
					stream.WriteByte(data[i]);
				}
			}
			return stream.ToArray();
		}

		/// <summary>
		/// ID3v2のフレームを読みます。フレームサイズはただのビッグエンディアン、v2.4では同期安全整数。
		/// </summary>
		private void ID3Tag_ReadFrames(byte[] frames, bool synchsafe)
		{
			int pos = 0;
			while (pos + 10 <= frames.Length && frames[pos] != 0x00)//0x00からはパディング
			{
				string id = System.Text.Encoding.ASCII.GetString(frames, pos, 4);
				// Example: size bytes 00 00 01 00 mean 256 as plain big-endian but 128 as
				// synchsafe.
				int size = synchsafe
					? (frames[pos + 4] << 21) | (frames[pos + 5] << 14) | (frames[pos + 6] << 7) | frames[pos + 7]
					: (frames[pos + 4] << 24) | (frames[pos + 5] << 16) | (frames[pos + 6] << 8) | frames[pos + 7];
				pos += 10;
				// A zero size or a frame running past the data stops the loop, so no frames after
				// it are read.
				if (size <= 0 || pos + size > frames.Length)
				{
					break;
				}
				// 1バイト目がエンコーディング、COMMはその後に言語(3バイト)
				int textStart = (id == "COMM") ? 4 : 1;
				// Only T frames and COMM whose encoding byte is 0 to 3 are decoded, which keeps
				// the cast within ID3EncodingToEncoding's cases. Other frames are skipped by their
				// size.
				if ((id[0] == 'T' || id == "COMM") && size > textStart && frames[pos] <= 3)
				{
					string text = ID3EncodingToEncoding((ID3Encoding)frames[pos]).GetString(frames, pos + textStart, size - textStart);
					// 終端、BOM、COMMの空のディスクリプタを除く
					string value = null;
					// Splitting on nul and keeping the last part that is non-empty after trimming
					// U+FEFF drops terminators, byte-order marks and COMM's empty descriptor.
					// Example: a UTF-16LE COMM body decodes to U+FEFF, nul, U+FEFF, "text", nul,
					// which yields "text". If every part is empty, the field is set to null.
					foreach (string part in text.Split('\0'))
					{
						if (part.Trim('\uFEFF').Length != 0)
						{
							value = part.Trim('\uFEFF');
						}
					}
					// Unlisted T frames fall through and are ignored. TYER and TDRC both fill
					// Year, so the later frame wins.
					switch (id)
					{
						case "TIT2": this.Title = value; break;
						case "TPE1": this.Artist = value; break;
						case "TALB": this.Album = value; break;
						case "TYER":
						case "TDRC": this.Year = value; break;
						case "TCON": this.Genre = value; break;
						case "TRCK": this.Track = value; break;
						case "TSSE": this.Encoder = value; break;
						case "TMED": this.Media = value; break;
						case "COMM": this.Comments = value; break;
					}
				}
				pos += size;
			}
		}

		/// <summary>
		/// LISTチャンク(INFO)のサブチャンクを読みます。文字列はShift_JISでnul終端。
		/// </summary>
		private void LISTTag_ReadChunks(byte[] list)
		{
			System.Text.Encoding encoder = System.Text.Encoding.GetEncoding("Shift_JIS");
			// The list must begin with the INFO type; any other LIST type leaves the tag
			// unchanged.
			if (list.Length < 4 || System.Text.Encoding.ASCII.GetString(list, 0, 4) != "INFO")
			{
				return;
			}
			int pos = 4;
			while (pos + 8 <= list.Length)
			{
				string id = System.Text.Encoding.ASCII.GetString(list, pos, 4);
				// Sizes are little-endian and count the nul but not the pad byte, as
				// LISTTag_Create writes them. A size with the top bit set reads as negative and
				// stops the loop.
				int size = BitConverter.ToInt32(list, pos + 4);
				pos += 8;
				if (size < 0 || pos + size > list.Length)
				{
					break;
				}
				// Trailing nuls are trimmed, so a size-4 value of "abc" plus nul yields "abc".
				string value = encoder.GetString(list, pos, size).TrimEnd('\0');
				switch (id)
				{
					case "INAM": this.Title = value; break;
					case "IART": this.Artist = value; break;
					case "IPRD": this.Album = value; break;
					case "ICRD": this.Year = value; break;
					case "IGNR": this.Genre = value; break;
					case "ISFT": this.Encoder = value; break;
					case "IMED": this.Media = value; break;
					case "ICMT": this.Comments = value; break;
				}
				// Skips the pad byte after an odd size, so a size-3 value advances 4 bytes.
				pos += size + (size & 1);
			}
		}
	}
}
