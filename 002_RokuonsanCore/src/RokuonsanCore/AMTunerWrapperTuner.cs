using System;
using static RokuonsanCore.ITuner;

namespace RokuonsanCore
{
    /// <summary>
    /// Exposes a tuner handle through the tuner plugin contract. Disposing releases the handle, and
    /// it is never reacquired afterwards.
    /// </summary>
    internal class AMTunerWrapperTuner : BaseTuner, IDisposable
    {
        TVTunerHandle _TVTuner;
        private unsafe NativeValueType7* TVTuner
        {
            get
            {
                // The handle is only cleared by Dispose, so after disposal this dereferences a
                // null handle.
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

        public override int Channel
        {
            get { return _Channel; }
        }

        public override TunerModeType TunerMode
        {
            get { return _TunerMode; }
        }

        public override int MinChannel
        {
            get { return _MinChannel; }
        }

        public override int MaxChannel
        {
            get { return _MaxChannel; }
        }

        /// <summary>
        /// In channel mode, callers step one channel at a time. The stored granularity only applies
        /// in frequency mode.
        /// </summary>
        public override int TuningGranularity
        {
            get
            {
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

        /// <summary>
        /// Channel and frequency modes are mutually exclusive, so this is always the inverse of
        /// IsChannel.
        /// </summary>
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

        /// <summary>
        /// Clearing the field after disposal makes repeated calls do nothing, so the handle is
        /// released at most once.
        /// </summary>
        private void clearCOM()
        {
            if (_TVTuner != null)
            {
                IDisposable disposer = _TVTuner as IDisposable;
                if (disposer != null)
                {
                    disposer.Dispose();
                }
                _TVTuner = null;
            }
        }

        /// <summary>
        /// Always throws, so callers must catch TunerException rather than expect a value.
        /// </summary>
        public override float GetSignalNoiseRatio()
        {
            throw new TunerException("対応していません");
        }

        /// <summary>
        /// No finalizer calls this with false, so the handle is released only through an explicit
        /// Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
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
