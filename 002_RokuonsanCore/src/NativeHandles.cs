/*
 * Wraps raw native pointers in eight disposable handle classes, one per pointer type, and gives
 * each pointer a single release point. Every class follows the same pattern. The constructor
 * stores a non-null pointer. The static op_PointerDereference hands the stored pointer to callers
 * without giving up ownership. Release passes the pointer with 1u to a Module1 function specific
 * to that class and then nulls the field. Dispose and the finalizer both reach Release, so
 * whichever runs first does the work and later calls find a null pointer and do nothing.
 */
using System;
using System.Runtime.ConstrainedExecution;

/// <summary>
/// Deriving from CriticalFinalizerObject makes the runtime treat the finalizer as critical, so the
/// native reference is still passed to Module1.evh if the owner never calls Dispose.
/// </summary>
internal class CaptureGraphBuilderHandle : CriticalFinalizerObject, IDisposable
{
    /// <summary>
    /// Holds the only copy this handle releases; it becomes null once Release has run, and every
    /// later read through op_PointerDereference then returns null.
    /// </summary>
    private unsafe NativeValueType5* _ptr;

    public unsafe CaptureGraphBuilderHandle(NativeValueType5* ptr)
    {
        _ptr = ptr;
        // The field is assigned before the check, but a constructor that throws still leaves an
        // object the runtime will finalize; with a null pointer its Release is a no-op, so nothing
        // is passed to the native side.
        if (ptr == null)
        {
            throw new ArgumentNullException("ptr");
        }
    }

    /// <summary>
    /// Runs only when Dispose was never called, because Dispose suppresses finalization.
    /// </summary>
    ~CaptureGraphBuilderHandle()
    {
        Dispose(false);
    }

    /// <summary>
    /// Returns the pointer still owned by the handle, so a caller must not keep it past Dispose;
    /// passing a null handle throws NullReferenceException at the GetPointer call.
    /// </summary>
    public static unsafe NativeValueType5* op_PointerDereference(CaptureGraphBuilderHandle ptr)
    {
        return ptr.GetPointer();
    }

    private unsafe NativeValueType5* GetPointer()
    {
        return _ptr;
    }

    /// <summary>
    /// The null test makes release happen at most once per handle, however many times Dispose or
    /// the finalizer reach this method.
    /// </summary>
    private unsafe void Release()
    {
        if (_ptr != null)
        {
            Module1.evh(_ptr, 1u);
            // Clearing the field after the native call keeps a second Dispose from passing the
            // same pointer again.
            _ptr = null;
        }
    }

    /// <summary>
    /// The disposing flag is ignored: explicit disposal and finalization both release the pointer
    /// the same way.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        Release();
    }

    public void Dispose()
    {
        Dispose(true);
        // Suppresses the finalizer after the pointer is already released, so a disposed handle
        // does no work at collection time.
        GC.SuppressFinalize(this);
    }
}

/// <summary>
/// Same ownership pattern as CaptureGraphBuilderHandle, releasing its pointer through Module1.evi.
/// </summary>
internal class PinHandle : CriticalFinalizerObject, IDisposable
{
    private unsafe NativeValueType6* _ptr;

    public unsafe PinHandle(NativeValueType6* ptr)
    {
        _ptr = ptr;
        if (ptr == null)
        {
            throw new ArgumentNullException("ptr");
        }
    }

    ~PinHandle()
    {
        Dispose(false);
    }

    public static unsafe NativeValueType6* op_PointerDereference(PinHandle ptr)
    {
        return ptr.GetPointer();
    }

    private unsafe NativeValueType6* GetPointer()
    {
        return _ptr;
    }

    private unsafe void Release()
    {
        if (_ptr != null)
        {
            Module1.evi(_ptr, 1u);
            _ptr = null;
        }
    }

    protected virtual void Dispose(bool disposing)
    {
        Release();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}

/// <summary>
/// Same pattern, releasing through Module1.evj; CaptureGraphBase can create two of these over the
/// same device tuner, and each releases its own reference.
/// </summary>
internal class TVTunerHandle : CriticalFinalizerObject, IDisposable
{
    private unsafe NativeValueType7* _ptr;

    public unsafe TVTunerHandle(NativeValueType7* ptr)
    {
        _ptr = ptr;
        if (ptr == null)
        {
            throw new ArgumentNullException("ptr");
        }
    }

    ~TVTunerHandle()
    {
        Dispose(false);
    }

    public static unsafe NativeValueType7* op_PointerDereference(TVTunerHandle ptr)
    {
        return ptr.GetPointer();
    }

    private unsafe NativeValueType7* GetPointer()
    {
        return _ptr;
    }

    private unsafe void Release()
    {
        if (_ptr != null)
        {
            Module1.evj(_ptr, 1u);
            _ptr = null;
        }
    }

    protected virtual void Dispose(bool disposing)
    {
        Release();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}

/// <summary>
/// Same pattern, releasing through Module1.evk; CaptureGraphBase uses it for the capture filter,
/// the InfTee and the audio renderer, and Recorder uses it for its file output filter.
/// </summary>
internal class CaptureFilterHandle : CriticalFinalizerObject, IDisposable
{
    private unsafe NativeValueType8* _ptr;

    public unsafe CaptureFilterHandle(NativeValueType8* ptr)
    {
        _ptr = ptr;
        if (ptr == null)
        {
            throw new ArgumentNullException("ptr");
        }
    }

    ~CaptureFilterHandle()
    {
        Dispose(false);
    }

    public static unsafe NativeValueType8* op_PointerDereference(CaptureFilterHandle ptr)
    {
        return ptr.GetPointer();
    }

    private unsafe NativeValueType8* GetPointer()
    {
        return _ptr;
    }

    private unsafe void Release()
    {
        if (_ptr != null)
        {
            Module1.evk(_ptr, 1u);
            _ptr = null;
        }
    }

    protected virtual void Dispose(bool disposing)
    {
        Release();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}

/// <summary>
/// Same pattern, releasing through Module1.evl.
/// </summary>
internal class TVAudioHandle : CriticalFinalizerObject, IDisposable
{
    private unsafe NativeValueType9* _ptr;

    public unsafe TVAudioHandle(NativeValueType9* ptr)
    {
        _ptr = ptr;
        if (ptr == null)
        {
            throw new ArgumentNullException("ptr");
        }
    }

    ~TVAudioHandle()
    {
        Dispose(false);
    }

    public static unsafe NativeValueType9* op_PointerDereference(TVAudioHandle ptr)
    {
        return ptr.GetPointer();
    }

    private unsafe NativeValueType9* GetPointer()
    {
        return _ptr;
    }

    private unsafe void Release()
    {
        if (_ptr != null)
        {
            Module1.evl(_ptr, 1u);
            _ptr = null;
        }
    }

    protected virtual void Dispose(bool disposing)
    {
        Release();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}

/// <summary>
/// Same pattern, releasing through Module1.evm.
/// </summary>
internal class CrossbarHandle : CriticalFinalizerObject, IDisposable
{
    private unsafe NativeValueType10* _ptr;

    public unsafe CrossbarHandle(NativeValueType10* ptr)
    {
        _ptr = ptr;
        if (ptr == null)
        {
            throw new ArgumentNullException("ptr");
        }
    }

    ~CrossbarHandle()
    {
        Dispose(false);
    }

    public static unsafe NativeValueType10* op_PointerDereference(CrossbarHandle ptr)
    {
        return ptr.GetPointer();
    }

    private unsafe NativeValueType10* GetPointer()
    {
        return _ptr;
    }

    private unsafe void Release()
    {
        if (_ptr != null)
        {
            Module1.evm(_ptr, 1u);
            _ptr = null;
        }
    }

    protected virtual void Dispose(bool disposing)
    {
        Release();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}

/// <summary>
/// Same pattern, releasing through Module1.evn, with op_MemberSelection as an extra instance
/// accessor.
/// </summary>
internal class AudioInputMixerHandle : CriticalFinalizerObject, IDisposable
{
    private unsafe NativeValueType4* _ptr;

    public unsafe AudioInputMixerHandle(NativeValueType4* ptr)
    {
        _ptr = ptr;
        if (ptr == null)
        {
            throw new ArgumentNullException("ptr");
        }
    }

    ~AudioInputMixerHandle()
    {
        Dispose(false);
    }

    /// <summary>
    /// Returns the same pointer as op_PointerDereference and follows the same lifetime rule: it is
    /// null after Dispose.
    /// </summary>
    public unsafe NativeValueType4* op_MemberSelection()
    {
        return _ptr;
    }

    public static unsafe NativeValueType4* op_PointerDereference(AudioInputMixerHandle ptr)
    {
        return ptr.GetPointer();
    }

    private unsafe NativeValueType4* GetPointer()
    {
        return _ptr;
    }

    private unsafe void Release()
    {
        if (_ptr != null)
        {
            Module1.evn(_ptr, 1u);
            _ptr = null;
        }
    }

    protected virtual void Dispose(bool disposing)
    {
        Release();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}

/// <summary>
/// Same pattern for an ISampleGrabber pointer, releasing through Module1.evo.
/// </summary>
internal class SampleGrabberHandle : CriticalFinalizerObject, IDisposable
{
    private unsafe ISampleGrabber* _ptr;

    public unsafe SampleGrabberHandle(ISampleGrabber* ptr)
    {
        _ptr = ptr;
        if (ptr == null)
        {
            throw new ArgumentNullException("ptr");
        }
    }

    ~SampleGrabberHandle()
    {
        Dispose(false);
    }

    public static unsafe ISampleGrabber* op_PointerDereference(SampleGrabberHandle ptr)
    {
        return ptr.GetPointer();
    }

    private unsafe ISampleGrabber* GetPointer()
    {
        return _ptr;
    }

    private unsafe void Release()
    {
        if (_ptr != null)
        {
            Module1.evo(_ptr, 1u);
            _ptr = null;
        }
    }

    protected virtual void Dispose(bool disposing)
    {
        Release();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
