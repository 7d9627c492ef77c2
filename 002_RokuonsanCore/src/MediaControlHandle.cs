/*
 * Holds the IMediaControl pointer that GraphBase uses for Run, Stop, Pause and state queries. The
 * constructor rejects null. op_PointerDereference and op_MemberSelection return the same raw
 * pointer, which the handle keeps until Release. Dispose(true) and Dispose(false) both reach
 * Release, which passes the pointer to Module1.evc with 1u and nulls the field.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;

internal class MediaControlHandle : CriticalFinalizerObject, IDisposable
{
    private unsafe IMediaControl* _ptr;

    private void DestroyHandle()
    {
        Release();
    }

    private void FinalizeHandle()
    {
        Release();
    }

    [SpecialName]
    public static unsafe IMediaControl* op_PointerDereference(MediaControlHandle ptr)
    {
        IMediaControl* result;
        result = ptr.op_Implicit();
        return result;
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

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    private unsafe void Release()
    {
        if (_ptr != null)
        {
            IMediaControl* pointer = _ptr;
            if (pointer != null)
            {
                // Reached at most once, because the field is nulled right after and later calls
                // skip the whole block.
                Module1.evc(pointer, 1u);
            }

            _ptr = null;
        }
    }

    [SpecialName]
    private unsafe IMediaControl* op_Implicit()
    {
        IMediaControl* result;
        result = _ptr;
        return result;
    }

    public unsafe MediaControlHandle(IMediaControl* ptr)
    {
        _ptr = ptr;
        if (ptr == null)
        {
            throw new ArgumentNullException("ptr");
        }
    }

    [SpecialName]
    public unsafe IMediaControl* op_MemberSelection()
    {
        IMediaControl* result;
        result = _ptr;
        return result;
    }
}
