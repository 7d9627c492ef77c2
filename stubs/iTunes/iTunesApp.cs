// Stand-in for iTunes and its COM automation library (iTunesLib: iTunesApp, the library's playlists,
// CreatePlaylist, IITUserPlaylist.AddFile) that the program's iTunes_AddiTunesPlayList drives after a
// recording. It keeps no music library: each request (a playlist created, a file added) is written as
// a line to the file named by ROKUONSAN_ITUNES_LOG (default: itunes-stub.log beside the program).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace iTunesStub
{
    /// <summary>iTunesLib.iTunesApp。プレイリストはこの実行の間だけ名前で引けます。</summary>
    public class iTunesApp
    {
        static readonly Dictionary<string, IITUserPlaylist> _playlists = new Dictionary<string, IITUserPlaylist>();

        /// <summary>LibrarySource.Playlists.ItemByName。無ければ null。</summary>
        public IITUserPlaylist GetPlaylist(string name)
        {
            lock (_playlists)
            {
                IITUserPlaylist playList;
                return _playlists.TryGetValue(name, out playList) ? playList : null;
            }
        }

        public IITUserPlaylist CreatePlaylist(string name)
        {
            IITUserPlaylist playList = new IITUserPlaylist(name);
            lock (_playlists) _playlists[name] = playList;
            Log("CreatePlaylist\t" + name);
            return playList;
        }

        internal static void Log(string line)
        {
            string path = Environment.GetEnvironmentVariable("ROKUONSAN_ITUNES_LOG");
            if (string.IsNullOrEmpty(path)) path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "itunes-stub.log");
            lock (_playlists) File.AppendAllText(path, line + "\n", Encoding.UTF8);
        }
    }

    /// <summary>IITUserPlaylist。</summary>
    public class IITUserPlaylist
    {
        public readonly string Name;

        internal IITUserPlaylist(string name) { Name = name; }

        /// <summary>ファイルをプレイリストに加えます (記録するだけ)。iTunes と同じく、無いファイルは加えられません。</summary>
        public void AddFile(string path)
        {
            if (!File.Exists(path)) throw new FileNotFoundException(path);
            iTunesApp.Log("AddFile\t" + Name + "\t" + path);
        }
    }
}
