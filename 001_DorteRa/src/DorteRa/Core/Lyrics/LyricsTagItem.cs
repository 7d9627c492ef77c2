/*
 * Holds one name-value tag. The name must be non-empty while the value may be null, and ToString
 * renders it as "name=value".
 */
using System;
using System.Web;

namespace DorteRa.Core.Lyrics
{
    public class LyricsTagItem
    {
        public string TagName { get; private set; }
        public string Value { get; private set; }

        public LyricsTagItem(string tag, string value)
        {
            if (string.IsNullOrEmpty(tag))
                throw new ArgumentNullException("tag");

            TagName = tag;
            Value = value;
        }

        public override string ToString()
        {
            return TagName + "=" + Value;
        }
    }
}
