// Stand-in for the Windows SDK / DirectShow / strmbase / LAME native type declarations that the
// decompiled C++/CLI code names (COM interfaces, CComPtr<T> template instances, Win32 structs).
// None of their fields are touched by the program: each is an opaque struct, and a pointer to one
// names a stand-in object of the media host (see ComCookie.cs), so the program's handle classes and
// pointer-typed signatures stay as they were.
using System.Runtime.InteropServices;

// CComPtr<T> の実体
public struct NativeValueType1 { }  // CComPtr<IMoniker>
public struct NativeValueType2 { }  // プロパティページの対象
public struct NativeValueType3 { }  // CComPtr<IGraphBuilder>
public struct NativeValueType4 { }  // CComPtr<IAMAudioInputMixer>
public struct NativeValueType5 { }  // CComPtr<ICaptureGraphBuilder2>
public struct NativeValueType6 { }  // CComPtr<IPin>
public struct NativeValueType7 { }  // CComPtr<IAMTVTuner>
public struct NativeValueType8 { }  // CComPtr<IBaseFilter>
public struct NativeValueType9 { }  // CComPtr<IAMTVAudio>
public struct NativeValueType10 { } // CComPtr<IAMCrossbar>

// COM
public struct IUnknown { }
public struct _GUID { }
public struct IBindCtx { }
public struct IMoniker { }
public struct IStorage { }
public struct tagVARIANT { }

// DirectShow
public struct IMediaControl { }
public struct IMediaSeeking { }
public struct IMediaPosition { }
public struct IBasicAudio { }
public struct IMediaEventEx { }
public struct ISampleGrabber { }
public struct _AMMediaType { }
public struct CMediaType { }
public struct tWAVEFORMATEX { }
public enum _PinDirection { PINDIR_INPUT = 0, PINDIR_OUTPUT = 1 }
public enum _FilterState { State_Stopped = 0, State_Paused = 1, State_Running = 2 }

// 本体に組み込まれていたネイティブクラス (レベルメーター, LAME)
public struct CSampleLevelGrabberCB
{
    public struct Peak { }
}
public struct CLameEncoderFactory { }
public struct CLameEncoder
{
    // lame.h の MPEG_mode と同じ値
    public enum StereoMode { Stereo = 0, JointStereo = 1, DualChannel = 2, Mono = 3 }
}
public struct BE_VERSION { }

// Win32
public struct HWND__ { }
public struct _SECURITY_ATTRIBUTES { }
public struct _STARTUPINFOW { }
public struct _PROCESS_INFORMATION { }
public struct _OVERLAPPED { }
public struct _TOKEN_PRIVILEGES { }
public struct _LUID { }
public struct _HIDD_ATTRIBUTES { }
public struct _SP_DEVINFO_DATA { }
public struct _SP_DEVICE_INTERFACE_DATA { }
public struct _SP_DEVICE_INTERFACE_DETAIL_DATA_W { }
public struct HACMDRIVER__ { }
public struct tACMFORMATTAGDETAILSW { }
public struct tACMFORMATDETAILSW { }
public struct IWMProfileManager { }
