/*
 * Audio mode flags: MODE masks the mono and stereo bits, LANG masks the three language bits, and
 * PRESET values sit in separate higher bits.
 */
using System;

namespace RokuonsanCore
{
    [Flags]
    public enum AudioMode : uint
    {
        NON = 0,
        MONO = 1,
        STEREO = 2,
        MODE = (MONO | STEREO),
        LANG_A = 0x10,
        LANG_B = 0x20,
        LANG_C = 0x40,
        LANG = (LANG_A| LANG_B|LANG_C),
        PRESET_STEREO = 0x200,
        PRESET_LANG_A = 0x1000,
        PRESET_LANG_B = 0x2000,
        PRESET_LANG_C = 0x4000,
    }
}
