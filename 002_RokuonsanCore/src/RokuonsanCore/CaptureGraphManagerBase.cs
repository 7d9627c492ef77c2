/*
 * Extends the graph base with capture-side state: a display name, a tuner, a preview flag and a
 * set of native wrapper fields, two of which are exposed as pointers through their Ptr property.
 * Stereo and Language read and rewrite the TVAudioMode bit flags, and each changes only its own
 * group of bits. Close releases the tuner and every wrapper field, then hands control to the base
 * Close, which releases the graph-level objects.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace RokuonsanCore
{
	public unsafe abstract partial class CaptureGraphManagerBase : GraphManagerBase
	{
		string _displayName;

		cv _captureGraphBuilder2;
		cx _captureFilter;
		cn _tvTuner;
		cw _streamConfig;
		cy _tvAudio;
		cz _crossbar;
		cz _crossbar2;
		da _audioInputMixer;
		cx _soundRender;
		cx _infTee;

		protected ITuner _tuner;
		protected bool _previewPinPreview;

		protected en* CaptureGraphBuilder2
		{
			get { return _captureGraphBuilder2.Ptr; }
		}

		protected string DisplayName
		{
			get { return _displayName; }
		}

		public ITuner Tuner
		{
			get { return _tuner; }
		}

		public bool PreviewPinPreview
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return _previewPinPreview; }
		}

		public ep* CaptureFilter
		{
			get { return _captureFilter.Ptr; }
		}

		public bool Stereo
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (TVAudioMode & AudioMode.STEREO) == AudioMode.STEREO; }
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				AudioMode audioMode = TVAudioMode;

				// Only the bits under AudioMode.LANG are kept from the current mode, and then
				// STEREO or MONO is ORed in, so switching between stereo and mono leaves the
				// language bits as they were.
				if (value)
					TVAudioMode = (audioMode & AudioMode.LANG) | AudioMode.STEREO;
				else
					TVAudioMode = (audioMode & AudioMode.LANG) | AudioMode.MONO;
			}
		}

		public int Language
		{
			get
			{
				AudioMode audioMode = TVAudioMode;

				// Masks down to the three language flags. Only a single flag maps to 0, 1 or 2, so
				// no flag at all, or a combination such as LANG_A with LANG_B, falls through to
				// -1.
				switch (audioMode & (AudioMode.LANG_A | AudioMode.LANG_B | AudioMode.LANG_C))
				{
					case AudioMode.LANG_A:
						return 0;

					case AudioMode.LANG_B:
						return 1;

					case AudioMode.LANG_C:
						return 2;
				}

				return -1;
			}
			set
			{
				AudioMode audioMode = TVAudioMode;
				// Values other than 0, 1 or 2 match no case and leave TVAudioMode unchanged. Valid
				// values keep the MODE bits and replace the language with the chosen one.
				switch (value)
				{
					case 0:
						TVAudioMode = (audioMode & AudioMode.MODE) | AudioMode.LANG_A;
						break;
					case 1:
						TVAudioMode = (audioMode & AudioMode.MODE) | AudioMode.LANG_B;
						break;
					case 2:
						TVAudioMode = (audioMode & AudioMode.MODE) | AudioMode.LANG_C;
						break;
				}
			}
		}

		public override void Close([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Only an explicit dispose releases the tuner and the wrappers, and base.Close runs in
			// both cases. The tuner is disposed only if it implements IDisposable, and each field
			// is set to null so that a second Close skips it.
			if (disposing)
			{
				// Dispose managed resources.
				if (_tuner != null)
				{
					IDisposable disposable = _tuner as IDisposable;
					if (disposable != null)
						disposable.Dispose();
					_tuner = null;
				}
				if (_tvTuner != null)
				{
					_tvTuner.Dispose();
					_tvTuner = null;
				}
				if (_streamConfig != null)
				{
					_streamConfig.Dispose();
					_streamConfig = null;
				}
				if (_tvAudio != null)
				{
					_tvAudio.Dispose();
					_tvAudio = null;
				}
				if (_crossbar != null)
				{
					_crossbar.Dispose();
					_crossbar = null;
				}
				if (_crossbar2 != null)
				{
					_crossbar2.Dispose();
					_crossbar2 = null;
				}
				if (_audioInputMixer != null)
				{
					_audioInputMixer.Dispose();
					_audioInputMixer = null;
				}
				if (_captureFilter != null)
				{
					_captureFilter.Dispose();
					_captureFilter = null;
				}
				if (_captureGraphBuilder2 != null)
				{
					_captureGraphBuilder2.Dispose();
					_captureGraphBuilder2 = null;
				}
				if (_infTee != null)
				{
					_infTee.Dispose();
					_infTee = null;
				}
				if (_soundRender != null)
				{
					_soundRender.Dispose();
					_soundRender = null;
				}
			}
			// Release unmanaged resources.
			base.Close(disposing);
		}

	}
}
