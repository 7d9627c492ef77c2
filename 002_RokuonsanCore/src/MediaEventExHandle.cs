/*
 * Holds the IMediaEventEx pointer that GraphBase reads events through. The constructor rejects
 * null, and op_PointerDereference returns the raw pointer. GraphBase disposes this handle under
 * its event lock, so the thread-pool callback never reads a released pointer. Release passes the
 * pointer to Module1.eve with 1u and nulls the field, so a second Dispose does nothing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;

internal class MediaEventExHandle : CriticalFinalizerObject, IDisposable
{
    private unsafe IMediaEventEx* _ptr;

    [SpecialName]
    public static unsafe IMediaEventEx* op_PointerDereference(MediaEventExHandle ptr)
    {
        IMediaEventEx* result;
        result = ptr.op_Implicit();
        return result;
    }

    private unsafe void Release()
    {
        if (_ptr != null)
        {
            IMediaEventEx* pointer = _ptr;
            if (pointer != null)
            {
                Module1.eve(pointer, 1u);
            }

            _ptr = null;
        }
    }

    [SpecialName]
    private unsafe IMediaEventEx* op_Implicit()
    {
        IMediaEventEx* result;
        result = _ptr;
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

    private void DestroyHandle()
    {
        Release();
    }

    private void FinalizeHandle()
    {
        Release();
    }

    public unsafe MediaEventExHandle(IMediaEventEx* ptr)
    {
        // The field is stored before the check, so on a null argument the constructor throws
        // ArgumentNullException and leaves the field null.
        _ptr = ptr;
        if (ptr == null)
        {
            throw new ArgumentNullException("ptr");
        }
    }
}
