/*
 * Builds the replacement keywords for a tag's artist field: the profile and channel names, the
 * date keywords and the program keywords, all registered through the base class.
 */
using System;
using DorteRa.Core.Radio;

namespace RokuonsanCore
{
    /// <summary>
    /// タグのアーティストの置き換えマクロです。
    /// </summary>
    public class ArtistReplaceMacro : BaseRokuonsanReplaceMacro
    {
        public ArtistReplaceMacro(DateTime date, string profile, RokuonsanChannel channel, RadioProgram program)
        {
            AddProfileMacro(profile, GetChannelName(channel));
            AddDateMacro(date);
            AddProgramMacro(program);
        }
    }
}
