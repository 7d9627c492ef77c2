/*
 * Exposes a RingBuffer<byte> as a non-seekable Stream shared by a writing thread and a reading
 * thread, locking on the instance. Two manual-reset events mark readable data and free space. Each
 * Read and Write updates them under the lock after moving bytes.
 */
using System;
using System.IO;
using System.Threading;

namespace DorteRa.Core
{
	public class SyncRingBufferStream : Stream
	{
		private RingBuffer<byte> Buffer { get; set; } 
		private ManualResetEvent _readWait = new ManualResetEvent(false);
		private ManualResetEvent _writeWait = new ManualResetEvent(true);

		public SyncRingBufferStream(RingBuffer<byte> buffer)
		{
			if (buffer == null)
			{
				throw new ArgumentNullException("buffer");
			}

			Buffer = buffer;
		}

		public override bool CanRead
		{
			get { return true; }
		}

		public override bool CanSeek
		{
			get { return false; }
		}

		public override bool CanWrite
		{
			get { return true; }
		}

		public override void Flush()
		{
		}

		/// <summary>
		/// Reports the buffer capacity, not the amount of data stored.
		/// </summary>
		public override long Length
		{
			get { return Buffer.Size; }
		}

		public override long Position
		{
			get
			{
				throw new NotSupportedException();
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		public uint ReadableSize
		{
			get
			{
				lock (this)
				{
					return Buffer.ReadableSize;
				}
			}
		}
		public uint WritableSize
		{
			get
			{
				lock (this)
				{
					return Buffer.WritableSize;
				}
			}
		}

		/// <summary>
		/// Waits at most 1 ms for data and returns 0 if none is there; otherwise returns up to
		/// count bytes.
		/// </summary>
		public override int Read(byte[] buffer, int offset, int count)
		{
			if (_readWait.WaitOne(1) == false)
			{
				return 0;
			}
			lock (this)
			{
				var size = (int)Buffer.Read(buffer, (uint)offset, (uint)count);
				if (Buffer.ReadableSize == 0)
				{
					_readWait.Reset();
				}

				if (Buffer.WritableSize > 0)
				{
					_writeWait.Set();
				}

				return size;
			}
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotSupportedException();
		}
		public override void SetLength(long value)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Blocks until all count bytes are stored, and rejects a count above capacity. Example:
		/// capacity 4 holding 3 unread bytes, writing 2 stores 1, resets the write event, and waits
		/// for a Read to free space for the second.
		/// </summary>
		public override void Write(byte[] buffer, int offset, int count)
		{
			if (count > Length)
			{
				throw new ArgumentOutOfRangeException("count");
			}
			uint writeSize = 0;
			while (writeSize < count)
			{
				_writeWait.WaitOne();
				lock (this)
				{
					writeSize += Buffer.Write(buffer, (uint)(offset + writeSize), (uint)(count - writeSize));
					if (Buffer.ReadableSize > 0)
					{
						_readWait.Set();
					}

					if (Buffer.WritableSize == 0)
					{
						_writeWait.Reset();
					}
				}
			}
		}
	}
}
