/*
 * Keys tags by name, so adding a second tag with the same name throws ArgumentException.
 */
namespace DorteRa.Core.Lyrics
{
    public class LyricsTagCollection : InnerLyricsCollection<string, LyricsTagItem>
    {
        protected override string GetKeyForItem(LyricsTagItem item)
        {
            return item.TagName;
        }
    }
}
