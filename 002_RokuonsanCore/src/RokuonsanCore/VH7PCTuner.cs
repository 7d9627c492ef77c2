/*
 * Drives a VH7PC unit as a preset-only tuner over device I/O. The setters send four-byte commands,
 * then poll the status block until the unit reports the wanted value. They retry up to 100 times
 * with 100 ms pauses before throwing TunerException. ReadState decodes the status block, and the
 * setters call each other to restore what a change needs: power before anything, tuner mode before
 * preset or stereo auto. OpenDevice and CloseDevice keep a static count of open tuners; at zero
 * with AutoPowerOff set, a background thread waits the interval and powers the unit off through a
 * separate instance, and the next OpenDevice waits for that thread to end.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using static RokuonsanCore.ITuner;

namespace RokuonsanCore
{
    public partial class VH7PCTuner : DeviceIOTuner
    {
		/// <summary>
		/// Counts this open, unless this is the power-off instance, then joins any recorded
		/// power-off thread. The raised count already ends that thread's waiting loop, so the join
		/// only waits for a power-off command already under way.
		/// </summary>
		protected override void OpenDevice()
		{
			base.OpenDevice();
			if (_powerOffTuner) return;
			_tunerCount++;

            lock (_thread_Guard)
            {
                // Only this method clears _thread, after joining it, so CloseDevice starts a new
                // thread only once the old one has been cleared here.
                if (_thread == null) return;
                _thread.Join();
                _thread = null;
            }
		}
		/// <summary>
		/// Lowers the count only while IsOpen holds. When the count reaches zero and AutoPowerOff
		/// is set, it starts the power-off thread unless one is already recorded.
		/// </summary>
		protected override void CloseDevice()
		{
			if (!_powerOffTuner)
			{
				if (IsOpen)
				{
					_tunerCount--;
				}
				if (AutoPowerOff && _tunerCount == 0)
				{
					lock (_thread_Guard)
					{
						if (_thread == null)
						{
							_thread = new Thread(PowerOffThread);
							// ParameterizedThreadStart takes a single object, so the interval and
							// device number are packed into an array in the order PowerOffThread
							// unpacks them.
							object[] args = { _powerOffInterval, DeviceNumber };
							_thread.Start(args);
						}
					}
				}
			}
			base.CloseDevice();
		}
		private static object _thread_Guard = new object();
		/// <summary>
		/// Waits while no tuner is open; once more than interval seconds pass, it powers the unit
		/// off and exits. If OpenDevice raises the count first, the loop ends and nothing is sent.
		/// Example: with an interval of 10 and no reopen, power-off is sent just over 10 s after
		/// the last close.
		/// </summary>
		protected void PowerOffThread(object arg)
		{
			int interval =(int)((object[])arg)[0];
			int deviceNumber = (int)((object[])arg)[1];
			DateTime start;
			start = DateTime.Now;
			while (_tunerCount < 1)
			{
				TimeSpan diff = DateTime.Now - start;
				if (diff.TotalSeconds > interval)
				{
					try{
						// The one-argument constructor marks this as the power-off instance, so
						// its OpenDevice and CloseDevice leave _tunerCount and _thread alone. A
						// TunerException from the unit is dropped and the thread still ends.
						using (VH7PCTuner tuner = new VH7PCTuner(deviceNumber))
						{
							tuner.SetPower(false);
						}
					}catch(TunerException)
					{
					}
					return;
				}
				Thread.Sleep(1);
			}
		}

        /// <summary>
        /// Returns the last preset stored here, 0 until one is set. The field is written only after
        /// SetPreset succeeds, so a throw keeps the old value.
        /// </summary>
        public override int Channel
        {
            get { return _preset; }
            set
            {
                SetPreset(value);
                _preset = value;
            }
        }
        /// <summary>
        /// Always ORIGINAL; the setter ignores its value.
        /// </summary>
        public override TunerModeType TunerMode
        {
            get
            {
                return TunerModeType.ORIGINAL;
            }
            set
            {
            }
        }

        /// <summary>
        /// MinChannel and MaxChannel match the 1 to 40 range that SetPreset enforces.
        /// </summary>
        public override int MinChannel
        {
            get { return 1; }
        }

        public override int MaxChannel
        {
            get { return 40; }
        }

        public override int TuningGranularity
        {
            get { return 1; }
        }

		public override bool IsFrequency
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return false; }
		}

        public override bool IsChannel
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return true; }
        }

        public override TunerModeType AvailableTunerMode
        {
            get { return TunerModeType.ORIGINAL; }
        }

        /// <summary>
        /// Scanning and signal queries always throw, so setting Channel to a preset is the only way
        /// to tune.
        /// </summary>
        public override void AutoScan([MarshalAs(UnmanagedType.U1)] bool up, int skip, TunerNotifyEventHandler notify, Object arg)
        {
            throw new TunerException("対応していません");
        }

        public override int[] FullScan(int skip, TunerNotifyEventHandler notify, object arg)
        {
            throw new TunerException("対応していません");
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool GetSignalPresent()
        {
            throw new TunerException("対応していません");
        }

        public override float GetSignalStrength()
        {
            throw new TunerException("対応していません");
        }

        public override float GetSignalNoiseRatio()
        {
            throw new TunerException("対応していません");
        }

		public bool AutoPowerOff
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return _autoPowerOff;  }
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				_autoPowerOff = value;
				
			}
		}

		private int _preset;
		private bool _autoPowerOff = true;
		/// <summary>
		/// Seconds, compared with TotalSeconds in PowerOffThread.
		/// </summary>
		private int _powerOffInterval = 10;
		private bool _powerOffTuner = false;
		/// <summary>
		/// Static, so the open count and the power-off thread are shared by every instance whatever
		/// its device number.
		/// </summary>
		private static int _tunerCount = 0;
		private static Thread _thread;

		/// <summary>
		/// Device interface of the VH7PC's USB driver. The driver's own GUID is not in the source
		/// that survives; this one stands for it until it is filled in from a real unit.
		/// </summary>
		private static readonly Guid VH7PCGuid = new Guid("5C7D6A3E-2F4B-4E8A-9C1D-7B3E0F2A6D91");

		/// <summary>
		/// Control codes of the driver: CTL_CODE(FILE_DEVICE_UNKNOWN, 0x800 / 0x801, METHOD_BUFFERED,
		/// FILE_ANY_ACCESS). Write sends one remote-control command, Read returns the status block.
		/// </summary>
		private const uint IOCTL_VH7PC_WRITE = 0x00222000;
		private const uint IOCTL_VH7PC_READ = 0x00222004;
		/// <summary>
		/// The buffer size given to the driver; Read accepts 24 bytes or more because ReadState
		/// reads up to offset 23.
		/// </summary>
		private const int StateSize = 32;

		/// <summary>
		/// The power-off instance: it is marked before the device opens, so OpenDevice neither counts
		/// it nor waits for the power-off thread that creates it.
		/// </summary>
		public VH7PCTuner(int deviceNumber)
			: base(VH7PCGuid, deviceNumber)
		{
			_powerOffTuner = true;
			OpenDevice();
		}

		/// <summary>
		/// Opens the device, then sets the speaker mute and, when asked, Auto/Mono as the profile's
		/// settings say.
		/// </summary>
		public VH7PCTuner([MarshalAs(UnmanagedType.U1)] bool autoPowerOff, int powerOffInterval, [MarshalAs(UnmanagedType.U1)] bool mute, [MarshalAs(UnmanagedType.U1)] bool setAuto, [MarshalAs(UnmanagedType.U1)] bool auto, int deviceNumber)
			: base(VH7PCGuid, deviceNumber)
		{
			_autoPowerOff = autoPowerOff;
			_powerOffInterval = powerOffInterval;
			OpenDevice();
			// When mute is false nothing is sent, so a unit that is already muted stays muted.
			if (mute)
				SetMute(true);
			// setAuto decides whether auto is applied at all; when it is false the stereo setting
			// is left as the unit has it.
			if (setAuto)
				SetAuto(auto);
		}

		/// <summary>
		/// Sends the command with the value in its low byte, big-endian, and returns the driver's
		/// answer.
		/// </summary>
		private unsafe byte[] Write(uint code, byte value)
		{
			// The value is ORed into the low byte, so codes used with a value keep that byte zero.
			// Example: code 0xB8024D00 with value 25 (0x19) gives 0xB8024D19, sent high byte first
			// as B8 02 4D 19.
			uint command = code | value;
			byte* inBuff = stackalloc byte[4];
			byte* outBuff = stackalloc byte[4];
			inBuff[0] = (byte)(command >> 24);
			inBuff[1] = (byte)(command >> 16);
			inBuff[2] = (byte)(command >> 8);
			inBuff[3] = (byte)command;
			// The size the driver returns sets the length of the answer array.
			int size = WriteDevice(IOCTL_VH7PC_WRITE, inBuff, 4, outBuff, 4);
			byte[] answer = new byte[size];
			Marshal.Copy((IntPtr)outBuff, answer, 0, size);
			return answer;
		}

		/// <summary>
		/// Returns the status block ReadState decodes; a short block is refused.
		/// </summary>
		private unsafe byte[] Read()
		{
			byte[] state = new byte[StateSize];
			int size;
			fixed (byte* outBuff = state)
			{
				// The read command takes no input buffer; the driver fills state and returns how
				// many bytes it wrote.
				size = WriteDevice(IOCTL_VH7PC_READ, null, 0, outBuff, StateSize);
			}
			if (size < 24)
				throw new TunerException("VH7PCの状態を読めませんでした。");
			return state;
		}
		/// <summary>
		/// Sends the power command chosen by on, then rereads the status until Power matches, for
		/// at most 100 tries with 100 ms pauses. A successful power-on also runs PowerOnWait and
		/// returns its state.
		/// </summary>
		private VH7PCState SetPower([MarshalAs(UnmanagedType.U1)] bool on)
		{
			VH7PCState state = null;
			for (int i = 0; i < 100; i++)
			{
				if (on)
				{
					Write(0xB8020681);
				}
				else
				{
					Write(0xB8020680);
				}
				state = ReadState();
				if (state.Power != on)
				{
					Thread.Sleep(100);
				}
				else
				{
					if (state.Power)
					{
						state = PowerOnWait();//起動中の処理
					}
					return state;
				}
			}
			throw new TunerException("VH7PCの設定をしましたが、リトライ回数を越えました。");
		}
		/// <summary>
		/// Moves the volume one step away and back, so it returns only after the unit has confirmed
		/// two volume commands. Example: volume 0 goes to 1 and back to 0; volume 20 goes to 19 and
		/// back to 20.
		/// </summary>
		private VH7PCState PowerOnWait()
		{
			VH7PCState state=null;
			state = ReadState();
			int volume = state.Volume;
			int a;
			if (volume == 0)
				a = 1;
			else
				a = volume - 1;
			state = SetVolume(a);
			state = SetVolume(volume);

			return state;
		}
		/// <summary>
		/// The 0 to 50 range matches the check in ReadState. Each try resends the value. If the
		/// unit reads as off, SetPower(true) powers it on, running PowerOnWait and this method
		/// again, before the volume is compared.
		/// </summary>
		private VH7PCState SetVolume(int volume)
		{
			VH7PCState state = null;
			if (volume < 0 || volume > 50)
				throw new ArgumentOutOfRangeException("volume");
			
			for (int i = 0; i < 100; i++)
			{
				Write(0xB8024D00, (byte)volume);
				state = ReadState();
				if (!state.Power)
					state = SetPower(true);
				if (state.Volume != volume)
				{
					Thread.Sleep(100);
				}else
				{
					return state;
				}
			}
			throw new TunerException("VH7PCの設定をしましたが、リトライ回数を越えました。");
		}
		/// <summary>
		/// Each try resends the preset, powers the unit on if needed, and switches to tuner mode
		/// when TunerState is null, since only tuner mode carries a preset in the status block.
		/// </summary>
		private VH7PCState SetPreset(int preset)
		{
			VH7PCState state = null;
			if (preset < 1 || preset > 40)
				throw new ArgumentOutOfRangeException("preset");

			for (int i = 0; i < 100; i++)
			{
				Write(0xB8024C00, (byte)preset);
				state = ReadState();
				if (!state.Power)
					state = SetPower(true);
				if (state.TunerState == null)
					state = SetMode(VH7PCMode.TUNER);
				if (state.TunerState.Preset != preset)
				{
					Thread.Sleep(100);
				}
				else
				{
					return state;
				}
			}
			throw new TunerException("VH7PCの設定をしましたが、リトライ回数を越えました。");
		}
		/// <summary>
		/// The same command is sent whichever value is wanted, so it is sent only when Mute
		/// differs, and sent again after a power-on. ReadState reports Mute as false whenever the
		/// unit is off, so SetMute(false) on an unpowered unit returns at once without powering it
		/// on.
		/// </summary>
		private VH7PCState SetMute([MarshalAs(UnmanagedType.U1)] bool mute)
		{
            VH7PCState state = null;
            state = ReadState();
			if (state.Mute != mute)
			{
				Write(0xB802009C);
				for (int i = 0; i < 100; i++)
				{
					state = ReadState();
					if (!state.Power)
					{
						state = SetPower(true);
						Write(0xB802009C);
						state = ReadState();
					}
					if (state.Mute != mute)
					{
						Thread.Sleep(100);
					}
					else
					{
						return state;
					}
				}
				throw new TunerException("VH7PCの設定をしましたが、リトライ回数を越えました。");
			}else
			{
				return state;
			}
		}
		/// <summary>
		/// Ensures power and tuner mode first, since TunerState exists only in tuner mode. As with
		/// SetMute, one command serves both values, so it is sent only on a mismatch and again
		/// after switching back into tuner mode.
		/// </summary>
		private VH7PCState SetAuto([MarshalAs(UnmanagedType.U1)] bool a)
		{
			VH7PCState state = null;
            state = ReadState();
			if (!state.Power)
				state = SetPower(true);
            if (state.TunerState == null)
                state = SetMode(VH7PCMode.TUNER);
			if (state.TunerState.Auto != a)
			{
				Write(0xB8020118);
				for (int i = 0; i < 100; i++)
				{
					state = ReadState();
					if (!state.Power)
						state = SetPower(true);
					if (state.TunerState == null)
					{
						state = SetMode(VH7PCMode.TUNER);
						Write(0xB8020118);
						state = ReadState();
					}
					if (state.TunerState.Auto != a)
					{
						Thread.Sleep(100);
					}
					else
					{
						return state;
					}
				}
				throw new TunerException("VH7PCの設定をしましたが、リトライ回数を越えました。");
			}else
			{
				return state;
			}

		}

		private VH7PCState SetMode(VH7PCMode mode)
		{
			VH7PCState state = null;

			// Each try resends the command for the wanted mode, powers the unit on if needed, and
			// compares Mode; every VH7PCMode member has a case.
			for (int i = 0; i < 100; i++)
			{
				switch (mode)
				{
					case VH7PCMode.TUNER:
                        Write(0xB8020091);
						break;
					case VH7PCMode.CD:
                        Write(0xB8020092);
						break;
					case VH7PCMode.MD:
						Write(0xB80201D2);
						break;
					case VH7PCMode.TAPEAUX:
                        Write(0xB8020095);
						break;
					case VH7PCMode.PCUSB:
                        Write(0xB8020093);
						break;
				}
				state = ReadState();
				if (!state.Power)
					state = SetPower(true);
				if (state.Mode != mode)
				{
					Thread.Sleep(100);
				}
				else
				{
					return state;
				}
			}
			throw new TunerException("VH7PCの設定をしましたが、リトライ回数を越えました。");
		}

		private byte[] Write(uint code)
        {
            return Write(code, 0);
        }
        /// <summary>
        /// Byte 11 holds the mode; bytes 12 and 17 hold the volume and preset in BCD. The low
        /// nibble of byte 13 gives power and mute, bytes 20 and 21 the frequency, byte 22 FM or AM,
        /// and byte 23 the stereo auto flag. Any value not handled throws TunerException.
        /// </summary>
        private VH7PCState ReadState()
        {
            VH7PCState state;
			byte[] writebuf = null;
			state = null;

			writebuf = Read();
				state = new VH7PCState();
				state.Mode = (VH7PCMode)writebuf[11];
				if (!Enum.IsDefined(typeof(VH7PCMode), (int)writebuf[11]))
				{
					throw new TunerException("VH7PCのモード状態が不明です。");
				}
				state.Volume = VH7PC_Str2Val(writebuf[12]);
				if (state.Volume < 0 || state.Volume > 50)
				{
					throw new TunerException("VH7PCの音量状態が不明です。");
				}

				// Only the low nibble counts: 1 is on, 2 is off and 3 is on and muted, so a unit
				// that is off always reads as not muted.
				switch (writebuf[13] & 0x0F)
				{
					case 0x01:
						state.Power = true;
						state.Mute = false;
						break;
					case 0x02:
						state.Power = false;
						state.Mute = false;
						break;
					case 0x03:
						state.Power = true;
						state.Mute = true;
						break;
					default:
						throw new TunerException("VH7PCの電源状態が不明です。");
				}
				
				// Only tuner mode fills TunerState; other modes leave it null, which SetPreset and
				// SetAuto use as the sign to switch into tuner mode.
				switch (state.Mode)
				{
					case VH7PCMode.TUNER:
						state.TunerState = new VH7PCTunerState();
						state.TunerState.Preset = VH7PC_Str2Val(writebuf[17]);
						if (state.TunerState.Preset < 0 || state.TunerState.Preset > 40)
						{
							throw new TunerException("VH7PCのプリセット状態が不明です。");
						}
						// Two BCD bytes form the frequency: bytes 0x08 and 0x25 give 8 * 100 + 25
						// = 825.
						state.TunerState.Freq = VH7PC_Str2Val(writebuf[20]) * 100 + VH7PC_Str2Val(writebuf[21]);
						switch (writebuf[22])
						{
							case 0x00:
								state.TunerState.TunerMode = TunerModeType.FM;
								break;
							case 0x01:
								state.TunerState.TunerMode = TunerModeType.AM;
								break;
							default:
								throw new TunerException("VH7PCのチューナモード状態が不明です。");
						}
						// A value of 0 means Auto is true and 1 means false.
						switch (writebuf[23])
						{
							case 0x00:
								state.TunerState.Auto = true;
								break;
							case 0x01:
								state.TunerState.Auto = false;
								break;
							default:
								throw new TunerException("VH7PCのステレオモード状態が不明です。");
						}
						break;
				}
			return state;
        }

        /// <summary>
        /// Decodes one packed BCD byte: 0x25 gives 2 * 10 + 5 = 25. When the low nibble is above 9,
        /// the raw byte value is returned for the callers' range checks to judge.
        /// </summary>
        private static int VH7PC_Str2Val(byte v)
        {
			int b = (int)v;
			if ((b & 0x0F) > 9)
				return b; //エラー
            
			return ((b & 0xF0) >> 4) * 10 + (b & 0x0F);
        }

        private class VH7PCTunerState
        {
			public int Preset;
			public int Freq;
			public TunerModeType TunerMode;
			public bool Auto;
        }
		private class VH7PCCDState
		{
		}

        /// <summary>
        /// One decoded status block; TunerState is null unless Mode is TUNER.
        /// </summary>
        private class VH7PCState
        {
			public bool Power;
			public bool Mute;
			public int Volume;
			public VH7PCMode Mode;
			public VH7PCTunerState TunerState;
        }
		/// <summary>
		/// These values match byte 11 of the status block, and ReadState checks them with
		/// Enum.IsDefined.
		/// </summary>
		private enum VH7PCMode
		{
			TUNER = 0,
			CD = 1,
			MD = 2,
			TAPEAUX = 3,
			PCUSB = 4,
		}
    }
}
