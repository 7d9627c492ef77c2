/*
 * Lyrics-specific exception type; each constructor passes its arguments to CheckedException
 * unchanged.
 */
using System;

namespace DorteRa.Core.Lyrics
{
    public class LyricsException : CheckedException
    {
        public LyricsException() : base() { }
        public LyricsException(Exception err) : base(err) { }
        public LyricsException(string mess) : base(mess) { }
        public LyricsException(string mess, Exception err) : base(mess, err) { }
    }
}
