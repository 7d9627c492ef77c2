/*
 * Holds the IMediaSeeking pointer through which Player looks up its file source. The constructor
 * rejects null, and op_PointerDereference returns the raw pointer. Dispose(true) and
 * Dispose(false) both reach Release, which passes the pointer to Module1.evd with 1u and nulls the
 * field. Repeated disposal is therefore harmless, and the getter returns null afterwards.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;

internal class MediaSeekingHandle : CriticalFinalizerObject, IDisposable
{
    private unsafe IMediaSeeking* _ptr;

    [SpecialName]
    public static unsafe IMediaSeeking* op_PointerDereference(MediaSeekingHandle ptr)
    {
        IMediaSeeking* result;
        result = ptr.op_Implicit();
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

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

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

    private unsafe void Release()
    {
        if (_ptr != null)
        {
            IMediaSeeking* pointer = _ptr;
            if (pointer != null)
            {
                // Called only while the field is non-null, and the field is cleared right after.
                Module1.evd(pointer, 1u);
            }

            _ptr = null;
        }
    }

    [SpecialName]
    private unsafe IMediaSeeking* op_Implicit()
    {
        IMediaSeeking* result;
        result = _ptr;
        return result;
    }

    public unsafe MediaSeekingHandle(IMediaSeeking* ptr)
    {
        _ptr = ptr;
        if (ptr == null)
        {
            throw new ArgumentNullException("ptr");
        }
    }
}
