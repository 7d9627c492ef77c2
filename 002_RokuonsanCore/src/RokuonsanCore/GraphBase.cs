/*
 * Base for graphs built on one filter-graph object. The constructor creates that object, wraps it
 * in six handles (builder, control, events, seeking, position, audio) and registers the graph's
 * event handle with the thread pool. GraphEventCallback then drains events and raises MediaEvent,
 * re-registering itself after each signal. _mediaEventExLock ties that callback to
 * ReleaseInterfaces, so events stop before the event interface goes. Volume, Mute and MuteLevel
 * share _volume, _mute and _muteLevel, and all three send levels through SetVolumeCore.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32.SafeHandles;
using DorteRa.Core;
using System.Collections.Generic;
using MediaHostStub;

namespace RokuonsanCore
{
    public abstract partial class GraphBase : IDisposable
    {
        /// <summary>
        /// Lets a raw OS event handle be passed to ThreadPool.RegisterWaitForSingleObject, which
        /// accepts only a WaitHandle.
        /// </summary>
        private class MySafeWaitHandle : WaitHandle
        {
            public MySafeWaitHandle(IntPtr existingHandle, [MarshalAs(UnmanagedType.U1)] bool ownsHandle)
            {
                bool flag = false;
                try
                {
                    base.SafeWaitHandle = new SafeWaitHandle(existingHandle, ownsHandle);
                    flag = true;
                }
                finally
                {
                    // If building the SafeWaitHandle throws, the partly built WaitHandle is
                    // disposed before the exception leaves.
                    if (!flag)
                    {
                        base.Dispose(true);
                    }
                }
            }
        }

        /// <summary>
        /// These getters return raw pointers held by the handle fields. Once ReleaseInterfaces has
        /// nulled a field, its getter throws NullReferenceException, because op_PointerDereference
        /// calls a method on the null handle.
        /// </summary>
        protected unsafe NativeValueType3* GraphBuilder
        {
            get
            {
                NativeValueType3* graphBuilder;
                graphBuilder = GraphBuilderHandle.op_PointerDereference(_graphBuilder);
                return graphBuilder;
            }
        }

        protected unsafe IMediaControl* MediaControl
        {
            get
            {
                IMediaControl* mediaControl;
                mediaControl = MediaControlHandle.op_PointerDereference(_mediaControl);
                return mediaControl;
            }
        }

        protected unsafe IMediaSeeking* MediaSeeking
        {
            get
            {
                IMediaSeeking* mediaSeeking;
                mediaSeeking = MediaSeekingHandle.op_PointerDereference(_mediaSeeking);
                return mediaSeeking;
            }
        }

        protected unsafe IMediaEventEx* MediaEventEx
        {
            get
            {
                IMediaEventEx* mediaEventEx;
                mediaEventEx = MediaEventExHandle.op_PointerDereference(_mediaEventEx);
                return mediaEventEx;
            }
        }

        protected unsafe IMediaPosition* MediaPosition
        {
            get
            {
                IMediaPosition* mediaPosition;
                mediaPosition = MediaPositionHandle.op_PointerDereference(_mediaPosition);
                return mediaPosition;
            }
        }

        protected unsafe IBasicAudio* BasicAudio
        {
            get
            {
                IBasicAudio* basicAudio;
                basicAudio = BasicAudioHandle.op_PointerDereference(_basicAudio);
                return basicAudio;
            }
        }

        /// <summary>
        /// Exception type for graph failures. The int form builds its inner exception from an
        /// HRESULT via Marshal.GetExceptionForHR; the uint form builds it from a Win32 error code
        /// via Win32Exception.
        /// </summary>
        public class GraphException : CheckedException
        {
            public GraphException(int hr) : base(Marshal.GetExceptionForHR(hr))
            {
            }

            public GraphException(uint err) : base(new Win32Exception((int)(err)))
            {
            }

            /// <summary>
            /// innerException must not be null, because its Message is appended after a CRLF.
            /// </summary>
            public GraphException(string message, Exception innerException) : base(message + "\r\n" + innerException.Message, innerException)
            {
            }

            public GraphException(Exception innerException) : base(innerException)
            {
            }

            public GraphException(string message) : base(message)
            {
            }
        }
        /// <summary>
        /// The requested level, with 100 as full in SetVolumeCore's formula. It is not
        /// range-checked and is kept while muted.
        /// </summary>
        private int _volume;

        private bool _mute;

        /// <summary>
        /// Hundredths of a dB removed per volume step below 100; the setter limits it to 0 through
        /// 100.
        /// </summary>
        private int _muteLevel;

        private ISynchronizeInvoke _synchronizingObject;

        private GraphBuilderHandle _graphBuilder;

        private MediaControlHandle _mediaControl;

        private MediaEventExHandle _mediaEventEx;

        private MediaSeekingHandle _mediaSeeking;

        private MediaPositionHandle _mediaPosition;

        private BasicAudioHandle _basicAudio;

        /// <summary>
        /// Guards _mediaEventEx and _registeredWaitHandle between the thread-pool callback and
        /// ReleaseInterfaces.
        /// </summary>
        private object _mediaEventExLock;

        private GraphBase.MySafeWaitHandle _waitHandle;

        /// <summary>
        /// The current thread-pool registration, replaced each time UpdateEvent runs.
        /// </summary>
        private RegisteredWaitHandle _registeredWaitHandle;

        private MediaEventHandler _mediaEvent;

        public ISynchronizeInvoke SynchronizingObject
        {
            get
            {
                ISynchronizeInvoke synchronizingObject;
                synchronizingObject = _synchronizingObject;
                return synchronizingObject;
            }
            set
            {
                _synchronizingObject = value;
            }
        }

        public int MuteLevel
        {
            get
            {
                int muteLevel;
                muteLevel = _muteLevel;
                return muteLevel;
            }
            set
            {
                if (value < 0 || value > 100)
                {
                    throw new ArgumentOutOfRangeException("value");
                }

                if (_muteLevel != value)
                {
                    _muteLevel = value;
                    // Re-sends the stored volume so the new step size takes effect at once. While
                    // muted, the Volume setter skips SetVolumeCore and the new level applies on
                    // unmute.
                    Volume = Volume;
                }
            }
        }

        public bool Mute
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                bool mute;
                mute = _mute;
                return mute;
            }
            set
            {
                if (value)
                {
                    SetVolumeCore(0);
                }
                else
                {
                    // Unmuting sends the stored Volume, which may have changed while muted.
                    SetVolumeCore(Volume);
                }

                // Written after the call, so if SetVolumeCore throws, the flag keeps its old
                // value.
                _mute = value;
            }
        }

        public int Volume
        {
            get
            {
                int volume;
                volume = _volume;
                return volume;
            }
            set
            {
                // While muted, only the stored value changes and Mute = false sends it later. If
                // SetVolumeCore throws, _volume keeps its previous value.
                if (Mute == false)
                {
                    SetVolumeCore(value);
                }

                _volume = value;
            }
        }

        public event MediaEventHandler MediaEvent
        {
            // The synchronized add and remove both lock on this, so concurrent subscriptions do
            // not drop each other's delegates.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _mediaEvent = (MediaEventHandler)Delegate.Combine(_mediaEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _mediaEvent = (MediaEventHandler)Delegate.Remove(_mediaEvent, value);
            }
        }

        [SpecialName]
        protected void raise_MediaEvent(MediaEventArgs e)
        {
            MediaEventHandler handler;
            // Copied to a local so a removal on another thread between the null check and Invoke
            // cannot leave a null delegate to call.
            handler = _mediaEvent;
            if (handler != null)
            {
                handler.Invoke(e);
            }
        }

        private void ReleaseInterfaces()
        {
            // Unregistering and disposing the event interface under the callback's lock means a
            // callback in progress finishes first. A later callback then sees null and returns,
            // which matters because Unregister(null) does not wait for one already queued.
            lock (_mediaEventExLock)
            {
                if (_registeredWaitHandle != null)
                {
                    _registeredWaitHandle.Unregister(null);
                    _registeredWaitHandle = null;
                }

                if (_mediaEventEx != null)
                {
                    System.IDisposable disposable = (System.IDisposable)(_mediaEventEx);

                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }

                    _mediaEventEx = null;
                }
            }

            // Each remaining handle is disposed and its field nulled, so calling Dispose twice
            // does nothing the second time.
            if (_graphBuilder != null)
            {
                IDisposable disposable = (IDisposable)(_graphBuilder);

                if (disposable != null)
                {
                    disposable.Dispose();
                }

                _graphBuilder = null;
            }

            if (_mediaControl != null)
            {
                IDisposable disposable = (IDisposable)(_mediaControl);

                if (disposable != null)
                {
                    disposable.Dispose();
                }

                _mediaControl = null;
            }

            if (_mediaSeeking != null)
            {
                IDisposable disposable = (IDisposable)(_mediaSeeking);

                if (disposable != null)
                {
                    disposable.Dispose();
                }

                _mediaSeeking = null;
            }

            if (_mediaPosition != null)
            {
                IDisposable disposable = (IDisposable)(_mediaPosition);

                if (disposable != null)
                {
                    disposable.Dispose();
                }

                _mediaPosition = null;
            }

            if (_basicAudio != null)
            {
                IDisposable disposable = (IDisposable)(_basicAudio);

                if (disposable != null)
                {
                    disposable.Dispose();
                }

                _basicAudio = null;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetIsRunning()
        {
            int state;
            // Each of these three methods calls GetState once and tests for one state, so at most
            // one of them can be true for a given state.
            if (GetState() == _FilterState.State_Running)
            {
                state = 1;
            }
            else
            {
                state = 0;
            }

            bool result;
            result = state != 0;
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetIsPaused()
        {
            int state;
            if (GetState() == _FilterState.State_Paused)
            {
                state = 1;
            }
            else
            {
                state = 0;
            }

            bool result;
            result = state != 0;
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetIsStopped()
        {
            int state;
            if (GetState() == _FilterState.State_Stopped)
            {
                state = 1;
            }
            else
            {
                state = 0;
            }

            bool result;
            result = state != 0;
            return result;
        }

        private void OnMediaEvent(MediaEventArgs e)
        {
            raise_MediaEvent(e);
        }

        private void UpdateEvent()
        {
            // executeOnlyOnce is true and the timeout of -1 is infinite. Each signal runs
            // GraphEventCallback once, with timedOut false, and the callback must call UpdateEvent
            // again to hear the next signal.
            _registeredWaitHandle = ThreadPool.RegisterWaitForSingleObject(_waitHandle, new WaitOrTimerCallback(GraphEventCallback), null, -1, true);
        }

        /// <summary>
        /// Creates the filter graph manager and takes its control, seeking, position, event and
        /// audio interfaces; graph events are then waited for on the thread pool.
        /// </summary>
        protected unsafe GraphBase()
        {
            // Created before the try because ReleaseInterfaces, reached from the catch, locks on
            // it.
            _mediaEventExLock = new object();
            // Same default as ProfileSetting.MuteLevel; capture graphs take the profile's value.
            _muteLevel = 21;
            try
            {
                // CoCreateInstance(CLSID_FilterGraph) and QueryInterface for each interface
                object graph = FilterFactory.Create(FilterFactory.CLSID_FilterGraph);
                // All six handles wrap the same graph object, so ComCookie.Get<FilterGraph> on any
                // of their pointers returns that one object.
                _graphBuilder = new GraphBuilderHandle(ComCookie.Wrap<NativeValueType3>(graph));
                _mediaControl = new MediaControlHandle(ComCookie.Wrap<IMediaControl>(graph));
                _mediaEventEx = new MediaEventExHandle(ComCookie.Wrap<IMediaEventEx>(graph));
                _mediaSeeking = new MediaSeekingHandle(ComCookie.Wrap<IMediaSeeking>(graph));
                _mediaPosition = new MediaPositionHandle(ComCookie.Wrap<IMediaPosition>(graph));
                _basicAudio = new BasicAudioHandle(ComCookie.Wrap<IBasicAudio>(graph));
                // IMediaEventEx::GetEventHandle; the graph owns the handle, so ownsHandle is false.
                _waitHandle = new GraphBase.MySafeWaitHandle(ComCookie.Get<FilterGraph>(MediaEventEx).EventHandle.SafeWaitHandle.DangerousGetHandle(), false);
                // Registered last, so by the time a callback can run every handle is already set.
                UpdateEvent();
            }
            catch (Exception exception)
            {
                // Handles not yet created are still null and are skipped. Any failure therefore
                // releases only what exists, then surfaces as GraphException.
                ReleaseInterfaces();
                throw ToGraphException(exception);
            }
        }

        /// <summary>
        /// The graph object behind the raw interface pointers.
        /// </summary>
        protected unsafe FilterGraph Graph
        {
            get
            {
                return ComCookie.Get<FilterGraph>(GraphBuilder);
            }
        }

        /// <summary>
        /// A COM error keeps its HRESULT; anything else becomes the inner exception.
        /// </summary>
        protected static GraphException ToGraphException(Exception exception)
        {
            // An existing GraphException is returned unchanged, so nested catches, such as
            // Player's around AddAudioRenderer, do not wrap it twice.
            if (exception is GraphException)
            {
                return (GraphException)exception;
            }

            if (exception is COMException)
            {
                return new GraphException(((COMException)exception).ErrorCode);
            }

            // For a non-COM exception the message ends up as its Message twice, joined by CRLF,
            // with the exception kept as inner.
            return new GraphException(exception.Message, exception);
        }

        /// <summary>
        /// Adds the audio renderer named by outputDevice, or the first one when it is empty or
        /// unknown.
        /// </summary>
        private protected unsafe CaptureFilterHandle AddAudioRenderer(string outputDevice)
        {
            List<DeviceEntry> renderers = DeviceCatalog.GetDevices(DeviceCatalog.AudioRendererCategory);
            // The first catalog entry whose friendly name or display name equals outputDevice
            // wins. With two renderers, the second one's name picks it, while an unmatched name
            // falls back to the first.
            DeviceEntry entry = renderers.Find(delegate (DeviceEntry e) { return e.Name == outputDevice || e.DisplayName == outputDevice; });
            if (entry == null)
            {
                if (renderers.Count == 0)
                {
                    throw new GraphException("オーディオ レンダラがありません。");
                }

                entry = renderers[0];
            }

            Filter renderer = DeviceCatalog.CreateFilter(entry);
            Graph.AddFilter(renderer, entry.Name);
            // The filter is already in the graph. The returned handle belongs to the caller;
            // Player keeps it as _renderer and disposes it in ReleasePlayerFilters.
            return new CaptureFilterHandle(ComCookie.Wrap<NativeValueType8>(renderer));
        }

        public unsafe void Start()
        {
            try
            {
                // Any failure, COM or otherwise, leaves as GraphException through
                // ToGraphException.
                ComCookie.Get<FilterGraph>(MediaControl).Run();
            }
            catch (Exception exception)
            {
                throw ToGraphException(exception);
            }
        }

        public unsafe void Stop()
        {
            try
            {
                ComCookie.Get<FilterGraph>(MediaControl).Stop();
            }
            catch (Exception exception)
            {
                throw ToGraphException(exception);
            }
        }

        public unsafe _FilterState GetState()
        {
            // Unlike Start and Stop, failures here are not converted, so they reach the GetIs
            // methods unchanged.
            return ComCookie.Get<FilterGraph>(MediaControl).State;
        }

        /// <summary>
        /// Stream time of the graph as a TimeSpan.
        /// </summary>
        public ValueType GetGraphTime()
        {
            return Graph.GetTime();
        }

        /// <summary>
        /// Writes the graph to path. The stand-in host writes a text list of filters and
        /// connections, not a GRF storage.
        /// </summary>
        public void SaveGraph(string path)
        {
            try
            {
                Graph.Save(path);
            }
            catch (Exception exception)
            {
                throw ToGraphException(exception);
            }
        }

        /// <summary>
        /// 0 is silence; otherwise each step below 100 lowers the level by MuteLevel hundredths of
        /// a dB, so volume 0+ sits MuteLevel dB below full (IBasicAudio units, -10000 to 0).
        /// </summary>
        private unsafe void SetVolumeCore(int volume)
        {
            try
            {
                // Example: Volume 50 with MuteLevel 21 gives -(100-50)*21 = -1050, which is -10.5
                // dB. Volume 100 gives 0, and any value of 0 or less gives -10000.
                ComCookie.Get<FilterGraph>(BasicAudio).Volume = (volume <= 0) ? -10000 : -(100 - volume) * _muteLevel;
            }
            catch (Exception exception)
            {
                throw ToGraphException(exception);
            }
        }

        /// <summary>
        /// Drains the graph's event queue and raises MediaEvent for each, through the
        /// synchronizing object when one is set, then waits for the next signal.
        /// </summary>
        private unsafe void GraphEventCallback(object state, bool timedOut)
        {
            // The same lock as ReleaseInterfaces, so the event interface cannot be released while
            // events are being read.
            lock (_mediaEventExLock)
            {
                if (_mediaEventEx == null)
                {
                    return;
                }

                FilterGraph graph = ComCookie.Get<FilterGraph>(MediaEventEx);
                int code, param1, param2;
                // Loops until GetEvent reports no more events, so one signal can deliver several
                // events, each raised in order.
                while (graph.GetEvent(out code, out param1, out param2))
                {
                    MediaEventArgs e = new MediaEventArgs(code, param1, param2);
                    ISynchronizeInvoke synchronizingObject = _synchronizingObject;
                    // When the object needs marshalling, the event is posted with BeginInvoke and
                    // runs later on that thread, outside this lock. Otherwise it runs here on the
                    // pool thread with the lock held, and Monitor lets a handler that calls
                    // Dispose on this thread re-enter ReleaseInterfaces.
                    if (synchronizingObject != null && synchronizingObject.InvokeRequired)
                    {
                        synchronizingObject.BeginInvoke(new MediaEventHandler(OnMediaEvent), new object[] { e });
                    }
                    else
                    {
                        OnMediaEvent(e);
                    }
                }

                // A handler may have released the graph.
                if (_mediaEventEx != null)
                {
                    // Re-arms the wait for the next signal; skipped once the graph is released,
                    // which ends the callbacks.
                    UpdateEvent();
                }
            }
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only the disposing path releases the handles; Dispose(false) does nothing.
            if (disposing)
            {
                ReleaseInterfaces();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
