/*
 * Models the items read from the board service: boards with a category, threads with a response
 * count and creation time, and single responses. BBSResItem takes one line of a dat file and
 * splits it on the "<>" separators with _regex. It strips bold tags from the name, takes the time
 * text and ID from the third field, and turns the body into plain text. Its Time is parsed lazily
 * from TimeText when first read. Board and thread items fetch their children through _2chUtility
 * using their URL.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;

namespace DorteRa.Core.BBS
{
	public class _BBSBordItem : BaseBBSItem
	{
		/// <summary>
		/// この板のカテゴリー
		/// </summary>
		public string Category { get; private set; }

		/// <summary>
		/// 新しく_BBSBordItemクラスの新しいインスタンスを初期化します
		/// </summary>
		/// <param name="title">タイトル</param>
		/// <param name="url">URL</param>
		/// <param name="category">カテゴリー</param>
		public _BBSBordItem(string title, string url, string category)
			: base(title, url)
		{
			// An empty or null category is rejected, so every board item has one;
			// _2chUtility.GetBordItems only builds items after it has seen a category heading.
			if (string.IsNullOrEmpty(category)) throw new ArgumentNullException("category");

			Category = category;
		}

		/// <summary>
		/// Downloads and parses the board's subject.txt through _2chUtility, going to the network
		/// on every call.
		/// </summary>
		BBSThreadItem[] GetThreadItems()
		{
			return _2chUtility.GetThreadItems(URL);
		}
	}

	/// <summary>
	/// 2ちゃんねるにあるレスを表します。
	/// </summary>
	public class BBSResItem
	{
		/// <summary>
		/// 新しくBBSResItemクラスのインスタンスを初期化します。
		/// </summary>
		/// <param name="value">2ちゃんねるのレス</param>
		public BBSResItem(int num, string value)
		{
			// num is the 1-based position of the line, as counted by _2chUtility.GetResItems.
			if (num < 1) throw new ArgumentOutOfRangeException("num");
			if (string.IsNullOrEmpty(value)) throw new ArgumentNullException("value");
			
			// If the line does not match, every group yields an empty string, so the fields end up
			// empty instead of an exception being thrown.
			Match m = _regex.Match(value);

			Number = num;
			Name = m.Groups[1].ToString();
			// Both <b> and </b> are removed from the name, whichever alternative matched.
			Name = _regexNameTag.Replace(Name, delegate(Match x)
			{
				return x.Groups[1].Success ? string.Empty : 
					(x.Groups[2].Success ? string.Empty : string.Empty);
			});

			email = m.Groups[2].ToString();
			if (m.Groups[3].Success)
			{
				// Each match fills at most one of TimeText or ID, and a later match overwrites an
				// earlier one; "09/01/15 12:34:56 ID:abc" gives TimeText "09/01/15 12:34:56" and
				// ID "abc".
				foreach (Match m2 in _regexData.Matches(m.Groups[3].ToString()))
				{
					if (m2.Groups[1].Success)
					{
						TimeText = m2.Groups[1].ToString();
					}
					else if (m2.Groups[2].Success)
					{
						ID = m2.Groups[2].ToString();
					}
				}
			}	
			Res = m.Groups[4].ToString();
			// <br> becomes CRLF and anchor tags are dropped; decoding comes after this so an
			// escaped "&lt;br&gt;" is not turned into a line break.
			Res = _regexResTag.Replace(Res, delegate(Match x)
			{
				return
					x.Groups[1].Success ? "\r\n" :
						(x.Groups[2].Success ? string.Empty :
							(x.Groups[3].Success ? string.Empty : string.Empty));
			});
			Res = HttpUtility.HtmlDecode(Res);
			// Group 5 is optional, so a line without a fifth field leaves ThreadTitle empty.
			ThreadTitle = m.Groups[5].ToString();
		}

		/// <summary>
		/// レスの通し番号を取得します。
		/// </summary>
		public int Number { get; private set; }

		/// <summary>
		/// 発言者の名前部分を取得します。
		/// </summary>
		public string Name { get; private set; }
		/// <summary>
		/// 発言者のE-mailアドレス部分を取得します。
		/// </summary>
		public string email { get; private set; }

		/// <summary>
		/// MinValue means both "not parsed yet" and "parse failed", so a failed parse is tried
		/// again on every read of Time.
		/// </summary>
		DateTime _time = DateTime.MinValue;
		public string TimeText { get; private set; }

		public DateTime Time
		{
			get
			{
				// A BBSException from GetTime is swallowed and Time stays MinValue.
				if (_time == DateTime.MinValue && !string.IsNullOrEmpty(TimeText))
				{
					try
					{
						_time = GetTime(TimeText);
					}
					catch (BBSException) { }
				}
				return _time;
			}
		}
		public string Res { get; private set; }
		public string ID { get; private set; }
		public string ThreadTitle { get; private set; }

		/// <summary>
		/// Fields are 1 name, 2 mail (may be empty), 3 date and ID (non-empty), 4 body, 5 optional
		/// title; with more than four separators the greedy first group takes the extra ones into
		/// Name, e.g. "a&lt;&gt;b&lt;&gt;c&lt;&gt;d&lt;&gt;e&lt;&gt;f" gives Name "a&lt;&gt;b".
		/// </summary>
		static Regex _regex = new Regex(@"^(.+)<>(.*)<>(.+)<>(.*)<>(.+)?");
		static Regex _regexResTag = new Regex(@"(<br>)|(<a [^>]*>)|(</a>)");
		static Regex _regexNameTag = new Regex(@"(</b>)|(<b>)");
		/// <summary>
		/// Groups are 1 date and time, 2 ID, 3 BE and 4 link; the constructor reads only 1 and 2.
		/// </summary>
		static Regex _regexData = new Regex(@"\s*(\d{2,4}/\d\d/\d\d(?:\([月火水木金土日]\))? \d\d:\d\d(?::\d\d)?(?:\.\d\d)?)|(?:ID:(\S+))|(?:BE:(\S+))|(<a.+</a>)");
		/// <summary>
		/// Splits a date into year/month, day and time for the fallback in GetTime.
		/// </summary>
		static Regex _regexDateTime = new Regex(@"(\d{2,4}/\d\d)/(\d\d)(?:\([月火水木金土日]\))? (\d\d:\d\d(?::\d\d)?(?:\.\d\d)?)");

		public DateTime GetTime(string timeText)
		{
			if (string.IsNullOrEmpty(timeText)) throw new ArgumentNullException("timeText");

			try
			{
				try
				{
					// The standard parser is tried first; only a FormatException leads to the
					// regex fallback.
					return DateTime.Parse(timeText);
				}
				catch (FormatException)
				{
					// Example: "09/01/15(木) 12:34:56.78" splits into "09/01", "15" and
					// "12:34:56.78"; the first part goes through DateTime.Parse, day minus one
					// (14) is added as days, then the time of day.
					Match m = _regexDateTime.Match(timeText);
					DateTime dt = DateTime.MinValue;
					
					// When the pattern does not match either, MinValue is returned instead of an
					// exception.
					if (m.Success)
					{
						dt = DateTime.Parse(m.Groups[1].ToString());
						dt = dt.AddDays(int.Parse(m.Groups[2].ToString()) - 1);
						dt = dt.Add(TimeSpan.Parse(m.Groups[3].ToString()));
					}
					
					return dt;
				}
			}
			catch (FormatException err)
			{
				// This also catches FormatExceptions thrown by the fallback's own parsing calls
				// inside the inner catch.
				throw new BBSException("日付文字列をPerth出来ませんでした。", err);
			}
		}
	}

	public class BBSThreadItem : BaseBBSItem
	{
		/// <summary>
		/// このスレッドの作成時間を取得します
		/// </summary>
		public DateTime Time { get; private set; }

		/// <summary>
		/// レスの数を取得します
		/// </summary>
		public int Count { get; private set; }

		/// <summary>
		/// 新しくBBSThreadItemクラスのインスタンスを初期化します
		/// </summary>
		/// <param name="title">スレッドのタイトル</param>
		/// <param name="url">URL</param>
		/// <param name="count">レスの数</param>
		/// <param name="time">スレッドの作成時刻</param>
		public BBSThreadItem(string title, string url, int count, DateTime time)
			: base(title, url)
		{
			// _2chUtility.GetThreadItems derives time from the dat number.
			Time = time;
			Count = count;
		}

		/// <summary>
		/// Downloads this thread's dat file and parses each line into a BBSResItem, fetching anew
		/// on every call.
		/// </summary>
		BBSResItem[] GetResItems()
		{
			return _2chUtility.GetResItems(URL);
		}
		
	}
}
