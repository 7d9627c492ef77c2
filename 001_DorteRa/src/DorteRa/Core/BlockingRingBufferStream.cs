/*
 * Exposes a BlockingRingBuffer<byte> through the Stream API, so one side can write bytes and
 * another can read them from a fixed-size ring. The constructors chain from a size, to a
 * RingBuffer<byte>, to its BlockingRingBuffer<byte> wrapper. The last constructor rejects null and
 * sets the default read timeout to 1. Reads and writes forward to Buffer after casting offsets and
 * counts to uint, while seeking, Position and SetLength throw NotSupportedException.
 */
using System;
using System.IO;
using DorteRa.Core;

namespace DorteRa.Core
{
    public class BlockingRingBufferStream : Stream
    {
        /// <summary>
        /// バッファオブジェクト
        /// </summary>
        public BlockingRingBuffer<byte> Buffer { get; private set; }

        /// <summary>
        /// Bufferへの排他制御用オブジェクト
        /// </summary>
        public object Sync { get { return Buffer.Sync; } }

        /// <summary>
        /// Bufferの読み込みの待ちを行うか(デフォルトでは行う)
        /// </summary>
        public bool WaitRead { get { return Buffer.WaitRead; } set { Buffer.WaitRead = value; } }

        /// <summary>
        /// Bufferの書き込みの待ちを行うか(デフォルトでは行わない)
        /// </summary>
        public bool WaitWrite { get { return Buffer.WaitWrite; } set { Buffer.WaitWrite = value; } }

        /// <summary>
        /// 読み込みできるサイズ
        /// </summary>
        public int ReadableSize { get { return (int)Buffer.ReadableSize; } }

        /// <summary>
        /// 書き込みできるサイズ
        /// </summary>
        public int WritableSize { get { return (int)Buffer.WritableSize; } }

        /// <summary>
        /// Timeout that the three-argument Read hands to Buffer.Read; its unit is whatever
        /// BlockingRingBuffer.Read expects.
        /// </summary>
        public int DefaultTimeout { get; set; }


        /// <summary>
        /// BlockingRingBufferStreamクラスのインスタンスを初期化します。
        /// </summary>
        public BlockingRingBufferStream(int size)
            : this(new RingBuffer<byte>(size))
        {
        }

        /// <summary>
        /// BlockingRingBufferStreamクラスのインスタンスを初期化します。
        /// </summary>
        public BlockingRingBufferStream(RingBuffer<byte> buffer)
            : this(new BlockingRingBuffer<byte>(buffer))
        {

        }

        /// <summary>
        /// BlockingRingBufferStreamクラスのインスタンスを初期化します。
        /// </summary>
        public BlockingRingBufferStream(BlockingRingBuffer<byte> buffer)
        {
            if (buffer == null) throw new ArgumentNullException("buffer");

            Buffer = buffer;

            DefaultTimeout = 1;
        }






        public override bool CanRead { get { return true; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return true; } }
        /// <summary>
        /// There is nothing to flush, because Write puts bytes straight into Buffer.
        /// </summary>
        public override void Flush()
        {
        }
        /// <summary>
        /// Length is the number of bytes waiting to be read, so it grows with writes and shrinks
        /// with reads instead of reporting a running total.
        /// </summary>
        public override long Length { get { return Buffer.ReadableSize; } }
        public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }

        public int Read(byte[] buffer, int offset, int count, int timeout)
        {
            // The uint casts turn a negative offset or count into a very large value, so callers
            // must pass non-negative numbers.
            return (int)Buffer.Read(buffer, (uint)offset, (uint)count, timeout);
        }


        public override int Read(byte[] buffer, int offset, int count)
        {
            return (int)Buffer.Read(buffer, (uint)offset, (uint)count, DefaultTimeout);
        }
        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }
        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }
        public override void Write(byte[] buffer, int offset, int count)
        {
            // The count returned by Buffer.Write is dropped here; WriteEx returns it for callers
            // that need to know how many bytes were taken.
            Buffer.Write(buffer, (uint)offset, (uint)count);
        }

        public int WriteEx(byte[] buffer, int offset, int count)
        {
            return (int)Buffer.Write(buffer, (uint)offset, (uint)count);
        }


        public void Clear()
        {
            Buffer.Clear();
        }
    }
}
