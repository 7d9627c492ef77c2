namespace DorteRa.Controls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// カウントダウンするメッセージボックス
    /// </summary>
    public partial class TimerMessageBox : Form
    {
        /// <summary>
        /// Extended window style added in CreateParams so the window is created topmost.
        /// </summary>
        private const int WS_EX_TOPMOST = 0x00000008;

        private Icon _dialogIcon = null;
        private Rectangle _drawRect;
        /// <summary>
        /// Set when the result came from a button or the timeout. FormClosed turns every other
        /// close into Cancel.
        /// </summary>
        private bool _setResult = false;

        /// <summary>
        /// 起動時間
        /// </summary>
        private int _beginTime = Environment.TickCount;

        /// <summary>
        /// メッセージ
        /// </summary>
        private string _message = string.Empty;

        /// <summary>
        /// 表示する時間(ミリ秒)
        /// </summary>
        public int Timer { get; set; }

        /// <summary>
        /// 結果を表すプロパティ
        /// </summary>
        public DialogResult TimerResult { get; set; }

        /// <summary>
        /// アイコン
        /// </summary>
        public Icon DialogIcon
        {
            get { return _dialogIcon; }
            set
            {
                if (_dialogIcon != value)
                {
                    _dialogIcon = value;
                    // Resizing follows every change so the drawn area and the form size always fit
                    // the current icon and message.
                    this.UpdateSize();
                }
            }
        }

        /// <summary>
        /// 表示するメッセージ
        /// </summary>
        public string Message
        {
            get { return _message; }
            set
            {
                if (_message != value)
                {
                    _message = value;
                    this.UpdateSize();
                }
            }
        }

        /// <summary>
        /// トップ表示にする
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= WS_EX_TOPMOST;
                return cp;
            }
        }

        /// <summary>
        /// インスタンスを初期化する
        /// </summary>
        protected TimerMessageBox()
        {
            // The defaults are five seconds and OK on timeout. The constructor is protected, so
            // the dialog is opened through the static Show methods.
            this.Timer = 5000;
            this.TimerResult = DialogResult.OK;
            this.InitializeComponent();
            // Runs after InitializeComponent because it measures with the form's font and reads
            // label_text's position and size.
            this.UpdateSize();
        }

        /// <summary>
        /// ロード時の処理
        /// </summary>
        /// <param name="sender">空</param>
        /// <param name="e">空</param>
        private void TimerMessageBox_Load(object sender, EventArgs e)
        {
            this.timer1.Enabled = true;
            // The first tick is run by hand so the remaining time shows as soon as the form loads,
            // not after the first timer interval.
            this.timer1_Tick(this.timer1, new EventArgs());
        }

        /// <summary>
        /// ラベルの表示を切り替える
        /// </summary>
        /// <param name="sender">空</param>
        /// <param name="e">空</param>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Elapsed time counts from _beginTime, taken when the instance was created, not when
            // it was shown. With Timer 5000 and 1234 ms elapsed, 3.766 s remain and the label
            // reads "残り3.8秒･･･".
            double spanSec = (this.Timer - (System.Environment.TickCount - this._beginTime)) / 1000.0;
            this.label_text.Text = string.Format("残り{0:f1}秒･･･", spanSec);

            // The dialog closes only once elapsed time strictly exceeds Timer. The flag is set
            // before DialogResult (which may already close a modal form) so FormClosed keeps TimerResult.
            if (this.Timer < (System.Environment.TickCount - this._beginTime))
            {
                this._setResult = true;
                this.DialogResult = this.TimerResult;

                this.Close();
            }
        }

        /// <summary>
        /// ペイント処理
        /// </summary>
        /// <param name="sender">空</param>
        /// <param name="e">空</param>
        private void TimerMessageBox_Paint(object sender, PaintEventArgs e)
        {
            int iconStringMargin = 0;
            if (this.DialogIcon != null)
            {
                // アイコンを描画する
                iconStringMargin = this.DialogIcon.Width;
                // The icon is centred vertically in the draw area. With a height of 40 and a
                // 32-pixel icon, it sits 40/2 - 32/2 = 4 pixels below the top.
                e.Graphics.DrawIcon(
                    this.DialogIcon,
                    this._drawRect.X,
                    this._drawRect.Y + (this._drawRect.Height / 2 - DialogIcon.Height / 2));
            }

            // 文字を描画する
            using (Brush brush = new SolidBrush(this.ForeColor))
            {
                StringFormat format = StringFormat.GenericDefault;
                format.LineAlignment = StringAlignment.Center;
                // Text starts to the right of the icon and is centred vertically within the draw
                // area.
                e.Graphics.DrawString(
                    this.Message,
                    this.Font,
                    brush,
                    new RectangleF(_drawRect.X + iconStringMargin, _drawRect.Y, _drawRect.Width, _drawRect.Height),
                    format);
            }
        }

        /// <summary>
        /// パーツの大きさをテキストに合わせる
        /// </summary>
        private void UpdateSize()
        {
            SizeF size;
            Size sz;
            using (Graphics graphics = this.CreateGraphics())
            {
                // MeasureString returns fractional sizes and ToSize truncates them. One pixel is
                // added each way so the last line or column isn't clipped.
                size = graphics.MeasureString(this.Message, this.Font);
                sz = size.ToSize();
                sz.Width += 1;
                sz.Height += 1;
                if (this.DialogIcon != null)
                {
                    sz.Width += this.DialogIcon.Width;
                    // The height is the larger of text and icon, so a one-line message beside an
                    // icon is not cut.
                    sz.Height = sz.Height > this.DialogIcon.Height ? sz.Height : this.DialogIcon.Height;
                }
            }

            // The draw area starts 3 pixels below the countdown label.
            _drawRect = new Rectangle(
                new Point(this.label_text.Location.X, this.label_text.Location.Y + this.label_text.Height + 3),
                sz);
            // The form keeps its current margin around the label: new width = text width + (form
            // width - label width). The height is MinimumSize.Height plus the text block, for
            // example 100 + 40 = 140.
            sz = new Size((_drawRect.Width + (this.Width - this.label_text.Width)), this.MinimumSize.Height + _drawRect.Height);
            this.Size = sz;
        }

        /// <summary>
        /// OKされた場合
        /// </summary>
        /// <param name="sender">空</param>
        /// <param name="e">空</param>
        private void button_OK_Click(object sender, EventArgs e)
        {
            // 結果が設定された事を知らせる
            this._setResult = true;
        }

        /// <summary>
        /// キャンセルされた場合
        /// </summary>
        /// <param name="sender">空</param>
        /// <param name="e">空</param>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            // キャンセルされた事を知らせる
            this._setResult = true;
        }

        /// <summary>
        /// フォームクローズ時
        /// </summary>
        /// <param name="sender">空</param>
        /// <param name="e">空</param>
        private void TimerMessageBox_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// フォームクローズ後
        /// </summary>
        /// <param name="sender">空</param>
        /// <param name="e">空</param>
        private void TimerMessageBox_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Any close that didn't set the flag, such as the title-bar close button or Alt+F4,
            // yields Cancel. The buttons' DialogResult values come from the designer; their Click
            // handlers only set the flag, and where the button closes the form before its Click
            // handler runs (Mono), the OK button's result is already in DialogResult.
            if (!_setResult && this.DialogResult != DialogResult.OK)
            {
                // ×ボタンで閉じたなら、キャンセルになる
                this.DialogResult = DialogResult.Cancel;
            }
        }

    #region static Show

        /// <summary>
        /// カウントダウンするダイアログを開く
        /// </summary>
        /// <param name="timer">表示するミリ秒数</param>
        /// <param name="res">時間切れになったときに返す値</param>
        /// <param name="text">ダイアログに表示するメッセージ</param>
        /// <returns>ダイアログの値</returns>
        public static DialogResult Show(int timer, DialogResult res, string text)
        {
            return Show(timer, res, text, string.Empty);
        }

        /// <summary>
        /// カウントダウンするダイアログを開く
        /// </summary>
        /// <param name="timer">表示するミリ秒数</param>
        /// <param name="res">時間切れになったときに返す値</param>
        /// <param name="text">ダイアログに表示するメッセージ</param>
        /// <param name="caption">ダイアログに表示するタイトル</param>
        /// <returns>ダイアログの値</returns>
        public static DialogResult Show(int timer, DialogResult res, string text, string caption)
        {
            return Show(timer, res, text, caption, MessageBoxIcon.None);
        }

        /// <summary>
        /// カウントダウンするダイアログを開く
        /// </summary>
        /// <param name="timer">表示するミリ秒数</param>
        /// <param name="res">時間切れになったときに返す値</param>
        /// <param name="text">ダイアログに表示するメッセージ</param>
        /// <param name="caption">ダイアログに表示するタイトル</param>
        /// <param name="icon">ダイアログに表示するアイコン</param>
        /// <returns>ダイアログの値</returns>
        public static DialogResult Show(int timer, DialogResult res, string text, string caption, MessageBoxIcon icon)
        {
            return Show(null, timer, res, text, caption, icon);
        }

        /// <summary>
        /// カウントダウンするダイアログを開く
        /// </summary>
        /// <param name="owner">オーナーウィンドウ</param>
        /// <param name="timer">表示するミリ秒数</param>
        /// <param name="res">時間切れになったときに返す値</param>
        /// <param name="text">ダイアログに表示するメッセージ</param>
        /// <returns>ダイアログの値</returns>
        public static DialogResult Show(IWin32Window owner, int timer, DialogResult res, string text)
        {
            return Show(owner, timer, res, text, string.Empty);
        }

        /// <summary>
        /// カウントダウンするダイアログを開く
        /// </summary>
        /// <param name="owner">オーナーウィンドウ</param>
        /// <param name="timer">表示するミリ秒数</param>
        /// <param name="res">時間切れになったときに返す値</param>
        /// <param name="text">ダイアログに表示するメッセージ</param>
        /// <param name="caption">ダイアログに表示するタイトル</param>
        /// <returns>ダイアログの値</returns>
        public static DialogResult Show(IWin32Window owner, int timer, DialogResult res, string text, string caption)
        {
            return Show(owner, timer, res, text, caption, MessageBoxIcon.None);
        }

        /// <summary>
        /// カウントダウンするダイアログを開く
        /// </summary>
        /// <param name="owner">オーナーウィンドウ</param>
        /// <param name="timer">表示するミリ秒数</param>
        /// <param name="res">時間切れになったときに返す値</param>
        /// <param name="text">ダイアログに表示するメッセージ</param>
        /// <param name="caption">ダイアログに表示するタイトル</param>
        /// <param name="icon">ダイアログに表示するアイコン</param>
        /// <returns>ダイアログの値</returns>
        public static DialogResult Show(IWin32Window owner, int timer, DialogResult res, string text, string caption, MessageBoxIcon icon)
        {
            // タイマーが0以下だったら
            if (timer <= 0)
            {
                // Non-positive durations are rejected before any window is created.
                throw new ArgumentOutOfRangeException("timer");
            }

            // A form shown with ShowDialog is not disposed when it closes, so the using block
            // disposes it after the result is read.
            using (TimerMessageBox form = new TimerMessageBox())
            {
                form.Timer = timer;
                form.Text = caption;
                form.TimerResult = res;
                form.Message = text;
                // Setting Message and then DialogIcon each trigger a resize, so the final size
                // accounts for both.
                form.DialogIcon = GetSystemIcon(icon);
                return form.ShowDialog(owner);
            }
        }

        /// <summary>
        /// アイコンを取得する
        /// </summary>
        /// <param name="icon">アイコンの種類</param>
        /// <returns>システムアイコン。ない場合はnull</returns>
        public static Icon GetSystemIcon(MessageBoxIcon icon)
        {
            // Several MessageBoxIcon names share values: Error and Stop equal Hand, Information
            // equals Asterisk, and Warning equals Exclamation. These four cases therefore cover
            // all of them, and None or any other value gives no icon.
            switch (icon)
            {
                case MessageBoxIcon.Hand:
                    return SystemIcons.Error;
                case MessageBoxIcon.Asterisk:
                    return SystemIcons.Information;
                case MessageBoxIcon.Exclamation:
                    return SystemIcons.Exclamation;
                case MessageBoxIcon.Question:
                    return SystemIcons.Question;
                case MessageBoxIcon.None:
                default:
                    return null;
            }
        }
    #endregion

    }
}
