/*
 * Gathers the macros for tag titles and comments. The RokuonsanChannel constructor converts the
 * channel to a name with GetChannelName and delegates. The other constructor adds the profile,
 * date, program and tag macros; unlike FileNameReplaceMacro, it skips the name macros and passes
 * false to AddTagMacro.
 */
using System;
using DorteRa.Core.Radio;

namespace RokuonsanCore
{
    /// <summary>
    /// タグのタイトル・コメントの置き換えマクロです。
    /// 作成するタイトルそのものなので、タイトル (TIT) は含みません。
    /// </summary>
    public class TitleReplaceMacro : BaseRokuonsanReplaceMacro
    {
        public TitleReplaceMacro(DateTime date, string profile, RokuonsanChannel channel, AudioTag tag, RadioProgram program)
            : this(date, profile, GetChannelName(channel), tag, program)
        {
        }

        public TitleReplaceMacro(DateTime date, string profile, string channel, AudioTag tag, RadioProgram program)
        {
            AddProfileMacro(profile, channel);
            AddDateMacro(date);
            AddProgramMacro(program);
            AddTagMacro(tag, false);
        }
    }
}
