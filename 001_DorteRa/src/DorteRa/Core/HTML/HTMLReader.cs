/*
 * Reads an HTML string front to back, returning one start tag, end tag or run of text per Read
 * call. Read skips comments, doctypes and processing instructions. It matches attributes with a
 * regex and HTML-decodes their values. It pushes each start tag that is neither void nor
 * self-closing onto a list of open tag names, and an end tag cuts that list back to its nearest
 * match. ReadChildTag and ReadTagText use the list's depth to walk the contents of the element
 * whose start tag is current, so they do nothing unless State is BeginTag.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;

namespace DorteRa.Core.HTML
{
	/// <summary>HTMLReaderの現在の読み取り位置の種類</summary>
	public enum HTMLReaderState
	{
		/// <summary>まだ読んでいない、または末尾まで読み終えた。</summary>
		None,
		/// <summary>開始タグ</summary>
		BeginTag,
		/// <summary>終了タグ</summary>
		EndTag,
		/// <summary>タグの外の文字列</summary>
		Text,
	}

	/// <summary>タグの属性</summary>
	public class HTMLAttribute
	{
		/// <summary>属性名</summary>
		public string Name { get; private set; }
		/// <summary>属性値（文字参照は解決済み）</summary>
		public string Value { get; private set; }

		public HTMLAttribute(string name, string value)
		{
			Name = name;
			Value = value;
		}
	}

	/// <summary>タグの属性の一覧。名前の大文字小文字は区別しない。</summary>
	public class HTMLAttributeCollection : List<HTMLAttribute>
	{
		/// <summary>名前で属性を取得する。無ければnull。</summary>
		public HTMLAttribute this[string name]
		{
			get { return Find(name); }
		}

		/// <summary>名前で属性を探す。無ければnull。</summary>
		public HTMLAttribute Find(string name)
		{
			// Names are compared ordinally, ignoring case; List.Find returns the first match, so
			// with duplicate names the earliest attribute wins.
			return Find(delegate(HTMLAttribute a) { return string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase); });
		}
	}

	/// <summary>
	/// HTML文字列を先頭からタグと文字列に分けて読む、前進のみのリーダー。
	/// 閉じられていないタグがあっても、終了タグは開いているタグのうち名前の合うものまでを閉じる。
	/// </summary>
	public class HTMLReader
	{
		// 終了タグを持たない要素
		private static readonly string[] _voidTags = { "area", "base", "br", "col", "embed", "hr", "img", "input", "link", "meta", "param", "source", "wbr" };
		/// <summary>
		/// Group 1 is the name, and groups 2, 3 and 4 hold a double-quoted, single-quoted or
		/// unquoted value. For " disabled value='a'", "disabled" matches with no value group, so
		/// its Value becomes "", and "value" gets "a".
		/// </summary>
		private static readonly Regex _attrRegex = new Regex(@"([^\s=/""'<>]+)(?:\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+)))?", RegexOptions.Compiled);

		private readonly string _html;
		/// <summary>
		/// Index of the next unread character; it only moves forward.
		/// </summary>
		private int _position;
		// 開いているタグの名前
		private readonly List<string> _openTags = new List<string>();

		/// <summary>現在の読み取り位置の種類</summary>
		public HTMLReaderState State { get; private set; }
		/// <summary>タグ名（小文字）。文字列のときはnull。</summary>
		public string Tag { get; private set; }
		/// <summary>文字列（文字参照は未解決）。タグのときはnull。</summary>
		public string Text { get; private set; }
		/// <summary>開始タグの属性</summary>
		public HTMLAttributeCollection Attributes { get; private set; }

		public HTMLReader(string html)
		{
			if (html == null)
				throw new ArgumentNullException("html");
			_html = html;
			Attributes = new HTMLAttributeCollection();
		}

		/// <summary>次のタグか文字列を読む。末尾ならfalse。</summary>
		public bool Read()
		{
			// Every token starts from cleared results, so a text token has Tag null. Each token
			// also gets a new attribute collection, so a collection taken from the previous token
			// keeps its contents.
			Tag = null;
			Text = null;
			Attributes = new HTMLAttributeCollection();

			while (_position < _html.Length)
			{
				int lt = _html.IndexOf('<', _position);
				// If the next '<' is not at the current position, or there is none, everything up
				// to it or to the end is one text token; for "ab<br>", the first Read returns Text
				// "ab".
				if (lt != _position)
				{
					// タグまでの文字列
					int end = lt < 0 ? _html.Length : lt;
					Text = _html.Substring(_position, end - _position);
					_position = end;
					State = HTMLReaderState.Text;
					return true;
				}

				// コメント、DOCTYPE、処理命令は読み飛ばす
				if (string.CompareOrdinal(_html, _position, "<!--", 0, 4) == 0)
				{
					// A comment with no closing "-->" consumes the rest of the input.
					int end = _html.IndexOf("-->", _position + 4, StringComparison.Ordinal);
					_position = end < 0 ? _html.Length : end + 3;
					continue;
				}
				// "<!DOCTYPE ...>" and "<?...?>" are skipped up to the first '>'.
				if (_position + 1 < _html.Length && (_html[_position + 1] == '!' || _html[_position + 1] == '?'))
				{
					int end = _html.IndexOf('>', _position);
					_position = end < 0 ? _html.Length : end + 1;
					continue;
				}

				int gt = _html.IndexOf('>', _position);
				// A '<' that is not followed by a letter or '/', or that has no later '>', becomes
				// text up to the next '<'. For example, "a < b<i>" reads as "a ", then "< b", then
				// the i tag.
				if (gt < 0 || !(_position + 1 < _html.Length && (char.IsLetter(_html[_position + 1]) || _html[_position + 1] == '/')))
				{
					// タグにならない '<' は文字列として扱う
					int next = _html.IndexOf('<', _position + 1);
					int end = next < 0 ? _html.Length : next;
					Text = _html.Substring(_position, end - _position);
					_position = end;
					State = HTMLReaderState.Text;
					return true;
				}

				// The body is the text between the brackets, such as "a href='x'" for <a
				// href='x'>.
				string body = _html.Substring(_position + 1, gt - _position - 1);
				_position = gt + 1;
				if (body.StartsWith("/"))
				{
					Tag = ReadTagName(body.Substring(1));
					State = HTMLReaderState.EndTag;
					// An end tag with no matching open tag leaves the list unchanged.
					CloseTag(Tag);
					return true;
				}

				Tag = ReadTagName(body);
				State = HTMLReaderState.BeginTag;
				// The name is cut off first so that it is not matched as an attribute.
				foreach (Match m in _attrRegex.Matches(body.Substring(Tag.Length)))
				{
					string value = m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Success ? m.Groups[3].Value : m.Groups[4].Success ? m.Groups[4].Value : "";
					Attributes.Add(new HTMLAttribute(m.Groups[1].Value, HttpUtility.HtmlDecode(value)));
				}
				// A tag ending in '/' or a void element opens nothing, so it is not pushed, and
				// ReadChildTag on it returns at once.
				bool selfClosing = body.EndsWith("/") || Array.IndexOf(_voidTags, Tag) >= 0;
				if (!selfClosing)
				{
					if (Tag == "script" || Tag == "style")
					{
						// 中身はタグとして読まない
						int end = _html.IndexOf("</" + Tag, _position, StringComparison.OrdinalIgnoreCase);
						// The jump puts the position at the matching end tag, so script and style
						// content is neither returned as text nor parsed as tags. With no end tag,
						// the rest of the input is skipped.
						_position = end < 0 ? _html.Length : end;
					}
					// The tag is pushed after the jump so that the following "</script>" or
					// "</style>" token pops it.
					_openTags.Add(Tag);
				}
				return true;
			}

			State = HTMLReaderState.None;
			return false;
		}

		/// <summary>
		/// 開始タグの位置で呼ぶと、その終了タグまでの文字列を子孫のタグを除いてつなげて返す。
		/// 読み取り位置は終了タグに進む。
		/// </summary>
		public string ReadTagText()
		{
			StringBuilder text = new StringBuilder();
			// Only text tokens are appended, with character references left undecoded, and
			// descendant tags are read but dropped; "<p>a<b>c</b>d</p>" gives "acd".
			ReadChildTag(delegate
			{
				if (State == HTMLReaderState.Text)
					text.Append(Text);
			});
			return text.ToString();
		}

		/// <summary>
		/// 開始タグの位置で呼ぶと、その終了タグまでの子孫のタグと文字列を一つずつ読み、そのたびにcallbackを呼ぶ。
		/// callbackの中でさらに読み進めてもよい。読み取り位置は終了タグに進む。
		/// </summary>
		public void ReadChildTag(MethodInvoker callback)
		{
			if (callback == null)
				throw new ArgumentNullException("callback");
			// 開始タグで開いた要素が閉じるまで読む。終了タグを持たない要素なら何もしない。
			if (State != HTMLReaderState.BeginTag || _openTags.Count == 0 || _openTags[_openTags.Count - 1] != Tag)
				return;
			// depth counts the element itself, and the end tag that pops it stops the loop before
			// the callback sees it. Checking the count before each Read lets a callback that has
			// already read past the end tag stop the loop without a further read.
			int depth = _openTags.Count;
			while (_openTags.Count >= depth && Read())
			{
				if (_openTags.Count < depth)
					break;
				callback();
			}
		}

		private static string ReadTagName(string body)
		{
			int i = 0;
			// The name ends at whitespace, '/' or '>', and is lower-cased so that "BR" matches the
			// void list.
			while (i < body.Length && !char.IsWhiteSpace(body[i]) && body[i] != '/' && body[i] != '>')
				i++;
			return body.Substring(0, i).ToLowerInvariant();
		}

		private void CloseTag(string tag)
		{
			// LastIndexOf finds the innermost open element of that name, and everything opened
			// after it is dropped as well, so in "<div><p>x</div>" the end tag closes both p and
			// div.
			int i = _openTags.LastIndexOf(tag);
			if (i >= 0)
				_openTags.RemoveRange(i, _openTags.Count - i);
		}
	}
}
