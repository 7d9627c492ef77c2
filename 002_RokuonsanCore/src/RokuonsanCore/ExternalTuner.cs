/*
 * Tuner that changes station by launching an external command instead of talking to hardware. The
 * mode sets the allowed range and step through UpdateField, and Channel snaps values and checks
 * them against those limits. UpdateChannel builds a command line from the command and the per-mode
 * format strings, then starts it. A channel change and a mode change both run the command, and the
 * constructor runs it once at the lowest AM frequency, so the text properties are set before those
 * calls.
 */
using System;
using System.IO.Ports;


namespace RokuonsanCore
{
	/// <summary>
	/// 外部コマンドチューナー
	/// </summary>
	public partial class ExternalTuner : BaseTuner
	{

		/// <summary>
		/// チューナーを初期化します。
		/// </summary>
		public ExternalTuner(string commandText, string amText, string fmText, string swText, string tvText, bool waitCommand)
		{
			this.CommandText = commandText;
			this.AMText = amText;
			this.FMText = fmText;
			this.SWText = swText;
			this.TVText = tvText;
			this.WaitCommand = waitCommand;

			// Writing the field skips the TunerMode setter; UpdateField then loads the AM limits
			// and sets the channel to 520000.
			this._tunerMode = TunerModeType.AM;
			this.UpdateField();
			this.UpdateChannel();
		}

		/// <summary>
		/// 選局された周波数、又はチャンネルを得る、又は設定します。
		/// </summary>
		public override int Channel
		{
			get
			{
				return this._channel;
			}
			set
			{
				// Integer division snaps the value down to the step before the range check; for
				// example, 89,950,000 in FM becomes 89,900,000. Setting the current value again
				// does not rerun the command.
				value = value / this.TuningGranularity * this.TuningGranularity;

				if (value > this.MaxChannel || value < this.MinChannel)
				{
					throw new ArgumentOutOfRangeException("value");
				}

				if (this.Channel != value)
				{
					this._channel = value;
					this.UpdateChannel();
				}
			}
		}	int _channel;

		/// <summary>
		/// チューナーのモードを得る、又は設定します
		/// </summary>
		public override TunerModeType TunerMode
		{
			get
			{
				return this._tunerMode;
			}
			set
			{
				// Rejects any bit outside the five known modes. Because AvailableTunerMode returns
				// all five, the second check passes for anything that passed this one.
				if ((value & (TunerModeType.ORIGINAL | TunerModeType.SW | TunerModeType.AM | TunerModeType.FM | TunerModeType.TV)) != value)
				{
					throw new ArgumentOutOfRangeException("mode");
				}

				if (this.TunerMode != value)
				{
					if ((this.AvailableTunerMode & value) != value)
					{
						throw new ArgumentOutOfRangeException("TunerMode");
					}

					// A mode change resets the channel to the new minimum and runs the command for
					// it.
					this._tunerMode = value;

					this.UpdateField();
					this.UpdateChannel();
				}
			}
		}	TunerModeType _tunerMode;

		/// <summary>
		/// TVチューナを選ぶ際の、最小のチャンネルを取得します。
		/// </summary>
		public override int MinChannel
		{
			get
			{
				return this._minChannel;
			}
		}	int _minChannel;

		/// <summary>
		/// TVチューナを選ぶ際の、最大のチャンネルを取得します。
		/// </summary>
		public override int MaxChannel
		{
			get
			{
				return this._maxChannel;
			}
		}	int _maxChannel;

		/// <summary>
		/// 周波数を選ぶ際の,ステップを取得します。チャンネル選択の場合は常に1を返します。
		/// </summary>
		public override int TuningGranularity
		{
			get
			{
				// In channel modes the step is 1, whatever the stored field holds.
				return (this.IsChannel ? 1 : this._tuningGranularity);
			}
		}	int _tuningGranularity;

		/// <summary>
		/// チューナが、周波数選択かどうか
		/// </summary>
		public override bool IsFrequency
		{
			get
			{
				return !this.IsChannel;
			}
		}

		/// <summary>
		/// チューナが、チャンネル選択かどうか、制御する周波数かどうかを得ます。
		/// </summary>
		public override bool IsChannel
		{
			get
			{
				return this._isChannel;
			}
		}	bool _isChannel;

		public override TunerModeType AvailableTunerMode
		{
			get
			{
				return (TunerModeType.ORIGINAL | TunerModeType.SW | TunerModeType.AM | TunerModeType.FM | TunerModeType.TV);
			}
		}

		/// <summary>
		/// シグナルが検出されているかどうかを取得します。
		/// </summary>
		public override bool GetSignalPresent()
		{
			// Signal queries are not supported and always throw.
			throw new ITuner.TunerException("対応していません");
		}

		/// <summary>
		/// シグナルストレングスを取得します。
		/// </summary>
		/// <returns>デシベル値</returns>
		public override float GetSignalStrength()
		{
			throw new ITuner.TunerException("対応していません");
		}

		/// <summary>
		/// シグナルノイズレシオを取得します。
		/// </summary>
		/// <returns>デシベル値</returns>
		public override float GetSignalNoiseRatio()
		{
			throw new ITuner.TunerException("対応していません");
		}


		/// <summary>
		/// Values are in Hz for AM, FM and SW, and are channel numbers for TV and ORIGINAL. A mode
		/// that matches no case, such as a combination of flags, keeps the previous limits. Every
		/// call moves the channel to the minimum.
		/// </summary>
		private void UpdateField()
		{
			switch (this.TunerMode)
			{
				case TunerModeType.TV:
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
				case TunerModeType.SW:
					this._minChannel = 3000000;
					this._maxChannel = 20000000;
					this._tuningGranularity = 1000;
					this._isChannel = false;
					break;
				case TunerModeType.ORIGINAL:
					this._minChannel = 0;
					this._maxChannel = 100;
					this._tuningGranularity = 1;
					this._isChannel = true;
					break;
			}
			this._channel = this.MinChannel;
		}

		/// <summary>
		/// 選局のコマンドを実行します。モードの書式文字列の {0} に周波数(Hz)かチャンネルを入れ、
		/// それをコマンドの書式文字列の {0} に入れたものを実行します。コマンドが無い場合は何もしません。
		/// </summary>
		private void UpdateChannel()
		{
			string format = null;
			string commandLine;
			string fileName;
			string arguments;

			// Without a command, tuning only updates the stored values.
			if (string.IsNullOrEmpty(this.CommandText))
				return;

			switch (this.TunerMode)
			{
				case TunerModeType.AM:
					format = this.AMText;
					break;
				case TunerModeType.FM:
					format = this.FMText;
					break;
				case TunerModeType.SW:
					format = this.SWText;
					break;
				case TunerModeType.TV:
					format = this.TVText;
					break;
			}
			// 書式の無いモード (ORIGINAL など) は値だけを渡す
			if (string.IsNullOrEmpty(format))
				format = "{0}";

			// Example: with the command "tune {0}", the FM format "-f {0}" and channel 80000000,
			// this gives "tune -f 80000000". A malformed format string throws FormatException,
			// which is not wrapped.
			commandLine = string.Format(this.CommandText, string.Format(format, this.Channel)).Trim();

			// 先頭の語 ("" で囲まれていればその中) が実行するファイル、残りが引数
			if (commandLine.StartsWith("\""))
			{
				// An unclosed quote takes the rest of the line as the file name and leaves no
				// arguments.
				int end = commandLine.IndexOf('"', 1);
				if (end < 0) end = commandLine.Length;
				fileName = commandLine.Substring(1, end - 1);
				arguments = (end + 1 < commandLine.Length) ? commandLine.Substring(end + 1).Trim() : "";
			}
			else
			{
				// Unquoted lines split at the first space; a line without a space is all file
				// name.
				int end = commandLine.IndexOf(' ');
				if (end < 0) end = commandLine.Length;
				fileName = commandLine.Substring(0, end);
				arguments = commandLine.Substring(end).Trim();
			}

			try
			{
				System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo(fileName, arguments);
				// The command is started directly, not through the shell, and without a console
				// window.
				info.UseShellExecute = false;
				info.CreateNoWindow = true;

				using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(info))
				{
					// When WaitCommand is false the call returns at once, and the process handle
					// is simply released.
					if (this.WaitCommand)
						process.WaitForExit();
				}
			}
			catch (System.ComponentModel.Win32Exception exception)
			{
				// Only a failure to start the process is wrapped in TunerException.
				throw new ITuner.TunerException("選局のコマンドを実行できませんでした。", exception);
			}
		}

		/// <summary>
		/// 選局する際に実行するコマンドの書式文字列を得る、又は設定します。
		/// </summary>
		public string CommandText
		{
			get
			{
				return this._commandText;
			}
			// Changing the text properties runs nothing; they take effect at the next channel or
			// mode change.
			set
			{
				this._commandText = value;
			}
		}	string _commandText;

		/// <summary>
		/// AMの周波数を選局する際の書式文字列を得る、又は設定します。
		/// </summary>
		public string AMText
		{
			get
			{
				return this._amText;
			}
			set
			{
				this._amText = value;
			}
		}	string _amText;

		/// <summary>
		/// FMの周波数を選局する際の書式文字列を得る、又は設定します。
		/// </summary>
		public string FMText
		{
			get
			{
				return this._fmText;
			}
			set
			{
				this._fmText = value;
			}
		}	string _fmText;

		/// <summary>
		/// 短波の周波数を選局する際の書式文字列を得る、又は設定します。
		/// </summary>
		public string SWText
		{
			get
			{
				return this._swText;
			}
			set
			{
				this._swText = value;
			}
		}	string _swText;

		/// <summary>
		/// TVの周波数を選局する際の書式文字列を得る、又は設定します。
		/// </summary>
		public string TVText
		{
			get
			{
				return this._tvText;
			}
			set
			{
				this._tvText = value;
			}
		}	string _tvText;

		/// <summary>
		/// 選局の際にコマンドの終了を待つかどうかを得る、又は設定します
		/// </summary>
		public bool WaitCommand
		{
			get
			{
				return this._waitCommand;
			}
			set
			{
				this._waitCommand = value;
			}
		}	bool _waitCommand;
	}
}
