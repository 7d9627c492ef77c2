/*
 * Keeps a table of keywords that must all be exactly WordLength characters long, each mapped to a
 * ReplaceMacroInfo holding a value, a dotted title and a description. DoReplace expands text by
 * replacing each "@" + keyword with its value and turning "@@" into a single "@". The class is its
 * own string comparer for the dictionary, so IgnoreCase decides whether "abc" and "ABC" are the
 * same key. Every write path checks the keyword length; this includes the indexer setter, which
 * calls AddReplaceKeyword.
 */
using System;
using System.Collections.Generic;

using System.Text.RegularExpressions;

namespace DorteRa.Core
{
	/// <summary>
	/// 置き換えマクロの情報を格納するクラス
	/// </summary>
	public class ReplaceMacroInfo
	{
		public ReplaceMacroInfo(string value)
		{
			Value = value;
		}

		public ReplaceMacroInfo(string value, string title)
		{
			Value = value;
			Title = title;
		}

		public ReplaceMacroInfo(string value, string title, string info)
		{
			Value = value;
			Title = title;
			Info = info;
		}

		/// <summary>
		/// 置き換えマクロの値を取得または設定します
		/// </summary>
		public string Value { get; set; }

		/// <summary>
		/// 置き換えマクロのタイトルを取得または設定します
		/// </summary>
		public string Title { get; set; }

		/// <summary>
		/// 置き換えマクロの説明を取得または設定します
		/// </summary>
		public string Info { get; set; }
	}


	/// <summary>
	/// 置き換えマクロを管理するクラス
	/// </summary>
	public class ReplaceMacro : IEqualityComparer<string>
	{
		#region フィールド
		/// <summary>
		/// 置き換えキーワードとその値を格納したDictionary
		/// </summary>
		protected Dictionary<string, ReplaceMacroInfo> _replaceMacroInfos;
		#endregion

		#region プロパティ
		/// <summary>
		/// 置き換えキーワードの文字数を取得します
		/// </summary>
		public int WordLength { get; private set; }

		/// <summary>
		/// 置き換えキーワードを強調・マッチングする際に大文字・小文字を区別しないかどうかを取得します
		/// </summary>
		public bool IgnoreCase { get; private set; }

		/// <summary>
		/// 置き換えキーワード(「@」を含まないもの)から置き換えマクロ情報を取得または設定します
		/// </summary>
		public ReplaceMacroInfo this[string index]
		{
			get
			{
				// An unknown keyword returns null instead of throwing. Both the tree view and
				// DoReplace depend on this.
				if (string.IsNullOrEmpty(index)) throw new ArgumentNullException("index");
				if (_replaceMacroInfos.ContainsKey(index))
				{
					return _replaceMacroInfos[index];
				}
				else
				{
					return null;
				}
			}
			set
			{
				AddReplaceKeyword(index, value);
			}
		}

		/// <summary>
		/// 置き換えキーワード・置き換えマクロ情報のペアを順に返す反復子を取得します
		/// </summary>
		public IEnumerable<KeyValuePair<string, ReplaceMacroInfo>> Infos
		{
			get
			{
				// Iteration is lazy over the live dictionary, so adding or removing keywords while
				// it runs makes the enumerator throw InvalidOperationException.
				foreach (KeyValuePair<string, ReplaceMacroInfo> item in _replaceMacroInfos)
				{
					yield return item;
				}
			}
		}
		#endregion

		#region コンストラクタ
		/// <summary>
		/// ReplaceMacroクラスのインスタンスを、
		/// 大文字・小文字を区別せず、3文字のキーワードについて動作するように初期化します
		/// </summary>
		public ReplaceMacro()
		{
			WordLength = 3;
			IgnoreCase = true;

			// The dictionary reads IgnoreCase on every comparison. This lets the other
			// constructors change IgnoreCase after the dictionary is created.
			_replaceMacroInfos = new Dictionary<string, ReplaceMacroInfo>(this);
		}

		/// <summary>
		/// 大文字・小文字を区別せずに指定文字数のキーワードについて動作する
		/// ReplaceMacroクラスのインスタンスを作成します。
		/// </summary>
		public ReplaceMacro(int wordLength)
			: this()
		{
			// The value 3 set by this() is replaced here; zero and negative lengths are rejected
			// first.
			if (wordLength < 1) throw new ArgumentOutOfRangeException("wordLength");
			WordLength = wordLength;
		}

		/// <summary>
		/// 3文字のキーワードについて動作する
		/// ReplaceMacroクラスのインスタンスを作成します。
		/// </summary>
		public ReplaceMacro(bool ignoreCase)
			: this()
		{
			IgnoreCase = ignoreCase;
		}

		/// <summary>
		/// ReplaceMacroクラスのインスタンスを作成します。
		/// </summary>
		public ReplaceMacro(int wordLength, bool ignoreCase)
			: this(wordLength)
		{
			IgnoreCase = ignoreCase;
		}
		#endregion

		#region メソッド

		/// <summary>
		/// 置き換えキーワードを追加します。
		/// </summary>
		/// <param name="keyword">置き換えキーワード</param>
		/// <param name="value">置き換える内容</param>
		public void AddReplaceKeyword(string keyword, ReplaceMacroInfo value)
		{
			if (string.IsNullOrEmpty(keyword)) throw new ArgumentNullException("keyword");
			// With WordLength 3, "abc" is accepted and "ab" throws.
			if (keyword.Length != WordLength) throw new ArgumentException("文字長がWordLengthと同じでなければなりません。", "keyword");

			// This replaces the whole info object for an existing key; the string overloads below
			// update the existing object in place.
			_replaceMacroInfos[keyword] = value;
		}

		/// <summary>
		/// 置き換えキーワードを追加します。
		/// </summary>
		/// <param name="keyword">置き換えキーワード</param>
		/// <param name="value">置き換える内容</param>
		public void AddReplaceKeyword(string keyword, string value)
		{
			if (string.IsNullOrEmpty(keyword)) throw new ArgumentNullException("keyword");
			if (keyword.Length != WordLength) throw new ArgumentException("文字長がWordLengthと同じでなければなりません。", "keyword");

			// An existing entry is changed in place, so holders of that object see the new Value,
			// and its Title and Info are kept.
			ReplaceMacroInfo macroInfo = this[keyword];
			if (macroInfo != null)
			{
				macroInfo.Value = value;
			}
			else
			{
				// A new entry created here has no Title, so the tree view shows no node for it.
				_replaceMacroInfos[keyword] = new ReplaceMacroInfo(value);
			}
		}

		/// <summary>
		/// 置き換えキーワードを追加します。
		/// </summary>
		/// <param name="keyword">置き換えキーワード</param>
		/// <param name="value">置き換える内容</param>
		/// <param name="title">タイトル</param>
		public void AddReplaceKeyword(string keyword, string value, string title)
		{
			if (string.IsNullOrEmpty(keyword)) throw new ArgumentNullException("keyword");
			if (keyword.Length != WordLength) throw new ArgumentException("文字長がWordLengthと同じでなければなりません。", "keyword");

			ReplaceMacroInfo macroInfo = this[keyword];
			if (macroInfo != null)
			{
				macroInfo.Value = value;
				macroInfo.Title = title;
			}
			else
			{
				_replaceMacroInfos[keyword] = new ReplaceMacroInfo(value, title);
			}
		}

		/// <summary>
		/// 置き換えキーワードを追加します。
		/// </summary>
		/// <param name="keyword">置き換えキーワード</param>
		/// <param name="value">置き換える内容</param>
		/// <param name="title">タイトル</param>
		/// <param name="info">説明</param>
		public void AddReplaceKeyword(string keyword, string value, string title, string info)
		{
			if (string.IsNullOrEmpty(keyword)) throw new ArgumentNullException("keyword");
			if (keyword.Length != WordLength) throw new ArgumentException("文字長がWordLengthと同じでなければなりません。", "keyword");

			ReplaceMacroInfo macroInfo = this[keyword];
			if (macroInfo != null)
			{
				macroInfo.Value = value;
				macroInfo.Title = title;
				macroInfo.Info = info;
			}
			else
			{
				_replaceMacroInfos[keyword] = new ReplaceMacroInfo(value, title, info);
			}
		}


		/// <summary>
		/// 置き換えキーワードを削除します。
		/// </summary>
		public void RemoveReplaceKeyword(string keyword)
		{
			// A null or empty keyword, or one not present, leaves the table unchanged.
			if (!string.IsNullOrEmpty(keyword))
			{
				_replaceMacroInfos.Remove(keyword);
			}
		}

		/// <summary>
		/// 置き換えキーワードをクリアします。
		/// </summary>
		public void ClearReplaceKeyword()
		{
			_replaceMacroInfos.Clear();
		}

		/// <summary>
		/// マクロの置き換えを行います
		/// </summary>
		/// <param name="macro">マクロ</param>
		/// <returns>置き換えの処理を行ったマクロ</returns>
		public string DoReplace(string macro)
		{
			if (string.IsNullOrEmpty(macro)) macro = "";

			// With WordLength 3 the pattern is (@[^@\s]{3})|(@@), scanned from left to right.
			// "@@abc" matches "@@" first and becomes "@abc". "@abcd" matches "@abc" and keeps the
			// trailing "d". "@ab c" does not match because of the whitespace.
			Regex r = new Regex(string.Format(@"(@[^@\s]{{{0}}})|(@@)", WordLength));

			return r.Replace(macro, delegate(Match match)
			{
				if (match.Value == @"@@") return @"@";

				// The lookup drops the "@" and uses this class as comparer, so with IgnoreCase
				// "@ABC" finds "abc". Unmatched keywords are left in the text unchanged, "@"
				// included.
				ReplaceMacroInfo macroInfo = this[match.Value.Substring(1)];
				if (macroInfo != null)
				{
					return macroInfo.Value;
				}
				else
				{
					return match.Value;
				}
			});
		}
		#endregion

		#region IEqualityComparer<string> メンバ

		public bool Equals(string x, string y)
		{
			if (IgnoreCase)
			{
				// ToLower follows the current culture. GetHashCode lowercases the same way, so
				// keys that are equal here also hash alike.
				return x.ToLower().Equals(y.ToLower());
			}
			else
			{
				return x.Equals(y);
			}
		}

		/// <summary>
		/// This must stay in step with Equals, or the dictionary would miss keys that differ only
		/// in case.
		/// </summary>
		public int GetHashCode(string obj)
		{
			if (IgnoreCase)
			{
				return obj.ToLower().GetHashCode();
			}
			else
			{
				return obj.GetHashCode();
			}
		}

		#endregion
	}
}
