/*
 * Drives both RadioSHARKVersion values as one HID tuner with 8-byte feature reports; the version
 * chooses the version ID and the lowest FM frequency. The constructor sets the band, frequency and
 * range fields, then opens the device. The OpenHIDDevice override tunes to the stored frequency
 * and turns the blue light fully on. The CloseHIDDevice override turns the light off before the
 * handle closes. Signal strength, presence and noise ratio aren't available and throw.
 */
using System;
using System.Runtime.InteropServices;

namespace RokuonsanCore
{
    public partial class RadioSHARKTuner : HidTuner
    {
        public enum RadioSHARKVersion
        {
            radioSHARK1 = 0,
            radioSHARK2 = 1,
        }

        /// <summary>
        /// Holds the RadioSHARKVersion as an int; only GetFMMin and GetFMMax read it.
        /// </summary>
        private int _version;
        private TunerModeType _tunerModeType;
        private int _frequency;
        /// <summary>
        /// Range of the current band in Hz. The constructor sets it for AM, and every band change
        /// replaces it.
        /// </summary>
        private int _min;
        private int _max;

        /// <summary>
        /// Both versions have Griffin's vendor and product IDs and differ in the version number.
        /// Starts in AM at 530000 Hz.
        /// </summary>
        public RadioSHARKTuner(RadioSHARKVersion version, int deviceNumber)
            : base(0x627A, 0x077D, (ushort)(version == RadioSHARKVersion.radioSHARK2 ? 0x0010 : 0x0001), deviceNumber)
        {
            this._version = (int)version;
            this._tunerModeType = TunerModeType.AM;
            this._frequency = 530000;
            this._min = 530000;
            this._max = 1710000;
            this.OpenHIDDevice();
        }

        /// <summary>
        /// The source does not give this unit's report layout: the one below is the layout the tuner
        /// stand-in (stubs/Tuners/tuner-stub.c) reads, not a documented one of the unit.
        /// 8-byte feature report, report ID 0: byte 1 command (1 tune, 3 blue light), byte 2 the
        /// TunerModeType value, byte 3 the brightness, bytes 4 to 7 the frequency in Hz,
        /// little-endian.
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
        /// The code uses brightness 0xFF for on and 0 for off.
        /// </summary>
        private unsafe void SetBlueLight(byte brightness)
        {
            byte* buff = stackalloc byte[8];

            buff[1] = 3;
            buff[3] = brightness;
            this.SetFeature(buff, 8);
        }

        public override int Channel
        {
            get { return this._frequency; }
            set
            {
                // An unchanged value sends nothing. The value isn't checked against _min or _max.
                if (this.Channel != value)
                {
                    this.SetTuner(this._tunerModeType, (uint)value);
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
                    int freq;


                    // AM starts at 530000 Hz. FM starts at GetFMMin: 76000000 Hz for radioSHARK1,
                    // 82800000 Hz for radioSHARK2.
                    if (value == TunerModeType.AM)
                    {
                        freq = 530000;
                    }
                    else
                    {
                        freq = (int)GetFMMin();
                    }
                    // If SetTuner throws, band, frequency and range all keep their old values,
                    // because every field is written after it.
                    this.SetTuner(value, (uint)freq);
                    this._frequency = freq;
                    this._tunerModeType = value;
                    if (value == TunerModeType.AM)
                    {
                        this._min = 530000;
                    }
                    else
                    {
                        this._min = (int)GetFMMin();
                    }
                    // FM tops out at 108000000 Hz for both versions; AM spans 530000 to 1710000
                    // Hz.
                    if (value == TunerModeType.AM)
                    {
                        this._max = 1710000;
                    }
                    else
                    {
                        this._max = (int)GetFMMax();
                    }
                }
            }
        }

        public override int MinChannel
        {
            get { return this._min; }
        }

        public override int MaxChannel
        {
            get { return this._max; }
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
                    // FM moves in steps of 100 kHz (100 * 1000 = 100000 Hz); AM moves in steps of
                    // 1000 Hz.
                    return 100 * 1000;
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

        protected override void OpenHIDDevice()
        {
            base.OpenHIDDevice();

            if (IsOpen)
            {
                // The first open after construction tunes to 530000 Hz in AM, then lights the
                // unit.
                this.SetTuner(this.TunerMode, (uint)this.Channel);
                this.SetBlueLight(0xFF);
            }
        }

        protected override void CloseHIDDevice()
        {
            // Runs while the handle is still open, so the light-off report can reach the device.
            // This also runs at the start of every OpenHIDDevice call and on Dispose. A failing
            // report throws before the handle is closed.
            if (IsOpen)
            {
                this.SetBlueLight(0);
            }
            base.CloseHIDDevice();
        }

        [return:MarshalAs(UnmanagedType.U1)]
        public override bool GetSignalPresent()
        {
            throw new ITuner.TunerException("対応していません");
        }

        public override float GetSignalStrength()
        {
            throw new ITuner.TunerException("対応していません");
        }

        public override float GetSignalNoiseRatio()
        {
            throw new ITuner.TunerException("対応していません");
        }

        /// <summary>
        /// Returns Hz as a uint; callers cast it to int, which can hold these values.
        /// </summary>
        private uint GetFMMin()
        {
            uint rtnuin;

            if (this._version == (int)RadioSHARKVersion.radioSHARK2)
            {
                rtnuin = 82800000;
            }
            else
            {
                rtnuin = 76000000;
            }

            return rtnuin;
        }

        private uint GetFMMax()
        {
            uint rtnuin;

            if (this._version == (int)RadioSHARKVersion.radioSHARK2)
            {
                rtnuin = 108000000;
            }
            else
            {
                rtnuin = 108000000;
            }

            return rtnuin;
        }
    }
}
