/*
 * Owns the graph-level native wrappers plus a helper object that holds the media event
 * subscribers, the synchronizing object and, for cleanup, a thread and a wait handle. Volume and
 * Mute together keep a remembered level separate from the level applied through SetVolumeCore.
 * Dispose(true) and Dispose(false) both route into the virtual Close, which derived classes extend
 * and which ends by disposing the helper. Events passed to OnMediaEvent reach the handlers stored
 * on the helper.
 */
using System;
using System.Threading;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace RokuonsanCore
{
	public unsafe abstract partial class GraphManagerBase : IDisposable
	{
		#region Private fields

		int _volume;
		bool _mute;

		co _graphBuilder;
		cq _mediaControl;
		cs _mediaEventEx;
		cr _mediaSeeking;
		ct _mediaPosition;
		cu _basicAudio;

		ThreadProcParam _threadProcParam;

		#endregion

		protected eh* GraphBuilder
		{
			get { return _graphBuilder.Ptr; }
		}

		protected ei* MediaControl
		{
			get { return _mediaControl.Ptr; }
		}

		protected ej* MediaSeeking
		{
			get { return _mediaSeeking.Ptr; }
		}

		protected ek* MediaEventEx
		{
			get { return _mediaEventEx.Ptr; }
		}

		protected el* MediaPosition
		{
			get { return _mediaPosition.Ptr; }
		}

		protected em* BasicAudio
		{
			get { return _basicAudio.Ptr; }
		}

		public ISynchronizeInvoke SynchronizingObject
		{
			get { return _threadProcParam.SynchronizingObject; }
			set { _threadProcParam.SynchronizingObject = value; }
		}

		public bool IsRunning
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (State == _FilterState.Running); }
		}

		public bool IsPaused
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (State == _FilterState.Paused); }
		}

		public bool IsStopped
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (State == _FilterState.Stopped); }
		}

		public bool Mute
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return _mute; }
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				// Muting applies 0 but leaves _volume alone, so unmuting can reapply it. With
				// Volume at 50, setting Mute to true sends 0, and setting it back to false sends
				// 50 again.
				if (value)
					SetVolumeCore(0);
				else
					SetVolumeCore(Volume);

				_mute = value;
			}
		}

		public int Volume
		{
			get { return _volume; }
			set
			{
				// While muted, a new level is only stored. For example, setting Volume to 70
				// during mute sends nothing, and the later unmute applies 70.
				if (!Mute)
					SetVolumeCore(value);

				_volume = value;
			}
		}

		public event MediaEventHandler MediaEvent
		{
			// Subscribers are kept in the helper's MediaEvent field rather than on this object, so
			// they are dropped once Close disposes the helper and sets it to null.
			add { _threadProcParam.MediaEvent = (MediaEventHandler)Delegate.Combine(_threadProcParam.MediaEvent, value); }
			remove { _threadProcParam.MediaEvent = (MediaEventHandler)Delegate.Remove(_threadProcParam.MediaEvent, value); }
		}

		public void OnMediaEvent(MediaEventArgs e)
		{
			// The helper is read into a local once because Close may set the field to null. After
			// Close, no handler is called.
			ThreadProcParam param = _threadProcParam;
			MediaEventHandler handler = (param != null) ? param.MediaEvent : null;
			if (handler != null)
				handler(e);
		}

		void DisposeManaged()
		{
			Close(true);
		}

		void DestructorDispose()
		{
			Close(false);
		}

		/// <summary>
		/// Managed wrappers are released only when disposing is true, but the helper is disposed in
		/// both paths. Each field is set to null, so a repeated Close does nothing for it.
		/// </summary>
		public virtual void Close([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				// Dispose managed resources.
				if (_graphBuilder != null)
				{
					_graphBuilder.Dispose();
					_graphBuilder = null;
				}
				if (_mediaControl != null)
				{
					_mediaControl.Dispose();
					_mediaControl = null;
				}
				if (_mediaEventEx != null)
				{
					_mediaEventEx.Dispose();
					_mediaEventEx = null;
				}
				if (_mediaSeeking != null)
				{
					_mediaSeeking.Dispose();
					_mediaSeeking = null;
				}
				if (_mediaPosition != null)
				{
					_mediaPosition.Dispose();
					_mediaPosition = null;
				}
				if (_basicAudio != null)
				{
					_basicAudio.Dispose();
					_basicAudio = null;
				}
			}
			// Release unmanaged resources.
			if (_threadProcParam != null)
			{
				_threadProcParam.Dispose();
				_threadProcParam = null;
			}
		}

		/// <summary>
		/// Both branches end in Close: the first passes disposing as true and the second passes
		/// false.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
		{
			if (disposing)
			{
				DisposeManaged();
			}
			else
			{
				DestructorDispose();
			}
		}

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		class ThreadProcParam : IDisposable
		{
			#region Private fields

			void* _mediaEvent = null;
			ISynchronizeInvoke _synchronizingObject;
			cs _mediaEventEx;
			Thread _thread;
			AutoResetEvent _waitHandle;

			#endregion

			public MediaEventHandler MediaEvent;

			public ISynchronizeInvoke SynchronizingObject
			{
				get { return _synchronizingObject; }
				set { _synchronizingObject = value; }
			}

			public ek* MediaEventEx
			{
				get { return _mediaEventEx.Ptr; }
			}

			void DestructorDispose()
			{
				// Set signals the wait handle, and then Join blocks until _thread has ended, so
				// the handle is disposed only after that thread has finished.
				if (_waitHandle != null)
				{
					_waitHandle.Set();
					_thread.Join();
					if (_waitHandle != null)
					{
						_waitHandle.Dispose();
						_waitHandle = null;
					}
				}
				if (_mediaEventEx != null)
				{
					_mediaEventEx.Dispose();
					_mediaEventEx = null;
				}
			}

			protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
			{
				// When disposing is false, nothing is released here.
				if (disposing)
				{
					DestructorDispose();
				}
			}

			#region IDisposable Members

			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}

			#endregion
		}
	}
}
