/*
 * Models timed lyric entries: a base type holds an immutable start time and text, a sub-entry type
 * adds nothing, and a line type owns an ordered collection of sub-entries.
 */
using System;
using System.Web;

namespace DorteRa.Core.Lyrics
{
    /// <summary>
    /// 歌詞要素クラス
    /// </summary>
    public abstract class BaseLyricsItem
    {
        public TimeSpan Begin { get; private set; }
        public string Lyrics { get; private set; }

        public BaseLyricsItem(TimeSpan begin, string lyrics)
        {
            this.Begin = begin;
            this.Lyrics = lyrics;
        }

        public override string ToString()
        {
            // Only hours, minutes and seconds are printed, so days and milliseconds are dropped; a
            // Begin of 75.5 seconds prints as "00:01:15" followed by the text.
            return string.Format("{0:d2}:{1:d2}:{2:d2} {3}", Begin.Hours, Begin.Minutes, Begin.Seconds, this.Lyrics);
        }
    }

    public class SubLyricsItem : BaseLyricsItem
    {
        public SubLyricsItem(TimeSpan begin, string lyrics)
            : base(begin, lyrics) { }
    }

    /// <summary>
    /// 歌詞要素クラス
    /// </summary>
    public class LyricsItem : BaseLyricsItem
    {
        public SubLyricsCollection SubLyrics { get; private set; }

        public LyricsItem(TimeSpan begin, string lyrics)
            : base(begin, lyrics)
        {
            SubLyrics = new SubLyricsCollection();
        }

        public LyricsItem(TimeSpan begin, string lyrics, SubLyricsItem[] subItems)
            : this(begin, lyrics)
        {
            // Sub-entries are added in array order; subItems must not be null.
            foreach (SubLyricsItem item in subItems)
                SubLyrics.Add(item);
        }
    }
}
