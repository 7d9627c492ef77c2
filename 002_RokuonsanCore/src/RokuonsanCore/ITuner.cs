/*
 * Declares a tuner's contract: channel ranges and a channel index, the current tuner mode and the
 * modes the device supports, scans that report progress through a notify callback, and signal
 * queries. Each scan notification carries a TunerNotifyEventArgs with the channel being received
 * and the caller's argument. Tuner failures are wrapped in the nested TunerException.
 */
using System;
using System.Runtime.InteropServices;
using DorteRa;
using DorteRa.Core;
using System.Windows.Forms;

namespace RokuonsanCore
{
    public interface ITuner
    {
        int Channel { get; set; }

        int MinChannel { get; }

        int MaxChannel { get; }

        TunerModeType TunerMode { get; set; }

        int ChannelIndex { get; set; }

        int MaxChannelIndex { get; }

        int ChannelIndexCount { get; }

        TunerModeType AvailableTunerMode { get; }

        /// <summary>
        /// MarshalAs U1 makes these bool results marshal as a single byte rather than the default
        /// four-byte form.
        /// </summary>
        bool IsFrequency { [return: MarshalAs(UnmanagedType.U1)] get; }

        bool IsChannel { [return: MarshalAs(UnmanagedType.U1)] get; }

        int TuningGranularity { get; }

        string ChannelText { get; }

        void AutoScan([MarshalAs(UnmanagedType.U1)] bool up, int skip, TunerNotifyEventHandler notify, object arg);

        int[] FullScan(int skip, TunerNotifyEventHandler notify, object arg);

        [return: MarshalAs(UnmanagedType.U1)]
        bool GetSignalPresent();

        float GetSignalStrength();

        float GetSignalNoiseRatio();

        public delegate void TunerNotifyEventHandler(object sender, TunerNotifyEventArgs e);

        /// <summary>
        /// IATSCTunerやIATSCChannelTuningのTunerNotifyMethod用のイベントクラス
        /// </summary>
        public class TunerNotifyEventArgs : System.ComponentModel.CancelEventArgs
        {
            /// <summary>
            /// Set only by the constructor and exposed without a setter, so a notification's
            /// channel cannot change after it is created.
            /// </summary>
            private int _channel;

            /// <summary>
            /// 受信中のチャンネル
            /// </summary>
            /// <returns></returns>
            public int Channel
            {
                get
                {
                    return this._channel;
                }
            }

            private object _argument;
            /// <summary>
            /// オートスキャンを実行したメソッドに付加した任意のオブジェクト
            /// </summary>
            /// <returns></returns>
            public object Argument
            {
                get
                {
                    return this._argument;
                }
            }

            public TunerNotifyEventArgs(int channel, object arg)
            {
                this._channel = channel;
                this._argument = arg;
                // Starts uncancelled. Because the class derives from CancelEventArgs, a handler
                // can set Cancel to true and the code that raised the notification can read it
                // after the callback returns.
                this.Cancel = false;
            }
        }
        /// <summary>
        /// テレビチューナーに関する例外
        /// </summary>
        public class TunerException : CheckedException
        {
            /// <summary>
            /// HRESULT からTunerExceptionを初期化する
            /// </summary>
            /// <param name="hr"></param>
            /// <remarks></remarks>
            public TunerException(int hr) : base(Marshal.GetExceptionForHR(hr))
            {
            }

            /// <summary>
            /// The uint error code is cast to int for Win32Exception, which looks up the system
            /// message for that code.
            /// </summary>
            public TunerException(uint err) : base(new System.ComponentModel.Win32Exception((int)(err)))
            {
            }

            /// <summary>
            /// The message becomes the given text, a CRLF, then the inner exception's message, so
            /// "Scan failed" and "Device busy" give two lines. innerException must not be null
            /// because its Message is read here.
            /// </summary>
            public TunerException(String message, System.Exception innerException) : base(message + "\r\n" + innerException.Message, innerException)
            {
            }

            public TunerException(System.Exception innerException) : base(innerException)
            {
            }

            public TunerException(string message) : base(message)
            {
            }
        }
    }
}
