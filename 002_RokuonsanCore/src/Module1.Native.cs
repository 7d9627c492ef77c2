/*
 * Holds Module1's entry point and a set of pointer helpers. Most of the helpers hand typed
 * pointers to ComCookie to delete, copy, destroy or construct objects. The media helpers chain:
 * CreateMyFiler builds a filter from a CLSID, GetStreamConfig wraps that filter's CaptureSource as
 * the stream config, and SetStreamFormat then reaches the same CaptureSource through the config
 * pointer. The remaining helpers turn Win32 error numbers into text, test whether a form accepts
 * input and add a file to an iTunes playlist, reporting results as HRESULT values.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using MediaHostStub;

/// <summary>
/// Module1 のうち、元はネイティブ コードとして同じイメージに入っていた部分の本体:
/// CComPtr の解放・コピー (コンパイラが生成したもの) と、本体に組み込まれていた DirectShow の補助関数。
/// ポインタはメディア ホストのオブジェクトを指します (ComCookie)。
/// </summary>
internal partial class Module1
{
    /// <summary>
    /// C# のエントリポイント。main を呼びます。
    /// </summary>
    [STAThread]
    internal static int Main(string[] args)
    {
        // STAThread puts the thread in a single-threaded apartment, as Windows Forms and COM
        // interop require. The value main returns becomes the process exit code.
        return main(args);
    }

    #region CComPtr<T> の scalar deleting destructor (delete p)
    /// <summary>
    /// Each helper in this group forwards its typed pointer to ComCookie.Delete; only the pointer
    /// type differs between them.
    /// </summary>
    internal static unsafe void eva(NativeValueType1* p, uint flags) { ComCookie.Delete(p); }
    internal static unsafe void evb(NativeValueType3* p, uint flags) { ComCookie.Delete(p); }
    internal static unsafe void evc(IMediaControl* p, uint flags) { ComCookie.Delete(p); }
    internal static unsafe void evd(IMediaSeeking* p, uint flags) { ComCookie.Delete(p); }
    internal static unsafe void eve(IMediaEventEx* p, uint flags) { ComCookie.Delete(p); }
    internal static unsafe void evf(IMediaPosition* p, uint flags) { ComCookie.Delete(p); }
    internal static unsafe void evg(IBasicAudio* p, uint flags) { ComCookie.Delete(p); }
    internal static unsafe void evh(NativeValueType5* p, uint flags) { ComCookie.Delete(p); }
    internal static unsafe void evi(NativeValueType6* p, uint flags) { ComCookie.Delete(p); }
    internal static unsafe void evj(NativeValueType7* p, uint flags) { ComCookie.Delete(p); }
    internal static unsafe void evk(NativeValueType8* p, uint flags) { ComCookie.Delete(p); }
    internal static unsafe void evl(NativeValueType9* p, uint flags) { ComCookie.Delete(p); }
    internal static unsafe void evm(NativeValueType10* p, uint flags) { ComCookie.Delete(p); }
    internal static unsafe void evn(NativeValueType4* p, uint flags) { ComCookie.Delete(p); }
    internal static unsafe void evo(ISampleGrabber* p, uint flags) { ComCookie.Delete(p); }
    internal static unsafe void euz(IAMStreamConfig* p, uint flags) { ComCookie.Delete(p); }
    internal static unsafe void epm(NativeBuffer* p, uint flags) { ComCookie.Delete(p); }
    internal static unsafe void eqc(NativeClock* p, uint flags) { ComCookie.Delete(p); }
    #endregion

    #region CComPtr<T> のコピー コンストラクタ (AddRef) とデストラクタ (Release)
    /// <summary>
    /// The copy helpers take the target first and the source second; the destroy helpers below take
    /// only the target.
    /// </summary>
    internal static unsafe void eok(std.NativeValue* target, std.NativeValue* source) { ComCookie.Copy(target, source); }
    internal static unsafe void epc(NativeBuffer* target, NativeBuffer* source) { ComCookie.Copy(target, source); }
    internal static unsafe void eqd(IAMStreamConfig* target, IAMStreamConfig* source) { ComCookie.Copy(target, source); }
    internal static unsafe void epw(NativeClock* target, NativeClock* source) { ComCookie.Copy(target, source); }
    internal static unsafe void epd(NativeBuffer* target) { ComCookie.Destroy(target); }
    internal static unsafe void epg(IAMStreamConfig* target) { ComCookie.Destroy(target); }
    internal static unsafe void epx(NativeClock* target) { ComCookie.Destroy(target); }
    #endregion

    /// <summary>
    /// Win32 のエラー番号を説明文にします (FormatMessage と同じ文)。
    /// </summary>
    internal static string GetErrorText(uint err)
    {
        // Casting from uint keeps the bit pattern, so codes above int.MaxValue become negative.
        // For example, 0x80004005 becomes -2147467259.
        return new Win32Exception((int)err).Message;
    }

    /// <summary>
    /// ウィンドウが入力を受け付けるかどうか。呼び出し側は this.Handle.ToInt32() を渡します。
    /// 自分のプロセスのフォームなので、ハンドルからコントロールを引いて Enabled を返します。
    /// </summary>
    internal static int IsWindowEnabled(int hWnd)
    {
        // Control.FromHandle returns null for a handle not owned by a control in this process,
        // which yields 0.
        Control control = Control.FromHandle(new IntPtr(hWnd));
        return (control != null && control.Enabled) ? 1 : 0;
    }

    /// <summary>
    /// CComPtr&lt;IBaseFilter&gt; CreateMyFilter(REFCLSID): CLSID のフィルタを作り ret に入れます。
    /// </summary>
    public static unsafe partial NativeValueType8* CreateMyFiler(NativeValueType8* ret, _GUID* clsid)
    {
        // The CLSID is read in place as a Guid, since both have the same 16-byte layout. ret is
        // returned so the caller gets back the pointer it passed.
        ComCookie.Construct(ret, FilterFactory.Create(*(Guid*)clsid));
        return ret;
    }

    /// <summary>
    /// フィルタの出力ピンの IAMStreamConfig を ret に入れます。
    /// </summary>
    public static unsafe partial IAMStreamConfig* GetStreamConfig(IAMStreamConfig* ret, NativeValueType8* filter)
    {
        // Only a filter whose object is a CaptureSource has a stream config. Any other filter
        // throws instead of returning an HRESULT.
        CaptureSource source = ComCookie.Get<CaptureSource>(filter);
        if (source == null)
        {
            throw new NotSupportedException("IAMStreamConfig がありません。");
        }
        // The config pointer wraps the same CaptureSource object that SetStreamFormat later takes
        // back out.
        ComCookie.Construct(ret, source);
        return ret;
    }

    /// <summary>
    /// WAVEFORMATEX のバイト列を出力形式として設定します。HRESULT を返します。
    /// </summary>
    public static unsafe partial int SetStreamFormat(IAMStreamConfig* config, byte* data, int size)
    {
        byte[] format = new byte[size];
        // The bytes are copied into a managed array before parsing, so WaveFormat.FromBytes never
        // reads through the raw pointer.
        System.Runtime.InteropServices.Marshal.Copy((IntPtr)data, format, 0, size);
        try
        {
            // Only NotSupportedException becomes a failure HRESULT; any other exception propagates
            // to the caller.
            ComCookie.Get<CaptureSource>(config).SetFormat(WaveFormat.FromBytes(format));
            return 0;
        }
        catch (NotSupportedException)
        {
            // VFW_E_INVALIDMEDIATYPE
            return unchecked((int)0x80040200);
        }
    }

    /// <summary>
    /// WMCreateProfileManager: Windows Media Format のプロファイル マネージャを作り *manager に入れます。HRESULT を返します。
    /// </summary>
    public static unsafe partial int MyWMCreateProfileManager(IWMProfileManager** manager)
    {
        *manager = ComCookie.Wrap<IWMProfileManager>(new WMProfileManager());
        // Always reports success once the wrapped manager has been written through the caller's
        // pointer.
        return 0;
    }

    /// <summary>
    /// 録音したファイル path を iTunes の playListName という名前のプレイリストに登録します。プレイリストが無ければ作ります。
    /// HRESULT を返します。
    /// </summary>
    public static unsafe partial int iTunes_AddiTunesPlayList(char* path, char* playListName)
    {
        // Any failure, whether creating the app, finding or creating the list, or adding the file,
        // collapses into one failure HRESULT, and the exception details are discarded.
        try
        {
            iTunesStub.iTunesApp app = new iTunesStub.iTunesApp();
            // new string(char*) reads up to the first null character.
            string name = new string(playListName);
            // A null result from GetPlaylist triggers creation, so repeated calls with the same
            // name add to the existing playlist.
            iTunesStub.IITUserPlaylist playList = app.GetPlaylist(name) ?? app.CreatePlaylist(name);
            playList.AddFile(new string(path));
            return 0;
        }
        catch (Exception)
        {
            // E_FAIL
            return unchecked((int)0x80004005);
        }
    }
}
