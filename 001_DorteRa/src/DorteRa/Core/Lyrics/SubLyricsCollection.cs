/*
 * Keys the sub-timed segments of one line by start time; adding a duplicate time throws
 * ArgumentException.
 */
using System;

namespace DorteRa.Core.Lyrics
{
    public class SubLyricsCollection : InnerLyricsCollection<TimeSpan, SubLyricsItem>
    {
        protected override TimeSpan GetKeyForItem(SubLyricsItem item)
        {
            return item.Begin;
        }
    }
}
