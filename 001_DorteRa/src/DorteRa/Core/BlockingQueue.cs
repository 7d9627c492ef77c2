/*
 * Implements a producer/consumer queue of reference items guarded by the lock object Sync. Readers
 * wait on one auto-reset event and writers on another. Every change ends in UpdateWait, which
 * recomputes both events from the item count and the WaitRead/WaitWrite switches. An auto-reset
 * event releases one waiter, so the next waiter runs only after UpdateWait sets the event again;
 * turning a switch off keeps that side's event set.
 */
using System;
using System.Collections.Generic;
using System.Threading;


namespace DorteRa.Core
{
	public class BlockingQueue<T> where T : class
	{
		public object Sync { get; private set; }
		public bool WaitRead
		{
			get { return _waitRead; }
			set
			{
				lock (Sync)
				{
					if (_waitRead != value)
					{
						_waitRead = value;
						UpdateWait();
					}
				}
			}
		}
		public bool WaitWrite
		{
			get { return _waitWrite; }
			set
			{
				lock (Sync)
				{
					if (_waitWrite != value)
					{
						_waitWrite = value;
						UpdateWait();
					}
				}
			}
		}
		private Queue<T> _queue = new Queue<T>();
		/// <summary>
		/// Zero, left by the parameterless constructor, means no capacity limit.
		/// </summary>
		private int _maxSize;
		private AutoResetEvent _readWait = new AutoResetEvent(false);
		private AutoResetEvent _writeWait = new AutoResetEvent(true);
		private bool _waitRead = true;
		private bool _waitWrite = true;

		public BlockingQueue()
		{
			Sync = new object();
		}
		public BlockingQueue(int maxSize)
			: this()
		{
			if (maxSize < 0)
			{
				throw new ArgumentOutOfRangeException("maxSize");
			}
			_maxSize = maxSize;
		}

		public T Dequeue()
		{
			return Dequeue(1);
		}
		/// <summary>
		/// Null is returned both on timeout and when another reader emptied the queue after the
		/// event fired.
		/// </summary>
		public T Dequeue(int timeout)
		{
			if (_readWait.WaitOne(timeout) == false)
			{
				return null;
			}

			lock (Sync)
			{
				try
				{
					if (_queue.Count == 0)
					{
						return null;
					}
					return _queue.Dequeue();

				}
				finally
				{
					UpdateWait();
				}
			}
		}
		/// <summary>
		/// Blocks without timeout while the queue is full and WaitWrite is true. Example with
		/// maxSize 2: two enqueues reset the write event, and a third waits until a Dequeue brings
		/// Count to 1. Returns false only if the queue is still full after the wait.
		/// </summary>
		public bool Enqueue(T item)
		{
			_writeWait.WaitOne();
			lock (Sync)
			{
				if (_maxSize != 0 && Count >= _maxSize)
				{
					UpdateWait();
					return false;
				}
				try
				{
					_queue.Enqueue(item);
					return true;
				}
				finally
				{
					UpdateWait();
				}
			}
		}
		public void Clear()
		{
			lock (Sync)
			{
				_queue.Clear();
				UpdateWait();
			}
		}

		public int Count
		{
			get
			{
				lock (Sync)
				{
					return _queue.Count;
				}
			}
		}

		private void UpdateWait()
		{
			lock (Sync)
			{
				if (WaitRead)
				{
					if (_queue.Count == 0)
					{
						_readWait.Reset();
					}
					else
					{
						_readWait.Set();
					}
				}
				else
				{
					_readWait.Set();
				}

				if (WaitWrite)
				{
					if (_maxSize != 0 && Count >= _maxSize)
					{
						_writeWait.Reset();
					}
					else
					{
						_writeWait.Set();
					}
				}
				else
				{
					_writeWait.Set();
				}
			}
		}
	}
}
