using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using Rokuonsan;

#pragma warning disable 626

internal partial class Module1
{
    /// <summary>
    /// Sleep takes a timeout in milliseconds and blocks the calling thread, so calling it on the UI
    /// thread freezes the form for that long.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("API-MS-WIN-CORE-SYNCH-L1-1-0.dll", EntryPoint = "Sleep", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern void Sleep(uint p0);

    /// <summary>
    /// Declared extern with no DllImport, so this declaration names no library. The same holds for
    /// GetLameVersion, FreeMediaType, the Construct/Destroy helpers, GetPin, GetFirstPin, GetPeak
    /// and DisplayPropertyPage.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern unsafe void DeleteMediaType(_AMMediaType* p0);

    /// <summary>
    /// Returns an HRESULT, where negative values are failures; p0 is the object to put into its
    /// running state.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("ole32.dll", EntryPoint = "OleRun", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int OleRun(IUnknown* p0);

    /// <summary>
    /// The arguments are the CLSID, an outer IUnknown for aggregation (or null), CLSCTX context
    /// flags and the requested IID. p4 receives the interface pointer. The result is an HRESULT,
    /// and the caller owns the returned reference.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("ole32.dll", EntryPoint = "CoCreateInstance", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int CoCreateInstance(_GUID* p0, IUnknown* p1, uint p2, _GUID* p3, void** p4);

    /// <summary>
    /// Takes a destination pointer ret along with the CLSID and returns a NativeValueType8 pointer.
    /// GetStreamConfig follows the same ret-then-argument shape.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    public static unsafe partial NativeValueType8* CreateMyFiler(NativeValueType8* ret, _GUID* clsid);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    public static unsafe partial IAMStreamConfig* GetStreamConfig(IAMStreamConfig* ret, NativeValueType8* filter);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern unsafe void GetLameVersion(BE_VERSION* p0);

    /// <summary>
    /// For a shutdown or restart, Windows needs the shutdown privilege enabled in the caller's
    /// token. OpenProcessToken, LookupPrivilegeValueW and AdjustTokenPrivileges below are the Win32
    /// calls that enable it.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", EntryPoint = "ExitWindowsEx", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern int ExitWindowsEx(uint p0, uint p1);

    /// <summary>
    /// Returns nonzero on success. Even then, GetLastError reports whether every requested
    /// privilege was actually assigned.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("advapi32.dll", EntryPoint = "AdjustTokenPrivileges", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int AdjustTokenPrivileges(void* p0, int p1, _TOKEN_PRIVILEGES* p2, uint p3, _TOKEN_PRIVILEGES* p4, uint* p5);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("advapi32.dll", EntryPoint = "LookupPrivilegeValueW", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int LookupPrivilegeValueW(char* p0, char* p1, _LUID* p2);

    /// <summary>
    /// Returns a pseudo-handle for the current process that does not need CloseHandle.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", EntryPoint = "GetCurrentProcess", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe void* GetCurrentProcess();

    [SuppressUnmanagedCodeSecurity]
    [DllImport("advapi32.dll", EntryPoint = "OpenProcessToken", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int OpenProcessToken(void* p0, uint p1, void** p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    public static unsafe partial int iTunes_AddiTunesPlayList(char* path, char* playListName);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    public static unsafe partial int MyWMCreateProfileManager(IWMProfileManager** manager);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", EntryPoint = "GetLastError", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern uint GetLastError();

    /// <summary>
    /// p1 is a timeout in milliseconds. The return value is the wait result code, such as signaled,
    /// timeout or failure.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", EntryPoint = "WaitForSingleObject", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe uint WaitForSingleObject(void* p0, uint p1);

    /// <summary>
    /// On success, the handles in the _PROCESS_INFORMATION block are owned by the caller and are
    /// closed with CloseHandle. The process handle can be waited on with WaitForSingleObject.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", EntryPoint = "CreateProcessW", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int CreateProcessW(char* p0, char* p1, _SECURITY_ATTRIBUTES* p2, _SECURITY_ATTRIBUTES* p3, int p4, uint p5, void* p6, char* p7, _STARTUPINFOW* p8, _PROCESS_INFORMATION* p9);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", EntryPoint = "WriteFile", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int WriteFile(void* p0, void* p1, uint p2, uint* p3, _OVERLAPPED* p4);

    /// <summary>
    /// Returns the low 32 bits of the new position. When p2 is non-null, it supplies and receives
    /// the high 32 bits, which matters for files over 4 GB.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", EntryPoint = "SetFilePointer", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe uint SetFilePointer(void* p0, int p1, int* p2, uint p3);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", EntryPoint = "CloseHandle", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int CloseHandle(void* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", EntryPoint = "ReadFile", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int ReadFile(void* p0, void* p1, uint p2, uint* p3, _OVERLAPPED* p4);

    /// <summary>
    /// Signals failure with INVALID_HANDLE_VALUE (all bits set), not null, so callers must compare
    /// against that value.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", EntryPoint = "CreateFileW", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe void* CreateFileW(char* p0, uint p1, uint p2, _SECURITY_ATTRIBUTES* p3, uint p4, uint p5, void* p6);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    public static unsafe partial int SetStreamFormat(IAMStreamConfig* config, byte* data, int size);

    /// <summary>
    /// The memory helpers come from the Visual C++ 2005 runtime and use the Cdecl calling
    /// convention, unlike the StdCall Win32 imports.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCR80.dll", EntryPoint = "memcmp", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int memcmp(void* p0, void* p1, uint p2);

    /// <summary>
    /// Takes execution-state flags and returns the previous state, or zero on failure.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", EntryPoint = "SetThreadExecutionState", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern uint SetThreadExecutionState(uint p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("USER32.dll", EntryPoint = "IsWindowEnabled", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int IsWindowEnabled(HWND__* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("OLEAUT32.dll", EntryPoint = "VariantInit", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe void VariantInit(tagVARIANT* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", EntryPoint = "GetProcessHeap", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe void* GetProcessHeap();

    [SuppressUnmanagedCodeSecurity]
    [DllImport("OLEAUT32.dll", EntryPoint = "VariantCopy", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int VariantCopy(tagVARIANT* p0, tagVARIANT* p1);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", EntryPoint = "HeapFree", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int HeapFree(void* p0, uint p1, void* p2);

    /// <summary>
    /// Atomically adds one to the int at p0 and returns the new value.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", EntryPoint = "InterlockedIncrement", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int InterlockedIncrement(int* p0);

    /// <summary>
    /// Both ACM queries fill the caller's details structure, whose size field is set before the
    /// call. The result is an MMRESULT, with zero meaning success.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("acmstream.dll", EntryPoint = "acmFormatTagDetailsW", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe uint acmFormatTagDetailsW(HACMDRIVER__* p0, tACMFORMATTAGDETAILSW* p1, uint p2);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("acmstream.dll", EntryPoint = "acmFormatDetailsW", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe uint acmFormatDetailsW(HACMDRIVER__* p0, tACMFORMATDETAILSW* p1, uint p2);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCR80.dll", EntryPoint = "memcpy", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe void* memcpy(void* p0, void* p1, uint p2);

    /// <summary>
    /// Pairs with an overlapped ReadFile, WriteFile or DeviceIoControl. A nonzero p3 makes the call
    /// wait until the operation completes, and p2 receives the byte count.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", EntryPoint = "GetOverlappedResult", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int GetOverlappedResult(void* p0, _OVERLAPPED* p1, uint* p2, int p3);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", EntryPoint = "CancelIo", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int CancelIo(void* p0);

    /// <summary>
    /// p2/p3 are the input buffer and its length, and p4/p5 the output buffer and its length. p7 is
    /// non-null for overlapped I/O on a handle opened for it.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", EntryPoint = "DeviceIoControl", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int DeviceIoControl(void* p0, uint p1, void* p2, uint p3, void* p4, uint p5, uint* p6, _OVERLAPPED* p7);

    /// <summary>
    /// p1 selects manual reset and p2 the initial signaled state. The event handle returned is what
    /// an _OVERLAPPED block carries for overlapped I/O.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", EntryPoint = "CreateEventW", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe void* CreateEventW(_SECURITY_ATTRIBUTES* p0, int p1, int p2, char* p3);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiDestroyDeviceInfoList", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int SetupDiDestroyDeviceInfoList(void* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCR80.dll", EntryPoint = "memset", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe void* memset(void* p0, int p1, uint p2);

    /// <summary>
    /// Usually called twice: first with a null detail buffer to learn the required size in p4, then
    /// with a buffer of that size whose cbSize field is set.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetDeviceInterfaceDetailW", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int SetupDiGetDeviceInterfaceDetailW(void* p0, _SP_DEVICE_INTERFACE_DATA* p1, _SP_DEVICE_INTERFACE_DETAIL_DATA_W* p2, uint p3, uint* p4, _SP_DEVINFO_DATA* p5);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiEnumDeviceInterfaces", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int SetupDiEnumDeviceInterfaces(void* p0, _SP_DEVINFO_DATA* p1, _GUID* p2, uint p3, _SP_DEVICE_INTERFACE_DATA* p4);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiEnumDeviceInfo", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int SetupDiEnumDeviceInfo(void* p0, uint p1, _SP_DEVINFO_DATA* p2);

    /// <summary>
    /// Starts the device enumeration sequence. The list it returns is walked with
    /// SetupDiEnumDeviceInterfaces by index until the call fails, then released with
    /// SetupDiDestroyDeviceInfoList.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetClassDevsW", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe void* SetupDiGetClassDevsW(_GUID* p0, char* p1, HWND__* p2, uint p3);

    /// <summary>
    /// The HID calls return BOOLEAN as a byte, where nonzero means success. For feature reports,
    /// the first byte of the buffer holds the report ID.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("HID.DLL", EntryPoint = "HidD_GetFeature", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe byte HidD_GetFeature(void* p0, void* p1, uint p2);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("HID.DLL", EntryPoint = "HidD_SetFeature", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe byte HidD_SetFeature(void* p0, void* p1, uint p2);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("HID.DLL", EntryPoint = "HidD_GetAttributes", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe byte HidD_GetAttributes(void* p0, _HIDD_ATTRIBUTES* p1);

    /// <summary>
    /// Fills p0 with the HID device interface class GUID, which SetupDiGetClassDevsW and
    /// SetupDiEnumDeviceInterfaces take to find HID devices.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("HID.DLL", EntryPoint = "HidD_GetHidGuid", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe void HidD_GetHidGuid(_GUID* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern unsafe void FreeMediaType(_AMMediaType* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern unsafe CSampleLevelGrabberCB* ConstructSampleLevelGrabber(CSampleLevelGrabberCB* p0, tWAVEFORMATEX* p1, int p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern unsafe NativeValueType6* GetPin(NativeValueType6* p0, NativeValueType8* p1, _PinDirection p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern unsafe void DestroyPeak(CSampleLevelGrabberCB.Peak* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern unsafe CSampleLevelGrabberCB.Peak* GetPeak(CSampleLevelGrabberCB* p0, CSampleLevelGrabberCB.Peak* p1, double p2);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("ole32.dll", EntryPoint = "StgCreateDocfile", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int StgCreateDocfile(char* p0, uint p1, uint p2, IStorage** p3);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern unsafe NativeValueType6* GetFirstPin(NativeValueType6* p0, NativeValueType8* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern unsafe void DestroyCMediaType(CMediaType* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern unsafe CMediaType* ConstructCMediaType(CMediaType* p0);

    /// <summary>
    /// The last argument is marshaled as a one-byte bool (UnmanagedType.U1) rather than the default
    /// four-byte Win32 BOOL, so it matches a native one-byte bool parameter.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern unsafe CLameEncoderFactory* ConstructLameEncoderFactory(CLameEncoderFactory* p0, int p1, CLameEncoder.StereoMode p2, [MarshalAs(UnmanagedType.U1)] bool p3);

    /// <summary>
    /// A bind context from CreateBindCtx must be created first. p2 receives how many characters
    /// were consumed, and p3 the moniker, which the caller releases.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("ole32.dll", EntryPoint = "MkParseDisplayName", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int MkParseDisplayName(IBindCtx* p0, char* p1, uint* p2, IMoniker** p3);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("ole32.dll", EntryPoint = "CreateBindCtx", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int CreateBindCtx(uint p0, IBindCtx** p1);

    /// <summary>
    /// Frees memory that COM allocated on the caller's behalf.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("ole32.dll", EntryPoint = "CoTaskMemFree", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe void CoTaskMemFree(void* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("OLEAUT32.dll", EntryPoint = "VariantClear", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int VariantClear(tagVARIANT* p0);

    /// <summary>
    /// Returns null on success. FormatMessageW output allocated by the system on request is
    /// released this way.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", EntryPoint = "LocalFree", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe void* LocalFree(void* p0);

    /// <summary>
    /// With the allocate-buffer flag, p4 is treated as a pointer to a pointer that receives a
    /// system-allocated buffer. The return value is the count of characters written, not including
    /// the terminator, or zero on failure.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", EntryPoint = "FormatMessageW", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe uint FormatMessageW(uint p0, void* p1, uint p2, uint p3, char* p4, uint p5, sbyte** p6);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    public static extern unsafe int DisplayPropertyPage(char* p0, NativeValueType2* p1, HWND__* p2);

    /// <summary>
    /// Compares both GUIDs byte for byte. It returns the Win32-style int 1 when they are equal and
    /// 0 when they are not, never another value.
    /// </summary>
    internal unsafe static int IsEqualGUID(_GUID* rguid1, _GUID* rguid2)
    {
        int num;
        // A GUID occupies 16 bytes, so every field is covered. Two GUIDs that differ only in the
        // last byte give a nonzero memcmp result, so the method returns 0.
        if (memcmp(rguid1, rguid2, 16u) == 0)
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        int result = num;
        return result;
    }

    /// <summary>
    /// Windows Forms and the COM objects used here need the main thread in a single-threaded
    /// apartment.
    /// </summary>
    [STAThread]
    internal static int main(string[] args)
    {
        Mutex mutex;
        try
        {
            mutex = new Mutex(false, new Uri(Application.StartupPath).ToString());
        }
        catch (ArgumentException)
        {
            // The Mutex constructor throws ArgumentException for an unusable name, for example one
            // longer than the allowed length. In that case a fixed name from settings is used,
            // which makes the single-instance check global rather than per folder.
            mutex = new Mutex(false, MySettings.MutexName);
        }
        int result;
        try
        {
            // A zero timeout makes this a non-blocking attempt. If another process already owns
            // the mutex, the form is never shown and the process exits at once.
            if (mutex.WaitOne(0, false))
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new Form1());
            }
            // The exit code is 0 whether or not the form ran. Exceptions from Application.Run skip
            // this line and propagate after the finally block.
            result = 0;
        }
        finally
        {
            // Runs on both the normal and the exception path, so the mutex handle is always closed
            // before main returns.
            mutex.Close();
        }
        return result;
    }

    /// <summary>
    /// Reads the calling thread's Win32 last-error code and passes it to GetErrorText. It must be
    /// called right after the failing native call, before another call overwrites the code.
    /// </summary>
    internal static string GetLastErrorText()
    {
        string errorText = GetErrorText(GetLastError());
        return errorText;
    }

    /// <summary>
    /// Passes every argument unchanged to FormatMessageW and returns its character count, where 0
    /// means failure.
    /// </summary>
    internal unsafe static uint FormatMessage(uint dwFlags, void* lpSource, uint dwMessageId, uint dwLanguageId, char* lpBuffer, uint nSize, sbyte** Arguments)
    {
        uint result = FormatMessageW(dwFlags, lpSource, dwMessageId, dwLanguageId, lpBuffer, nSize, Arguments);
        return result;
    }
}
