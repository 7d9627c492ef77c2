/*
 * Wraps a stream and runs a caller-supplied delegate on a dedicated thread started by the
 * constructor. The delegate receives the ThreadStream, the inner stream and a user object through
 * ThreadStreamEventArgs. All Stream members forward to the inner stream. Disposing closes the
 * inner stream, sets the stop event and joins the thread, so the delegate should return once
 * WaitStop, WaitOne or IsDisposed shows stop, or Dispose blocks.
 */
using System;
using System.IO;
using System.Threading;

namespace DorteRa.Core
{
	public delegate void ThreadStreamEventHandler(object sender, ThreadStreamEventArgs e);
	public class ThreadStreamEventArgs : EventArgs
	{
		public ThreadStream ThreadStream { get; private set; }
		public System.IO.Stream DstStream { get; private set; }
		public object Obj { get; private set; }

		public ThreadStreamEventArgs(ThreadStream stream, System.IO.Stream dstStream, object obj)
		{
			Obj = obj;
			ThreadStream = stream;
			DstStream = dstStream;
		}
	}
	public class ThreadStream : System.IO.Stream
	{
		public System.IO.Stream Stream { get; private set; }

		public bool IsDisposed
		{
			get
			{
				// WaitOne(0) tests the event without blocking.
				return IsStop.WaitOne(0);
			}
		}

		/// <summary>
		/// Set once on disposal and never reset.
		/// </summary>
		protected ManualResetEvent IsStop = new ManualResetEvent(false);
		private Thread _thread;

		public ThreadStream(System.IO.Stream stream, ThreadStreamEventHandler thread,object obj)
		{
			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}
			if (thread == null)
			{
				throw new ArgumentNullException("thread");
			}

			Stream = stream;
			// A new Thread is a foreground thread by default, so it keeps the process alive until
			// the delegate returns.
			_thread = new Thread(() => thread(this,new ThreadStreamEventArgs(this, stream, obj)));
			_thread.Start();
		}
		~ThreadStream()
		{
			Dispose(false);
		}

		/// <summary>
		/// The inner stream is disposed before stop is signalled, so the worker may meet a closed
		/// stream first. Join is skipped when the worker disposes itself, since a thread cannot
		/// wait for itself. Clearing _thread makes a repeat Dispose do only the base call, and the
		/// finalizer path skips all of this.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && _thread != null)
			{
				Stream.Dispose();
				IsStop.Set();
				if (_thread != System.Threading.Thread.CurrentThread)
				{
					_thread.Join();
				}
				_thread = null;
			}
			base.Dispose(disposing);
		}
		protected bool WaitStop(int timeout)
		{
			return IsStop.WaitOne(timeout);
		}

		#region Stream

		public override bool CanRead
		{
			get { return Stream.CanRead; }
		}

		public override bool CanSeek
		{
			get { return Stream.CanSeek; }
		}

		public override bool CanWrite
		{
			get { return Stream.CanWrite; }
		}

		public override void Flush()
		{
			Stream.Flush();
		}


		public override long Length
		{
			get { return Stream.Length; }
		}

		public override long Position
		{
			get
			{
				return Stream.Position;
			}
			set
			{
				Stream.Position = value;
			}
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			return Stream.Read(buffer, offset, count);
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			return Stream.Seek(offset, origin);
		}

		public override void SetLength(long value)
		{
			Stream.SetLength(value);
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			Stream.Write(buffer, offset, count);
		}

		#endregion

		public bool WaitOne(int timeout)
		{
			return IsStop.WaitOne(timeout);
		}
	}
}
