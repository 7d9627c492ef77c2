/*
 * Keeps the current and next program of a station up to date. Setting Geter or GeterArg to a new
 * value calls Update, which raises a version counter, cancels the pending timer and queues a
 * thread-pool worker. The worker fetches the program on air now and, if one is found, the program
 * starting at its end. It stores the results only if no newer Update has happened in the meantime,
 * then arms a one-shot timer whose callback calls Update again. Results are read under a lock, and
 * the change event is marshaled to SynchronizingObject when one is set.
 */
using System;
using System.ComponentModel;
using System.Threading;
using DorteRa.Core.Radio;

namespace RokuonsanCore
{
    /// <summary>
    /// 番組情報取得子から、現在放送中の番組と次の番組を取得し続けます。
    /// 取得は ThreadPool で行い、現在の番組が終わる時刻に取得し直します。
    /// </summary>
    public class CurrentRadioProgramWatcher
    {
        #region フィールド

        /// <summary>番組情報が無い・取得に失敗した場合に取得し直すまでの時間</summary>
        private static readonly TimeSpan RetryInterval = TimeSpan.FromMinutes(5);

        /// <summary>
        /// Guards the four result fields, _version and _timer, which the caller, worker and timer
        /// threads all touch.
        /// </summary>
        private object _syncObject = new object();
        private IRadioProgramGeter _geter;
        private string _geterArg;
        private RadioProgram _currentRadioProgram;
        private RadioProgram _nextRadioProgram;
        private Exception _currentException;
        private Exception _nextException;
        private ISynchronizeInvoke _synchronizingObject;
        private Timer _timer;
        /// <summary>取得条件を変更するたびに増え、古い条件の取得結果を捨てるのに使います。</summary>
        private int _version;

        #endregion

        #region イベント

        /// <summary>現在の番組情報 (と次の番組情報) が変わったときに発生します。</summary>
        public event EventHandler CurrentRadioProgramChanged;

        #endregion

        #region プロパティ

        /// <summary>番組情報取得子を取得または設定します。</summary>
        public IRadioProgramGeter Geter
        {
            get { return _geter; }
            set
            {
                if (!object.ReferenceEquals(_geter, value))
                {
                    _geter = value;
                    this.Update();
                }
            }
        }

        /// <summary>番組情報取得子に渡す引数 (局の指定) を取得または設定します。</summary>
        public string GeterArg
        {
            get { return _geterArg; }
            set
            {
                if (_geterArg != value)
                {
                    _geterArg = value;
                    this.Update();
                }
            }
        }

        /// <summary>現在放送中の番組情報。無い場合は null。</summary>
        public RadioProgram CurrentRadioProgram
        {
            get { lock (_syncObject) return _currentRadioProgram; }
        }

        /// <summary>次に放送される番組情報。無い場合は null。</summary>
        public RadioProgram NextRadioProgram
        {
            get { lock (_syncObject) return _nextRadioProgram; }
        }

        /// <summary>現在の番組情報の取得で発生した例外。無い場合は null。</summary>
        public Exception CurrentException
        {
            get { lock (_syncObject) return _currentException; }
        }

        /// <summary>次の番組情報の取得で発生した例外。無い場合は null。</summary>
        public Exception NextException
        {
            get { lock (_syncObject) return _nextException; }
        }

        /// <summary>CurrentRadioProgramChanged を呼び出すスレッドのオブジェクトを取得または設定します。</summary>
        public ISynchronizeInvoke SynchronizingObject
        {
            get { return _synchronizingObject; }
            set { _synchronizingObject = value; }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 番組情報を取得し直します。取得条件がそろっていない場合は番組情報を消します。
        /// </summary>
        private void Update()
        {
            // Copied once, so the queued worker gets one consistent getter and argument pair.
            IRadioProgramGeter geter = _geter;
            string arg = _geterArg;
            int version;

            lock (_syncObject)
            {
                // Each call gets a new version; a worker still running for an older call finds its
                // version stale and discards its results.
                version = ++_version;
                if (_timer != null)
                {
                    // Cancels the scheduled refresh for the old settings; a new timer is armed
                    // only by a worker that finishes.
                    _timer.Dispose();
                    _timer = null;
                }
                if (geter == null || string.IsNullOrEmpty(arg))
                {
                    _currentRadioProgram = null;
                    _nextRadioProgram = null;
                    _currentException = null;
                    _nextException = null;
                }
            }

            if (geter == null || string.IsNullOrEmpty(arg))
            {
                // With no getter or an empty argument, the cleared results are announced right
                // away and no worker is queued.
                this.OnCurrentRadioProgramChanged();
            }
            else
            {
                // WaitCallback takes one object, so the version, getter and argument are packed
                // into an array.
                ThreadPool.QueueUserWorkItem(new WaitCallback(this.GetRadioProgramThread), new object[] { version, geter, arg });
            }
        }

        private void GetRadioProgramThread(object data)
        {
            object[] args = (object[])data;
            int version = (int)args[0];
            IRadioProgramGeter geter = (IRadioProgramGeter)args[1];
            string arg = (string)args[2];

            RadioProgram current = null, next = null;
            Exception currentException = null, nextException = null;
            DateTime now = DateTime.Now;

            try
            {
                // Failures are stored rather than thrown, so they surface through CurrentException
                // and NextException instead of ending the worker.
                current = geter.GetProgram(arg, now);
            }
            catch (Exception ex)
            {
                currentException = ex;
            }
            if (current != null)
            {
                try
                {
                    // The next program is looked up at the current program's end time. It is
                    // skipped when the current lookup failed or returned null, which leaves next
                    // and nextException null.
                    next = geter.GetProgram(arg, current.End);
                }
                catch (Exception ex)
                {
                    nextException = ex;
                }
            }

            lock (_syncObject)
            {
                // 取得中に条件が変わった場合は結果を捨てる
                if (version != _version) return;

                _currentRadioProgram = current;
                _nextRadioProgram = next;
                _currentException = currentException;
                _nextException = nextException;

                // 現在の番組が終わったら取得し直す
                TimeSpan due = RetryInterval;
                // Example: at 10:40 with a program ending at 11:00, the refresh comes in 20
                // minutes. No program, a failed lookup or an end time already past gives the
                // 5-minute retry.
                if (current != null && current.End > now)
                {
                    due = current.End - now;
                }
                // Infinite period makes the timer fire once; it is created under the lock so that
                // a concurrent Update can dispose it.
                _timer = new Timer(new TimerCallback(this.Timer_Elapsed), null, due, Timeout.InfiniteTimeSpan);
            }

            // Raised after the lock is released; a stale worker returned earlier and raises
            // nothing.
            this.OnCurrentRadioProgramChanged();
        }

        private void Timer_Elapsed(object state)
        {
            this.Update();
        }

        protected virtual void OnCurrentRadioProgramChanged()
        {
            EventHandler handler = this.CurrentRadioProgramChanged;
            if (handler == null) return;

            ISynchronizeInvoke sync = this.SynchronizingObject;
            // BeginInvoke queues the handler without waiting. Without marshaling, the handler runs
            // on the calling thread, which may be a thread-pool or timer thread.
            if (sync != null && sync.InvokeRequired)
            {
                try
                {
                    sync.BeginInvoke(handler, new object[] { this, EventArgs.Empty });
                }
                catch (InvalidOperationException)
                {
                    // 同期オブジェクトが破棄済み
                }
            }
            else
            {
                handler(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
