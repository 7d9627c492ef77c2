// Stand-in for lame_enc.dll, the LAME encoder library the program's LAME compressor was built on: the
// encoder calls go to Debian's libmp3lame. The stand-in ACM MPEG Layer-3 codec encodes through it too.
using System;
using System.Runtime.InteropServices;

namespace MediaHostStub
{
    public static class LameEnc
    {
        const string LameLibrary = "libmp3lame.so.0";
        [DllImport(LameLibrary)] public static extern IntPtr lame_init();
        [DllImport(LameLibrary)] public static extern int lame_set_in_samplerate(IntPtr gfp, int value);
        [DllImport(LameLibrary)] public static extern int lame_set_num_channels(IntPtr gfp, int value);
        [DllImport(LameLibrary)] public static extern int lame_set_brate(IntPtr gfp, int value);
        [DllImport(LameLibrary)] public static extern int lame_set_mode(IntPtr gfp, int value);
        [DllImport(LameLibrary)] public static extern int lame_set_bWriteVbrTag(IntPtr gfp, int value);
        [DllImport(LameLibrary)] public static extern int lame_init_params(IntPtr gfp);
        [DllImport(LameLibrary)] public static extern int lame_encode_buffer(IntPtr gfp, short[] left, short[] right, int samples, byte[] mp3buf, int size);
        [DllImport(LameLibrary)] public static extern int lame_encode_buffer_interleaved(IntPtr gfp, short[] pcm, int samples, byte[] mp3buf, int size);
        [DllImport(LameLibrary)] public static extern int lame_encode_flush(IntPtr gfp, byte[] mp3buf, int size);
        [DllImport(LameLibrary)] public static extern int lame_close(IntPtr gfp);
    }
}
