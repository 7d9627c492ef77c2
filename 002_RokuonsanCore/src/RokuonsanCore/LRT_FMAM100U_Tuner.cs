/*
 * Drives an AM/FM USB HID tuner through 17-byte feature reports. The constructor opens the device,
 * and the OpenHIDDevice override turns the FM antenna on, sets the power-on band and tunes to the
 * lowest AM frequency. After that, the Channel and TunerMode setters send a tune report first and
 * update the cached band and frequency only when the report succeeds. The signal getters read the
 * status report on each call and throw while the busy bit is set.
 */
using System;
using System.Runtime.InteropServices;

namespace RokuonsanCore
{
    public partial class LRT_FMAM100U_Tuner : HidTuner
    {

        /// <summary>
        /// Channel is a frequency in Hz. The getter returns the last value sent, not a value read
        /// back from the device.
        /// </summary>
        public override int Channel
        {
            get { return this._frequency; }
            set
            {
                // An unchanged value sends nothing. The value isn't checked against MinChannel or
                // MaxChannel.
                if (this.Channel != value)
                {
                    this.SetTuner((tagAMTunerModeType)this._tunerModeType, (uint)value);
                    this._frequency = value;
                }
            }
        }

        public override TunerModeType TunerMode
        {
            get { return this._tunerModeType; }
            set
            {
                if (this.TunerMode != value)
                {
                    // A value with bits outside AM | FM, such as SW, throws before anything is
                    // sent.
                    if ((this.AvailableTunerMode & value) != value)
                    {
                        throw new ArgumentOutOfRangeException("TunerMode");
                    }
                    // Switching band tunes to that band's lowest frequency: 520000 Hz for AM,
                    // 76000000 Hz for FM.
                    int freq = 520000;


                    if (value == TunerModeType.FM)
                    {
                        freq = 76000000;
                    }
                    this.SetTuner((tagAMTunerModeType)value, (uint)freq);
                    this._frequency = freq;
                    this._tunerModeType = value;
                }
            }
        }

        /// <summary>
        /// In Hz: AM runs from 520000 to 1710000 in steps of 1000, and FM from 76000000 to 90000000
        /// in steps of 10000. Any band other than AM gets the FM values.
        /// </summary>
        public override int MinChannel
        {
            get
            {
                if (this._tunerModeType == TunerModeType.AM)
                {
                    return 520000;
                }
                else
                {
                    return 76000000;
                }
            }
        }

        public override int MaxChannel
        {
            get
            {
                if (this._tunerModeType == TunerModeType.AM)
                {
                    return 1710000;
                }
                else
                {
                    return 90000000;
                }
            }
        }

        public override int TuningGranularity
        {
            get
            {

                if (this._tunerModeType == TunerModeType.AM)
                {
                    return 1000;
                }
                else
                {
                    return 10000;
                }
            }
        }

        public override bool IsFrequency
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                const bool rtnbool = true;

                return rtnbool;
            }
        }

        public override bool IsChannel
        {
            [return:MarshalAs(UnmanagedType.U1)]
            get
            {
                const bool rtnbool = false;

                return rtnbool;
            }
        }

        public override TunerModeType AvailableTunerMode
        {
            get
            {
                const TunerModeType rtnttm = TunerModeType.AM | TunerModeType.FM;

                return rtnttm;
            }
        }

        /// <summary>
        /// Field initializers run before the base constructor, so these already hold AM and 520000
        /// when the constructor calls OpenHIDDevice.
        /// </summary>
        private TunerModeType _tunerModeType = TunerModeType.AM;
        private int _frequency = 520000;

        public LRT_FMAM100U_Tuner(int deviceNumber)
            : base(0x818A, 0x10C4, 0x0100, deviceNumber)
        {
            this.OpenHIDDevice();
        }

        /// <summary>
        /// Band values as in DirectShow's AMTunerModeType, so AM and FM cast straight from
        /// TunerModeType; Init is the device's power-on band, AM.
        /// </summary>
        private enum tagAMTunerModeType
        {
            Init = 0,
            FM = 2,
            AM = 4,
        }

        /// <summary>
        /// Every feature report of this unit is 17 bytes, report ID first: 1 band, 2 tune, 3 FM
        /// antenna, 4 status.
        /// </summary>
        private const int ReportSize = 17;

        private unsafe void SetTuner(tagAMTunerModeType mode)
        {
            byte* buff = stackalloc byte[ReportSize];

            // Byte 1 carries the band value from tagAMTunerModeType.
            buff[0] = 1;
            buff[1] = (byte)mode;
            this.SetFeature(buff, ReportSize);
        }

        /// <summary>
        /// The frequency goes in Hz, big-endian, in bytes 2 to 5.
        /// </summary>
        private unsafe void SetTuner(tagAMTunerModeType mode, uint frequency)
        {
            byte* buff = stackalloc byte[ReportSize];

            buff[0] = 2;
            buff[1] = (byte)mode;
            // Example: 76000000 Hz is 0x0487AB00, so bytes 2 to 5 are 04 87 AB 00.
            buff[2] = (byte)(frequency >> 24);
            buff[3] = (byte)(frequency >> 16);
            buff[4] = (byte)(frequency >> 8);
            buff[5] = (byte)frequency;
            this.SetFeature(buff, ReportSize);
        }

        private unsafe void SetFMAntenna([MarshalAs(UnmanagedType.U1)] bool on)
        {
            byte* buff = stackalloc byte[ReportSize];

            buff[0] = 3;
            buff[1] = (byte)(on ? 1 : 0);
            this.SetFeature(buff, ReportSize);
        }

        /// <summary>
        /// Reads the status report: byte 1 bit 0 busy, bytes 2 to 5 the frequency, byte 7 sync,
        /// byte 9 strength (divided by 100, as RadioMate reads the same unit).
        /// </summary>
        private unsafe TunerInfo GetTunerInfo()
        {
            byte* buff = stackalloc byte[ReportSize];

            // Byte 0 names the report to fetch; the device writes the rest of buff.
            buff[0] = 4;
            this.GetFeature(buff, ReportSize);

            // Bytes 2 to 5 are joined big-endian, the reverse of SetTuner. A strength byte of 255
            // gives 2.55.
            return new TunerInfo((buff[2] << 24) | (buff[3] << 16) | (buff[4] << 8) | buff[5], 1 == buff[7], buff[9] / 100.0f, 0 != (buff[1] & 1));
        }

        public override int[] FullScan(int skip, ITuner.TunerNotifyEventHandler notify, object arg)
        {
            throw new ITuner.TunerException("対応していません");
        }

        protected override void OpenHIDDevice()
        {
            base.OpenHIDDevice();

            if (IsOpen)
            {
                // The steps run in this order: antenna on, then a band report with Init, then a
                // tune report to MinChannel. MinChannel is 520000 here, because the band field is
                // AM.
                SetFMAntenna(true);
                SetTuner(tagAMTunerModeType.Init);
                SetTuner(tagAMTunerModeType.Init, (uint)this.MinChannel);
            }
        }

        [return:MarshalAs(UnmanagedType.U1)]
        public override bool GetSignalPresent()
        {
            TunerInfo ti = null;

            ti = this.GetTunerInfo();

            // The status is read once with no retry, so a busy unit makes this call fail instead
            // of waiting.
            if (ti.Processing)
            {
                throw new ITuner.TunerException("信号有無の取得に失敗しました。");
            }

            return ti.Sync;
        }

        public override float GetSignalStrength()
        {

            TunerInfo ti = null;

            ti = this.GetTunerInfo();

            if (ti.Processing)
            {
                throw new ITuner.TunerException("信号強度の取得に失敗しました。");
            }

            return ti.Strength;
        }

        public override float GetSignalNoiseRatio()
        {
            throw new ITuner.TunerException("対応していません");
        }

        /// <summary>
        /// Returns the status only when the busy bit is clear after a single read.
        /// </summary>
        private TunerInfo GetTunerInfo(int wait)
        {
            TunerInfo ti = null;
            int startTime = Environment.TickCount;

            ti = this.GetTunerInfo();

            if (false == ti.Processing)
            {
                return ti;
            }
            else
            {
                throw new ITuner.TunerException("チューナー状態の取得に失敗しました。");
            }
        }

        /// <summary>
        /// Holds the decoded status report: the frequency in Hz, the sync flag, the strength as a
        /// float and the busy bit.
        /// </summary>
        private class TunerInfo
        {
            public int Frequency;
            public bool Sync;
            public float Strength;
            public bool Processing;

            public TunerInfo(int freq, [MarshalAs(UnmanagedType.U1)] bool sync, float st, [MarshalAs(UnmanagedType.U1)] bool processing)
            {
                this.Frequency = freq;
                this.Sync = sync;
                this.Strength = st;
                this.Processing = processing;
            }
        }
    }
}
