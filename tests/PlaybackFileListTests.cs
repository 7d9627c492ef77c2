using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DorteRa.Controls;
using RokuonsanCore;
using Xunit;

namespace Rokuonsan.Tests
{
	public class PlaybackFileListTests : IDisposable
	{
		readonly string _dir = Path.Combine(Path.GetTempPath(), "rokuonsan-playback-" + Guid.NewGuid().ToString("N"));

		public PlaybackFileListTests()
		{
			Directory.CreateDirectory(_dir);
		}

		public void Dispose()
		{
			Directory.Delete(_dir, true);
		}

		/// <summary>
		/// 44.1kHz 16bit ステレオの無音を seconds 秒書き、録音の WAVE コンプレッサと同じく最後に LIST タグを付けます。
		/// recording なら録音中 (サイズ未確定でタグはまだ無い) のファイルになります。
		/// </summary>
		string WriteWave(string name, int seconds, AudioTag tag, bool recording)
		{
			string path = Path.Combine(_dir, name);
			int data = seconds * 44100 * 4;
			byte[] list = tag == null ? new byte[0] : tag.LISTTag_Create();
			using (BinaryWriter w = new BinaryWriter(File.Create(path)))
			{
				w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(recording ? 0 : 36 + data + list.Length); w.Write(Encoding.ASCII.GetBytes("WAVE"));
				w.Write(Encoding.ASCII.GetBytes("fmt ")); w.Write(16); w.Write((short)1); w.Write((short)2); w.Write(44100); w.Write(44100 * 4); w.Write((short)4); w.Write((short)16);
				w.Write(Encoding.ASCII.GetBytes("data")); w.Write(recording ? 0 : data); w.Write(new byte[data]);
				if (!recording) w.Write(list);
			}
			return path;
		}

		[Fact]
		public void PlayingARecordedFileShowsItsTagAndLyricsAndSeeks()
		{
			// 録音ファイル (LIST タグ付き WAVE) と同じ名前の .lrc を置いて再生すると、
			// タグの各項目と歌詞が読まれ、歌詞の行へ再生位置を移せ、再生履歴の先頭に入る
			string path = WriteWave("a.wav", 10, new AudioTag("番組名", "出演者", "アルバム", "ラジオ", "3", "コメント"), false);
			File.WriteAllText(Path.ChangeExtension(path, ".lrc"), "[00:00]一行目\r\n[00:05]二行目\r\n");
			using (Form owner = new Form())
			using (RokuonsanPlayer player = new RokuonsanPlayer(owner))
			{
				player.Start(path, RokuonsanPlayer.PlayerStartType.Default);

				Assert.True(player.IsPlay);
				Assert.Equal("番組名", player.PlayAudioTitle);
				Assert.Equal("出演者", player.PlayAudioArtist);
				Assert.Equal("アルバム", player.PlayAudioAlbum);
				Assert.Equal("ラジオ", player.PlayAudioGenre);
				Assert.Equal("コメント", player.PlayAudioComment);
				Assert.Equal(new[] { "一行目", "二行目" }, player.LyricsView.Items.Select(l => l.Lyrics).ToArray());
				Assert.Equal(10000, player.PlayMaxPosition);
				Assert.Equal(path, player.PlayedFiles[0]);

				player.PlayPosition = (long)player.LyricsView.Items[1].Begin.TotalMilliseconds;
				player.Pause();
				Assert.True(player.IsPause);
				Assert.InRange(player.PlayPosition, 5000, 5200);

				player.Stop();
				Assert.False(player.IsPlay);
				Assert.Null(player.PlayAudioTitle);
			}
		}

		[Fact]
		public void ChasePlayStartsWhereTheRecordingIs()
		{
			// 録音中 (data のサイズが 0) のファイルを追いかけ再生すると、書かれている末尾から始まる
			string path = WriteWave("rec.wav", 4, null, true);
			using (Form owner = new Form())
			using (RokuonsanPlayer player = new RokuonsanPlayer(owner))
			{
				player.Start(path, RokuonsanPlayer.PlayerStartType.Chase);
				Assert.InRange(player.PlayPosition, 4000, 4100);
			}
		}

		[Fact]
		public void Id3TagWrittenByTheMp3CompressorIsReadBack()
		{
			// MP3 の ID3v2 タグ (UTF-16、非同期化あり) も、再生時のタグ表示と同じく読み返せる
			AudioTag tag = new AudioTag("タイトル\u00ff", "アーティスト", "アルバム", "ジャンル", "7", "コメント");
			tag.Year = "2009";
			string path = Path.Combine(_dir, "a.mp3");
			File.WriteAllBytes(path, tag.ID3Tag_Create(AudioTag.ID3Encoding.UTF16LE, AudioTag.ID3Version.ID3V2_3, true));

			AudioTag read = AudioTag.Read(path);
			Assert.Equal(new[] { "タイトル\u00ff", "アーティスト", "アルバム", "ジャンル", "7", "2009", "コメント" },
				new[] { read.Title, read.Artist, read.Album, read.Genre, read.Track, read.Year, read.Comments });
		}

		[Fact]
		public void FileListFollowsFilesInTheRecordingFolderAndFilters()
		{
			// 録音フォルダ ("\" 区切りの既定の形) を表示すると、録音されたファイルが現れ、
			// 消えると一覧から消える。フィルタは一致しないファイルを隠す
			using (Form form = new Form())
			{
				FileListView list = new FileListView();
				list.Columns.Add("FileName", "ファイル名");
				form.Controls.Add(list);
				form.Show();
				list.FileFilter = "*.wav;*.mp3;";
				list.AllowShowDirectory = false;
				list.WatchDirectory = Path.GetDirectoryName(_dir) + "\\" + Path.GetFileName(_dir);

				string path = WriteWave("b.wav", 1, null, false);
				File.WriteAllText(Path.Combine(_dir, "b.txt"), "");
				Assert.True(WaitFor(() => list.Items.Count == 1), "録音されたファイルが一覧に現れない");
				Assert.Equal("b.wav", list.Items[0].Text);

				list.FilterText = "zzz";
				Assert.Empty(list.Items);
				list.FilterText = "";

				File.Delete(path);
				Assert.True(WaitFor(() => list.Items.Count == 0), "消したファイルが一覧に残る");
			}
		}

		[Fact]
		public void ToolAfterRecordingRunsWithMacrosExpanded()
		{
			// 録音後のツールは、@FIL (録音ファイル) や @TIT (タグのタイトル) を置き換えて実行され、終わるまで待たれる
			string output = Path.Combine(_dir, "out.txt");
			ExternalToolSetting tool = new ExternalToolSetting();
			tool.Title = "記録";
			tool.FileName = "/bin/sh";
			tool.Arguments = "-c \"echo @FIL @TIT > " + output + "\"";

			tool.Execute(Path.Combine(_dir, "c.mp3"), "プロファイル", null, new AudioTag("番組"), null);

			Assert.Equal(Path.Combine(_dir, "c.mp3") + " 番組", File.ReadAllText(output).Trim());
		}

		static bool WaitFor(Func<bool> condition)
		{
			Stopwatch sw = Stopwatch.StartNew();
			while (!condition() && sw.ElapsedMilliseconds < 5000)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			return condition();
		}
	}
}
