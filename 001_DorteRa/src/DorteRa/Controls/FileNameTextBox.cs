/*
 * Strips characters that cannot appear in a file name, an extension or a path from the text as it
 * changes, choosing the set by TextInputMode. Each TextChanged pass filters the whole text. Only
 * when something was removed does it write the result back through the inherited Text setter,
 * which also trims or drops line breaks as configured. That assignment raises TextChanged again,
 * but the second pass finds nothing left to strip and stops.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace DorteRa.Controls
{
    /// <summary>
    /// ファイル名の入力に特化したテキストボックス
    /// </summary>
    public class FileNameTextBox : FormTextBox
    {
        /// <summary>
        /// 入力モード
        /// </summary>
        public enum InputMode
        {
            /// <summary>
            /// パスを除くファイル名のモード
            /// </summary>
            FileName = 0,

            /// <summary>
            /// .を除いた拡張子のモード
            /// </summary>
            Extension,

            /// <summary>
            /// パスを許可する
            /// </summary>
            Path
        }

        /// <summary>
        /// 入力モード
        /// </summary>
        [DefaultValue(InputMode.FileName)]
        public InputMode TextInputMode { get; set; }

        /// <summary>
        /// 初期化する
        /// </summary>
        public FileNameTextBox()
        {
            // Filtering hangs off TextChanged, so it covers typing, pasting and code that assigns
            // Text.
            this.TextChanged += new EventHandler(FileNameTextBox_TextChanged);
        }

        /// <summary>
        /// テキスト変更時に使用できない文字を除去する
        /// </summary>
        /// <param name="sender">空</param>
        /// <param name="e">空</param>
        private void FileNameTextBox_TextChanged(object sender, EventArgs e)
        {
            string work = this.Text;
            // Example in FileName mode: "a/b.txt" becomes "ab.txt". In Extension mode ".t/xt"
            // becomes "txt", because dots are removed as well.
            if (this.TextInputMode == InputMode.FileName || this.TextInputMode == InputMode.Extension)
            {
                // .NET　Framework文字列からファイル名およびパス名に使用できない文字を削除します。

                // 利用できない文字を得る
                char[] invalidChars = Path.GetInvalidFileNameChars();
                foreach (char invalidChar in invalidChars)
                {
                    // 文字を除去する
                    work = work.Replace(invalidChar.ToString(), "");
                }

                if (this.TextInputMode == InputMode.Extension)
                {
                    // 拡張子に.を含めない
                    work = work.Replace(".", "");
                }
            }
            else
            {
                // .NET　Framework文字列からファイル名およびパス名に使用できない文字を削除します。

                // 利用できない文字を得る
                char[] invalidChars = Path.GetInvalidPathChars();
                foreach (char invalidChar in invalidChars)
                {
                    // 文字を除去する
                    work = work.Replace(invalidChar.ToString(), "");
                }
            }

            // 変更があったなら代入
            if (work != this.Text)
            {
                // Assigning Text resets the selection, so the caret and selection taken before the
                // assignment are put back afterwards.
                int pos = this.SelectionStart;
                int len = this.SelectionLength;
                this.Text = work;
                this.SelectionStart = pos;
                this.SelectionLength = len;
            }
        }
    }
}
