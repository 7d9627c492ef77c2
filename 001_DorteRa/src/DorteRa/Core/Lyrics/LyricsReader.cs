/*
 * Loads a timed lyrics file into frozen collections of lines keyed by start time and of
 * @name=value tags keyed by name. The constructor resolves the file, optionally by swapping the
 * extension of a song path, and reads all its bytes. It then guesses the text encoding with
 * GetCode and scans the text with one regular expression. Consecutive time stamps on one line are
 * grouped into a single line with sub-timings. The finally block freezes the collections whatever
 * the outcome, so all loading happens in the constructor and callers only read the result.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;

namespace DorteRa.Core.Lyrics
{
    public class LyricsReader
    {
        private TimeSpan _playPosition = TimeSpan.Zero;
        private LyricsCollection _items = new LyricsCollection();
        private LyricsTagCollection _tags = new LyricsTagCollection();

        public LyricsCollection Items
        {
            get
            {
                return _items;
            }
        }

        public LyricsTagCollection Tags
        {
            get
            {
                return _tags;
            }
        }

        ///<summary>
        /// 歌詞ファイルのファイル名を指定するプロパティです。
        /// プロパティは読み取り専用です。
        ///</summary>
        public string LyricsFileName
        {
            get;
            private set;
        }

        /// <summary>
        /// 指定したファイル名からLyricsReaderの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="fileName">歌詞ファイルのパス、又は曲ファイルのパス</param>
        public LyricsReader(string fileName) : this(fileName, true) { }

        /// <summary>
        /// 指定したファイル名からLyricsReaderの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="fileName">歌詞ファイルのパス、又は曲ファイルのパス</param>
        /// <param name="searchLyricsFile">歌詞ファイルを検索する場合はTrue、それ以外はFalse</param>
        public LyricsReader(string fileName,bool searchLyricsFile)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException("fileName");
            }

            // Lookup order is .kra, then .lrc, then .txt beside the given path, and the first that
            // exists wins. Example: song.mp3 with song.lrc and song.txt present gives song.lrc.
            // With searching off, the path is used as given and is not checked until it is opened.
            if (searchLyricsFile == false)
            {
                LyricsFileName = fileName;
            }
            else if (File.Exists(Path.ChangeExtension(fileName,".kra")))
            {
                LyricsFileName = Path.ChangeExtension(fileName,".kra");
            }
            else if (File.Exists(Path.ChangeExtension(fileName,".lrc")))
            {
                LyricsFileName = Path.ChangeExtension(fileName,".lrc");
            }
            else if (File.Exists(Path.ChangeExtension(fileName,".txt")))
            {
                LyricsFileName = Path.ChangeExtension(fileName,".txt");
            }

            // Reached only when searching is on and none of the three files exists.
            if (string.IsNullOrEmpty(LyricsFileName))
            {
                throw new LyricsException("歌詞ファイルが見つかりませんでした。");
            }

            try
            {
                using (FileStream fs = new FileStream(LyricsFileName, FileMode.Open, System.IO.FileAccess.Read, FileShare.Read))
                {
                    // The whole file is held in memory so that GetCode can inspect every byte.
                    Byte[] byts = new Byte[fs.Length];
                    fs.Read(byts, 0, byts.Length);

                    Encoding encoding = null;
                    encoding = GetCode(byts);
                    // GetCode returns null when it cannot decide; the system default encoding is
                    // then used.
                    if (encoding == null)
                    {
                        encoding = Encoding.Default;
                    }

                    String lyricsStr = encoding.GetString(byts);

                    // The first alternative matches a stamp [mm:ss] or [mm:ss:xx], with two or
                    // more minute digits. Group 4 takes the text up to the next '[' or line break,
                    // and group 5 takes any line breaks. The second alternative matches
                    // @name=value, with groups 6 and 7. Text that neither alternative matches is
                    // ignored.
                    Regex regex = new Regex(@"(?:\[([0-9]{2,}):([0-9]{2})(?::([0-9]{2}))?\]([^\n\r\[]*)([\r\n]*))|(?:@([^=]+)=([^\n\r]*))");
                    MatchCollection matches = regex.Matches(lyricsStr);

                    // These hold a line with sub-timings while it is being built: its segments and
                    // its joined text. Both are null between lines.
                    List<SubLyricsItem> subLyricses = null;
                    String LyricsStr = null;

                    // A run of stamps with no line break between them forms one line with
                    // sub-timings. Only a stamp followed by a line break or the end of the text
                    // ends the line.
                    foreach (Match match in matches)
                    {
                        if (match.Groups[1].Success)
                        {
                            Int32[] data = new Int32[3];

                            data[0] = Int32.Parse(match.Groups[1].Value);
                            data[1] = Int32.Parse(match.Groups[2].Value);
                            if (string.IsNullOrEmpty(match.Groups[3].Value) == false) data[2] = Int32.Parse(match.Groups[3].Value);

                            // The optional third field is counted in hundredths of a second, hence
                            // the factor of 10 for milliseconds. Example: [01:23:45] gives data
                            // {1, 23, 45} and a Begin of 1 min 23.45 s; [01:23] leaves data[2] at
                            // 0.
                            TimeSpan Begin = new TimeSpan(0, 0, data[0], data[1], data[2] * 10);
                            // Example: in "[00:01]a[00:02]b\r\n" the first match has an empty
                            // group 5 and does not reach the end, so it is not a line end. The
                            // second match captures "\r\n", so it is.
                            bool lineEnd = String.IsNullOrEmpty(match.Groups[5].Value) == false
                                || match.Index + match.Length == lyricsStr.Length;

                            try
                            {
                                if (subLyricses == null)
                                {
                                    // A stamp followed directly by a line break or the end of the
                                    // text is a plain line with no sub-timings.
                                    if (lineEnd)
                                    {
                                        Items.Add(new LyricsItem(Begin, match.Groups[4].Value));
                                    }
                                    else
                                    {
                                        LyricsStr = match.Groups[4].Value;
                                        subLyricses = new List<SubLyricsItem>();
                                        subLyricses.Add(new SubLyricsItem(Begin, match.Groups[4].Value));
                                    }
                                }
                                else
                                {
                                    subLyricses.Add(new SubLyricsItem(Begin, match.Groups[4].Value));
                                    LyricsStr += match.Groups[4].Value;
                                    if (lineEnd)
                                    {
                                        // Continuing the example, the line gets Begin 00:01, text
                                        // "ab" and segments at 00:01 and 00:02. The line is keyed
                                        // by its first segment's time.
                                        Items.Add(new LyricsItem(subLyricses[0].Begin,
                                                                                LyricsStr,
                                                                                subLyricses.ToArray()));
                                        subLyricses = null;
                                        LyricsStr = null;
                                    }
                                }
                            }
                            catch (ArgumentException)
                            {
                                // A duplicate time key makes Add throw ArgumentException, and that
                                // line is skipped. Any segments collected so far are discarded
                                // with it.
                                subLyricses = null;
                                LyricsStr = null;
                                continue;
                            }
                        }
                        else
                        {
                            // Group 6 is the name before '=' and keys the tag; group 7 is the rest
                            // of the line.
                            Tags.Add(new LyricsTagItem(match.Groups[6].Value, match.Groups[7].Value));
                        }
                    }


                }
            }
            catch (IOException)
            {
                // Read failures, including a missing file when searching was off, come out as
                // LyricsException.
                throw new LyricsException("歌詞ファイルの読み込みに失敗しました。");
            }
            catch (UnauthorizedAccessException)
            {
                throw new LyricsException("歌詞ファイルの読み込みに失敗しました。");
            }
            finally
            {
                // Runs on success and on failure alike, freezing the lines, the tags and each
                // line's SubLyrics collection.
                Tags.ReadOnly = true;
                Items.ReadOnly = true;

                foreach (LyricsItem lyricsItem in Items)
                {
                    lyricsItem.SubLyrics.ReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Guesses the encoding from raw bytes in stages and returns at the first stage that
        /// decides. The stages are a control-byte scan, then a scan for specific escape sequences,
        /// then a vote among three multibyte schemes by how many bytes each accounts for. It
        /// returns null when no stage decides, for example for plain ASCII text where every count
        /// is zero.
        /// </summary>
        private static Encoding GetCode(Byte[] byts)
        {
            Int32 len = byts.Length;

            Int32 u8count = 0;
            Int32 utf8count = 0; ;
            Int32 sjiscount = 0;
            Int32 eucjpcount = 0;
            Int32 utf8jiscount = 0;

            for (Int32 i = 0; i < len; i++)
            {
                // Any byte 0–6, 0x7F or 0xFF ends detection after this loop. Example: "A\0B\0" has
                // a zero at index 1 after 'A', which is not last and follows a byte of 127 or
                // less, so utf8count is 1 and Encoding.Unicode is chosen.
                if (byts[i] <= 6 || byts[i] == 0x7F || byts[i] == 0xFF)
                {
                    u8count++;

                    if (len - 1 > i && byts[i] == 0 && i > 0 && byts[i - 1] <= 127)
                    {
                        utf8count++;
                    }
                }
            }

            if (u8count > 0)
            {
                if (utf8count > 0)
                {
                    return Encoding.Unicode;
                }
                else
                {
                    return null;
                }
            }

            for (Int32 i = 0; i < len - 1; i++)
            {
                Byte bt1 = byts[i];
                Byte bt2 = byts[i + 1];

                // Byte 0x1B followed by one of the listed sequences picks code page 50220 at once;
                // 0x1B followed by a byte of 0x80 or more returns Encoding.ASCII.
                if (bt1 == 0x1B)
                {
                    if (bt2 >= 0x80)
                    {
                        return Encoding.ASCII;
                    }
                    else if (len - 2 > i && bt2 == 0x24
                      && (byts[i + 2] == 0x40 || byts[i + 2] == 0x42))
                    {
                        return Encoding.GetEncoding(50220);
                    }
                    else if (len - 5 > i && bt2 == 0x26  && byts[i + 2] == 0x40
                      && byts[i + 3] == 0x1B  && byts[i + 4] == 0x24 && byts[i + 5] == 0x42)
                    {
                        return Encoding.GetEncoding(50220);
                    }
                    else if (len - 3 > i && bt2 == 0x24 && byts[i + 2] == 0x28 && byts[i + 3] == 0x44)
                    {
                        return Encoding.GetEncoding(50220);
                    }
                    else if (len - 2 > i && bt2 == 0x28 && (byts[i + 2] == 0x42 || byts[i + 2] == 0x4A))
                    {
                        return Encoding.GetEncoding(50220);
                    }
                    //半角
                    else if (len - 2 > i && bt2 == 0x28 && byts[i + 2] == 0x49)
                    {
                        return Encoding.GetEncoding(50220);
                    }
                }
            }

            for (Int32 i = 0; i < len - 1; i++)
            {
                Byte bt1 = byts[i];
                Byte bt2 = byts[i + 1];

                // A matched lead/trail pair is skipped whole so its trail byte cannot start
                // another pair. The three counting passes are independent, so the same bytes often
                // score for more than one scheme.
                if ((bt1 >= 0x81 && bt1 <= 0x9F || bt1 >= 0xE0 && bt1 <= 0xFC) &&
                   (bt2 >= 0x40 && bt2 <= 0x7E || bt2 >= 0x80 && bt2 <= 0xFC))
                {
                    sjiscount = sjiscount + 2;
                    i++;
                }
            }

            for (Int32 i = 0; i < len - 1; i++)
            {
                Byte bt1 = byts[i];
                Byte bt2 = byts[i + 1];

                // Pairs with both bytes in 0xA1–0xFE, pairs led by 0x8E and triples led by 0x8F
                // each add their length in bytes.
                if ((bt1 >= 0xA1 && bt1 <= 0xFE && bt2 >= 0xA1 && bt2 <= 0xFE) || (bt1 == 0x8E && bt2 >= 0xA1 && bt2 <= 0xDF))
                {
                    eucjpcount = eucjpcount + 2;
                    i++;
                }
                else if (len - 2 > i && bt1 == 0x8F && bt2 >= 0xA1 && bt2 <= 0xFE)
                {
                    Byte bt3 = byts[i + 2];
                    if (bt3 >= 0xA1 && bt3 <= 0xFE)
                    {
                        eucjpcount = eucjpcount + 3;
                        i = i + 2;
                    }
                }
            }

            for (Int32 i = 0; i < len - 1; i++)
            {
                Byte bt1 = byts[i];
                Byte bt2 = byts[i + 1];

                // Well-formed two- and three-byte sequences add their length; lead bytes from 0xF0
                // up and stray continuation bytes add nothing.
                if (bt1 >= 0xC0 && bt1 <= 0xDF && bt2 >= 0x80 && bt2 <= 0xBF)
                {
                    utf8jiscount = utf8jiscount + 2;
                    i++;
                }
                else if (len - 2 > i && bt1 >= 0xE0 && bt1 <= 0xEF && bt2 >= 0x80 && bt2 <= 0xBF)
                {
                    Byte bt3 = byts[i + 2];

                    if (bt3 >= 0x80 && bt3 <= 0xBF)
                    {
                        utf8jiscount = utf8jiscount + 3;
                        i = i + 2;
                    }
                }
            }

            // The largest count must beat both others strictly, or the result is null. Example:
            // sjiscount 40, eucjpcount 40 and utf8jiscount 10 give null, and the caller falls back
            // to Encoding.Default.
            if (eucjpcount > sjiscount && eucjpcount > utf8jiscount)
            {
                //EUC-JP
                return Encoding.GetEncoding(51932);
            }
            else if (sjiscount > eucjpcount && sjiscount > utf8jiscount)
            {
                //SJIS
                return Encoding.GetEncoding(932);
            }
            else if (utf8jiscount > eucjpcount && utf8jiscount > sjiscount)
            {
                //UTF-8
                return Encoding.UTF8;
            }

            return null;
        }
    }
}
