/*
 * Wraps a TVTunerClass instance and exposes its source as a raw IBaseFilter pointer. It treats the
 * tuner as frequency-based or channel-based depending on its minimum channel value. Disposing
 * releases the wrapped tuner once and then nulls the field.
 */
using System;
using System.Runtime.InteropServices;

namespace RokuonsanCore
{
    partial class TunerWrapper : IDisposable
    {
        TVTunerClass _tvTuner = null;
        public unsafe IBaseFilter* TVTuner
        {
            // Valid only while _tvTuner is set, because DisposeM nulls the field.
            get { return _tvTuner.Src; }
        }

        public bool IsFrequency
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // A minimum equal to TunerInfoConstant.MinFrequency marks frequency tuning, and
                // IsChannel reports every other minimum as channel numbering.
                if (this.ChannelMin == TunerInfoConstant.MinFrequency)
                    return true;
                else
                    return false;
            }
        }

        public bool IsChannel
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return !IsFrequency; }
        }

        private void DisposeM()
        {
            if (_tvTuner != null)
            {
                _tvTuner.Dispose();
                _tvTuner = null;
            }
        }

        // オーバーライド メソッド
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            if (disposing)
            {
                DisposeM();
            }
        }

        // Dispose メソッド  
        public void Dispose()
        {
            Dispose(true);
            // Suppresses finalization after an explicit Dispose, following the standard dispose
            // pattern.
            GC.SuppressFinalize(this);
        }

    }
}
