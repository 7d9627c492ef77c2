using System;
using System.Runtime.InteropServices;

namespace RokuonsanCore {
	public partial class PCA_RCU2Tuner : HidTuner {
		private TunerModeType _tunerModeType = TunerModeType.AM;
		private int _frequency = 522000;

		public override int Channel {
			get {
				return _frequency;
			}
			set {
				// The device is tuned before the cached value changes, so a failing SetTuner
				// leaves Channel at the last frequency that was set.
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
					// Rejects any mode, or combination of flags, not contained in
					// AvailableTunerMode.
					if ((AvailableTunerMode & value) != value) throw new ArgumentOutOfRangeException("TunerMode");
					// Switching to ORIGINAL tunes with 0; AM starts at 522000 and FM at 76000000,
					// the bottom of each band.
					int f = 0;
					if (value == TunerModeType.AM) f = 522000;
					if (value == TunerModeType.FM) f = 76000000;
					SetTuner(value, (uint)f);
					_frequency = f;
					_tunerModeType = value;
				}
			}
		}

		public override int MinChannel {
			get {
				if (_tunerModeType == TunerModeType.AM) return 522000;
				if (_tunerModeType == TunerModeType.FM) return 76000000;
				return 0;
			}
		}

		public override int MaxChannel {
			get {
				if (_tunerModeType == TunerModeType.AM) return 1710000;
				if (_tunerModeType == TunerModeType.FM) return 108000000;
				return 0;
			}
		}

		public override int TuningGranularity {
			get {
				if (_tunerModeType == TunerModeType.AM) return 1000;
				if (_tunerModeType == TunerModeType.FM) return 10000;
				return 1;
			}
		}

		/// <summary>
		/// In ORIGINAL mode the value is a channel, otherwise a frequency in Hz; the two flags are
		/// always opposite.
		/// </summary>
		public override bool IsFrequency { [return: MarshalAs(UnmanagedType.U1)] get { return !IsChannel; } }

		public override bool IsChannel { [return: MarshalAs(UnmanagedType.U1)] get { return TunerMode == TunerModeType.ORIGINAL; } }

		public override TunerModeType AvailableTunerMode { get { return TunerModeType.ORIGINAL | TunerModeType.AM | TunerModeType.FM; } }

		public override int[] FullScan(int skip, ITuner.TunerNotifyEventHandler notify, object arg) {
			throw new ITuner.TunerException("対応していません");
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool GetSignalPresent() {
			// Signal readings come from GetState, which is refused in ORIGINAL mode.
			if (TunerMode == TunerModeType.ORIGINAL) throw new ITuner.TunerException("対応していません");
			float level = 0;
			bool stereo = false;
			int freq = 0;
			GetState(ref freq, ref level, ref stereo);
			// Reports the stereo flag rather than a level, so a mono station reads as no signal.
			return stereo;
		}

		public override float GetSignalStrength() {
			if (TunerMode == TunerModeType.ORIGINAL) throw new ITuner.TunerException("対応していません");
			float noisem = 0;
			bool stereo = false;
			int freq = 0;
			GetState(ref freq, ref noisem, ref stereo);
			return noisem;
		}

		public override float GetSignalNoiseRatio() {
			throw new ITuner.TunerException("対応していません");
		}

		private int GetFreq() {
			if (TunerMode == TunerModeType.ORIGINAL) throw new ITuner.TunerException("対応していません");
			float noisem = 0;
			bool stereo = false;
			int freq = 0;
			GetState(ref freq, ref noisem, ref stereo);
			return freq;
		}
	}
}
