/*
 * Drives an AM/FM HID tuner through 17-byte feature reports and caches the status report for a
 * short time. The constructor sets the band and frequency fields before it opens the device,
 * because the OpenHIDDevice override sends them as a band report and a tune report. Channel and
 * TunerMode send a tune report before they update their fields. Each tune report clears the status
 * cache, so the next signal getter reads the device again.
 */
using System;
using System.Runtime.InteropServices;

namespace RokuonsanCore
{
    public partial class RadioMateTuner : HidTuner
    {
        private TunerModeType _tunerModeType;
        private int _frequency;
        /// <summary>
        /// Raw status report shared by the three signal getters; its 17 bytes are the report size.
        /// </summary>
        private byte[] _lastSignalBuff;
        /// <summary>
        /// TickCount of the last status read; 0 means there is no usable read.
        /// </summary>
        private int _lastSignalTime;

        public override int Channel
        {
            get { return this._frequency; }
            set
            {
                // An unchanged value sends nothing. The value isn't checked against MinChannel or
                // MaxChannel.
                if (this.Channel != value)
                {
                    this.SetTuner(this.TunerMode, (uint)value);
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
                    if ((this.AvailableTunerMode & value) != value)
                    {
                        throw new ArgumentOutOfRangeException("TunerMode");
                    }
                    // A new band starts at its lowest frequency: 520000 Hz for AM, 76000000 Hz for
                    // FM. The fields change only after SetTuner succeeds.
                    int freq = 520000;


                    if (value == TunerModeType.FM)
                    {
                        freq = 76000000;
                    }
                    this.SetTuner(value, (uint)freq);
                    this._frequency = freq;
                    this._tunerModeType = value;
                }
            }
        }

        /// <summary>
        /// In Hz: AM runs from 520000 to 1710000 in steps of 1000, and FM from 76000000 to
        /// 108000000 in steps of 10000. Any band other than AM gets the FM values.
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
                    return 108000000;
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

        public RadioMateTuner(int deviceNumber)
            : base(0x818A, 0x10C4, 0x0100, deviceNumber)
        {
            this._tunerModeType = TunerModeType.AM;
            this._frequency = 520000;
            this._lastSignalBuff = new byte[17];
            this._lastSignalTime = 0;
            this.OpenHIDDevice();
        }

        /// <summary>
        /// Same unit and reports as LRT_FMAM100U_Tuner: 17 bytes, report ID first; 1 band, 2 tune,
        /// 4 status. The band byte is the TunerModeType value.
        /// </summary>
        private unsafe void SetTuner(TunerModeType mode)
        {
            byte* buff = stackalloc byte[17];

            buff[0] = 1;
            buff[1] = (byte)mode;
            this.SetFeature(buff, 17);
        }

        private unsafe void SetTuner(TunerModeType mode, uint frequency)
        {
            byte* buff = stackalloc byte[17];

            buff[0] = 2;
            buff[1] = (byte)mode;
            // Written big-endian: 520000 Hz is 0x0007EF40, which gives bytes 00 07 EF 40.
            buff[2] = (byte)(frequency >> 24);
            buff[3] = (byte)(frequency >> 16);
            buff[4] = (byte)(frequency >> 8);
            buff[5] = (byte)frequency;
            this.SetFeature(buff, 17);
            // The cached status belongs to the old frequency.
            this._lastSignalTime = 0;
        }

        /// <summary>
        /// Reads the status report into _lastSignalBuff unless the last read is under 100 ms old,
        /// so the three signal getters share one read.
        /// </summary>
        private unsafe void UpdateLastSignalBuff()
        {
            // Example: a read at tick 5000 serves calls up to tick 5099, and a call at 5100 reads
            // the report again.
            if ((this._lastSignalTime != 0) && (Environment.TickCount - this._lastSignalTime < 100))
            {
                return;
            }

            // The array is pinned so GetFeature can write through the pointer; byte 0 names status
            // report 4.
            fixed (byte* buff = this._lastSignalBuff)
            {
                buff[0] = 4;
                this.GetFeature(buff, this._lastSignalBuff.Length);
            }
            // The time is stamped only after a successful read. A throwing GetFeature leaves the
            // stamp as it was, so the next call tries the read again.
            this._lastSignalTime = Environment.TickCount;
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
                // Sends the band, then tunes to the stored frequency, which is 520000 Hz in AM
                // right after construction. The same two reports restore the tuning whenever the
                // device is reopened.
                this.SetTuner(this.TunerMode);
                this.SetTuner(this.TunerMode, (uint)this.Channel);
            }
        }

        [return:MarshalAs(UnmanagedType.U1)]
        public override bool GetSignalPresent()
        {
            this.UpdateLastSignalBuff();

            // Byte 7 equal to 1 means a signal is present; the value may be up to 99 ms old.
            bool rtnbool = 1 == this._lastSignalBuff[7];

            return rtnbool;
        }

        public override float GetSignalStrength()
        {

            this.UpdateLastSignalBuff();
            
            // Byte 9 divided by 100: a raw value of 128 gives 1.28.
            float rtnflo = this._lastSignalBuff[9]/100.0f;

            return rtnflo;
        }

        public override float GetSignalNoiseRatio()
        {

            this.UpdateLastSignalBuff();

            // Byte 10 divided by 100, taken from the same cached report.
            float rtnflo = this._lastSignalBuff[10] / 100.0f;

            return rtnflo;
        }
    }
}
