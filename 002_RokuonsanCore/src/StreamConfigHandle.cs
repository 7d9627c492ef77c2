/*
 * Holds the IAMStreamConfig pointer that StreamConfigSettingDialog uses to test formats, and which
 * its FormClosing disposes. The constructor rejects null. op_MemberSelection and
 * op_PointerDereference return the same raw pointer until release. Dispose(true) and
 * Dispose(false) both reach Release, which passes the pointer to Module1.euz with 1u and nulls the
 * field, making repeated disposal harmless.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;

internal class StreamConfigHandle : CriticalFinalizerObject, IDisposable
{
    private unsafe IAMStreamConfig* _ptr;

    public unsafe StreamConfigHandle(IAMStreamConfig* ptr)
    {
        _ptr = ptr;
        if (ptr == null)
        {
            throw new ArgumentNullException("ptr");
        }
    }

    private void DestroyHandle()
    {
        Release();
    }

    private void FinalizeHandle()
    {
        Release();
    }

    [SpecialName]
    public unsafe IAMStreamConfig* op_MemberSelection()
    {
        IAMStreamConfig* result;
        result = _ptr;
        return result;
    }

    [SpecialName]
    public static unsafe IAMStreamConfig* op_PointerDereference(StreamConfigHandle ptr)
    {
        IAMStreamConfig* result;
        result = ptr.op_Implicit();
        return result;
    }

    private unsafe void Release()
    {
        if (_ptr != null)
        {
            IAMStreamConfig* pointer = _ptr;
            if (pointer != null)
            {
                // Reached at most once, because the field is cleared right after and later calls
                // skip the block.
                Module1.euz(pointer, 1u);
            }

            _ptr = null;
        }
    }

    [SpecialName]
    private unsafe IAMStreamConfig* op_Implicit()
    {
        IAMStreamConfig* result;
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
}
