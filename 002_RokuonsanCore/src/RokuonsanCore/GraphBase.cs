using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32.SafeHandles;
using DorteRa.Core;

namespace RokuonsanCore
{
    public abstract partial class GraphBase : IDisposable
    {
        /// <summary>
        /// Wraps an existing native handle as a WaitHandle so the thread pool can wait on it.
        /// ownsHandle decides whether closing it also closes the native handle.
        /// </summary>
        private class MySafeWaitHandle : WaitHandle
        {
            /// <summary>
            /// If creating the SafeWaitHandle throws, the half-built wait handle is disposed before
            /// the exception propagates.
            /// </summary>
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
                    if (!flag)
                    {
                        base.Dispose(true);
                    }
                }
            }
        }

        /// <summary>
        /// These getters hand out raw interface pointers. After ReleaseInterfaces the handle fields
        /// are null, and the getters throw NullReferenceException.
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

        public class GraphException : CheckedException
        {
            /// <summary>
            /// Converts the HRESULT through Marshal.GetExceptionForHR and uses the result as the
            /// inner exception.
            /// </summary>
            public GraphException(int hr) : base(Marshal.GetExceptionForHR(hr))
            {
            }

            /// <summary>
            /// Treats the value as a Win32 error code wrapped in Win32Exception.
            /// </summary>
            public GraphException(uint err) : base(new Win32Exception((int)(err)))
            {
            }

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
        private int _volume;

        private bool _mute;

        private int _muteLevel;

        private ISynchronizeInvoke _synchronizingObject;

        private GraphBuilderHandle _graphBuilder;

        private MediaControlHandle _mediaControl;

        private MediaEventExHandle _mediaEventEx;

        private MediaSeekingHandle _mediaSeeking;

        private MediaPositionHandle _mediaPosition;

        private BasicAudioHandle _basicAudio;

        private object _mediaEventExLock;

        private GraphBase.MySafeWaitHandle _waitHandle;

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

        /// <summary>
        /// Accepts 0 to 100 inclusive and throws otherwise. Only a real change reaches the volume
        /// code.
        /// </summary>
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
                    // Assigning Volume to itself re-runs its setter, so the current volume is sent
                    // through SetVolumeCore again unless muted.
                    Volume = Volume;
                }
            }
        }

        /// <summary>
        /// Muting sends 0 to SetVolumeCore but leaves _volume alone, so unmuting restores the
        /// stored level.
        /// </summary>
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
                    SetVolumeCore(Volume);
                }

                // The flag is written after SetVolumeCore. If that call throws, Mute keeps its old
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
            // While muted, the value is only stored and is applied when Mute is set to false.
            set
            {
                if (Mute == false)
                {
                    SetVolumeCore(value);
                }

                _volume = value;
            }
        }

        /// <summary>
        /// Add and remove are synchronized on the instance, so concurrent subscriptions do not lose
        /// handlers.
        /// </summary>
        public event MediaEventHandler MediaEvent
        {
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
            // The handler is copied to a local first, so a concurrent remove cannot null it
            // between the check and the call.
            handler = _mediaEvent;
            if (handler != null)
            {
                handler.Invoke(e);
            }
        }

        /// <summary>
        /// Under _mediaEventExLock, the wait registration is cancelled before the event interface
        /// handle is disposed.
        /// </summary>
        private void ReleaseInterfaces()
        {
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

            // The remaining handles are disposed outside the lock. Each field is nulled, so a
            // second call skips it.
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

        /// <summary>
        /// True only for State_Running. Every other state from GetState gives false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetIsRunning()
        {
            int state;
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

        /// <summary>
        /// True only for State_Paused.
        /// </summary>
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

        /// <summary>
        /// True only for State_Stopped.
        /// </summary>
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
            // A timeout of -1 waits without limit, and executeOnlyOnce true means
            // GraphEventCallback fires once per registration. Register again to receive the next
            // signal.
            _registeredWaitHandle = ThreadPool.RegisterWaitForSingleObject(_waitHandle, new WaitOrTimerCallback(GraphEventCallback), null, -1, true);
        }

        /// <summary>
        /// Interfaces are released only on the disposing path.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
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
