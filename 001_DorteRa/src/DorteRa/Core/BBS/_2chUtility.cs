/*
 * Fetches text from the board service over HTTP and parses it into item objects. Get2chText is the
 * single download point; each parser calls it, and it turns network and I/O failures and non-OK
 * statuses into BBSException. GetBordItems scans the board menu HTML, GetThreadItems a board's
 * subject.txt, and GetResItems a thread's dat file, one response per line. Nothing is cached
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace DorteRa.Core.BBS
{
	/// <summary>
	/// 2chにアクセスするためのユーティリティクラスです
	/// </summary>
	public class _2chUtility
	{
		/// <summary>
		/// 2chからテキストファイルを取得します
		/// </summary>
		/// <param name="url">テキスト取得先のURL</param>
		public static string Get2chText(string url)
		{
			if (string.IsNullOrEmpty(url)) throw new ArgumentNullException("url");

			try
			{
				HttpWebRequest req;
				HttpWebResponse res;

				// URLを徹底的にキャッシュされないようにする
				req = (HttpWebRequest)WebRequest.Create(url);
				// Compressed bodies are decoded before the Shift_JIS reader sees them.
				req.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
				req.UserAgent = "Monazilla/1.00";
				req.KeepAlive = false;
				// Redirects are not followed, so a redirect response reaches the status check
				// below and fails as BBSException.
				req.AllowAutoRedirect = false;
				req.Headers.Add("Pragma", "no-cache");
				req.Headers.Add("Cache-Control", "no-cache");
				req.Headers.Add(HttpRequestHeader.AcceptLanguage, "ja");

				using (res = (HttpWebResponse)req.GetResponse())
				{
					// Error statuses already raise WebException inside GetResponse; this check
					// rejects any other response that is not 200, such as a redirect.
					if (res.StatusCode != HttpStatusCode.OK) throw new BBSException(string.Format("サーバから{0} {1}が返されました。", (int)res.StatusCode, res.StatusCode));
					Console.WriteLine();

					using (Stream st = res.GetResponseStream())
					using (StreamReader sr = new StreamReader(st, Encoding.GetEncoding("Shift_JIS")))
					{
						return sr.ReadToEnd();
					}
				}
			}
			catch (WebException e)
			{
				// Both wrappers keep the original exception as inner exception; other exception
				// types pass through unwrapped.
				throw new BBSException(e);
			}
			catch (IOException e)
			{
				throw new BBSException(e);
			}
		}

		public static _BBSBordItem[] GetBordItems()
		{
			// Alternative 1 captures a category heading; alternative 2 captures a board link's
			// host (only hosts ending in .2ch.net or .bbspink.com), directory and title.
			Regex reg = new Regex(@"(?:<BR><BR><B>(.+)</B><BR>)|(?:<A HREF=http://(.+(?:(?:\.2ch\.net)|(?:\.bbspink\.com)))/(.+)/(?: TARGET=_blank)?>(.+)</A><br>)");
			MatchCollection matches = reg.Matches(Get2chText(@"http://menu.2ch.net/bbsmenu.html"));
			List<_BBSBordItem> list = new List<_BBSBordItem>();
			string category = null;

			foreach (Match m in matches)
			{
				if (m.Groups[1].Success)
				{
					category = m.Groups[1].Value;
				}
				else if (m.Groups[2].Success && !string.IsNullOrEmpty(category))
				{
					list.Add(new _BBSBordItem(m.Groups[4].Value, string.Format("http://{0}/{1}/", m.Groups[2].Value, m.Groups[3].Value), category));
				}
			}

			return list.ToArray();
		}

		/// <summary>
		/// subject.txtから一覧を得ます
		/// </summary>
		/// <param name="bordURL">掲示板のURL</param>
		public static BBSThreadItem[] GetThreadItems(string bordURL)
		{
			if (string.IsNullOrEmpty(bordURL)) throw new ArgumentNullException("bordURL");
			// The trailing slash lets "subject.txt" and "dat/" be appended directly.
			if (!bordURL.EndsWith("/")) bordURL += "/";

			// Multiline makes ^ match at each line start; the title is greedy, so
			// "1234567890.dat<>Foo (bar) (12)" gives title "Foo (bar)" and count 12.
			Regex reg = new Regex(@"^(\d+)\.dat<>(.+) \((\d+)\)", RegexOptions.Multiline);

			MatchCollection matches = reg.Matches(Get2chText(bordURL + "subject.txt"));
			List<BBSThreadItem> list = new List<BBSThreadItem>();
			
			foreach (Match m in matches)
			{
				string title = m.Groups[2].ToString();
				list.Add(new BBSThreadItem(
					HttpUtility.HtmlDecode(title),
					bordURL + @"dat/" + m.Groups[1].ToString() + ".dat",
					int.Parse(m.Groups[3].ToString()),
					new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(ulong.Parse(m.Groups[1].ToString()))));
			}

			return list.ToArray();
		}

		/// <summary>
		/// dat形式のファイルからレスの一覧を取得します
		/// </summary>
		/// <param name="url">レス取得先URL</param>
		public static BBSResItem[] GetResItems(string url)
		{
			if (string.IsNullOrEmpty(url)) throw new ArgumentNullException("url");
			
			// Numbering starts at 1 to satisfy BBSResItem's check on num.
			int seqNum = 1;
			List<BBSResItem> list = new List<BBSResItem>();
			string res = Get2chText(url);

			using (StringReader sr = new StringReader(res))
			{
				string strRes;

				// An empty line makes BBSResItem throw; the exception is rethrown and no list is
				// returned.
				while ((strRes = sr.ReadLine()) != null)
				{
					try
					{
						list.Add(new BBSResItem(seqNum++, strRes));
					}
					catch (Exception)
					{
						Console.WriteLine(res);
						throw;
					}
				}
			}
			
			return list.ToArray();
		}
	}
}
