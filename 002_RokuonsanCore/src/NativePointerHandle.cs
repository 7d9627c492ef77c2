using System;
using System.Runtime.ConstrainedExecution;

/// <summary>
/// Owns one COM interface pointer whose type the holder does not name (e.g. the WMA profile).
/// Dispose and finalization both release it once.
/// </summary>
internal class NativePointerHandle : CriticalFinalizerObject, IDisposable
{
    private unsafe void* _ptr;

    public unsafe NativePointerHandle(void* ptr)
    {
        _ptr = ptr;
        if (ptr == null)
        {
            throw new ArgumentNullException("ptr");
        }
    }

    private unsafe void Release()
    {
        if (_ptr != null)
        {
            ComCookie.Delete(_ptr);
            _ptr = null;
        }
    }

    ~NativePointerHandle()
    {
        Release();
    }

    public void Dispose()
    {
        Release();
        GC.SuppressFinalize(this);
    }
}
