/*
 * Keys lyric lines by start time, so two lines with the same Begin cannot both be added.
 */
using System;

namespace DorteRa.Core.Lyrics
{
    public class LyricsCollection : InnerLyricsCollection<TimeSpan, LyricsItem>
    {
        protected override TimeSpan GetKeyForItem(LyricsItem item)
        {
            return item.Begin;
        }
    }
}
