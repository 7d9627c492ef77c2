/*
 * Flags naming the title, album, artist and genre tags; the values combine bitwise.
 */
using System;

namespace RokuonsanCore
{
    [Flags]
    public enum iTunesRegisterTag
    {
        Non = 0,
        Title = 1,
        Album = 2,
        Artist = 4,
        Genre = 8,
    }
}
