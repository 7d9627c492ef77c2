/*
 * Drives one schedule through timed phases around a single ScheduleTime. ResumeSuspend fires at
 * ScheduleTime minus both margins, PreStart at ScheduleTime minus MarginSecond, Start at
 * ScheduleTime and Complete at ScheduleTime plus Length. StartTimer picks the starting phase, and
 * UpdateTimer arms one SuspendableTimer for the current phase. When that timer fires, the matching
 * On handler moves the state one enum value forward, re-arms and then raises its event. Changing
 * ScheduleTime re-arms the current timer, while the margins and Length re-arm only in phases whose
 * target they feed; one lock guards the state and the timer.
 */
using System;

namespace DorteRa.Core
{
    /// <summary>
    /// サスペンド(一時停止)とレジューム(再開)に対応したタイマースケジューラです。
    /// </summary>
    public class SuspendableScheduler : IDisposable
    {
        /// <summary>
        /// 内部オブジェクトの取得します。
        /// </summary>
        public object SyncObject { get { return _guard; } }
        /// <summary>
        /// イベントの実行を制御するSynchronizeInvokeを取得か設定します(Dispose後も設定可能)
        /// </summary>
        public System.ComponentModel.ISynchronizeInvoke SynchronizingObject { get; set; }
        /// <summary>
        /// 実行予定時間を取得か設定します(Dispose後も設定可能)
        /// </summary>
        public DateTime ScheduleTime { get { return _scheduleTime; } set { value = value.AddMilliseconds(-value.Millisecond); lock (this._guard) { if (this.ScheduleTime != value) { this._scheduleTime = value; this.UpdateTimer(); } } } }
        /// <summary>
        /// 予定する経過時間を取得か設定します(Dispose後も設定可能)
        /// </summary>
        public TimeSpan Length { get { return this._length; } set { value = value.Add(new TimeSpan(0, 0, 0, 0, -value.Milliseconds)); lock (this._guard) { if (this.Length != value) { this._length = value; if (this.TimerState > TimerState.StartTimer) this.UpdateTimer(); } } } }
        /// <summary>
        /// 完了時間を取得します。
        /// </summary>
        public DateTime CompleteTime { get { lock (this._guard) { return this._scheduleTime.Add(this.Length); } } }
        /// <summary>
        /// サスペンドイベント発生余裕秒数を取得か設定します(Dispose後も設定可能)
        /// </summary>
        public uint SuspendMarginSecond { get { return _suspendMarginSecond; } set { lock (this._guard) { if (this.SuspendMarginSecond != value) { this._suspendMarginSecond = value; if (this.TimerState < TimerState.PreStartTimer) this.UpdateTimer(); } } } }
        /// <summary>
        /// イベント発生余裕秒数を取得か設定します(Dispose後も設定可能)
        /// </summary>
        public uint MarginSecond { get { return _marginSecond; } set { lock (this._guard) { if (this.MarginSecond != value) { this._marginSecond = value; if (this.TimerState < TimerState.StartTimer) this.UpdateTimer(); } } } }
        /// <summary>
        /// 現在のタイマー状態を取得します。
        /// </summary>
        public TimerState TimerState { get { return this._state; } }
        /// <summary>
        /// サスペンド状態にすることが可能かを取得します。
        /// </summary>
        public bool IsSuspendadle { get { return this.TimerState < TimerState.PreStartTimer; } }
        /// <summary>
        /// 破棄された状態かを取得します。
        /// </summary>
        public bool IsDisposed { get { return this.TimerState == TimerState.Disposed; } }
        /// <summary>
        /// ユーザが設定する値を設定か取得します。
        /// </summary>
        public object State { get; set; }
        /// <summary>
        /// 次のイベント発生予定時間を取得します。
        /// </summary>
        public DateTime Next
        {
            // Read under the shared lock, so the state and the times are taken together.
            get
            {
                lock (SyncObject)
                {
                    switch (this._state)
                    {
                        // Before StartTimer the earliest possible event is the ResumeSuspend one,
                        // so NonTimer reports the same time.
                        case TimerState.NonTimer:
                        case TimerState.ResumeSuspendTimer:
                            // Mirrors UpdateTimer's targets: with ScheduleTime 12:00:00,
                            // SuspendMarginSecond 60 and MarginSecond 10, this gives 11:58:50, and
                            // the PreStartTimer case gives 11:59:50.
                            return this.ScheduleTime.AddSeconds(-(SuspendMarginSecond + this.MarginSecond));
                        case TimerState.PreStartTimer:
                            return this.ScheduleTime.AddSeconds(-(this.MarginSecond));
                        case TimerState.StartTimer:
                            return this.ScheduleTime;
                        case TimerState.CompleteTimer:
                            // The Complete phase targets the end of the scheduled length.
                            return ScheduleTime + Length;
                        case TimerState.Disposed:
                        default:
                            // After Dispose, or for any other state value, MinValue means nothing
                            // is pending.
                            return DateTime.MinValue;
                    }
                }
            }
        }

        /// <summary>
        /// サスペンドイベント
        /// </summary>
        public event EventHandler ResumeSuspend;
        /// <summary>
        /// イベント発生余裕イベント
        /// </summary>
        public event EventHandler PreStart;
        /// <summary>
        /// 開始時刻イベント
        /// </summary>
        public event EventHandler Start;
        /// <summary>
        /// 完了イベント
        /// </summary>
        public event EventHandler Complete;

        /// <summary>
        /// SuspendableSchedulerクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="scheduleTime">予定日時</param>
        public SuspendableScheduler(DateTime scheduleTime) : this(scheduleTime, TimeSpan.Zero) { }
        /// <summary>
        /// SuspendableSchedulerクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="scheduleTime">予定日時</param>
        /// <param name="length">予定経過時間</param>
        public SuspendableScheduler(DateTime scheduleTime, TimeSpan length) : this(scheduleTime, length, 0) { }
        /// <summary>
        /// SuspendableSchedulerクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="scheduleTime">予定日時</param>
        /// <param name="length">予定経過時間</param>
        /// <param name="suspendMarginSecond">サスペンドイベント余裕時間</param>
        public SuspendableScheduler(DateTime scheduleTime, TimeSpan length, uint suspendMarginSecond) : this(scheduleTime, length, suspendMarginSecond, 0) { }
        /// <summary>
        /// SuspendableSchedulerクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="scheduleTime">予定日時</param>
        /// <param name="length">予定経過時間</param>
        /// <param name="suspendMarginSecond">サスペンドイベント余裕時間</param>
        /// <param name="marginSecond">イベント余裕時間</param>
        public SuspendableScheduler(DateTime scheduleTime, TimeSpan length, uint suspendMarginSecond, uint marginSecond)
        {
            // Each value goes through its property setter, so the millisecond part is dropped from
            // the time and the length.
            this.ScheduleTime = scheduleTime;
            this.Length = length;
            this.SuspendMarginSecond = suspendMarginSecond;
            this.MarginSecond = marginSecond;
        }

        /// <summary>
        /// The one timer currently armed; UpdateTimer disposes it before creating the next, and the
        /// On handlers check the disposed flag of the timer they were handed.
        /// </summary>
        private SuspendableTimer _timer;
        private DateTime _scheduleTime;
        private TimerState _state;
        /// <summary>
        /// The shared lock, also exposed as SyncObject; Monitor locks are re-entrant, so
        /// UpdateTimer and DeleteTimer can lock again when they are called from code that already
        /// holds it.
        /// </summary>
        private object _guard = new object();
        private TimeSpan _length = TimeSpan.Zero;
        private uint _suspendMarginSecond = 60;
        private uint _marginSecond = 10;

        /// <summary>
        /// すべてのオブジェクトが保持するアンマネージリソースを解放します。
        /// </summary>
        public void Dispose()
        {
            // The timer is deleted first and the state becomes Disposed, so later setter calls
            // still reach UpdateTimer but arm nothing, and Next returns MinValue.
            lock (this._guard)
            {
                this.DeleteTimer();
                this._state = TimerState.Disposed;
            }
        }

        /// <summary>
        /// SuspendableSchedulerのタイマを開始します。
        /// </summary>
        public void StartTimer()
        {
            // Starts from the ResumeSuspendTimer phase, which has the earliest target time.
            this.StartTimer(TimerState.ResumeSuspendTimer);
        }
        /// <summary>
        /// SuspendableSchedulerのタイマを開始します。
        /// </summary>
        public void StartTimer(TimerState startState)
        {
            // NonTimer and any value past CompleteTimer are rejected, since UpdateTimer arms
            // nothing for them.
            if (startState == TimerState.NonTimer) { throw new ArgumentOutOfRangeException("startState"); }
            if (startState > TimerState.CompleteTimer) { throw new ArgumentOutOfRangeException("startState"); }
            lock (this._guard)
            {
                // Only a scheduler still in NonTimer can start; a second call, or a call after
                // Dispose, throws InvalidOperationException.
                if (this.TimerState != TimerState.NonTimer)
                {
                    throw new InvalidOperationException();
                }
                this._state = startState;
                this.UpdateTimer();
            }
        }
        /// <summary>
        /// SuspendableSchedulerのタイマを開始します。
        /// </summary>
        /// <param name="startState">開始する状態</param>
        /// <param name="state">ユーザが指定する任意の情報</param>
        public void StartTimer(TimerState startState, object state)
        {
            // State is set before starting, so it is in place when the first event handler runs.
            this.State = state;
            this.StartTimer(startState);
        }

        /// <summary>
        /// Recomputes the target from the current properties on every call, which is how setter
        /// changes take effect. Passing the new timer as its own callback state lets the handler
        /// tell whether it has since been replaced.
        /// </summary>
        private void UpdateTimer()
        {
            lock (this._guard)
            {
                // Disposing first keeps at most one timer armed.
                this.DeleteTimer();
                switch (_state)
                {
                    case TimerState.ResumeSuspendTimer:
                        _timer = new SuspendableTimer(this.ScheduleTime.AddSeconds(-(SuspendMarginSecond + MarginSecond)));
                        _timer.Start(OnResumeSuspend, _timer);
                        break;
                    case TimerState.PreStartTimer:
                        _timer = new SuspendableTimer(this.ScheduleTime.AddSeconds(-(MarginSecond)));
                        _timer.Start(OnPreStart, _timer);
                        break;
                    case TimerState.StartTimer:
                        _timer = new SuspendableTimer(this.ScheduleTime);
                        _timer.Start(OnStart, _timer);
                        break;
                    case TimerState.CompleteTimer:
                        _timer = new SuspendableTimer(this.ScheduleTime + this.Length);
                        _timer.Start(OnComplete, _timer);
                        break;
                    // NonTimer and Disposed leave no timer armed.
                    case TimerState.NonTimer:
                    case TimerState.Disposed:
                    default:
                        break;
                }
            }
        }
        private void DeleteTimer()
        {
            lock (this._guard)
            {
                if (_timer != null)
                {
                    _timer.Dispose();
                    _timer = null;
                }
            }
        }
        /// <summary>
        /// Called after the caller has left the lock. With a SynchronizingObject the handler is
        /// posted through BeginInvoke and runs later on that object's thread; otherwise it runs on
        /// the thread that invoked the callback. Exceptions thrown here, including those from a
        /// directly called handler, are discarded.
        /// </summary>
        private void CallEvent(EventHandler h, SuspendableTimer obj)
        {
            if (h == null) return;
            try
            {
                if (this.SynchronizingObject != null)
                    SynchronizingObject.BeginInvoke((System.Windows.Forms.MethodInvoker)(() => { h(this, new EventArgs()); }), null);
                else
                    h(this, new EventArgs());
            }
            catch
            {
            }
        }

        /// <summary>
        /// A disposed timer means UpdateTimer or Dispose has replaced it, so this callback is stale
        /// and is ignored.
        /// </summary>
        private void OnResumeSuspend(object obj)
        {
            SuspendableTimer t = (SuspendableTimer)obj;
            lock (this._guard)
            {
                if (t.IsDisposed) return;
                // Moves to the next enum value and re-arms for it before the event is raised, so a
                // handler that reads Next or TimerState already sees the following phase.
                this._state = (TimerState)((int)_state + 1);
                this.UpdateTimer();
            }
            CallEvent(this.ResumeSuspend, t);
        }
        private void OnPreStart(object obj)
        {
            SuspendableTimer t = (SuspendableTimer)obj;
            lock (this._guard)
            {
                if (t.IsDisposed) return;
                this._state = (TimerState)((int)_state + 1);
                this.UpdateTimer();
            }
            CallEvent(this.PreStart, t);
        }
        private void OnStart(object obj)
        {
            SuspendableTimer t = (SuspendableTimer)obj;
            lock (this._guard)
            {
                if (t.IsDisposed) return;
                this._state = (TimerState)((int)_state + 1);
                this.UpdateTimer();
            }
            CallEvent(this.Start, t);
        }
        private void OnComplete(object obj)
        {
            SuspendableTimer t = (SuspendableTimer)obj;
            lock (this._guard)
            {
                if (t.IsDisposed) return;
                // This phase advances the state without calling UpdateTimer, so no further timer
                // is created.
                this._state = (TimerState)((int)_state + 1);
            }
            CallEvent(this.Complete, t);
        }
    }
}
