/*
 * Produces AMTunerWrapperTuner instances from a tuner handle injected through the internal TVTuner
 * setter. CreateTuner requires that handle to be set first. It passes the stored handle to the new
 * tuner and also keeps it, so the plugin and the tuner each dispose that handle in their own
 * Dispose.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace RokuonsanCore
{
    /// <summary>
    /// The fixed GUID gives the plugin class a stable COM identity.
    /// </summary>
    [Guid("659E6492-7211-45a7-AC0D-17B770708A02")]
    public class AMTunerWrapperTunerPlugin : BaseTunerPlugin, IDisposable
    {
        TVTunerHandle _TVTuner;

        /// <summary>
        /// キャプチャグラフが、デバイスの IAMTVTuner を CreateTuner の前に渡します。
        /// </summary>
        internal TVTunerHandle TVTuner
        {
            set { _TVTuner = value; }
        }

        #region ITunerPluginItem メンバ

        public override string Title
        {
            get { return "デフォルトチューナ"; }
        }

        public override string Description
        {
            get { return "IAMTunerをラップし、操作します。"; }
        }

        #endregion

        /// <summary>
        /// 渡された IAMTVTuner を包むチューナを作ります。チューナを持たないデバイスでは TunerException。
        /// </summary>
        public override ITuner CreateTuner()
        {
            if (_TVTuner == null)
            {
                throw new ITuner.TunerException("キャプチャデバイスがチューナ (IAMTVTuner) を持っていません。");
            }
            // Each call builds a new tuner around the same handle, and that tuner reads the
            // device's current state in its constructor.
            return new AMTunerWrapperTuner(_TVTuner);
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
                // Clearing the field makes later calls to CreateTuner throw and a second Dispose
                // do nothing.
                _TVTuner = null;
            }
        }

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
