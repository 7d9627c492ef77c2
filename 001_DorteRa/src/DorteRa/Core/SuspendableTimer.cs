/*
 * Fires one callback once at Date. Start tries a wait handle watched by the thread pool and, if
 * the platform lacks the needed native entry points, falls back to a plain one-shot Timer. Both
 * routes end in OnTimer. OnTimer takes the callback under the shared lock and drops the call once
 * the timer is disposed. Dispose tears down whichever route was used. Start succeeds only once per
 * instance, and Dispose does not reset that.
 */
using System;
using System.ComponentModel;
using System.Threading;

namespace DorteRa.Core
{
	/// <summary>
	/// 指定日時に一度だけコールバックを呼び出す、サスペンド復帰に対応したタイマークラスです。
	/// </summary>
	public class SuspendableTimer : IDisposable
	{
		/// <summary>
		/// Guards _callback, IsDisposed and the handle fields, which Start, OnTimer and Dispose
		/// touch from different threads.
		/// </summary>
		private readonly object _lock = new object();
		private WaitHandle _waitHandle;
		private RegisteredWaitHandle _registered;
		private Timer _timer;
		/// <summary>
		/// Also acts as the started flag: it is set by Start and never cleared, so a second Start
		/// throws even after the timer has fired.
		/// </summary>
		private TimerCallback _callback;

		/// <summary>完了日時を取得します。</summary>
		public DateTime Date { get; private set; }

		/// <summary>コールバックに渡すオブジェクトを取得または設定します。</summary>
		public object State { get; set; }

		/// <summary>コールバックを呼び出すのに使用するオブジェクトを取得または設定します。</summary>
		public ISynchronizeInvoke SynchronizingObject { get; set; }

		/// <summary>破棄されたかどうかを取得します。</summary>
		public bool IsDisposed { get; private set; }

		/// <summary>
		/// SuspendableTimerクラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="date">完了日時</param>
		public SuspendableTimer(DateTime date)
		{
			Date = date;
		}

		/// <summary>タイマーを開始します。</summary>
		public void Start(TimerCallback callback, object state)
		{
			State = state;
			Start(callback);
		}

		/// <summary>タイマーを開始します。完了日時に<see cref="State"/>を引数にしてコールバックを呼び出します。</summary>
		public void Start(TimerCallback callback)
		{
			if (callback == null) throw new ArgumentNullException("callback");
			lock (_lock)
			{
				if (IsDisposed) throw new ObjectDisposedException(GetType().Name);
				if (_callback != null) throw new InvalidOperationException("タイマーは開始されています。");
				_callback = callback;
				try
				{
					// サスペンドから復帰させる待機可能タイマー
					_waitHandle = new SuspendableTimerWaitHandle(Date);
					// Timeout.Infinite with executeOnlyOnce set to true means the pool runs
					// OnTimer a single time, when the handle is signalled.
					_registered = ThreadPool.RegisterWaitForSingleObject(_waitHandle, OnTimer, null, Timeout.Infinite, true);
				}
				catch (Exception err) when (err is DllNotFoundException || err is EntryPointNotFoundException)
				{
					// 待機可能タイマーの無い環境では、普通のタイマーで代える (サスペンドからは復帰しない)
					long due = Math.Max(0, (long)(Date - DateTime.Now).TotalMilliseconds);
					// The delay is measured from Start, and a past Date is clamped to 0. For
					// example, Date 90 s ahead gives due = 90000 ms, and Date 5 s ago fires at
					// once. The lambda passes false for timedOut to match the wait-handle route.
					_timer = new Timer(o => OnTimer(o, false), null, due, Timeout.Infinite);
				}
			}
		}

		private void OnTimer(object o, bool timedOut)
		{
			TimerCallback callback;
			lock (_lock)
			{
				// A Dispose that starts after this lock is released does not stop the callback
				// already taken here.
				if (IsDisposed) return;
				callback = _callback;
			}
			// State is read at fire time, so a value assigned after Start is what the callback
			// receives.
			ISynchronizeInvoke sync = SynchronizingObject;
			if (sync != null && sync.InvokeRequired)
			{
				try
				{
					// BeginInvoke queues the call without blocking the pool thread; if it throws
					// InvalidOperationException, the callback is dropped.
					sync.BeginInvoke(callback, new object[] { State });
				}
				catch (InvalidOperationException) { }
			}
			else
			{
				callback(State);
			}
		}

		/// <summary>タイマーを破棄します。</summary>
		public void Dispose()
		{
			lock (_lock)
			{
				if (IsDisposed) return;
				// The flag is set under the same lock OnTimer checks, so a fire that takes the
				// lock later returns without calling back.
				IsDisposed = true;
				// The registration is removed before the handle is closed, so the pool stops
				// waiting on it first.
				if (_registered != null) _registered.Unregister(null);
				if (_waitHandle != null) _waitHandle.Close();
				if (_timer != null) _timer.Dispose();
			}
		}
	}
}
