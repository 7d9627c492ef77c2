/*
 * Runs each program-guide plugin against a local HTTP server started from stubs/sites/sites.py.
 * WebRequest.DefaultWebProxy is pointed at that server, so requests for the real sites go there.
 * Sites owns the whole setting of one test: the server process, the process-wide proxy, and the
 * current directory, which moves to a new temporary folder so the cache files start empty. Dispose
 * puts the proxy and directory back. Tests that pass a data folder make the server answer from the
 * files written there.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using DorteRa.Core;
using DorteRa.Core.Radio;
using Xunit;

namespace Rokuonsan.Tests
{
	/// <summary>番組表の取得元ごとに、ライブラリのプラグインと取得クラスを stubs/sites の代役サーバーに向けて動かす。</summary>
	public class RadioSourceTests
	{
		/// <summary>
		/// 代役サーバー (stubs/sites/sites.py) を空いたポートで起動し、既定のプロキシをそこへ向ける。
		/// キャッシュ (作業フォルダーの *.db) は試験ごとの一時フォルダーに置く。
		/// </summary>
		class Sites : IDisposable
		{
			readonly Process _server;
			/// <summary>
			/// The proxy and working directory in effect at construction are kept, and Dispose
			/// restores them.
			/// </summary>
			readonly IWebProxy _oldProxy = WebRequest.DefaultWebProxy;
			readonly string _oldDirectory = Environment.CurrentDirectory;
			readonly string _folder = Path.Combine(Path.GetTempPath(), "rokuonsan-sites-" + Guid.NewGuid().ToString("N"));

			public Sites(string dataFolder = null)
			{
				// Climbs from the test binary's folder one parent at a time until the script is
				// found. TrimEnd('/') makes GetDirectoryName drop the last folder rather than only
				// the trailing slash.
				string dir = AppDomain.CurrentDomain.BaseDirectory;
				while (!File.Exists(Path.Combine(dir, "stubs/sites/sites.py")))
					dir = Path.GetDirectoryName(dir.TrimEnd('/'));
				// Port 0 lets the server choose a free port. --data is added only when a folder is
				// given, and both paths are quoted in case they contain spaces.
				string args = "\"" + Path.Combine(dir, "stubs/sites/sites.py") + "\" --port 0" + (dataFolder == null ? "" : " --data \"" + dataFolder + "\"");
				// Standard output is redirected so the first line can be read. Reading it blocks
				// until the server prints that line.
				_server = Process.Start(new ProcessStartInfo("python3", args) { UseShellExecute = false, RedirectStandardOutput = true });
				// 一行目がプロキシのアドレス
				WebRequest.DefaultWebProxy = new WebProxy(_server.StandardOutput.ReadLine());
				Directory.CreateDirectory(_folder);
				// The cache files are created in the current directory, so each Sites instance
				// starts without cached data.
				Environment.CurrentDirectory = _folder;
			}

			/// <summary>
			/// A test can take the server down while the proxy and folder stay in place, to see
			/// what the cache alone answers. The kill is skipped if the server has already exited.
			/// </summary>
			public void Stop()
			{
				if (!_server.HasExited)
				{
					_server.Kill();
					_server.WaitForExit();
				}
			}

			public void Dispose()
			{
				Stop();
				// キャッシュの古いデータの掃除はスレッドプールで走るので、済むのを待ってから作業フォルダーを戻す
				Thread.Sleep(200);
				// The folder is deleted last, after the working directory has moved back out of
				// it.
				Environment.CurrentDirectory = _oldDirectory;
				WebRequest.DefaultWebProxy = _oldProxy;
				Directory.Delete(_folder, true);
			}
		}

		[Fact]
		public void YahooListsADayOfAStation()
		{
			using (new Sites())
			{
				// 前日のページの深夜分 (0時から4時) と当日のページの4時から24時まで。題名の無い枠は「番組情報がありません」
				DateTime today = DateTime.Today;
				// The argument is a comma-separated station key.
				RadioProgram[] programs = new YahooProgramGeterPlugin().GetPrograms("tokyo,AM,0", today);
				Assert.Equal(11, programs.Length);
				Assert.Equal("真夜中の音楽室", programs[0].Title);
				Assert.Equal(today, programs[0].Begin);
				Assert.Equal("番組情報がありません", programs[1].Title);
				RadioProgram news = programs[3];
				Assert.Equal("朝のニュースワイド", news.Title);
				Assert.Equal(today.AddHours(5), news.Begin);
				Assert.Equal(today.AddHours(6.5), news.End);
				Assert.Equal("出演：森田一郎、佐藤花子", news.Comment);
				Assert.Equal("http://tv.yahoo.co.jp/program/1004/", news.URL);
				Assert.Equal("ニュースと天気", new YahooProgramGeterPlugin().GetPrograms("tokyo,AM,1", today)[2].Title);
			}
		}

		[Fact]
		public void RadikoListsTheListingDay()
		{
			using (new Sites())
			{
				// Radiko の一日は5時で替わる
				DateTime day = DateTime.Now.AddHours(-5).Date;
				// Five hours are taken off before the date: at 03:00 on the 10th the listing day
				// is the 9th, and at 06:00 it is the 10th.
				RadioProgram[] programs = new RadikoProgramGeterPlugin().GetPrograms("TBS,13", day);
				Assert.Equal(7, programs.Length);
				Assert.Equal("朝のニュースワイド", programs[0].Title);
				Assert.Equal(day.AddHours(5), programs[0].Begin);
				Assert.Equal("森田一郎 佐藤花子", programs[0].Personality);
				Assert.Equal("けさのニュースと天気、交通情報をお伝えします。\r\nメール：morning＠tbs", programs[0].Comment);
				Assert.Equal("http://www.tbsradio.jp/program/1/", programs[0].URL);
			}
		}

		[Fact]
		public void NikkanSportsPluginIsLoadableAndListsADay()
		{
			using (new Sites())
			{
				// The plugin type is found by its GUID in the plugin's assembly and built through
				// its parameterless constructor, as the plugin loader would do.
				Type type = PluginLoader<IRadioProgramGeterPlugin>.LoadPluginType(typeof(NikkanSportsProgramGeterPlugin).Assembly, new Guid("2AC6D900-B6CF-412b-B61E-6F3E5FD6B3C0"));
				var plugin = (IRadioProgramGeterPlugin)Activator.CreateInstance(type);
				DateTime today = DateTime.Today;
				// 番組表の時刻は日本時間 (TZID=Asia/Tokyo)。この機械の時刻に直る
				RadioProgram talk = Array.Find(plugin.GetPrograms("0124", today), p => p.Title == "夜のトーク");
				// 21:00 in Japan is 12:00 UTC, and adding this machine's UTC offset gives local
				// time. For example, this is 21:00 again at UTC+9 and 12:00 at UTC+0.
				Assert.Equal(today.AddHours(21 - 9).Add(TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now)), talk.Begin);
				Assert.Equal(talk.Begin.AddHours(3), talk.End);
				Assert.EndsWith("&tvid=0010", talk.URL);
			}
		}

		[Fact]
		public void NikkanSportsReadsTitlesWithSpacesAndUtcTimes()
		{
			// 題名は半角スペースの後も読み、末尾に Z の付いた時刻は UTC としてこの機械の時刻に直す
			string data = Path.Combine(Path.GetTempPath(), "rokuonsan-nikkan-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(data);
			// A calendar with one event, whose title contains a half-width space and whose times
			// end in Z.
			File.WriteAllText(Path.Combine(data, "nikkansports.ics"), "BEGIN:VCALENDAR\nBEGIN:VEVENT\nDTSTART:{{D0:%Y%m%d}}T120000Z\nDTEND:{{D0:%Y%m%d}}T130000Z\nSUMMARY:JUNK 深夜の話\nEND:VEVENT\nEND:VCALENDAR\n");
			try
			{
				using (new Sites(data))
				{
					DateTime today = DateTime.Today;
					RadioProgram program = new NikkanSportsProgramGeterPlugin().GetPrograms("0124", today)[0];
					Assert.Equal("JUNK 深夜の話", program.Title);
					// 12:00 UTC plus this machine's offset.
					Assert.Equal(today.AddHours(12).Add(TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now)), program.Begin);
					Assert.Equal(program.Begin.AddHours(1), program.End);
				}
			}
			finally
			{
				Directory.Delete(data, true);
			}
		}

		[Fact]
		public void MufiListsTheDayOfTheWeek()
		{
			using (new Sites())
			{
				DateTime today = DateTime.Today;
				RadioProgram[] programs = new MufiProgramGeterPlugin().GetPrograms("TBS-RADIO", today);
				Assert.Equal(6, programs.Length);
				Assert.Equal("深夜便　ラジオの夜明け", programs[0].Title);
				Assert.Equal(today.AddHours(1), programs[0].Begin);
				Assert.Equal(today.AddHours(25), programs[5].End);
				// The page number comes from the weekday: Sunday (0) gives program01, Monday
				// program07 and Saturday program37.
				Assert.Equal(string.Format("http://www.tbs.co.jp/radio/program{0:00}/", (int)today.DayOfWeek * 6 + 1), programs[0].URL);
			}
		}

		[Fact]
		public void MufiMusicListsTheSongsOfADay()
		{
			using (new Sites())
			{
				DateTime today = DateTime.Today;
				RadioProgram[] songs = new MufiMusicProgramGeterPlugin().GetPrograms("TBS-RADIO", today);
				Assert.Equal(5, songs.Length);
				Assert.Equal("朝焼けの街", songs[1].Title);
				Assert.Equal("ザ・ブルーライツ", songs[1].Personality);
				Assert.Equal(today.AddHours(7).AddMinutes(45), songs[1].Begin);
				Assert.Equal(today.AddHours(7).AddMinutes(49), songs[1].End);
				Assert.Equal("http://qs1.mufi-club.com/ec/item/0000002/", songs[1].URL);
			}
		}

		[Fact]
		public void _2chGeterMakesPostsOfMatchingThreadsIntoPrograms()
		{
			using (new Sites())
			{
				// 題名に「TBS」を含むスレッドの昨日の書き込み。各書き込みは次の書き込みまで続く
				DateTime yesterday = DateTime.Today.AddDays(-1);
				// The argument holds the board URL and the title keyword, separated by a comma.
				RadioProgram[] posts = new _2chGeter().GetPrograms("http://hayabusa.2ch.net/livetbs/,TBS", yesterday);
				Assert.Equal(8, posts.Length);
				Assert.Equal("実況スレです \r\n 朝のニュースワイドから ", posts[0].Title);
				Assert.Equal("1:名無しさん＠ラジオ:aB3dE5fG", posts[0].Personality);
				Assert.Equal(yesterday.Add(new TimeSpan(5, 0, 41)), posts[0].Begin);
				Assert.Equal(yesterday.Add(new TimeSpan(5, 2, 13)), posts[0].End);
				Assert.Equal("3:常連:aB3dE5fG", posts[2].Personality);
				Assert.Equal(" >>3 午前の部も聴いてる ", posts[3].Title);
			}
		}

		[Fact]
		public void CacheServesASecondRequestWithoutTheServer()
		{
			using (Sites sites = new Sites())
			{
				// 過去の日の番組は一月のあいだキャッシュに残る
				DateTime yesterday = DateTime.Today.AddDays(-1);
				// The first fetch goes through the server and stores yesterday in the cache.
				RadioProgram[] fetched = new YahooProgramGeterPlugin().GetPrograms("tokyo,AM,0", yesterday);
				// From here on, the proxy points at a dead server, so only the cache can answer.
				sites.Stop();

				// A new plugin instance makes sure the answer cannot come from the first
				// instance's memory.
				var plugin = new YahooProgramGeterPlugin();
				RadioProgram[] cached = plugin.GetPrograms("tokyo,AM,0", yesterday);
				Assert.Equal(9, cached.Length);
				Assert.Equal(fetched.Length, cached.Length);
				Assert.Equal(fetched[1].Title, cached[1].Title);
				Assert.Equal(fetched[1].Begin, cached[1].Begin);
				Assert.Equal(fetched[1].URL, cached[1].URL);
				// Asking for a moment one minute into a cached programme returns that programme.
				Assert.Equal(fetched[1].Title, plugin.GetProgram("tokyo,AM,0", fetched[1].Begin.AddMinutes(1)).Title);
				// キャッシュに無い日はサーバーが無いので取得子のエラーになる
				Assert.Throws<RadioProgramGeterException>(() => plugin.GetPrograms("tokyo,AM,0", DateTime.Today));
			}
		}

		[Fact]
		public void BadOrEmptyAnswersGiveTheGetersOwnError()
		{
			// 壊れたページ、空の XML、無いファイル (404) を返すサーバー
			string data = Path.Combine(Path.GetTempPath(), "rokuonsan-baddata-" + Guid.NewGuid().ToString("N"));
			// The server reads these files instead of its usual data, giving a broken page and an
			// empty XML document.
			Directory.CreateDirectory(data);
			File.WriteAllText(Path.Combine(data, "yahoo.html"), "<html><body><p>ただいまメンテナンス中です。</p></body></html>");
			File.WriteAllText(Path.Combine(data, "mufimusic.xml"), "");
			try
			{
				using (new Sites(data))
				{
					DateTime today = DateTime.Today;
					// Each plugin must wrap its failure in its own exception type rather than let
					// a web or parse error escape.
					Assert.Throws<RadioProgramGeterException>(() => new YahooProgramGeterPlugin().GetPrograms("tokyo,AM,0", today));
					Assert.Throws<RadioProgramGeterException>(() => new MufiMusicProgramGeterPlugin().GetPrograms("TBS-RADIO", today));
					// Uses the same five-hour listing day as the Radiko listing test.
					Assert.Throws<RadioProgramGeterException>(() => new RadikoProgramGeterPlugin().GetPrograms("TBS,13", DateTime.Now.AddHours(-5).Date));
					Assert.Throws<RadioProgramGeterException>(() => new MufiProgramGeterPlugin().GetPrograms("TBS-RADIO", today));
					Assert.Throws<RadioProgramGeterException>(() => new NikkanSportsProgramGeterPlugin().GetPrograms("0124", today));
					Assert.Throws<RadioProgramGeterException>(() => new _2chGeter().GetPrograms("http://hayabusa.2ch.net/livetbs/,TBS", today));
				}
			}
			finally
			{
				Directory.Delete(data, true);
			}
		}
	}
}
