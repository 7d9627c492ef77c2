/*
 * Holds the IMediaPosition pointer for GraphBase. The constructor rejects null, and
 * op_PointerDereference returns the raw pointer until release. Dispose(true) and Dispose(false)
 * both reach Release, which passes the pointer to Module1.evf with 1u and then nulls the field. A
 * second Dispose therefore does nothing, and the getter afterwards returns null.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;

internal class MediaPositionHandle : CriticalFinalizerObject, IDisposable
{
    private unsafe IMediaPosition* _ptr;

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            DestroyHandle();
        }
        else
        {
            FinalizeHandle();
        }
    }

    [SpecialName]
    public static unsafe IMediaPosition* op_PointerDereference(MediaPositionHandle ptr)
    {
        IMediaPosition* result;
        result = ptr.op_Implicit();
        return result;
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    private unsafe void Release()
    {
        if (_ptr != null)
        {
            IMediaPosition* pointer = _ptr;
            if (pointer != null)
            {
                Module1.evf(pointer, 1u);
            }

            _ptr = null;
        }
    }

    [SpecialName]
    private unsafe IMediaPosition* op_Implicit()
    {
        IMediaPosition* result;
        result = _ptr;
        return result;
    }

    private void DestroyHandle()
    {
        Release();
    }

    private void FinalizeHandle()
    {
        Release();
    }

    public unsafe MediaPositionHandle(IMediaPosition* ptr)
    {
        _ptr = ptr;
        if (ptr == null)
        {
            throw new ArgumentNullException("ptr");
        }
    }
}
