/*
 * Holds one IBasicAudio pointer for GraphBase. The constructor rejects null, and
 * op_PointerDereference returns the raw pointer, which the handle keeps until Release.
 * Dispose(true) and Dispose(false) both reach Release, which passes the pointer to Module1.evg
 * with 1u and then clears the field. After that, a second Dispose does nothing and the pointer
 * getter returns null.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;

internal class BasicAudioHandle : CriticalFinalizerObject, IDisposable
{
    private unsafe IBasicAudio* _ptr;

    private void DestroyHandle()
    {
        Release();
    }

    private void FinalizeHandle()
    {
        Release();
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

    [SpecialName]
    public static unsafe IBasicAudio* op_PointerDereference(BasicAudioHandle ptr)
    {
        IBasicAudio* result;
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
            IBasicAudio* pointer = _ptr;
            if (pointer != null)
            {
                Module1.evg(pointer, 1u);
            }

            _ptr = null;
        }
    }

    [SpecialName]
    private unsafe IBasicAudio* op_Implicit()
    {
        IBasicAudio* result;
        result = _ptr;
        return result;
    }

    public unsafe BasicAudioHandle(IBasicAudio* ptr)
    {
        // The field is set before the check, so on a null argument the constructor throws
        // ArgumentNullException and the field stays null.
        _ptr = ptr;
        if (ptr == null)
        {
            throw new ArgumentNullException("ptr");
        }
    }
}
