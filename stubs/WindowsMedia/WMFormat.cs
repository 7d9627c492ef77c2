// Stand-in for the Windows Media Format runtime: the profile manager that WMCreateProfileManager makes
// (IWMProfileManager: the system's audio profiles, each with a name and a bit rate, saved to and loaded
// from XML) and the WM ASF Writer filter (IFileSinkFilter, IConfigAsfWriter, IWMHeaderInfo). The writer
// hands the PCM it receives to Debian's ffmpeg, which encodes it with wmav2 into an ASF (.wma) file.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Xml;

namespace MediaHostStub
{
    /// <summary>IWMProfile (オーディオ ストリーム一つ)。</summary>
    public class WMProfile
    {
        public string Name;
        public int Bitrate;
        public int SampleRate;
        public int Channels;
    }

    /// <summary>IWMProfileManager。</summary>
    public class WMProfileManager
    {
        // システム プロファイル: ビットレート (kbps)、標本化周波数、チャンネル数
        static readonly int[,] SystemProfiles = { { 32, 22050, 1 }, { 48, 44100, 2 }, { 64, 44100, 2 }, { 96, 44100, 2 }, { 128, 44100, 2 }, { 160, 44100, 2 }, { 192, 48000, 2 } };

        /// <summary>IWMProfileManager::GetSystemProfileCount。</summary>
        public int SystemProfileCount { get { return SystemProfiles.GetLength(0); } }

        /// <summary>IWMProfileManager::LoadSystemProfile。</summary>
        public WMProfile LoadSystemProfile(int index)
        {
            WMProfile profile = new WMProfile { Bitrate = SystemProfiles[index, 0] * 1000, SampleRate = SystemProfiles[index, 1], Channels = SystemProfiles[index, 2] };
            profile.Name = string.Format(CultureInfo.InvariantCulture, "Windows Media Audio {0} kbps, {1} kHz, {2}",
                profile.Bitrate / 1000, profile.SampleRate / 1000, profile.Channels == 1 ? "モノラル" : "ステレオ");
            return profile;
        }

        /// <summary>IWMProfileManager::SaveProfile: プロファイルの XML。</summary>
        public string SaveProfile(WMProfile profile)
        {
            return string.Format(CultureInfo.InvariantCulture, "<profile name=\"{0}\" bitrate=\"{1}\" samplerate=\"{2}\" channels=\"{3}\"/>",
                SecurityElement.Escape(profile.Name), profile.Bitrate, profile.SampleRate, profile.Channels);
        }

        /// <summary>IWMProfileManager::LoadProfileByData。読めない XML は E_INVALIDARG。</summary>
        public WMProfile LoadProfileByData(string xml)
        {
            try
            {
                XmlDocument document = new XmlDocument();
                document.LoadXml(xml);
                XmlElement e = document.DocumentElement;
                return new WMProfile { Name = e.GetAttribute("name"), Bitrate = int.Parse(e.GetAttribute("bitrate"), CultureInfo.InvariantCulture),
                    SampleRate = int.Parse(e.GetAttribute("samplerate"), CultureInfo.InvariantCulture), Channels = int.Parse(e.GetAttribute("channels"), CultureInfo.InvariantCulture) };
            }
            catch (Exception exception)
            {
                if (!(exception is XmlException || exception is FormatException || exception is ArgumentNullException)) throw;
                throw new COMException("プロファイルが正しくありません。", unchecked((int)0x80070057));
            }
        }
    }

    /// <summary>WM ASF Writer: 受け取った PCM を ffmpeg に渡し、プロファイルのビットレートの WMA を書きます。</summary>
    public class WMAsfWriter : Filter
    {
        public static readonly Guid CLSID = new Guid("7C23220E-55BB-11D3-8B16-00C04FB6BD3D");
        // IWMHeaderInfo の属性名と ffmpeg のタグ名
        static readonly Dictionary<string, string> TagNames = new Dictionary<string, string> {
            { "Title", "title" }, { "Author", "artist" }, { "WM/AlbumTitle", "album" }, { "WM/Genre", "genre" }, { "WM/TrackNumber", "track" }, { "Description", "comment" } };

        string _fileName;
        WMProfile _profile;
        readonly StringBuilder _tags = new StringBuilder();
        Process _ffmpeg;

        public WMAsfWriter() : base("WM ASF Writer") { }

        /// <summary>IFileSinkFilter::SetFileName。Windows のパスの \ は、この機械の区切りにして ffmpeg に渡します。</summary>
        public void SetFileName(string fileName) { _fileName = fileName.Replace('\\', Path.DirectorySeparatorChar); }

        /// <summary>IConfigAsfWriter::ConfigureFilterUsingProfile。</summary>
        public void ConfigureFilterUsingProfile(WMProfile profile) { _profile = profile; }

        /// <summary>IWMHeaderInfo::SetAttribute (文字列の属性)。</summary>
        public void SetAttribute(string name, string value)
        {
            // Only the six names in TagNames are accepted; any other name throws E_INVALIDARG,
            // whereas IWMHeaderInfo::SetAttribute in the Windows Media Format runtime also stores
            // custom attribute names.
            if (!TagNames.ContainsKey(name)) throw new COMException(name, unchecked((int)0x80070057));
            _tags.Append(" -metadata ").Append(Quote(TagNames[name] + "=" + value));
        }

        internal static string Quote(string text) { return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\""; }

        public override void Run()
        {
            if (_ffmpeg != null) return;
            if (_fileName == null || _profile == null) throw new COMException("WM ASF Writer のファイル名かプロファイルがありません。", unchecked((int)0x8000FFFF));
            WaveFormat f = Format;
            string arguments = string.Format(CultureInfo.InvariantCulture, "-hide_banner -loglevel error -y -f {0} -ar {1} -ac {2} -i - -c:a wmav2 -b:a {3} -ar {4} -ac {5}{6} -f asf {7}",
                f.BitsPerSample == 8 ? "u8" : "s16le", f.SampleRate, f.Channels, _profile.Bitrate, _profile.SampleRate, _profile.Channels, _tags, Quote(_fileName));
            ProcessStartInfo info = new ProcessStartInfo("ffmpeg", arguments) { UseShellExecute = false, RedirectStandardInput = true };
            _ffmpeg = Process.Start(info);
        }

        public override void Receive(byte[] buffer, int count)
        {
            if (_ffmpeg != null) _ffmpeg.StandardInput.BaseStream.Write(buffer, 0, count);
        }

        /// <summary>入力を閉じ、ffmpeg がファイルを書き終えるのを待ちます。</summary>
        public override void Stop()
        {
            if (_ffmpeg == null) return;
            _ffmpeg.StandardInput.Close();
            _ffmpeg.WaitForExit();
            _ffmpeg.Dispose();
            _ffmpeg = null;
        }
    }
}
