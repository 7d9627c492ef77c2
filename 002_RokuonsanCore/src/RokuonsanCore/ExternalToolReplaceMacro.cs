using System;
using DorteRa.Core.Radio;

namespace RokuonsanCore
{
    /// <summary>
    /// 外部ツールの引数の置き換えマクロです。
    /// </summary>
    public class ExternalToolReplaceMacro : BaseRokuonsanReplaceMacro
    {
        /// <param name="path">録音ファイルのフルパス。無い場合は null。</param>
        /// <param name="tag">タグ。無い場合は null。</param>
        /// <param name="program">番組情報。無い場合は null。</param>
        public ExternalToolReplaceMacro(string path, AudioTag tag, RadioProgram program)
        {
            AddFileNameMacro(path);
            AddProgramMacro(program);
            AddTagMacro(tag, true);
        }
    }
}
