using System;
using System.Runtime.InteropServices;
using RokuonsanComponent;

namespace RokuonsanCore
{
	public abstract partial class DeviceIOTuner : BaseTuner , IDisposable 
	{
		/// <summary>
		/// -1 marks a handle or event that is not open. Both fields start with it, so cleanup
		/// before a successful open does nothing.
		/// </summary>
		private static readonly IntPtr InvalidHandleValue = new IntPtr(-1);

		[DllImport("kernel32.dll", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool CloseHandle(IntPtr handle);

		public DeviceIOTuner(Guid guid, int deviceNumber)
		{
			this._guid = guid;
			this._handle = InvalidHandleValue;
			this._event = InvalidHandleValue;
			this._deviceNumber = deviceNumber;
			this.Initialize();
		}

		public DeviceIOTuner(Guid guid)
		{
			this._guid = guid;
			this._handle = InvalidHandleValue;
			this._event = InvalidHandleValue;
			this._deviceNumber = 0;
			this.Initialize();
		}


		Guid _guid;

		IntPtr _handle;
		IntPtr _event;

		private IntPtr Handle
		{
			get
			{
				return this._handle;
			}
		}

		private IntPtr Event
		{
			get
			{
				return this._event;
			}
		}

		public bool IsOpen
		{
			get
			{
				return (this.Handle != InvalidHandleValue);
			}
		}

		int _deviceNumber;

		public int DeviceNumber
		{
			get
			{
				return this._deviceNumber;
			}
		}


		private void OnDispose()
		{
			this.OnFinalize();
		}

		protected unsafe int WriteDevice(uint ctrCode, byte* inBuff, int inSize, byte* outBuff, int outSize)
		{
			int num = 0;
			num = this.WriteDevice(ctrCode, inBuff, inSize, outBuff, outSize, -1);
			return num;
		}

		/// <summary>
		/// Opening is idempotent. If the derived open fails to return a valid handle, it throws and
		/// the handle stays invalid.
		/// </summary>
		protected virtual void OpenDevice()
		{
			if (this.Handle == InvalidHandleValue)
			{
				this._handle = this.OpenDevice(this._guid, this._deviceNumber);
				if (this.Handle == InvalidHandleValue)
				{
					throw new ITuner.TunerException("デバイスを開くことが出来ませんでした。");
				}
			}
		}

		protected virtual void CloseDevice()
		{
			// A zero handle is also treated as not open. Resetting to -1 afterwards makes repeated
			// closes harmless.
			if ((this._handle != InvalidHandleValue) && (this._handle != IntPtr.Zero))
			{
				CloseHandle(this._handle);
				this._handle = InvalidHandleValue;
			}
		}

		private void OnFinalize()
		{
			this.CloseDevice();
			if ((this._event != InvalidHandleValue) && (this._event != IntPtr.Zero))
			{
				CloseHandle(this._event);
				this._event = InvalidHandleValue;
			}
		}

		/// <summary>
		/// Both the dispose path and the finalizer path run the same handle cleanup.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.OnDispose();
			}
			else
			{
				this.OnFinalize();
			}
		}

		#region IDisposable メンバ

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		~DeviceIOTuner()
		{
			this.Dispose(false);
		}
	}


}
