/*
 * Simulates a tuner without hardware. Choosing a mode loads that band's channel range and step and
 * resets the channel to the band's minimum. The Channel setter then rounds and range-checks values
 * against those limits. Signal queries throw TunerException, and disposal releases nothing.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace RokuonsanCore
{
/// <summary>
/// ダミーチューナ
/// </summary>
public class DummyTuner : BaseTuner, IDisposable
{
	#region フィールド

	/// <summary>
	/// The min, max, step and _isChannel fields are written only by UpdateField, which runs on
	/// every TunerMode assignment.
	/// </summary>
	private TunerModeType _tunerMode;
	private int _channel;
	private int _minChannel;
	private int _maxChannel;
	private int _tuningGranularity;
	private bool _isChannel;

	#endregion

	#region プロパティ

	// 現在値
	public override int Channel
	{
		get
		{
			return this._channel;
		}
		set
		{
			//チャンネルを丸める
			value = value / this.TuningGranularity * this.TuningGranularity;

			// Rounding uses integer division, so values are truncated down before the range check.
			// In FM mode, 108,050,000 becomes 108,000,000 and is accepted, while 75,999,999
			// becomes 75,900,000 and throws.
			if (value > this.MaxChannel || value < this.MinChannel)
			{
				// 例外
				throw new System.ArgumentOutOfRangeException("value");
			}

			this._channel = value;
		}
	}

	// チューナーのモード
	public override TunerModeType TunerMode
	{
		get
		{
			return this._tunerMode;
		}
		set
		{
			// The mode may contain only the AM, FM and TV flags; any other bit throws. A valid
			// assignment also resets the channel through UpdateField.
			if (value != (value & (TunerModeType.AM | TunerModeType.FM | TunerModeType.TV)))
			{
				// 例外
				throw new System.ArgumentOutOfRangeException("mode");
			}

			this._tunerMode = value;

			this.UpdateField();
		}
	}

	// 最小周波数
	public override int MinChannel
	{
		get
		{
			return this._minChannel;
		}
	}

	// 最大周波数
	public override int MaxChannel
	{
		get
		{
			return this._maxChannel;
		}
	}

	// チャンネルの可変範囲
	public override int TuningGranularity
	{
		get
		{
			// In channel (TV) mode the step is fixed at 1 regardless of the stored granularity.
			if (this.IsChannel)
			{
				// チャンネル指定
				return 1;
			}

			return this._tuningGranularity;
		}
	}

	// 対応可能範囲(Radio)
	public override Boolean IsFrequency
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			// Frequency mode and channel mode are mutually exclusive.
			return (this.IsChannel ? false : true);
		}
	}

	// 対応可能範囲(TV)
	public override Boolean IsChannel
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return this._isChannel;
		}
	}

	// 対応可能モード
	public override TunerModeType AvailableTunerMode
	{
		get
		{
			return (TunerModeType.AM | TunerModeType.FM | TunerModeType.TV);
		}
	}

	// タイプ
	public TunerType Type
	{
		get
		{
			return(TunerType.DummyTuner);
		}
	}

	#endregion

	#region デストラクタ

	private void ReleaseManagedResources()
	{

	}

	#endregion

	#region コンストラクタ

	/// <summary>
	/// Consturctor
	/// </summary>
	/// <param name="mode"></param>
	public DummyTuner(TunerModeType mode)
	{
		// Going through the TunerMode setter initializes the ranges and the starting channel. The
		// parameterless constructor does the same with AM.
		this.TunerMode = mode;
	}

	/// <summary>
	/// Consturctor
	/// </summary>
	public DummyTuner()
	{
		this.TunerMode = TunerModeType.AM;
	}

	#endregion

	#region オーバーライド メソッド

	/// <summary>
	/// シグナルの検出
	/// </summary>
	/// <returns>受信状態検出値</returns>
	[return: MarshalAs(UnmanagedType.U1)]
	public override Boolean GetSignalPresent()
	{
		throw new ITuner.TunerException("対応していません");
	}

	/// <summary>
	/// シグナルの強度検出
	/// </summary>
	/// <returns>受信強度検出値</returns>
	public override float GetSignalStrength()
	{
		throw new ITuner.TunerException("対応していません");
	}

	/// <summary>
	/// S/N比検出
	/// </summary>
	/// <returns>受信S/N比検出値</returns>
	public override float GetSignalNoiseRatio()
	{
		throw new ITuner.TunerException("対応していません");
	}

	/// <summary>
	/// 更新
	/// </summary>
	private void UpdateField()
	{
		switch (this.TunerMode)
		{
			case TunerModeType.TV:

				// TV counts channels 1 to 113. FM spans 76,000,000 to 108,000,000 in steps of
				// 100,000, and AM spans 520,000 to 1,710,000 in steps of 1,000.
				this._minChannel = 1;
				this._maxChannel = 113;
				this._tuningGranularity = 1;
				this._isChannel = true;

				break;
			case TunerModeType.FM:

				this._minChannel = 76000000;
				this._maxChannel = 108000000;
				this._tuningGranularity = 100000;
				this._isChannel = false;

				break;
			case TunerModeType.AM:

				this._minChannel = 520000;
				this._maxChannel = 1710000;
				this._tuningGranularity = 1000;
				this._isChannel = false;

				break;
		}

		// _channel is set directly, so no rounding or range check runs here. Each band's minimum
		// already lies on its step grid.
		this._channel = this.MinChannel;
	}

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
	{
        // マネージ、アンマネージ双方のリソースを解放する
        if (disposing)
        {
            // マネージ リソースを解放する
            this.ReleaseManagedResources();
        }
    }
    #endregion

    #region IDisposable メンバー

	public void Dispose()
	{
		// GCに、本メソッド内でリソースが解放されたことを通知する
		// (つまり Finalizeは呼び出し不要ということを通知する )
		Dispose(true);
		GC.SuppressFinalize(this);
	}

    #endregion
}
}
