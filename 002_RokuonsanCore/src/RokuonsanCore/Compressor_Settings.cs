/*
 * Defines the per-format encoder settings: an abstract base that requires a file extension and a
 * Clone, with concrete settings for WAVE, RIFF, MP3, LAME, WMA and an external pipe command. Most
 * string and format setters reject null or empty values with ArgumentNullException and skip the
 * store when the value is unchanged. Because of this, a newly constructed object can hold nulls
 * that its own setters would refuse. The Clone methods copy into a new instance and write fields
 * directly wherever a setter would throw on such nulls. They also duplicate byte arrays, so a copy
 * shares no buffer with its source.
 */
using System;
using System.Text;
using System.Diagnostics.CodeAnalysis;

namespace RokuonsanCore
{
#region ICompressorFormatSetting

/// <summary>
/// エンコード設定基本クラス
/// </summary>
public abstract class ICompressorFormatSetting : CompressorSetting
{
	#region プロパティ

	/// <summary>
	/// 拡張子
	/// </summary>
	public abstract override string Extension
	{
		// Each concrete setting returns its extension with a leading period, for example ".wav" or
		// ".mp3".
		get;
	}

	#endregion

	#region メソッド

	/// <summary>
	/// ディープコピー
	/// </summary>
	/// <returns></returns>
	public abstract ICompressorFormatSetting Clone();

	#endregion

	#region OverrideMethod

	// エンコーダ作成は CompressorSetting.CreateGraph
	
	#endregion
}

#endregion

#region COMPRESSORFORMATSETTINGS

/// <summary>
/// WAVE設定
/// </summary>
public partial class WAVECompressorSetting : ICompressorFormatSetting
{
	#region プロパティ

	public override String Extension
	{
		get
		{
			return ".wav";
		}
	}

	#endregion

	#region メソッド

	/// <summary>
	/// WAVE settings carry no fields, so a new instance is already a complete copy.
	/// </summary>
	public override ICompressorFormatSetting Clone()
	{
		WAVECompressorSetting value = null;

		value = new WAVECompressorSetting();

		return value;
	}
	#endregion
}

#region RiffPCMSetting

/// <summary>
/// RIFF設定
/// </summary>
public partial class RIFFCompressorSetting : ICompressorFormatSetting
{
	//フィールド
	private String _displayName;
	/// <summary>
	/// InputFormat may be set to null. Format accepts only a non-empty array, so it can be null
	/// only while it has never been set.
	/// </summary>
	private Byte[] _inputFormat;
	private Byte[] _format;

	#region プロパティ

	/// <summary>
	/// 表示名
	/// </summary>
	public String DisplayName
	{
		get
		{
			return this._displayName;
		}
		set
		{
			// Empty strings are rejected as well, and they are also reported as
			// ArgumentNullException.
			if (String.IsNullOrEmpty(value))
			{
				// 例外
				throw new System.ArgumentNullException("value");
			}

			if (this._displayName == value)
			{
				return;
			}

			this._displayName = value;
		}
	}

	/// <summary>
	/// 入力フォーマット
	/// </summary>
	public Byte[] InputFormat
	{
		get
		{
			return this._inputFormat;
		}
		set
		{
			// For arrays, == compares references. A different array with identical bytes is
			// therefore still stored.
			if (this._inputFormat == value)
			{
				return;
			}

			this._inputFormat = value;
		}
	}

	/// <summary>
	/// 出力フォーマット
	/// </summary>
	public Byte[] Format
	{
		get
		{
			return this._format;
		}

		set
		{
			// Both null and a zero-length array throw here.
			if (value == null || value.Length == 0)
			{
				// 例外
				throw new System.ArgumentNullException("value");
			}

			if (this._format == value)
			{
				return;
			}

			this._format = value;
		}
	}

	/// <summary>
	/// ファイル拡張子
	/// </summary>
	public override String Extension
	{
		get
		{
			return ".wav";
		}
	}

	#endregion

	#region メソッド

	/// <summary>
	/// ディープコピー
	/// </summary>
	/// <returns></returns>
	public override ICompressorFormatSetting Clone()
	{
		RIFFCompressorSetting setting = null;

		setting = new RIFFCompressorSetting();

		// フィールド
		setting._displayName = this._displayName;
		// The fields are written directly, so cloning an object whose DisplayName or Format was
		// never set keeps null instead of throwing in the setters. Array.Clone gives the copy its
		// own byte buffer.
		setting._inputFormat = (this._inputFormat == null ? null : (Byte[])this._inputFormat.Clone());
		setting._format = (this._format == null ? null : (Byte[])this._format.Clone());

		return setting;
	}

	#endregion
}

#endregion

#region MP3CompressorSetting

/// <summary>
/// MP3設定
/// </summary>
public partial class MP3CompressorSetting : ICompressorFormatSetting
{
	//フィールド
	private Byte[] _inputFormat;
	private Byte[] _format;

	/// <summary>
	/// Both ID3 tag options default in the constructor to ID3V2_3 with Default encoding.
	/// </summary>
	private AudioTag.ID3Encoding _encoding;
	private AudioTag.ID3Version _version;

	#region プロパティ

	/// <summary>
	/// 入力フォーマット
	/// </summary>
	public Byte[] InputFormat
	{
		get
		{
			return this._inputFormat;
		}
		set
		{
			if (this._inputFormat == value)
			{
				return;
			}

			this._inputFormat = value;
		}
	}

	/// <summary>
	/// 出力フォーマット
	/// </summary>
	public Byte[] Format
	{
		get
		{
			return this._format;
		}

		set
		{
			if (value == null || value.Length == 0)
			{
				// 例外
				throw new System.ArgumentNullException("value");
			}

			if (this._format == value)
			{
				return;
			}

			this._format = value;
		}
	}

	/// <summary>
	/// 拡張子
	/// </summary>
	public override String Extension
	{
		get
		{
			return ".mp3";
		}
	}

	/// <summary>
	/// タグ文字コード
	/// </summary>
	public AudioTag.ID3Encoding Encoding
	{
		get
		{
			return this._encoding;
		}
		set
		{
			this._encoding = value;
		}
	}

	/// <summary>
	/// タグバージョン
	/// </summary>
	public AudioTag.ID3Version Version
	{
		get
		{
			return this._version;
		}
		set
		{
			this._version = value;
		}
	}

	#endregion

	#region コンストラクタ

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public MP3CompressorSetting()
	{
		this.Version = AudioTag.ID3Version.ID3V2_3;
		this.Encoding = RokuonsanCore.AudioTag.ID3Encoding.Default;
	}

	#endregion
	#region メソッド

	/// <summary>
	/// ディープコピー
	/// </summary>
	/// <returns></returns>
	public override ICompressorFormatSetting Clone()
	{
		MP3CompressorSetting setting = null;

		setting = new MP3CompressorSetting();

		// As in the RIFF clone, the format arrays are copied into new buffers and bypass the
		// Format setter, which would throw on null.
		setting._inputFormat = (this._inputFormat == null ? null : (Byte[])this._inputFormat.Clone());
		setting._format = (this._format == null ? null : (Byte[])this._format.Clone());

		// Editable
		setting.Version = this.Version;
		setting.Encoding = this.Encoding;

		return setting;
	}

	#endregion
}

#endregion

#region LameCompressorSetting

/// <summary>
/// LAME
/// </summary>
public partial class LameCompressorSetting : ICompressorFormatSetting
{
	//フィールド
	private int _bitrate;
	/// <summary>
	/// The constructor sets every field: 32 kbps, JointStereo, ID3V2_3 and Default encoding.
	/// </summary>
	private StereoMode _stereo;
	private AudioTag.ID3Encoding _encoding;
	private AudioTag.ID3Version _version;

	#region プロパティ

	/// <summary>
	/// ビットレート(kbps)
	/// </summary>
	public int Bitrate
	{
		get
		{
			return this._bitrate;
		}
		set
		{
			if (this._bitrate == value)
			{
				return;
			}

			// The value is stored without any range check, so any int, including zero or a
			// negative number, is accepted.
			this._bitrate = value;
		}
	}

	/// <summary>
	/// ステレオモード
	/// </summary>
	public StereoMode Stereo
	{
		get
		{
			return this._stereo;
		}
		set
		{
			if (this._stereo == value)
			{
				return;
			}

			this._stereo = value;
		}
	}

	/// <summary>
	/// タグ文字コード
	/// </summary>
	public AudioTag.ID3Encoding Encoding
	{
		get
		{
			return this._encoding;
		}
		set
		{
			this._encoding = value;
		}
	}

	/// <summary>
	/// タグバージョン
	/// </summary>
	public AudioTag.ID3Version Version
	{
		get
		{
			return this._version;
		}
		set
		{
			this._version = value;
		}
	}

	public override string Extension
	{
		get
		{
			return ".mp3";
		}
	}

	#endregion

	#region 定数

	/// <summary>
	/// ステレオモード
	/// </summary>
	public enum StereoMode
	{
		/// <summary>
		/// The member values are given explicitly, so reordering the members does not change their
		/// numbers.
		/// </summary>
		DualChannel = 3,
		JointStereo = 2,
		Stereo = 1,
		Monaural = 0
	}

	#endregion

	#region コンストラクタ

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public LameCompressorSetting()
	{
		// Clone starts from these defaults and then overwrites all four values through the
		// setters. None of these setters validate, so copying never throws.
		this.Bitrate = 32;
		this.Stereo = RokuonsanCore.LameCompressorSetting.StereoMode.JointStereo;
		this.Version = RokuonsanCore.AudioTag.ID3Version.ID3V2_3;
		this.Encoding = RokuonsanCore.AudioTag.ID3Encoding.Default;
	}

	#endregion

	#region メソッド

	/// <summary>
	/// ディープコピー
	/// </summary>
	/// <returns></returns>
	public override ICompressorFormatSetting Clone()
	{
		LameCompressorSetting setting = null;

		setting = new LameCompressorSetting();

		//以下、編集可能項目
		setting.Bitrate = this.Bitrate;
		setting.Stereo = this.Stereo;
		setting.Version = this.Version;
		setting.Encoding = this.Encoding;

		return setting;
	}

	#endregion
}

#endregion

#region WMACompressorSetting

/// <summary>
/// WMA設定
/// </summary>
public partial class WMACompressorSetting : ICompressorFormatSetting
{
	//フィールド
	private String _profile;

	#region プロパティ

	/// <summary>
	/// ファイル拡張子
	/// </summary>
	public override String Extension
	{
		get
		{
			return ".wma";
		}
	}

	/// <summary>
	/// プロファイル
	/// </summary>
	public String Profile
	{
		get
		{
			return this._profile;
		}
		set
		{
			// An empty profile also throws, so Profile stays null until a non-empty string is
			// assigned.
			if (String.IsNullOrEmpty(value))
			{
				// 例外
				throw new System.ArgumentNullException("value");
			}

			if (this._profile == value)
			{
				return;
			}

			this._profile = value;
		}
	}

	#endregion


	#region コンストラクタ

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public WMACompressorSetting()
	{
	}

	#endregion

	#region メソッド

	/// <summary>
	/// ディープコピー
	/// </summary>
	/// <returns></returns>
	public override ICompressorFormatSetting Clone()
	{
		WMACompressorSetting setting = null;

		setting = new WMACompressorSetting();

		// A direct field write, so an unset profile is copied as null instead of making the setter
		// throw.
		setting._profile = this._profile;

		return setting;
	}

	#endregion
}

#endregion

#region PipeSetting

/// <summary>
/// PIPE設定
/// </summary>
public partial class PipeSetting : ICompressorFormatSetting
{
	//フィールド
	private String _commandLine;
	private String _fileExtension;
	private WaveHeaderMode _headerMode;

	#region プロパティ

	/// <summary>
	/// コマンドライン
	/// </summary>
	public string CommandLine
	{
		get
		{
			return this._commandLine;
		}
		set
		{
			if (String.IsNullOrEmpty(value))
			{
				// 例外
				throw new System.ArgumentNullException("value");
			}

			if (this._commandLine == value)
			{
				return;
			}

			this._commandLine = value;
		}
	}

	/// <summary>
	/// ファイル拡張子
	/// </summary>
	public string FileEextension
	{
		get
		{
			return this._fileExtension;
		}
		set
		{
			if (String.IsNullOrEmpty(value))
			{
				// 例外
				throw new System.ArgumentNullException("value");
			}

			if (this._fileExtension == value)
			{
				return;
			}

			this._fileExtension = value;
		}
	}

	/// <summary>
	/// ヘッダーモード
	/// </summary>
	public WaveHeaderMode HeaderMode
	{
		get
		{
			return this._headerMode;
		}
		set
		{
			if (this._headerMode == value)
			{
				return;
			}

			this._headerMode = value;
		}
	}

	/// <summary>
	/// 拡張子
	/// </summary>
	public override String Extension
	{
		get
		{
			// For example, "ogg" becomes ".ogg" and ".ogg" is returned unchanged. When
			// FileEextension was never set, concatenating with null gives just ".".
			if (FileEextension != null && FileEextension.StartsWith("."))
			{
				// 頭にピリオドがついている
				return this.FileEextension;
			}

			// ついていないので付ける
			return "." + this.FileEextension;
		}
	}

	#endregion

	#region 定数

	public enum WaveHeaderMode
	{
		SizeZero = 0,
		SizeMax = 1,
		HeaderNon = 2,
	}

	#endregion

	#region コンストラクタ

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public PipeSetting()
	{
		// A new pipe setting starts with SizeZero. CommandLine and FileEextension stay null until
		// they are assigned.
		this.HeaderMode = WaveHeaderMode.SizeZero;
	}

	#endregion

	#region メソッド

	/// <summary>
	/// ディープコピー
	/// </summary>
	/// <returns></returns>
	public override ICompressorFormatSetting Clone()
	{
		PipeSetting setting = null;

		setting = new PipeSetting();

		// The getters do no checks, but the fields are written directly so that an unset command
		// line or extension does not make the setters throw.
		setting._commandLine = this.CommandLine;
		setting._fileExtension = this.FileEextension;
		setting._headerMode = this._headerMode;

		return setting;
	}

	#endregion

}

#endregion
#endregion
}
