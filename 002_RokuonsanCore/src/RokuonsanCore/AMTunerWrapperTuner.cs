/*
 * Adapts a capture device's tuner handle to the BaseTuner interface, caching mode, channel, range
 * and granularity so that property getters do not query the device. The constructor reads the
 * supported modes once and then calls ReadTuner. Each setter writes to the device first and then
 * reads the state back, so the cached values reflect what the device accepted. Device rejections
 * reported as ArgumentException surface as TunerException, and Dispose releases the handle the
 * tuner was given.
 */
using System;
using static RokuonsanCore.ITuner;

namespace RokuonsanCore
{
    internal class AMTunerWrapperTuner : BaseTuner, IDisposable
    {
        TVTunerHandle _TVTuner;
        private unsafe NativeValueType7* TVTuner
        {
            get
            {
                return TVTunerHandle.op_PointerDereference(_TVTuner);
            }
        }
        TunerModeType _AvailableTunerMode;
        TunerModeType _TunerMode;
        int _Channel;
        int _MinChannel;
        int _MaxChannel;
        int _TuningGranularity;
        bool _IsChannel;

        /// <summary>
        /// キャプチャデバイスの IAMTVTuner を包みます。handle はこのチューナが解放します。
        /// </summary>
        internal AMTunerWrapperTuner(TVTunerHandle handle)
        {
            _TVTuner = handle;
            _AvailableTunerMode = (TunerModeType)Device.AvailableModes;
            ReadTuner();
        }

        /// <summary>
        /// Resolved anew from the handle pointer on every access; nothing caches the device object
        /// itself.
        /// </summary>
        unsafe MediaHostStub.TVTuner Device { get { return ComCookie.Get<MediaHostStub.TVTuner>(TVTuner); } }

        /// <summary>
        /// 機器の今のモードとチャンネル、そのモードの範囲と刻みを読み直します。TV はチャンネル、FM と AM は周波数で選局します。
        /// </summary>
        void ReadTuner()
        {
            _TunerMode = (TunerModeType)Device.Mode;
            _Channel = Device.Channel;
            _MinChannel = Device.MinChannel;
            _MaxChannel = Device.MaxChannel;
            _TuningGranularity = Device.Granularity;
            // Only TV mode counts as channel tuning; every other mode, FM and AM included, makes
            // IsFrequency true.
            _IsChannel = _TunerMode == TunerModeType.TV;
        }

        public override int Channel
        {
            get { return _Channel; }
            set
            {
                try
                {
                    // If PutChannel throws, _Channel keeps its previous value because the
                    // read-back below is skipped.
                    Device.PutChannel(value);
                }
                catch (ArgumentException exception)
                {
                    throw new TunerException("チャンネルを設定出来ませんでした。", exception);
                }
                // Reading back rather than storing value keeps the cache equal to the channel the
                // device actually tuned.
                _Channel = Device.Channel;
            }
        }

        public override TunerModeType TunerMode
        {
            get { return _TunerMode; }
            set
            {
                try
                {
                    Device.PutMode((int)value);
                }
                catch (ArgumentException exception)
                {
                    throw new TunerException("チューナモードを設定出来ませんでした。", exception);
                }
                // Range, granularity, channel and IsChannel all depend on the mode, so the whole
                // cache is refreshed, not just _TunerMode.
                ReadTuner();
            }
        }

        public override int MinChannel
        {
            get { return _MinChannel; }
        }

        public override int MaxChannel
        {
            get { return _MaxChannel; }
        }

        public override int TuningGranularity
        {
            get
            {
                // Channel numbers step by one whatever the device reports; the stored granularity
                // applies only to frequency modes.
                if (this.IsChannel)
                {
                    return 1;
                }
                else
                {
                    return _TuningGranularity;
                }
            }
        }

        public override bool IsFrequency
        {
            get { return !this.IsChannel; }
        }

        public override bool IsChannel
        {
            get { return _IsChannel; }
        }

        public override TunerModeType AvailableTunerMode
        {
            get
            {
                return _AvailableTunerMode;
            }
        }

        private void clearCOM()
        {
            if (_TVTuner != null)
            {
                IDisposable disposer = _TVTuner as IDisposable;
                if (disposer != null)
                {
                    disposer.Dispose();
                }
                // Clearing the field makes a second Dispose do nothing.
                _TVTuner = null;
            }
        }

        /// <summary>
        /// IAMTuner::SignalPresent の値。HasNoSignalStrength (-1) も受信中です。
        /// </summary>
        public override bool GetSignalPresent()
        {
            // The raw value is cast to flags, so any value with the SignalPresent bit set counts
            // as present.
            return ((TunerSignalPresent)Device.SignalPresent()).HasFlag(TunerSignalPresent.SignalPresent);
        }

        /// <summary>
        /// IAMTuner は強度を SignalPresent の値で返します。
        /// </summary>
        public override float GetSignalStrength()
        {
            return Device.SignalPresent();
        }

        public override float GetSignalNoiseRatio()
        {
            // Signal-to-noise ratio is never available through this wrapper, so callers must
            // expect this exception.
            throw new TunerException("対応していません");
        }

        protected virtual void Dispose(bool disposing)
        {
            // The handle is released only on an explicit Dispose; a false argument does nothing.
            if (disposing)
            {
                clearCOM();
            }
        }

        #region IDisposable メンバ

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
