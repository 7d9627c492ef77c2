/*
 * Base for tuners driven through a Windows device driver: it finds a device path for an interface
 * GUID and index through SetupAPI, opens the device for overlapped I/O, and sends control codes
 * with DeviceIoControl. The constructor creates a manual-reset event that each WriteDevice call
 * attaches to its OVERLAPPED. Derived classes call OpenDevice before WriteDevice and CloseDevice
 * when done. Dispose and the finalizer both close the device handle and then the event.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace RokuonsanCore
{
	public abstract partial class DeviceIOTuner : BaseTuner , IDisposable 
	{
		/// <summary>
		/// Sentinel meaning no handle; CreateFileW returns this same value on failure, so one
		/// comparison covers both the unopened and the failed case.
		/// </summary>
		private static readonly IntPtr InvalidHandleValue = new IntPtr(-1);

		[DllImport("kernel32.dll", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool CloseHandle(IntPtr handle);

		/// <summary>
		/// deviceNumber is the zero-based index among present devices exposing the interface;
		/// Initialize throws if the event cannot be created.
		/// </summary>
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


		private const uint DIGCF_PRESENT = 0x00000002;
		private const uint DIGCF_DEVICEINTERFACE = 0x00000010;
		private const uint GENERIC_READ = 0x80000000;
		private const uint GENERIC_WRITE = 0x40000000;
		private const uint FILE_SHARE_READ = 0x00000001;
		private const uint FILE_SHARE_WRITE = 0x00000002;
		private const uint OPEN_EXISTING = 3;
		private const uint FILE_FLAG_OVERLAPPED = 0x40000000;
		private const int ERROR_IO_PENDING = 997;
		private const uint WAIT_OBJECT_0 = 0;

		/// <summary>
		/// WriteDevice の重なり I/O の完了を待つイベント (手動リセット) を作成します。
		/// デバイスは派生クラスが自分のフィールドを設定してから開きます。
		/// </summary>
		private unsafe void Initialize()
		{
			this._event = (IntPtr)Module1.CreateEventW(null, 1, 0, null);

			if (this._event == IntPtr.Zero)
			{
				this._event = InvalidHandleValue;
				throw new ITuner.TunerException((uint)Marshal.GetLastWin32Error());
			}
		}

		/// <summary>
		/// デバイスインターフェイスGUIDを持つ、index番目(0から)のデバイスのパスを得ます。
		/// </summary>
		/// <returns>デバイスのパス。無い場合は null。</returns>
		internal static unsafe string GetDevicePath(Guid guid, int index)
		{
			// Only present devices exposing the interface are listed; a failed call yields
			// INVALID_HANDLE_VALUE, and the method returns null.
			void* devs = Module1.SetupDiGetClassDevsW((_GUID*)&guid, null, null, DIGCF_PRESENT | DIGCF_DEVICEINTERFACE);
			uint size = 0;

			if (devs == (void*)InvalidHandleValue) return null;

			try
			{
				// SP_DEVICE_INTERFACE_DATA: DWORD cbSize, GUID InterfaceClassGuid, DWORD Flags, ULONG_PTR Reserved
				byte* data = stackalloc byte[32];
				*(uint*)data = (uint)(IntPtr.Size == 8 ? 32 : 28);

				// The cbSize written above is 4 + 16 + 4 + pointer size, which is 32 bytes on
				// 64-bit and 28 on 32-bit. A zero return means there is no device at this index.
				if (0 == Module1.SetupDiEnumDeviceInterfaces(devs, null, (_GUID*)&guid, (uint)index, (_SP_DEVICE_INTERFACE_DATA*)data))
					return null;

				// 1回目で必要な大きさを得る
				Module1.SetupDiGetDeviceInterfaceDetailW(devs, (_SP_DEVICE_INTERFACE_DATA*)data, null, 0, &size, null);
				// A reported size below 8 cannot hold the 4-byte cbSize together with a path, so
				// the device is treated as absent.
				if (size < 8) return null;

				// SP_DEVICE_INTERFACE_DETAIL_DATA_W: DWORD cbSize, WCHAR DevicePath[]
				byte* detail = stackalloc byte[(int)size + 2];
				*(uint*)detail = (uint)(IntPtr.Size == 8 ? 8 : 6);

				// The detail cbSize is the fixed part of the structure as Windows expects it: 8
				// with 64-bit padding and 6 packed on 32-bit. It is not the buffer size passed
				// here.
				if (0 == Module1.SetupDiGetDeviceInterfaceDetailW(devs, (_SP_DEVICE_INTERFACE_DATA*)data, (_SP_DEVICE_INTERFACE_DETAIL_DATA_W*)detail, size, null, null))
					return null;

				// DevicePath starts right after the 4-byte cbSize and is read as a null-terminated
				// UTF-16 string.
				return new string((char*)(detail + 4));
			}
			finally
			{
				// Once the device list has been created, it is destroyed on every return path.
				Module1.SetupDiDestroyDeviceInfoList(devs);
			}
		}

		/// <summary>
		/// デバイスを重なり I/O で開きます。
		/// </summary>
		/// <returns>デバイスのハンドル。開けない場合は InvalidHandleValue。</returns>
		private unsafe IntPtr OpenDevice(Guid guid, int deviceNumber)
		{
			string path = GetDevicePath(guid, deviceNumber);

			if (path == null) return InvalidHandleValue;

			fixed (char* p = path)
			{
				// Opened read-write with shared access, and with FILE_FLAG_OVERLAPPED so that
				// WriteDevice can wait on its event with a timeout.
				return (IntPtr)Module1.CreateFileW(p, GENERIC_READ | GENERIC_WRITE, FILE_SHARE_READ | FILE_SHARE_WRITE, null, OPEN_EXISTING, FILE_FLAG_OVERLAPPED, null);
			}
		}

		/// <summary>
		/// デバイスに制御コードを送り、応答を outBuff に受け取ります。
		/// </summary>
		/// <param name="timeout">待つミリ秒。-1 は完了まで待ちます。</param>
		/// <returns>outBuff に受け取ったバイト数</returns>
		protected unsafe int WriteDevice(uint ctrCode, byte* inBuff, int inSize, byte* outBuff, int outSize, int timeout)
		{
			NativeOverlapped overlapped = new NativeOverlapped();
			uint returned = 0;

			overlapped.EventHandle = this.Event;

			// A nonzero return means the driver finished synchronously, and returned is already
			// filled in.
			if (0 == Module1.DeviceIoControl((void*)this.Handle, ctrCode, inBuff, (uint)inSize, outBuff, (uint)outSize, &returned, (_OVERLAPPED*)&overlapped))
			{
				int err = Marshal.GetLastWin32Error();

				if (err != ERROR_IO_PENDING)
				{
					throw new ITuner.TunerException((uint)err);
				}
				// A timeout of -1 becomes 0xFFFFFFFF, which WaitForSingleObject treats as
				// INFINITE.
				if (WAIT_OBJECT_0 != Module1.WaitForSingleObject((void*)this.Event, (uint)timeout))
				{
					// 取り消しが終わるまで overlapped を使わせておく
					Module1.CancelIo((void*)this.Handle);
					Module1.GetOverlappedResult((void*)this.Handle, (_OVERLAPPED*)&overlapped, &returned, 1);
					throw new ITuner.TunerException("デバイスが応答しませんでした。");
				}
				// Non-blocking fetch of the byte count after the event has signalled; on failure
				// it reports the driver's error code.
				if (0 == Module1.GetOverlappedResult((void*)this.Handle, (_OVERLAPPED*)&overlapped, &returned, 0))
				{
					throw new ITuner.TunerException((uint)Marshal.GetLastWin32Error());
				}
			}

			return (int)returned;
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
		/// Does nothing if the device is already open; otherwise it opens the configured device and
		/// throws TunerException if it cannot.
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
			// Both the sentinel and zero count as no handle. The field is reset after closing, so
			// a second call does nothing.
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
		/// Both branches end in OnFinalize, which closes the device and then the event.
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
