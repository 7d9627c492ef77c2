/*
 * Wraps a one-shot Win32 waitable timer, set for an absolute time, as a WaitHandle that threads
 * can wait on. The resume flag asks Windows to wake a suspended machine when the timer fires.
 */
using Microsoft.Win32.SafeHandles;
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace DorteRa.Core
{
    /// <summary>
    /// サスペンド復帰に対応したタイマークラスです。
    /// </summary>
    public class SuspendableTimerWaitHandle : WaitHandle
    {
        [DllImport("kernel32.dll")]
        private static extern bool SetWaitableTimer(
            IntPtr hTimer,
            [In] ref long pDueTime,
            int lPeriod,
            TimerCompleteDelegate pfnCompletionRoutine,
            IntPtr lpArgToCompletionRoutine,
            bool fResume
        );
        [DllImport("kernel32.dll")]
        private static extern IntPtr CreateWaitableTimer(
            IntPtr lpTimerAttributes,
            bool bManualReset,
            string lpTimerName
        );

        /// <summary>
        /// SuspendableTimerWaitHandleクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="date">完了日時</param>
        public SuspendableTimerWaitHandle(DateTime date)
        {
            this.SafeWaitHandle = CreateTimerHandle(date);
        }
        private static SafeWaitHandle CreateTimerHandle(DateTime date)
        {
            // The date is converted to UTC and then to FILETIME; a positive due time tells
            // SetWaitableTimer that the time is absolute, not relative.
            DateTime utime = date.ToUniversalTime();
            long l = utime.ToFileTimeUtc();

            // Auto-reset: once the timer is signaled, one satisfied wait clears it again.
            IntPtr timer = CreateWaitableTimer(IntPtr.Zero, false, null);
            if (timer == IntPtr.Zero)
            {
                throw new InvalidOperationException("Timer作成に失敗しました。");
            }
            // Wrapped right away so that the native handle is closed if SetWaitableTimer fails
            // below.
            var ret = new SafeWaitHandle(timer, true);

            // A period of 0 makes the timer fire once, and no completion routine is passed.
            if (!SetWaitableTimer(timer, ref l, 0, null, IntPtr.Zero, true))
            {
                ret.Dispose();
                throw new InvalidOperationException("Timer作成に失敗しました。");
            }

            return ret;
        }
        private delegate void TimerCompleteDelegate();
    }
}
