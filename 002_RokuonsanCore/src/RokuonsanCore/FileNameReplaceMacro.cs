/*
 * Gathers the macros used to name recording files. The RokuonsanChannel constructor turns the
 * channel into a name with GetChannelName and delegates; the other constructor then adds the name,
 * profile, date, program and tag macros, passing true for the tag ones.
 */
using System;
using DorteRa.Core.Radio;

namespace RokuonsanCore
{
    /// <summary>
    /// 録音ファイル名の置き換えマクロです。
    /// </summary>
    public class FileNameReplaceMacro : BaseRokuonsanReplaceMacro
    {
        public FileNameReplaceMacro(DateTime date, string profile, RokuonsanChannel channel, AudioTag tag, RadioProgram program)
            : this(date, profile, GetChannelName(channel), tag, program)
        {
        }

        public FileNameReplaceMacro(DateTime date, string profile, string channel, AudioTag tag, RadioProgram program)
        {
            AddNameMacro(profile, channel, tag, program);
            AddProfileMacro(profile, channel);
            AddDateMacro(date);
            AddProgramMacro(program);
            AddTagMacro(tag, true);
        }
    }
}
