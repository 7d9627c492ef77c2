/*
 * Managed wrapper for one device in a category. GetDevices wraps each catalog entry in a
 * MonikerHandle, and Name and DevicePath read that entry back through the raw Moniker pointer on
 * every call. Dispose releases the handle; afterwards Moniker, Name, DevicePath and ToString throw
 * NullReferenceException, because the pointer getter dereferences a null handle.
 */
using System;
using System.Collections.Generic;
using MediaHostStub;

namespace RokuonsanCore
{
    public partial class DeviceMoniker : IDisposable
    {
        private MonikerHandle _moniker;

        // デバイスの分類 (DirectShow のカテゴリ CLSID)
        public static readonly Guid AudioInputDeviceCategory = DeviceCatalog.AudioInputDeviceCategory;
        /// <summary>
        /// These values are copied from DeviceCatalog once, when the type initializes.
        /// </summary>
        public static readonly Guid AudioRendererCategory = DeviceCatalog.AudioRendererCategory;
        public static readonly Guid AudioCompressorCategory = DeviceCatalog.AudioCompressorCategory;

        /// <summary>
        /// Private, so instances come only from GetDevices; a null pointer makes MonikerHandle
        /// throw ArgumentNullException.
        /// </summary>
        private unsafe DeviceMoniker(NativeValueType1* moniker)
        {
            _moniker = new MonikerHandle(moniker);
        }

        /// <summary>
        /// 分類に属するデバイスを列挙します (ICreateDevEnum::CreateClassEnumerator)。
        /// </summary>
        public static unsafe DeviceMoniker[] GetDevices(Guid category)
        {
            // Builds one moniker per catalog entry, in catalog order, and an empty category gives
            // an empty array. Callers own the results and should dispose each one.
            List<DeviceMoniker> monikers = new List<DeviceMoniker>();
            foreach (DeviceEntry entry in DeviceCatalog.GetDevices(category))
            {
                monikers.Add(new DeviceMoniker(ComCookie.Wrap<NativeValueType1>(entry)));
            }
            return monikers.ToArray();
        }

        /// <summary>
        /// フレンドリ名 (プロパティバッグの FriendlyName)。
        /// </summary>
        public unsafe string Name
        {
            get
            {
                // Nothing is cached: each read looks the entry up again from the pointer.
                return ComCookie.Get<DeviceEntry>(Moniker).Name;
            }
        }

        /// <summary>
        /// モニカの表示名 (IMoniker::GetDisplayName)。ProfileSetting.DisplayName や RIFF の DisplayName に入れる値です。
        /// </summary>
        public unsafe string DevicePath
        {
            get
            {
                return ComCookie.Get<DeviceEntry>(Moniker).DisplayName;
            }
        }

        public unsafe NativeValueType1* Moniker
        {
            get
            {
                NativeValueType1* moniker;

                moniker = MonikerHandle.op_PointerDereference(_moniker);
                return moniker;
            }
        }

        private void DisposeMoniker()
        {
            if (_moniker != null)
            {
                System.IDisposable disposable = (System.IDisposable)(_moniker);

                if (disposable != null)
                {
                    disposable.Dispose();
                }

                _moniker = null;
            }
        }

        public override string ToString()
        {
            string name;
            name = Name;
            return name;
        }

        /// <summary>
        /// Only the disposing path releases the handle; Dispose(false) does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposeMoniker();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
