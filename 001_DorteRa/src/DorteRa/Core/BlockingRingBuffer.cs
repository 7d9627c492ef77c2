/*
 * Wraps RingBuffer<T> with the same scheme as BlockingQueue: a private lock Sync, an auto-reset
 * read event set while data is readable, and a write event set while space is free. UpdateWait
 * recomputes both events after every change. Turning WaitRead or WaitWrite off keeps that side's
 * event set, so it never blocks.
 */
using System;
using System.Threading;


namespace DorteRa.Core
{
	public class BlockingRingBuffer<T>
	{
		private RingBuffer<T> _buffer;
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
		private AutoResetEvent _readWait = new AutoResetEvent(false);
		private AutoResetEvent _writeWait = new AutoResetEvent(true);
		private bool _waitRead = true;
		private bool _waitWrite = true;

		public BlockingRingBuffer(RingBuffer<T> buffr)
		{
			if (buffr == null)
			{
				throw new ArgumentNullException("buffer");
			}
			this.Sync = new Object();
			_buffer = buffr;
		}
		public BlockingRingBuffer(int size)
			:this(new RingBuffer<T>(size))
		{
		}
		/// <summary>
		/// Waits only 1 ms, so an empty buffer returns 0 almost at once.
		/// </summary>
		public uint Read(T[] dstBuff, uint index, uint size)
		{
			return Read(dstBuff, index, size, 1);
		}
		/// <summary>
		/// Returns the count actually copied, which can be less than size; 0 means timeout or
		/// nothing readable.
		/// </summary>
		public uint Read(T[] dstBuff, uint index, uint size, int timeout)
		{
			if (_readWait.WaitOne(timeout) == false)
			{
				return 0;
			}

			lock (Sync)
			{
				try
				{
					if (_buffer.ReadableSize == 0)
					{
						return 0;
					}
					return _buffer.Read(dstBuff, index, size);

				}
				finally
				{
					UpdateWait();
				}
			}
		}
		public uint Write(T[] srcBuff, uint index, uint size)
		{
			return Write(srcBuff, index, size, true);
		}
		/// <summary>
		/// With fullWrite and WaitWrite true, loops until all of size is written. Example: for an
		/// empty buffer of capacity 4 and size 6, the first pass writes 4 and resets the write
		/// event, and after a reader frees 2 slots the second pass writes 2, returning 6. Otherwise
		/// one pass runs and its partial count is returned.
		/// </summary>
		public uint Write(T[] srcBuff, uint index, uint size,bool fullWrite)
		{
			uint write = 0;
			do
			{
				_writeWait.WaitOne();
				lock (Sync)
				{
					try
					{
						uint tmp = _buffer.Write(srcBuff, index, size);
						index += tmp;
						size -= tmp;
						write += tmp;
					}
					finally
					{
						UpdateWait();
					}
				}
			} while (size > 0 && fullWrite && WaitWrite);
			return write;
		}
		public void Clear()
		{
			lock (Sync)
			{
				_buffer.Clear();
				UpdateWait();
			}
		}

		/// <summary>
		/// Reports the ring's total capacity, not the number of readable items.
		/// </summary>
		public int Count
		{
			get
			{
				lock (Sync)
				{
					return (int)_buffer.Size;
				}
			}
		}

		private void UpdateWait()
		{
			lock (Sync)
			{
				if (WaitRead)
				{
					if (_buffer.ReadableSize == 0)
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
					if (_buffer.WritableSize == 0)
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

		public uint ReadableSize
		{
			get
			{
				lock (Sync)
				{
					return _buffer.ReadableSize;
				}
			}
		}
		public uint WritableSize
		{
			get
			{
				lock (Sync)
				{
					return _buffer.WritableSize;
				}
			}
		}
	}
}
