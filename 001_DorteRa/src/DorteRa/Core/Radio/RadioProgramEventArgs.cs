/*
 * Carries one RadioProgram with an event, and declares the delegate that receives it. The
 * constructor rejects null, and only the constructor sets the property, so a handler never gets an
 * instance without a program.
 */
using System;

namespace DorteRa.Core.Radio
{
    /// <summary>
    /// 番組イベントを表すクラスです。
    /// </summary>
    public class RadioProgramEventArgs : EventArgs
    {
        /// <summary>
        /// 番組を取得します。
        /// </summary>
        public RadioProgram Program
        {
            get;
            private set;
        }

        /// <summary>
        /// RadioProgramEventArgsクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="program">番組の指定。</param>
        public RadioProgramEventArgs(RadioProgram program)
        {
            // A null program fails here, at construction time, rather than later inside some event
            // handler.
            if (program == null)
                throw new ArgumentNullException("program");
            this.Program = program;
        }
    }

    /// <summary>
    /// RadioProgramEventArgsを受け取るイベントハンドラです。
    /// </summary>
    public delegate void RadioProgramEventHandler(object sender, RadioProgramEventArgs e);
}
