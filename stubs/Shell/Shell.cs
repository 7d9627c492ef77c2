// Stand-in for the Windows shell's file details (Shell.Application: Shell.NameSpace, Folder.ParseName,
// Folder.GetDetailsOf) that Form1.GetDetailsOf asks for the recorded-files list's columns. It answers
// the details of audio files from the files themselves, at the shell's column numbers: the length
// through the program's player, the tag's title, artist, album and genre through AudioTag.Read, and the
// bit rate from the audio data. Other numbers, and files it can't read, give "", as the shell does.
using System;
using MediaHostStub;
using RokuonsanCore;

namespace ShellStub
{
    /// <summary>Shell.Application。</summary>
    public class Shell
    {
        public Folder NameSpace(object directory)
        {
            return new Folder((string)directory);
        }
    }

    /// <summary>Shell の Folder。</summary>
    public class Folder
    {
        readonly string _directory;

        public Folder(string directory) { _directory = directory; }

        public FolderItem ParseName(string name)
        {
            return new FolderItem(System.IO.Path.Combine(_directory, name));
        }

        /// <summary>詳細情報の column 番目 (10 タイトル、16 アーティスト、17 アルバム、20 ジャンル、21 長さ、22 ビットレート)。</summary>
        public string GetDetailsOf(object item, int column)
        {
            string path = ((FolderItem)item).Path;
            try
            {
                switch (column)
                {
                    case 10: return AudioTag.Read(path).Title ?? "";
                    case 16: return AudioTag.Read(path).Artist ?? "";
                    case 17: return AudioTag.Read(path).Album ?? "";
                    case 20: return AudioTag.Read(path).Genre ?? "";
                    case 21:
                        using (Player player = new Player(path, null))
                        {
                            TimeSpan length = player.GetMaxPlayTime();
                            return string.Format("{0}:{1:00}:{2:00}", (int)length.TotalHours, length.Minutes, length.Seconds);
                        }
                    case 22:
                        using (AudioFileReader reader = AudioFileReader.Open(path))
                        {
                            return Math.Round(reader.DataLength * 8.0 * reader.Format.SampleRate / reader.Frames / 1000) + "kbps";
                        }
                }
            }
            catch (Exception)
            {
                // 読めないファイル (WAVE でも MP3 でも WMA でもない、録音が始まったばかりで空) の詳細は空
            }
            return "";
        }
    }

    /// <summary>Shell の FolderItem。</summary>
    public class FolderItem
    {
        public readonly string Path;

        public FolderItem(string path) { Path = path; }
    }
}
