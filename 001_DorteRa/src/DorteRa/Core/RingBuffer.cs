/*
 * Fixed-capacity circular buffer with no locking of its own. Two ever-increasing ulong counters
 * hold the totals written and read. Their difference is the readable count, and each counter
 * modulo Size is an array position, so full and empty states differ without a spare slot.
 */
using System;

namespace DorteRa.Core
{
	public class RingBuffer<T>
	{
		public uint Size { get { return (uint)_buff.Length; } }
		public uint WritableSize { get { return Size - ReadableSize; } }
		public uint ReadableSize { get { return (uint)(_writeIndex - _readIndex); } }
		public T this[uint index] { get { return Get(index); } set { Set(index, value); } }

		private ulong _writeIndex;
		private ulong _readIndex;
		private T[] _buff = new T[0];

		public RingBuffer(int size)
		{
			if (size <= 0)
			{
				throw new ArgumentOutOfRangeException("size");
			}
			_writeIndex = _readIndex = 0;
			_buff = new T[size];
		}

		/// <summary>
		/// Only resets the counters; old elements stay in the array but become unreachable.
		/// </summary>
		public void Clear()
		{
			_writeIndex = _readIndex = 0;
		}

		/// <summary>
		/// The index is relative to the oldest unread item and is not checked against ReadableSize.
		/// </summary>
		public T Get(uint index)
		{
			return _buff[(_readIndex + index) % Size];
		}
		public void Set(uint index, T item)
		{
			_buff[(_readIndex + index) % Size] = item;
		}

		/// <summary>
		/// Copies min(size, ReadableSize) items in at most two pieces for wrap-around. Example with
		/// Size 8, read counter 6 and write counter 11: 5 are readable, start is 6 and pre is 2, so
		/// slots 6 and 7 are copied first and slots 0 to 2 follow.
		/// </summary>
		public uint Read(T[] dstBuff, uint index, uint size)
		{
			if (dstBuff == null)
			{
				throw new ArgumentNullException("dstBuff");
			}
			if (size > dstBuff.Length - index)
			{
				throw new ArgumentOutOfRangeException("size");
			}
			if (size > ReadableSize)
			{
				size = ReadableSize;
			}

			uint start = (uint)(_readIndex % Size);
			uint pre = size;
			if (Size - start < pre)
			{
				pre = Size - start;
			}

			Array.Copy(_buff, start, dstBuff, index, pre);
			Array.Copy(_buff, 0, dstBuff, pre + index, size - pre);

			_readIndex += size;
			return size;
		}
		/// <summary>
		/// Reads and then restores the read counter, so data is copied without being consumed.
		/// </summary>
		public uint Peak(T[] dstBuff, uint index, uint size)
		{
			var saveIndex = _readIndex;
			var ret = Read(dstBuff, index, size);
			_readIndex = saveIndex;
			return ret;
		}
		/// <summary>
		/// Stores at most WritableSize items and returns how many; the caller resubmits the rest.
		/// </summary>
		public uint Write(T[] srcBuff, uint index, uint size)
		{
			if (srcBuff == null)
			{
				throw new ArgumentNullException("buff");
			}
			if (size > srcBuff.Length - index)
			{
				throw new ArgumentOutOfRangeException("size");
			}
			if (size > WritableSize)
			{
				size = WritableSize;
			}

			uint start = (uint)(_writeIndex % Size);
			uint pre = size;
			if (Size - start < pre)
			{
				pre = Size - start;
			}
			Array.Copy(srcBuff, index, _buff, start, pre);
			Array.Copy(srcBuff, pre + index, _buff, 0, size - pre);

			_writeIndex += size;
			return size;
		}
		public uint SkipRead(uint size)
		{
			if (size > ReadableSize)
			{
				size = ReadableSize;
			}
			_readIndex += size;
			return size;
		}

		/// <summary>
		/// Moves up to size items from buff through a temporary array, limited by buff's readable
		/// count and this buffer's free space, and returns the amount moved.
		/// </summary>
		public int Write(RingBuffer<T> buff, int size)
		{
			if (size < 0)
			{
				throw new ArgumentNullException("size");
			}
			if (buff.ReadableSize < size)
			{
				size = (int)buff.ReadableSize;
			}
			if (WritableSize < size)
			{
				size = (int)WritableSize;
			}
			var b = new T[size];
			buff.Read(b, 0, (uint)size);
			Write(b, 0, (uint)size);
			return size;
		}
	}
}
