using System;
using System.Runtime.InteropServices;

namespace RokuonsanCore {
	public partial class URA_0901Tuner : HidTuner {
		private TunerModeType _tunerModeType = TunerModeType.AM;
		private int _frequency = 522000;
		private int _lastCommandTime = 0;
		private LastCommand _lastCommand = LastCommand.Non;
		private enum LastCommand { Non, ModeChange, Tuning, }

		/// <summary>
		/// The unit's USB IDs are not in the source that survives; vendor 0 marks them as unknown
		/// until they are filled in from a real unit.
		/// </summary>
		public URA_0901Tuner(int deviceNumber)
			: base(0x0002, 0x0000, 0x0000, deviceNumber) {
			OpenHIDDevice();
		}

		/// <summary>
		/// The source does not give this unit's report layout: the one below, and the status report
		/// read back, is the layout the tuner stand-in (stubs/Tuners/tuner-stub.c) reads, not a
		/// documented one of the unit.
		/// 8-byte feature report, report ID 0: byte 1 command (1 tune, 2 status request), byte 2
		/// the TunerModeType value, bytes 4 to 7 the frequency in Hz, little-endian.
		/// </summary>
		private unsafe void SetTuner(TunerModeType mode, uint frequency) {
			byte* buff = stackalloc byte[8];
			buff[1] = 1;
			buff[2] = (byte)mode;
			*(uint*)(buff + 4) = frequency;
			SetFeature(buff, 8, LastCommand.Tuning);
		}

		/// <summary>
		/// The status request goes through the waiting SetFeature, so the state read is the one
		/// after the last command; byte 3 level, bytes 4 to 7 the frequency.
		/// </summary>
		private unsafe void GetState(ref int freq, ref float level) {
			byte* buff = stackalloc byte[8];
			buff[1] = 2;
			SetFeature(buff, 8, LastCommand.Non);
			buff[1] = 0;
			GetFeature(buff, 8);
			level = buff[3];
			freq = *(int*)(buff + 4);
		}

		public override int Channel {
			get {
				return _frequency;
			}
			set {
				SetTuner(this._tunerModeType, (uint)value);
				_frequency = value;
			}
		}

		public override TunerModeType TunerMode {
			get {
				return _tunerModeType;
			}
			set {
				if (_tunerModeType != value) {
					if ((AvailableTunerMode & value) != value) throw new ArgumentOutOfRangeException("TunerMode");
					// AM is the default start, so any mode other than FM or SW begins at 522000
					// Hz; SW begins at 2300000.
					int f = 522000;
					if (value == TunerModeType.FM) f = 76000000;
					if (value == TunerModeType.SW) f = 2300000;
					SetTuner(value, (uint)f);
					_frequency = f;
					_tunerModeType = value;
					// Marks the mode change so SetFeature can delay a following command other than
					// tuning.
					_lastCommand = LastCommand.ModeChange;
				}
			}
		}

		public override int MinChannel {
			get {
				if (_tunerModeType == TunerModeType.AM) return 522000;
				if (_tunerModeType == TunerModeType.FM) return 76000000;
				// Any mode other than AM or FM is treated as SW, 2300000 to 23000000 Hz in 1000 Hz
				// steps.
				return 2300000;
			}
		}

		public override int MaxChannel {
			get {
				if (_tunerModeType == TunerModeType.AM) return 1629000;
				if (_tunerModeType == TunerModeType.FM) return 90000000;
				return 23000000;
			}
		}

		public override int TuningGranularity {
			get {
				if (_tunerModeType == TunerModeType.AM) return 1000;
				if (_tunerModeType == TunerModeType.FM) return 10000;
				return 1000;
			}
		}

		public override bool IsFrequency { [return: MarshalAs(UnmanagedType.U1)] get { return true; } }

		public override bool IsChannel { [return: MarshalAs(UnmanagedType.U1)] get { return false; } }

		public override TunerModeType AvailableTunerMode { get { return TunerModeType.SW | TunerModeType.AM | TunerModeType.FM; } }

		public override int[] FullScan(int skip, ITuner.TunerNotifyEventHandler notify, object arg) {
			throw new ITuner.TunerException("対応していません");
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool GetSignalPresent() {
			// Any positive strength counts as a signal; this tuner reports no stereo state.
			return (GetSignalStrength() > 0) ? true : false;
		}

		public override float GetSignalStrength() {
			float noisem = 0;
			int freq = 0;
			GetState(ref freq, ref noisem);
			return noisem;
		}

		public override float GetSignalNoiseRatio() {
			throw new ITuner.TunerException("対応していません");
		}

		private int GetFreq() {
			float noisem = 0;
			int freq = 0;
			GetState(ref freq, ref noisem);
			return freq;
		}

		/// URA-0901は現状でデバイスで同時に要求したコマンドの結果を返却しないため
		/// コマンドの種別と現状からコマンドが処理されるように待機時間を挿入する
		/// 要求コマンドはモード変更と同調
		private unsafe void SetFeature(byte* buff, int size, LastCommand lastCommand) {
			// TickCount wraps, but the subtraction still gives the elapsed milliseconds while
			// under about 24 days.
			int wait = Environment.TickCount - _lastCommandTime;
			// A zero time means no command has been sent yet, so the first command is never
			// delayed.
			if (_lastCommandTime != 0 && wait < 1500) {
				switch (_lastCommand) {
					case LastCommand.ModeChange: {
							// チューナーモード変更直後のコマンド
							if (lastCommand != LastCommand.Tuning) System.Threading.Thread.Sleep(1500 - wait);
							break;
						}
					case LastCommand.Tuning: {
							// After tuning, every command waits out the rest of the 1500 ms, e.g.
							// 400 ms elapsed gives a 1100 ms sleep.
							System.Threading.Thread.Sleep(1500 - wait);
							break;
						}
				}
			}
			SetFeature(buff, size);
			_lastCommand = lastCommand;
			// The time is taken after the send, so the next wait counts from when this command
			// finished.
			_lastCommandTime = Environment.TickCount;
		}
	}
}
