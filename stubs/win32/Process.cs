// Stand-in for the Windows shell opening a web address in the browser (Process.Start of an http URL,
// which Windows hands to ShellExecute). Mono on this machine refuses such a start ("Cannot find the
// specified file"), so here the address is only written as a line to the same file as the Windows API
// stand-in (ROKUONSAN_WINAPI_LOG, default: winapi-stub.log in the current folder). Declared in the
// namespace Rokuonsan, it takes the place of System.Diagnostics.Process for MySettings (help and home page).
using System;
using System.IO;

namespace Rokuonsan
{
    internal static class Process
    {
        /// <summary>アドレスを開いたことを記録します。</summary>
        public static void Start(string fileName)
        {
            string path = Environment.GetEnvironmentVariable("ROKUONSAN_WINAPI_LOG");
            long now = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
            File.AppendAllText(string.IsNullOrEmpty(path) ? "winapi-stub.log" : path, now + " ShellExecute " + fileName + "\n");
        }
    }
}
