using System;
using System.Runtime.InteropServices;

namespace RokuonsanCore
{
    public partial class RDPC_101Tuner : HidTuner
    {
        /// <summary>
        /// Device status codes; 0x11 means a scan is in progress.
        /// </summary>
        private enum TunerState
        {
            //通常状態
            Default = 0x1,
            //スキャン中
            Scanning = 0x11,
        }

        private TunerModeType _tunerModeType;
        private int _frequency;

        /// <summary>
        /// Starts in AM at 522000 Hz. The unit's USB IDs are not in the source that survives;
        /// vendor 0 marks them as unknown until they are filled in from a real unit.
        /// </summary>
        public RDPC_101Tuner(int deviceNumber)
            : base(0x0003, 0x0000, 0x0000, deviceNumber)
        {
            this._tunerModeType = TunerModeType.AM;
            this._frequency = 522000;
            this.OpenHIDDevice();
        }

        /// <summary>
        /// The source does not give this unit's report layout: the one below, and the status report
        /// read back, is the layout the tuner stand-in (stubs/Tuners/tuner-stub.c) reads, not a
        /// documented one of the unit.
        /// 8-byte feature report, report ID 0: byte 1 command (1 tune), byte 2 the TunerModeType
        /// value, bytes 4 to 7 the frequency in Hz, little-endian.
        /// </summary>
        private unsafe void SetTuner(TunerModeType mode, uint frequency)
        {
            byte* buff = stackalloc byte[8];

            buff[1] = 1;
            buff[2] = (byte)mode;
            *(uint*)(buff + 4) = frequency;
            this.SetFeature(buff, 8);
        }

        /// <summary>
        /// Status report: byte 1 the TunerState, byte 3 strength, bytes 4 to 7 the frequency. While
        /// the unit scans, the read is repeated every 100 ms, for 10 s at most.
        /// </summary>
        private unsafe void GetState(ref int frequency, ref float strength)
        {
            byte* buff = stackalloc byte[8];

            for (int i = 0; i < 100; i++)
            {
                this.GetFeature(buff, 8);

                if ((TunerState)buff[1] != TunerState.Scanning)
                {
                    strength = buff[3];
                    frequency = *(int*)(buff + 4);
                    return;
                }
                System.Threading.Thread.Sleep(100);
            }
            throw new ITuner.TunerException("チューナー状態の取得に失敗しました。");
        }

        public override int Channel
        {
            get { return this._frequency; }
            set
            {
                    // The setter has no equality check, so every assignment retunes the device,
                    // even to the same frequency.
                    this.SetTuner(this._tunerModeType, (uint)value);
                    this._frequency = value;
            }
        }

        public override TunerModeType TunerMode
        {
            get { return this._tunerModeType; }
            set
            {
                if (this._tunerModeType != value)
                {
                    if ((this.AvailableTunerMode & value) != value)
                    {
                        throw new ArgumentOutOfRangeException("TunerMode");
                    }
                    // AM starts at 522000 Hz and runs to 1629000 Hz in 1000 Hz steps; FM runs from
                    // 76000000 to 90000000 Hz.
                    int freq = 522000;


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

        public override int MinChannel
        {
            get
            {
                if (this._tunerModeType == TunerModeType.AM)
                {
                    return 522000;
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
                    return 1629000;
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

        public override int[] FullScan(int skip, ITuner.TunerNotifyEventHandler notify, object arg)
        {
            throw new ITuner.TunerException("対応していません");
        }

        [return:MarshalAs(UnmanagedType.U1)]
        public override bool GetSignalPresent()
        {
            bool rtnbool;

            // Presence is taken from strength, so any positive reading counts as a signal.
            rtnbool = (this.GetSignalStrength() > 0);

            return rtnbool;
        }

        public override float GetSignalStrength()
        {
            float rtnflo = 0;
            int f = 0;
            // One status read yields both the frequency and the strength; only the strength is
            // used here.
            this.GetState(ref f, ref rtnflo);

            return rtnflo;
        }

        public override float GetSignalNoiseRatio()
        {
            throw new ITuner.TunerException("対応していません");
        }

        private int GetFreq()
        {
            int rtnint = 0;
            float f = 0;

            this.GetState(ref rtnint, ref f);

            return rtnint;

        }

    }
}
