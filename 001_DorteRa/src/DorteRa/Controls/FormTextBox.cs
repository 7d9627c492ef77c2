/*
 * Normalizes text box content by trimming spaces and, for single-line boxes, removing CRLF pairs,
 * both whenever Text is assigned and again on validation. It also selects all text when the box is
 * entered or double-clicked. In multiline mode it turns the Enter key into an inserted line break
 * before dialog-key processing sees it.
 */
namespace DorteRa.Controls
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// フォームに設定するテキストボックス
    /// </summary>
    public class FormTextBox : TextBox
    {
        /// <summary>
        /// Windows key-down message id tested in PreProcessMessage.
        /// </summary>
        private const int WM_KEYDOWN = 0x0100;

        /// <summary>
        /// テキストをトリムするかどうか
        /// </summary>
        [DefaultValue(true)]
        public bool Trim { get; set; }

        /// <summary>
        /// コントロールのテキスト
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }

            // Every assignment passes through ConvertText, so the stored text is already
            // normalized and the getter returns it unchanged.
            set
            {
                // テキストを変換して入力
                base.Text = this.ConvertText(value);
            }
        }

        /// <summary>
        /// インスタンスを初期化する
        /// </summary>
        public FormTextBox()
        {
            this.Trim = true;
        }

        /// <summary>
        /// 検証開始時に発生します。表示するテキストを変換します
        /// </summary>
        /// <param name="e">空</param>
        protected override void OnValidating(CancelEventArgs e)
        {
            // 表示するテキストを変換
            base.Text = this.ConvertText(this.Text);
            // Converted before the base call so Validating handlers see the normalized text.
            base.OnValidating(e);
        }

        /// <summary>
        /// コントロールに入ったときに発生します
        /// </summary>
        /// <param name="e">空</param>
        protected override void OnEnter(EventArgs e)
        {
            // 全部選択
            this.BeginInvoke(new System.Windows.Forms.MethodInvoker(this.SelectAll));
            base.OnEnter(e);
        }

        /// <summary>
        /// ユーザーが基になるコントロールをダブルクリックしたときに発生します
        /// 全部選択
        /// </summary>
        /// <param name="e">空</param>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            // SelectAll is queued with BeginInvoke so it runs after the current message is
            // processed, not inside it; OnEnter does the same.
            this.BeginInvoke(new System.Windows.Forms.MethodInvoker(this.SelectAll));
            base.OnMouseDoubleClick(e);
        }

        /// <summary>
        /// 複数行のときはEnterキーで改行をペーストできるようにする
        /// </summary>
        /// <param name="msg">メッセージ</param>
        /// <returns>処理したかどうか</returns>
        public override bool PreProcessMessage(ref Message msg)
        {
            if (this.Multiline)
            {
                if (msg.Msg == WM_KEYDOWN)
                {
                    // 13 is the Enter key code; returning true marks the message as handled, so
                    // base processing never sees this key-down.
                    if (msg.WParam.ToInt32() == 13)
                    {
                        this.Paste("\r\n");
                        return true;
                    }
                }
            }
            return base.PreProcessMessage(ref msg);
        }

        /// <summary>
        /// プロパティの値によってテキストを変換するメソッド
        /// </summary>
        /// <param name="text">変換前のテキスト</param>
        /// <returns>変換後のテキスト</returns>
        protected string ConvertText(string text)
        {
            // Null or empty text comes back as is. Example with Trim on and Multiline off: "
            // a\r\nb " is trimmed to "a\r\nb" and then becomes "ab"; a lone "\n" is left in place.
            if (!string.IsNullOrEmpty(text))
            {
                // 変換する場合のみ処理する
                if (this.Trim || !this.Multiline)
                {
                    string result = text;
                    if (this.Trim)
                    {
                        // 値からスペースを抜く
                        result = result.Trim();
                    }

                    if (!this.Multiline)
                    {
                        // 値から改行を抜く
                        result = result.Replace("\r\n", string.Empty);
                    }

                    return result;
                }
            }

            return text;
        }
    }
}
