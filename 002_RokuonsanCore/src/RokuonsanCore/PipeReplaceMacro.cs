/*
 * Adds just the file-name and tag macros, in that order, from the given path and tag.
 */
using System;

namespace RokuonsanCore
{
    /// <summary>
    /// パイプ圧縮のコマンドラインの置き換えマクロです。
    /// </summary>
    public class PipeReplaceMacro : BaseRokuonsanReplaceMacro
    {
        /// <param name="path">録音ファイルのフルパス。</param>
        /// <param name="tag">タグ。</param>
        public PipeReplaceMacro(string path, AudioTag tag)
        {
            AddFileNameMacro(path);
            AddTagMacro(tag, true);
        }
    }
}
