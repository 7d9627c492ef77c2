/*
 * Drives a short-wave, AM and FM HID tuner through 8-byte feature reports. The constructor only
 * opens the device and sends no tuning report. Band, frequency, range and step are cached fields,
 * and only the TunerMode setter sets them. Channel sends a tune report on every assignment. Signal
 * strength, presence and noise ratio aren't available and throw.
 */
using System;
using System.Runtime.InteropServices;

namespace RokuonsanCore
{
    public partial class ThankoUSBSWFAMTuner : HidTuner
    {
        private TunerModeType _tunerModeType;
        private int _frequency;
        /// <summary>
        /// _min, _max and _tuningGranularity stay 0 until the TunerMode setter changes the band.
        /// </summary>
        private int _min;
        private int _max;
        private int _tuningGranularity;
        private DateTime _lastUpdate;

        /// <summary>
        /// The unit's USB IDs are not in the source that survives; vendor 0 marks them as unknown
        /// until they are filled in from a real unit.
        /// </summary>
        public ThankoUSBSWFAMTuner(int deviceNumber)
            : base(0x0004, 0x0000, 0x0000, deviceNumber)
        {
            // Band and frequency keep their default field values, and nothing is sent until
            // Channel or TunerMode is set.
            this.OpenHIDDevice();
        }

        /// <summary>
        /// The source does not give this unit's report layout: the one below is the layout the tuner
        /// stand-in (stubs/Tuners/tuner-stub.c) reads, not a documented one of the unit.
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
        public override int Channel
        {
            get { return this._frequency; }
            set
            {
                    // Unlike the band setter, there is no equality check: assigning the current
                    // frequency sends the tune report again. The value isn't checked against
                    // MinChannel or MaxChannel.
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
                    // Any bit outside SW | AM | FM throws before anything is sent.
                    if ((this.AvailableTunerMode & value) != value)
                    {
                        throw new ArgumentOutOfRangeException("TunerMode");
                    }
                    int freq = 520000;


                    // Each band starts at its lowest frequency: FM 76000000 Hz, AM 520000 Hz, SW
                    // 3000000 Hz.
                    switch (value)
                    {
                        case TunerModeType.FM:
                            freq = 76000000;
                            break;
                        case TunerModeType.AM:
                            freq = 520000;
                            break;
                        case TunerModeType.SW:
                            freq = 3000000;
                            break;
                    }
                    // The fields change only after the tune report succeeds, so a throw leaves the
                    // old band and range in place.
                    this.SetTuner(value, (uint)freq);
                    this._frequency = freq;
                    this._tunerModeType = value;
                    // SW spans 3000000 to 20000000 Hz in steps of 1000 Hz. FM spans 76000000 to
                    // 108000000 Hz in steps of 10000 Hz. AM spans 520000 to 1710000 Hz in steps of
                    // 1000 Hz.
                    switch(value)
                    {
                        case TunerModeType.FM:
                            this._min = 76000000;
                            this._max =108000000;
                            this._tuningGranularity = 10000;
                            break;
                        case TunerModeType.AM:
                            this._min = 520000;
                            this._max = 1710000;
                            this._tuningGranularity = 1000;
                            break;
                        case TunerModeType.SW:
                            this._min = 3000000;
                            this._max = 20000000;
                            this._tuningGranularity = 1000;
                            break;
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
            get { return this._tuningGranularity; }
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
            [return: MarshalAs(UnmanagedType.U1)]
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
                const TunerModeType rtnttm = TunerModeType.SW| TunerModeType.AM | TunerModeType.FM;

                return rtnttm;
            }
        }

        public override float GetSignalNoiseRatio()
        {
            throw new ITuner.TunerException("対応していません");
        }

        public override bool GetSignalPresent()
        {
            throw new ITuner.TunerException("対応していません");
        }

        public override float GetSignalStrength()
        {
            throw new ITuner.TunerException("対応していません");
        }
    }
}
