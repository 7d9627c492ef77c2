using System;

namespace RokuonsanCore
{
    public partial class DeviceMoniker : IDisposable
    {
        private MonikerHandle _moniker;

        /// <summary>
        /// Raw pointer taken from the handle. After Dispose, _moniker is null and this getter
        /// throws NullReferenceException.
        /// </summary>
        public unsafe NativeValueType1* Moniker
        {
            get
            {
                NativeValueType1* moniker;

                moniker = MonikerHandle.op_PointerDereference(_moniker);
                return moniker;
            }
        }

        /// <summary>
        /// Disposes the handle and clears the field, so a repeated call does nothing.
        /// </summary>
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
        /// Nothing is released when disposing is false.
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
