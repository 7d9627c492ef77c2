/*
 * Holds the NativeValueType3 pointer that GraphBase exposes as GraphBuilder. The constructor
 * rejects null, and op_PointerDereference returns the raw pointer. Dispose(true) and
 * Dispose(false) both reach Release, which passes the pointer to Module1.evb with 1u and nulls the
 * field, so repeated disposal is harmless.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;

internal class GraphBuilderHandle : CriticalFinalizerObject, IDisposable
{
    private unsafe NativeValueType3* _ptr;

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
    public static unsafe NativeValueType3* op_PointerDereference(GraphBuilderHandle ptr)
    {
        NativeValueType3* result;
        result = ptr.op_Implicit();
        return result;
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

    private unsafe void Release()
    {
        if (_ptr != null)
        {
            NativeValueType3* pointer = _ptr;
            if (pointer != null)
            {
                Module1.evb(pointer, 1u);
            }

            _ptr = null;
        }
    }

    [SpecialName]
    private unsafe NativeValueType3* op_Implicit()
    {
        NativeValueType3* result;
        result = _ptr;
        return result;
    }

    public unsafe GraphBuilderHandle(NativeValueType3* ptr)
    {
        _ptr = ptr;
        if (ptr == null)
        {
            throw new ArgumentNullException("ptr");
        }
    }
}
