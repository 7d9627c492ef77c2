/*
 * Holds one NativeValueType1 pointer for a DeviceMoniker. The constructor rejects null.
 * op_MemberSelection and op_PointerDereference return the same raw pointer, which stays here until
 * Release. Dispose(true) and Dispose(false) both reach Release, which passes the pointer to
 * Module1.eva with 1u and nulls the field. A second Dispose therefore does nothing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;

internal class MonikerHandle : CriticalFinalizerObject, IDisposable
{
    private unsafe NativeValueType1* _ptr;

    public unsafe MonikerHandle(NativeValueType1* ptr)
    {
        // Stored before the check, so a null argument throws ArgumentNullException and leaves
        // nothing to release.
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
    public unsafe NativeValueType1* op_MemberSelection()
    {
        NativeValueType1* result;
        result = _ptr;
        return result;
    }

    [SpecialName]
    public static unsafe NativeValueType1* op_PointerDereference(MonikerHandle ptr)
    {
        NativeValueType1* result;
        result = ptr.op_Implicit();
        return result;
    }

    private unsafe void Release()
    {
        if (_ptr != null)
        {
            NativeValueType1* pointer = _ptr;
            if (pointer != null)
            {
                Module1.eva(pointer, 1u);
            }

            _ptr = null;
        }
    }

    [SpecialName]
    private unsafe NativeValueType1* op_Implicit()
    {
        NativeValueType1* result;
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
