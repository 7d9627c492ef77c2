/*
 * Base for tuners that are USB HID devices, found by vendor, product and version ID. The
 * constructor stores the IDs and creates an event handle. A derived constructor then calls
 * OpenHIDDevice, which closes any open handle, finds the matching device and keeps its handle.
 * Derived classes send and read reports through SetFeature and GetFeature on that handle. A value
 * of -1 marks both the device handle and the event as not open, and Dispose closes both.
 */
using System;
using System.Runtime.InteropServices;

namespace RokuonsanCore
{
    public abstract partial class HidTuner : BaseTuner, IDisposable
    {
        private ushort _productID;
        private ushort _vendorID;
        private ushort _versionID;
        /// <summary>
        /// Holds -1 when no device is open; IsOpen tests only this value.
        /// </summary>
        private IntPtr _handle;
        private IntPtr _event;
        /// <summary>
        /// Zero-based index among the devices that match all three IDs; 0 picks the first.
        /// </summary>
        private int _deviceNumber;

        private IntPtr Handle
        {
            get { return this._handle; }
        }

        private IntPtr Event
        {
            get { return this._event; }
        }

        protected bool IsOpen
        {
            get { return (this.Handle != (IntPtr)(-1)); }
        }

        protected int DeviceNumber
        {
            get { return this._deviceNumber; }
        }

        public HidTuner(ushort productID, ushort vendorID, ushort versionID, int deviceNumber)
        {
            this._productID = productID;
            this._vendorID = vendorID;
            this._versionID = versionID;
            // Start closed, so IsOpen is false and DisposeUnmanaged skips these handles until they
            // are really opened.
            this._handle = (IntPtr)(-1);
            this._event = (IntPtr)(-1);
            this._deviceNumber = deviceNumber;
            this.Initialize();
        }

        public HidTuner(ushort productID, ushort vendorID, ushort versionID)
        {
            this._productID = productID;
            this._vendorID = vendorID;
            this._versionID = versionID;
            this._handle = (IntPtr)(-1);
            this._event = (IntPtr)(-1);
            this._deviceNumber = 0;
            this.Initialize();
        }

        [DllImport("hid.dll", SetLastError = true)]
        private static extern byte HidD_SetFeature(IntPtr hidDeviceObject, IntPtr reportBuffer, uint reportBufferLength);

        [DllImport("hid.dll", SetLastError = true)]
        private static extern byte HidD_GetFeature(IntPtr hidDeviceObject, IntPtr reportBuffer, uint reportBufferLength);

        [DllImport("hid.dll", SetLastError = true)]
        private static extern byte HidD_FlushQueue(IntPtr hidDeviceObject);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern int CloseHandle(IntPtr handle);

        [DllImport("kernel32.dll")]
        private static extern uint GetLastError();

        private const uint GENERIC_READ = 0x80000000;
        private const uint GENERIC_WRITE = 0x40000000;
        private const uint FILE_SHARE_READ = 0x00000001;
        private const uint FILE_SHARE_WRITE = 0x00000002;
        private const uint OPEN_EXISTING = 3;

        /// <summary>
        /// Creates the manual-reset event kept beside the device handle (closed in DisposeUnmanaged).
        /// The device itself is opened by the derived constructor once its own fields are set.
        /// </summary>
        private unsafe void Initialize()
        {
            this._event = (IntPtr)Module1.CreateEventW(null, 1, 0, null);

            if (this._event == IntPtr.Zero)
            {
                // Put back the closed marker so a later Dispose doesn't close a failed handle. The
                // exception carries the Win32 error code.
                this._event = (IntPtr)(-1);
                throw new ITuner.TunerException((uint)Marshal.GetLastWin32Error());
            }
        }

        /// <summary>
        /// Walks the HID device interfaces and opens the deviceNumber-th one (counting from 0) whose
        /// vendor, product and version IDs all match. Returns -1 when there is none.
        /// </summary>
        private unsafe IntPtr OpenHIDDevice(ushort productID, ushort vendorID, ushort versionID, int deviceNumber)
        {
            Guid hidGuid = Guid.Empty;
            string path;
            IntPtr handle;
            int found = 0;
            // HIDD_ATTRIBUTES: ULONG Size, USHORT VendorID, ProductID, VersionNumber
            ushort* attributes = stackalloc ushort[6];

            Module1.HidD_GetHidGuid((_GUID*)&hidGuid);

            // Enumeration ends when GetDevicePath returns null for the next index. A device that
            // fails to open is skipped and isn't counted.
            for (int index = 0; null != (path = DeviceIOTuner.GetDevicePath(hidGuid, index)); index++)
            {
                fixed (char* p = path)
                {
                    handle = (IntPtr)Module1.CreateFileW(p, GENERIC_READ | GENERIC_WRITE, FILE_SHARE_READ | FILE_SHARE_WRITE, null, OPEN_EXISTING, 0, null);
                }
                if (handle == (IntPtr)(-1)) continue;

                *(uint*)attributes = 12;
                // attributes[2], [3] and [4] are the ushorts at byte offsets 4, 6 and 8, after the
                // 4-byte Size field. Example: with deviceNumber 1, the first match only raises
                // found from 0 to 1 and is then closed; the second match is returned.
                if ((0 != Module1.HidD_GetAttributes((void*)handle, (_HIDD_ATTRIBUTES*)attributes))
                    && (attributes[2] == vendorID) && (attributes[3] == productID) && (attributes[4] == versionID))
                {
                    // The returned handle stays open and now belongs to the caller. Every other
                    // handle opened in this loop is closed below.
                    if (found == deviceNumber) return handle;
                    found++;
                }
                CloseHandle(handle);
            }

            return (IntPtr)(-1);
        }

        /// <summary>
        /// buff must hold size bytes, with the report ID in byte 0. A failed call becomes a
        /// TunerException carrying the last error code.
        /// </summary>
        protected unsafe void SetFeature(byte* buff, int size)
        {
            bool rtnbool;

            rtnbool = (0 != HidD_SetFeature(this.Handle, (IntPtr)buff, (uint)size));

            if (false == rtnbool)
            {
                throw new ITuner.TunerException(GetLastError());
            }
        }

        /// <summary>
        /// Same rules as SetFeature. On success the device has filled buff with the report named in
        /// byte 0.
        /// </summary>
        protected unsafe void GetFeature(byte* buff, int size)
        {
            bool rtnbool;

            rtnbool = (0 != HidD_GetFeature(this.Handle, (IntPtr)buff, (uint)size));

            if (false == rtnbool)
            {
                throw new ITuner.TunerException(GetLastError());
            }
        }

        /// <summary>
        /// Closing first makes every call reopen from scratch, so a repeated call finds the device
        /// again. CloseHIDDevice is virtual, so a derived override of it runs here as well. Throws
        /// when no device matches.
        /// </summary>
        protected virtual void OpenHIDDevice()
        {
            this.CloseHIDDevice();

            if (false == this.IsOpen)
            {
                this._handle = this.OpenHIDDevice(this._productID, this._vendorID, this._versionID, this._deviceNumber);

                if (false == this.IsOpen)
                {
                    throw new ITuner.TunerException("デバイスを開くことが出来ませんでした。");
                }
            }
        }

        protected virtual void CloseHIDDevice()
        {
            // Zero also counts as not open. After closing, the handle goes back to -1, so a second
            // call does nothing.
            if ((false == (this._handle == (IntPtr)(-1))) && (this._handle != IntPtr.Zero))
            {
                // Drops any input reports still queued before the handle is closed.
                HidD_FlushQueue(this._handle);
                CloseHandle(this._handle);
                this._handle = (IntPtr)(-1);
            }
        }

        /// <summary>
        /// Both paths end in DisposeUnmanaged, which closes the device through the virtual
        /// CloseHIDDevice and then closes the event.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing) DisposeManaged();
            else DisposeUnmanaged();
        }

        private void DisposeManaged()
        {
            this.DisposeUnmanaged();
        }

        private void DisposeUnmanaged()
        {
            this.CloseHIDDevice();
            if ((false == (this._event == (IntPtr)(-1))) && (this._event != IntPtr.Zero))
            {
                CloseHandle(this._event);
                this._event = (IntPtr)(-1);
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
