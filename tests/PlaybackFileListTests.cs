/*
 * Checks playback, tags, lyrics, the file list and external tools against files written to a
 * temporary folder. xUnit builds a new instance for every test, so each test gets its own folder
 * from the constructor, and Dispose deletes it with everything in it. WriteWave produces silent
 * WAVE files for the player, the list and Form1 to read. Tests on Form1 set up its file list with
 * ShowList and reach private members through Field and Call. WaitFor pumps window messages, so
 * list updates and tool runs that finish later still get seen.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DorteRa.Controls;
using RokuonsanCore;
using Xunit;

namespace Rokuonsan.Tests
{
	public class PlaybackFileListTests : IDisposable
	{
		/// <summary>
		/// The GUID in "N" form keeps the folder name unique per instance, so repeated or parallel
		/// runs do not share files.
		/// </summary>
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
			// Each sample frame is 4 bytes (2 channels × 16 bits). For example, 10 seconds gives
			// 10 × 44100 × 4 = 1,764,000 bytes of zeros.
			int data = seconds * 44100 * 4;
			byte[] list = tag == null ? new byte[0] : tag.LISTTag_Create();
			using (BinaryWriter w = new BinaryWriter(File.Create(path)))
			{
				// The RIFF size counts everything after its own 8-byte header: "WAVE" (4) + the
				// fmt chunk (8 + 16) + the data header (8) = 36, plus the samples and the LIST
				// bytes. A recording file writes 0 here instead.
				w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(recording ? 0 : 36 + data + list.Length); w.Write(Encoding.ASCII.GetBytes("WAVE"));
				// The fmt values are PCM format 1, 2 channels, 44100 Hz, a byte rate of 176400,
				// block align 4 and 16 bits per sample.
				w.Write(Encoding.ASCII.GetBytes("fmt ")); w.Write(16); w.Write((short)1); w.Write((short)2); w.Write(44100); w.Write(44100 * 4); w.Write((short)4); w.Write((short)16);
				w.Write(Encoding.ASCII.GetBytes("data")); w.Write(recording ? 0 : data); w.Write(new byte[data]);
				// The tag bytes follow the data chunk, and only a finished file gets them.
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
			// The lyrics file shares the WAVE file's base name, which is how it is matched to the
			// recording.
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
				// Ten seconds of samples give a maximum position of 10000 ms.
				Assert.Equal(10000, player.PlayMaxPosition);
				Assert.Equal(path, player.PlayedFiles[0]);

				// The second lyric line begins at 00:05, so this moves playback to 5000 ms.
				player.PlayPosition = (long)player.LyricsView.Items[1].Begin.TotalMilliseconds;
				player.Pause();
				Assert.True(player.IsPause);
				// The upper bound leaves up to 200 ms for playback to run between the seek and the
				// pause.
				Assert.InRange(player.PlayPosition, 5000, 5200);

				player.Stop();
				Assert.False(player.IsPlay);
				// Stop also clears the tag values, so the title is null.
				Assert.Null(player.PlayAudioTitle);
			}
		}

		[Fact]
		public void LyricsKeepTheLastLineWithoutNewlineAndTheLinesAfterADuplicateTime()
		{
			// 時刻の重なる区切り付きの行はその行だけ捨てられ、後の行は読まれる。最後の行は改行が無くても読まれる
			string path = Path.Combine(_dir, "b.lrc");
			File.WriteAllText(path, "[00:00]一行目\r\n[00:00]重[00:01]複\r\n[00:05]二行目\r\n[00:08]三行目");
			var reader = new DorteRa.Core.Lyrics.LyricsReader(path, false);
			// The file has four lines and yields three lyrics. The last line ends without \r\n and
			// is still kept.
			Assert.Equal(new[] { "一行目", "二行目", "三行目" }, reader.Items.Select(l => l.Lyrics).ToArray());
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
				// Four seconds already written puts the start at about 4000 ms.
				Assert.InRange(player.PlayPosition, 4000, 4100);
			}
		}

		[Fact]
		public void Id3TagWrittenByTheMp3CompressorIsReadBack()
		{
			// MP3 の ID3v2 タグ (UTF-16、非同期化あり) も、再生時のタグ表示と同じく読み返せる
			AudioTag tag = new AudioTag("タイトル\u00ff", "アーティスト", "アルバム", "ジャンル", "7", "コメント");
			// The year is set separately because the constructor takes no year.
			tag.Year = "2009";
			string path = Path.Combine(_dir, "a.mp3");
			File.WriteAllBytes(path, tag.ID3Tag_Create(AudioTag.ID3Encoding.UTF16LE, AudioTag.ID3Version.ID3V2_3, true));

			AudioTag read = AudioTag.Read(path);
			Assert.Equal(new[] { "タイトル\u00ff", "アーティスト", "アルバム", "ジャンル", "7", "2009", "コメント" },
				new[] { read.Title, read.Artist, read.Album, read.Genre, read.Track, read.Year, read.Comments });
		}

		[Fact]
		public void Id3V24TagWritesSynchsafeFrameSizesAndIsReadBack()
		{
			// ID3v2.4 のフレームサイズは同期安全整数。128 バイト以上のフレームの後のフレームも読み返せる
			AudioTag tag = new AudioTag(new string('a', 200), "アーティスト", "アルバム", "ジャンル", "7", "コメント");
			string path = Path.Combine(_dir, "b.mp3");
			byte[] id3 = tag.ID3Tag_Create(AudioTag.ID3Encoding.Default, AudioTag.ID3Version.ID3V2_4, false);
			File.WriteAllBytes(path, id3);

			// TIT2 の値は 1 + 200 + 1 = 202 バイト
			Assert.Equal(new byte[] { 0x00, 0x00, 0x01, 0x4A }, id3.Skip(14).Take(4).ToArray());
			AudioTag read = AudioTag.Read(path);
			// The artist and comment frames follow the long title frame. They read back only if
			// the reader steps over it by the synchsafe size.
			Assert.Equal(new[] { new string('a', 200), "アーティスト", "コメント" }, new[] { read.Title, read.Artist, read.Comments });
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
				// b.txt is written later and falls outside this filter, so it never shows.
				list.FileFilter = "*.wav;*.mp3;";
				list.AllowShowDirectory = false;
				list.WatchDirectory = Path.GetDirectoryName(_dir) + "\\" + Path.GetFileName(_dir);

				string path = WriteWave("b.wav", 1, null, false);
				File.WriteAllText(Path.Combine(_dir, "b.txt"), "");
				// Only the .wav file may appear, so the count must reach exactly one.
				Assert.True(WaitFor(() => list.Items.Count == 1), "録音されたファイルが一覧に現れない");
				Assert.Equal("b.wav", list.Items[0].Text);

				list.FilterText = "zzz";
				// A filter text that matches nothing empties the visible items. It is cleared
				// again so the deletion check below sees the unfiltered list.
				Assert.Empty(list.Items);
				list.FilterText = "";

				File.Delete(path);
				// The list must drop the file after it is deleted from disk, which again is
				// polled.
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
			// The shell writes the expanded macros into the output file.
			tool.Arguments = "-c \"echo @FIL @TIT > " + output + "\"";

			tool.Execute(Path.Combine(_dir, "c.mp3"), "プロファイル", null, new AudioTag("番組"), null);

			// Trim drops the newline that echo adds. The file is read right after Execute returns.
			Assert.Equal(Path.Combine(_dir, "c.mp3") + " 番組", File.ReadAllText(output).Trim());
		}

		/// <summary>Form1 の録音ファイルの一覧 (Form1_Load と同じ列とポップアップ) に録音フォルダを表示し、path を選びます。</summary>
		static FileListView ShowList(Form1 form, string dir, string path)
		{
			// The form gets a new model before the list is set up.
			form.Model = new RokuonsanModel(form);
			FileListView list = Field<FileListView>(form, "fileListView1");
			// The columns come from a newly created MySettings rather than the shared instance.
			foreach (ColumnSetting cs in new MySettings().ColumnSettings)
				list.Columns.Add(cs.Name, cs.Text, cs.Width);
			// The popup handler fills this private menu item, so a bare item is put in before the
			// form is shown.
			typeof(Form1).GetField("_fileListViewMenuItem_ExternalTool", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, new MenuItem("外部ツール"));
			form.Show();
			list.FileFilter = form.Model.Player.ShowExtensions;
			list.WatchDirectory = dir;
			// Single throws unless exactly one listed item has this path, so the file must be
			// listed by the time WatchDirectory is set.
			list.Items.Cast<FileListView.FileListViewItem>().Single(i => i.Path == path).Selected = true;
			return list;
		}

		static T Field<T>(Form1 form, string name)
		{
			return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		static void Call(Form1 form, string name, params object[] args)
		{
			// Invoke wraps any exception from the handler in TargetInvocationException, and the
			// arguments are passed as given.
			typeof(Form1).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
		}

		[Fact]
		public void FileListPopupRunsAToolOnTheFileAndSetsPlayedFlags()
		{
			// 一覧の右クリックで、外部ツールの一覧から選んだツールが選択中のファイルについて (@FIL) 実行され、
			// 再生済み/途中までのフラグがフラグ列に付き、消せる
			string path = WriteWave("d.wav", 1, null, false);
			string output = Path.Combine(_dir, "tool.txt");
			using (Form1 form = new Form1())
			{
				FileListView list = ShowList(form, _dir, path);
				form.Model.Capture.ExternalToolSettingList.Add(new ExternalToolSetting { Title = "記録", FileName = "/bin/sh", Arguments = "-c \"echo @FIL > " + output + "\"" });
				// The popup handler builds the tool submenu from ExternalToolSettingList, so the
				// tool added just above is its only entry.
				Call(form, "fileListView1_Popup", list.ContextMenu, EventArgs.Empty);
				MenuItem tools = Field<MenuItem>(form, "_fileListViewMenuItem_ExternalTool");
				Assert.Equal("記録", Assert.Single(tools.MenuItems.Cast<MenuItem>()).Text);
				tools.MenuItems[0].PerformClick();
				// This is polled because the tool may still be running when PerformClick returns.
				Assert.True(WaitFor(() => File.Exists(output) && File.ReadAllText(output).Trim() == path), "ツールがファイルについて実行されない");

				// The Flag cell of the selected row is held and read after each handler: "1", then
				// "2", then an empty string once the flag is cleared.
				ListViewItem.ListViewSubItem flag = list.SelectedFileItems[0].SubItems[list.Columns["Flag"].Index];
				Call(form, "fileListView1_PlayedFlag_1_Click", null, EventArgs.Empty);
				Assert.Equal("1", flag.Text);
				Call(form, "fileListView1_PlayedFlag_2_Click", null, EventArgs.Empty);
				Assert.Equal("2", flag.Text);
				Call(form, "fileListView1_PlayedFlag_3_Click", null, EventArgs.Empty);
				Assert.Equal("", flag.Text);
			}
		}

		[Fact]
		public void ColumnMenuAddsAndDeletesAFileDataColumn()
		{
			// 列ヘッダのメニューの「追加」で、ダイアログで入れた番号と名前の列が加わり (名前は番号、Tag に番号)、
			// 加えた列だけが編集・削除でき、削除すると消える
			string path = WriteWave("e.wav", 1, null, false);
			using (Form1 form = new Form1())
			{
				FileListView list = ShowList(form, _dir, path);
				// The column dialog is modal, so the answer is hooked to Application.Idle before
				// the click. Idle events arriving before the dialog opens are ignored. Once the
				// dialog is found, the handler unsubscribes itself, so it fills the dialog only
				// once.
				EventHandler answer = null;
				answer = delegate
				{
					FileListViewColumnEditDialog dialog = Application.OpenForms.OfType<FileListViewColumnEditDialog>().FirstOrDefault();
					if (dialog == null) return;
					Application.Idle -= answer;
					((NumericUpDown)dialog.Controls.Find("numericUpDown_FileDataNumber", true)[0]).Value = 27;
					dialog.Controls.Find("textBox_FileDataName", true)[0].Text = "時間";
					dialog.DialogResult = DialogResult.OK;
				};
				Application.Idle += answer;
				Call(form, "toolStripMenuItem_FileListViewColumn_Add_Click", null, EventArgs.Empty);

				ColumnHeader added = list.Columns["27"];
				// The new column is keyed by the number as text, shows the entered name, holds the
				// number as a boxed int in Tag, and is placed last.
				Assert.Equal(new object[] { "時間", 27, list.Columns.Count - 1 }, new object[] { added.Text, added.Tag, added.Index });
				// Rows gain a cell for the new column later, so this is polled.
				Assert.True(WaitFor(() => list.Items[0].SubItems.Count == list.Columns.Count), "加えた列の欄が出来ない");

				ContextMenuStrip menu = Field<ContextMenuStrip>(form, "contextMenuStrip_FileListViewColumn");
				// The delete handler takes its column from the menu's Tag. First the added column
				// is deleted, then a built-in one is tried.
				menu.Tag = added;
				Call(form, "toolStripMenuItem_FileListViewColumn_Delete_Click", null, EventArgs.Empty);
				Assert.Null(list.Columns["27"]);
				menu.Tag = list.Columns["Flag"];
				Call(form, "toolStripMenuItem_FileListViewColumn_Delete_Click", null, EventArgs.Empty);
				Assert.NotNull(list.Columns["Flag"]);
			}
		}

		[Fact]
		public void DetailColumnsShowTheLengthAndTagOfEachFile()
		{
			// シェルの無い所でも、詳細の列 (シェルの番号: 21 長さ、10 タイトル、22 ビットレート) にファイルの値が出て、知らない番号は空
			string path = WriteWave("g.wav", 65, new AudioTag("番組名", "出演者", "アルバム", "ラジオ", "3", "コメント"), false);
			using (Form1 form = new Form1())
			{
				FileListView list = ShowList(form, _dir, path);
				// Tagging the column from the settings with 21 marks it as a detail column with
				// that number.
				list.Columns["21"].Tag = 21;
				// Columns 10, 22 and 27 are added with the number both as their key and in Tag.
				foreach (int number in new[] { 10, 22, 27 })
					list.Columns.Add(number.ToString(), number.ToString()).Tag = number;
				// The handler is run so the file list takes up the tagged columns.
				Call(form, "UpdateFileListViewColumn");

				Func<ListViewItem> item = () => list.Items.Cast<FileListView.FileListViewItem>().Single(i => i.Path == path);
				// Returns null for any column whose cell the row does not have yet, so the wait
				// below simply repeats until the values arrive.
				Func<string[]> details = () => new[] { "21", "10", "22", "27" }.Select(n => item().SubItems.Count > list.Columns[n].Index ? item().SubItems[list.Columns[n].Index].Text : null).ToArray();
				Assert.True(WaitFor(() => details()[0] == "0:01:05"), "長さが出ない");
				// 65 seconds shows as 0:01:05. The bitrate is 44100 × 16 × 2 = 1,411,200 bit/s,
				// shown as 1411kbps. Number 27 is unknown and stays empty.
				Assert.Equal(new[] { "0:01:05", "番組名", "1411kbps", "" }, details());
			}
		}

		[Fact]
		public void Mp3RecordedWithLamePlaysWithItsLength()
		{
			// LAME のコンプレッサで 2 秒録音した MP3 は、一覧から再生でき、長さとタグが読め、途中へシーク出来る
			using (Form owner = new Form())
			using (RokuonsanModel model = new RokuonsanModel(owner))
			{
				// Creates the owner's window handle without showing the form.
				owner.CreateControl();
				model.Capture.SaveDirectory = _dir;
				model.Capture.CreateAudioInputDeviceProfile();
				// The first generated profile does the recording.
				RokuonsanDevice_Scheduler device = model.Capture.ProfileSettingList[0];
				device.StartRecording("mp3", new LameCompressorSetting { Title = "MP3", Bitrate = 128 }, null, new AudioTag("番組"), null, null, null);
				string path = device.RecordingFile;
				// A condition that never holds turns WaitFor into a 2-second message pump while
				// recording runs.
				WaitFor(() => false, 2000);
				device.StopRecording();
				Assert.Equal(".mp3", Path.GetExtension(path));

				model.Player.Start(path, RokuonsanPlayer.PlayerStartType.Default);
				Assert.True(model.Player.IsPlay);
				Assert.Equal("番組", model.Player.PlayAudioTitle);
				// The range leaves slack around the 2000 ms recorded.
				Assert.InRange(model.Player.PlayMaxPosition, 1800, 2600);
				model.Player.PlayPosition = 1000;
				// Passing 1100 after a seek to 1000 shows that playback moves on from the seek
				// point.
				Assert.True(WaitFor(() => model.Player.PlayPosition > 1100), "MP3 の再生が進まない");
				model.Player.Stop();
			}
		}

		/// <summary>
		/// Pumps messages every 20 ms until the condition holds or the time runs out. The check
		/// after the loop lets a condition that turned true at the deadline still pass. It returns
		/// the result instead of throwing, so callers assert with their own message.
		/// </summary>
		static bool WaitFor(Func<bool> condition, int milliseconds = 5000)
		{
			Stopwatch sw = Stopwatch.StartNew();
			while (!condition() && sw.ElapsedMilliseconds < milliseconds)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			return condition();
		}
	}
}
