/*
 * Runs queued jobs one at a time, each on a newly created thread, in ascending priority value and
 * first-in-first-out within one priority. AddWork inserts into the sorted list and calls Do, which
 * starts a worker only when none is running. Each finishing worker clears the current state and
 * calls Do again, so the queue drains itself as a chain. All queue state is guarded by the one
 * lock exposed as SyncObject. Non-async jobs and both completion events go through
 * SynchronizingObject when it is set.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DorteRa.Core
{
    public class WorkerThreadQueue
    {
        /// <summary>
        /// 処理完了イベントハンドラ
        /// </summary>
        public delegate void WorkCompleteEventHandler(object sender, WorkCompleteEventArgs e);

        object _syncObject = new object();
        List<QueueItem> _queue = new List<QueueItem>();
        Thread _currentThread;
        QueueItem _currentItem;
        /// <summary>
        /// Counts every worker started; WorkerThread compares it across Do and WorkComplete to
        /// decide whether it is the last one.
        /// </summary>
        int _startCount;

        /// <summary>
        /// キューの操作に使用するロックオブジェクトを取得する
        /// </summary>
        public object SyncObject { get { return _syncObject; } }

        /// <summary>
        /// 各作業の完了通知に使用する同期オブジェクトを取得、設定する
        /// </summary>
        public ISynchronizeInvoke SynchronizingObject { get; set; }

        /// <summary>
        /// Read each time Do creates a thread, so a change applies from the next job started.
        /// </summary>
        public bool IsBackground { get; set; }
        /// <summary>
        /// Items never wait without a worker, because AddWork and each finishing worker call Do
        /// under this same lock.
        /// </summary>
        public bool Empty { get { lock (_syncObject) return _currentThread == null; } }

        /// <summary>
        /// タスクの完了時に呼ばれるコールバック
        /// </summary>
        public event WorkCompleteEventHandler WorkComplete;

        /// <summary>
        /// キューの作業が全て完了したときに呼ばれるコールバック
        /// </summary>
        public event EventHandler QueueComplete;

        /// <summary>
        /// Each shorter overload fills in one default and forwards: priority 0, async true, then a
        /// null identifier.
        /// </summary>
        public void AddWork(ParameterizedThreadStart work, object param)
        {
            AddWork(work, param, 0);
        }

        public void AddWork(ParameterizedThreadStart work, object param, int priority)
        {
            AddWork(work, param, priority, true);
        }

        public void AddWork(ParameterizedThreadStart work, object param, int priority, bool async)
        {
            AddWork(work, param, null, priority, async);
        }

        /// <summary>
        /// 識別子を付けて作業を追加する
        /// </summary>
        public void AddWork(ParameterizedThreadStart work, object param, object id, int priority, bool async)
        {
            if (work == null)
            {
                throw new ArgumentNullException("work");
            }

            // A job that must run through SynchronizingObject is rejected here, before it is
            // queued.
            if (!async && SynchronizingObject == null)
            {
                throw new ArgumentException("SynchronizingObjectが未設定での同期実行は出来ません。", "async");
            }

            lock (_syncObject)
            {
                QueueItem item = new QueueItem(work, param, priority, async);
                item.ID = id;
                // The comparer never returns 0, so i is always the complement of an insertion
                // point. Because equal priorities compare as smaller, that point falls after items
                // of the same priority. Example: priorities [0,0,5] plus a new 0 gives index 2.
                int i = _queue.BinarySearch(item, new PrimaryComparer());
                if (i < 0) i = ~i;

                _queue.Insert(i, item);
                // Do takes the same lock again, which Monitor allows on the owning thread.
                Do();
            }
        }

        /// <summary>
        /// 指定した識別子の作業が待機中か実行中かを取得する
        /// </summary>
        public bool ContainsWork(object id)
        {
            lock (_syncObject)
            {
                // Static object.Equals treats two nulls as equal, so ContainsWork(null) is true
                // while any item added without an identifier is waiting or running.
                if (_currentItem != null && Equals(_currentItem.ID, id)) return true;
                return _queue.Exists(item => Equals(item.ID, id));
            }
        }

        public void CancelWork()
        {
            // Removes only waiting items; the running job finishes and still raises its events.
            lock (_syncObject)
                _queue.Clear();
        }

        void Do()
        {
            lock (_syncObject)
            {
                if ((_currentThread == null) && (_queue.Count > 0))
                {
                    QueueItem item = _queue[0];
                    _queue.RemoveAt(0);
                    // Set before the thread starts so ContainsWork sees the job for its whole run.
                    _currentItem = item;

                    _startCount++;
                    _currentThread = new Thread(WorkerThread);
                    _currentThread.IsBackground = IsBackground;
                    _currentThread.Start(item);
                }
            }
        }

        void WorkerThread(object data)
        {
            QueueItem item = (QueueItem)data;
            // Non-async jobs run through a blocking Invoke on SynchronizingObject. If that was
            // cleared after queuing, the job runs on this worker instead.
            if (!item.Async && SynchronizingObject != null)
            {
                // If Invoke throws either exception below, the job is dropped and the queue
                // carries on.
                try
                {
                    SynchronizingObject.Invoke(item.Work, new object[] { item.Param });
                }
                catch (ObjectDisposedException)
                {

                }
                catch (InvalidOperationException)
                {

                }
            }
            else
            {
                item.Work(item.Param);
            }

            int startCount;
            lock (_syncObject)
            {
                _currentThread = null;
                _currentItem = null;
                // Read before Do. Example: the counter is 5 here, a waiting item makes Do raise it
                // to 6, and this worker then skips QueueComplete.
                startCount = _startCount;
                Do();
            }
            // Raised after the next job may already have started, so handlers can run alongside
            // it.
            OnWorkComplete(item);

            // Only the worker after which no job was started raises QueueComplete, so a job
            // started here or by a WorkComplete handler raises it in its own worker instead.
            bool last;
            lock (_syncObject) last = (_startCount == startCount);
            if (last)
            {
                OnQueueComplete();
            }
        }

        /// <summary>
        /// 作業完了時のコールバックを呼びだす
        /// </summary>
        void OnWorkComplete(QueueItem item)
        {
            if (WorkComplete != null)
            {
                // The whole delegate is invoked on SynchronizingObject's thread while this worker
                // waits; a disposed target is ignored so the queue keeps going.
                if (SynchronizingObject != null)
                {
                    try
                    {
                        SynchronizingObject.Invoke(WorkComplete, new object[] { this, new WorkCompleteEventArgs(item) });
                    }
                    catch (ObjectDisposedException) { }
                    catch (InvalidOperationException) { }
                }
                else
                {
                    WorkComplete(this, new WorkCompleteEventArgs(item));
                }
            }
        }

        /// <summary>
        /// キューの作業完了時のコールバックを呼びだす
        /// </summary>
        void OnQueueComplete()
        {
            if (QueueComplete != null)
            {
                if (SynchronizingObject != null)
                {
                    try
                    {
                        this.SynchronizingObject.Invoke(this.QueueComplete, new object[] { this, new EventArgs() });

                    }
                    catch (ObjectDisposedException)
                    {

                    }
                    catch (InvalidOperationException)
                    {

                    }
                }
                else
                {
                    QueueComplete(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// WorkerThreadに渡すデータ
        /// </summary>
        public class QueueItem
        {
            public ParameterizedThreadStart Work { get; private set; }
            public object Param { get; private set; }
            public int Priority { get; private set; }
            public bool Async { get; private set; }
            /// <summary>
            /// AddWork sets ID right after constructing the item.
            /// </summary>
            public object ID { get; set; }

            /// <summary>
            /// The shorter constructors default to priority 0 and Async true; each rejects a null
            /// work delegate.
            /// </summary>
            public QueueItem(ParameterizedThreadStart work, object param)
            {
                if (work == null)
                {
                    throw new ArgumentNullException("work");
                }

                this.Work = work;
                this.Param = param;
                this.Priority = 0;
                this.Async = true;
            }

            public QueueItem(ParameterizedThreadStart work, object param, int priority)
            {
                if (work == null)
                {
                    throw new ArgumentNullException("work");
                }

                this.Work = work;
                this.Param = param;
                this.Priority = priority;
                this.Async = true;
            }

            public QueueItem(ParameterizedThreadStart work, object param, int priority, bool async)
            {
                if (work == null)
                {
                    throw new ArgumentNullException("work");
                }

                this.Work = work;
                this.Param = param;
                this.Priority = priority;
                this.Async = async;
            }
        }

        /// <summary>
        /// 作業終了時のコールバックに渡されるイベント引数
        /// </summary>
        public class WorkCompleteEventArgs : EventArgs
        {
            /// <summary>
            /// 完了した作業のパラメータ
            /// </summary>
            public QueueItem Item { get; private set; }

            public WorkCompleteEventArgs(QueueItem item)
            {
                if (item == null)
                {
                    throw new ArgumentNullException("item");
                }

                this.Item = item;
            }
        }

        /// <summary>
        /// 優先度の値による比較、小→大
        /// </summary>
        public class PrimaryComparer : IComparer<QueueItem>
        {
            /// <summary>
            /// Never returns 0: equal priorities answer -1, treating x as the smaller.
            /// </summary>
            public int Compare(QueueItem x, QueueItem y)
            {
                if (x.Priority > y.Priority)
                {
                    return 1;
                }
                else if (x.Priority < y.Priority)
                {
                    return -1;
                }
                else
                {
                    return -1;
                }
            }
        }
    }

}
