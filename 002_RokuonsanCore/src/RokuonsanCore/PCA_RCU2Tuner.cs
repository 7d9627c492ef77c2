using System;
using System.Runtime.InteropServices;

namespace RokuonsanCore {
	public partial class PCA_RCU2Tuner : HidTuner {
		private TunerModeType _tunerModeType = TunerModeType.AM;
		private int _frequency = 522000;

		/// <summary>
		/// The unit's USB IDs are not in the source that survives; vendor 0 marks them as unknown
		/// until they are filled in from a real unit.
		/// </summary>
		public PCA_RCU2Tuner(int deviceNumber)
			: base(0x0001, 0x0000, 0x0000, deviceNumber) {
			OpenHIDDevice();
		}

		/// <summary>
		/// The source does not give this unit's report layout: the one below, and the status report
		/// read back, is the layout the tuner stand-in (stubs/Tuners/tuner-stub.c) reads, not a
		/// documented one of the unit.
		/// 8-byte feature report, report ID 0: byte 1 command (1 tune), byte 2 the TunerModeType
		/// value, bytes 4 to 7 the frequency in Hz (channel in ORIGINAL), little-endian.
		/// </summary>
		private unsafe void SetTuner(TunerModeType mode, uint frequency) {
			byte* buff = stackalloc byte[8];
			buff[1] = 1;
			buff[2] = (byte)mode;
			*(uint*)(buff + 4) = frequency;
			SetFeature(buff, 8);
		}

		/// <summary>
		/// Status report, report ID 0: byte 2 bit 0 stereo, byte 3 level, bytes 4 to 7 the
		/// frequency, little-endian.
		/// </summary>
		private unsafe void GetState(ref int freq, ref float level, ref bool stereo) {
			byte* buff = stackalloc byte[8];
			GetFeature(buff, 8);
			stereo = 0 != (buff[2] & 1);
			level = buff[3];
			freq = *(int*)(buff + 4);
		}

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
