/*
 * Dialog that shows a message with an optional system icon and closes itself after a set time,
 * returning a chosen DialogResult. The static Show overloads build an instance, set its properties
 * and show it modally. Setting Message or DialogIcon recomputes the drawing rectangle and form
 * size in UpdateSize, and Paint draws the icon and text in that rectangle. A timer started on Load
 * updates the countdown label and closes the dialog once time runs out; OK and Cancel close it
 * earlier as the form's accept and cancel buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TimerMessageBox {
    /// <summary>
    /// メッセージを一定時間表示して閉じるメッセージボックスです。
    /// </summary>
    /// <remarks>一定時間経つかOKボタンを押すとメッセージボックスを閉じます。キャンセルボタンを押すと即時キャンセルします。</remarks>
    public class TimerMessageBox : Form {
        /// <summary>
        /// 初期化を行います。
        /// </summary>
        protected TimerMessageBox() {
            // Defaults are set before InitializeComponent, and UpdateSize runs after it because it
            // reads label_text's position and the designer's MinimumSize.
            Timer = 5000;
            TimerResult = DialogResult.OK;
            InitializeComponent();
            UpdateSize();
        }

        /// <summary>
        /// Field initializers run when the instance is constructed, so the countdown starts then,
        /// not when the dialog is shown.
        /// </summary>
        private int _beginTime = Environment.TickCount;


        private void TimerMessageBox_Load(object sender, EventArgs e) {
            // The tick handler is also called at once, so the label shows the remaining time
            // before the first interval passes.
            timer1.Enabled = true;
            timer1_Tick(timer1, new EventArgs());
        }

        private void timer1_Tick(object sender, EventArgs e) {
            // Remaining seconds are (Timer - elapsed ms) / 1000; for example, Timer 5000 with 1234
            // ms elapsed shows 3.77.
            label_text.Text = String.Format("残り{0:f2}秒･･･", ((Timer - (Environment.TickCount - _beginTime)) / 1000d));
            // Elapsed time must strictly exceed Timer, so the dialog closes on the first tick
            // after the deadline.
            if(Timer < Environment.TickCount - _beginTime) {
                DialogResult = TimerResult;
                Close();
            }

        }
        /// <summary>
        /// メッセージの残り表示時間を取得または設定します。単位はミリ秒です。デフォルトは5000ミリ秒（５秒）
        /// </summary>
        public int Timer {
            get;
            set;
        }
        /// <summary>
        /// タイマー切れ時に返す<see cref="System.Windows.Forms.DialogResult"/>を取得または設定します。
        /// </summary>
        public DialogResult TimerResult {
            get;
            set;
        }

        private Icon _dialogIcon;
        private Rectangle _drawRect;
        /// <summary>
        /// このメッセージボックスに表示するアイコンを取得または設定します。
        /// </summary>
        public Icon DialogIcon {
            get { return _dialogIcon; }
            set {
                // Only a changed value triggers UpdateSize, which resizes the form.
                if(_dialogIcon != value) {
                    _dialogIcon = value;
                    UpdateSize();
                }
            }
        }

        private string _message = string.Empty;
        /// <summary>
        /// ダイアログボックスに表示する本文を取得または設定します。
        /// </summary>
        public string Message {
            get { return _message; }
            set {
                if(_message != value) {
                    _message = value;
                    UpdateSize();
                }
            }
        }


        private void TimerMessageBox_Paint(object sender, PaintEventArgs e) {
            int left = 0;
            // The icon sits at the left of _drawRect, centred vertically, and the text starts
            // after its width.
            if(DialogIcon != null) {
                left = DialogIcon.Width;
                e.Graphics.DrawIcon(DialogIcon, _drawRect.X, _drawRect.Y + _drawRect.Height / 2 - DialogIcon.Height / 2);
            }
            using(Brush b = new SolidBrush(ForeColor)) {
                StringFormat f = StringFormat.GenericDefault;
                f.LineAlignment = StringAlignment.Center;
                e.Graphics.DrawString(Message, Font, b, new RectangleF(_drawRect.X + left, _drawRect.Y, _drawRect.Width, _drawRect.Height), f);
            }
        }

        /// <summary>
        /// Measures the message, adds 1 pixel each way against rounding, widens by the icon width
        /// and takes the taller of text and icon. The rectangle starts 3 pixels under label_text.
        /// Width is the rect width plus the form's margin around the label, and height is
        /// MinimumSize height plus rect height. For example, a 40-pixel margin and a 200-pixel rect
        /// give a 240-pixel-wide form.
        /// </summary>
        private void UpdateSize() {
            SizeF tx;
            Size preferred;
            using(Graphics g = CreateGraphics()) {
                tx = g.MeasureString(Message, Font);
                preferred = tx.ToSize();
                preferred.Width += 1;
                preferred.Height += 1;
                if(DialogIcon != null) {
                    preferred.Width += DialogIcon.Width;
                    preferred.Height = preferred.Height > DialogIcon.Height ? preferred.Height : DialogIcon.Height;
                }
            }
            _drawRect = new Rectangle(new Point(label_text.Location.X, label_text.Location.Y + label_text.Height + 3),
                                                               preferred);
            Size = new Size(_drawRect.Width + Width - label_text.Width,
                                                MinimumSize.Height + _drawRect.Height);
        }


        #region ダイアログを表示するstaticメソッドです。

        #region Show(IWin32window、int、DialogResult、String)

        /// <summary>
        /// 指定した文字列を表示してダイアログボックスを表示します。
        /// </summary>
        public static DialogResult Show(int timer, DialogResult res, string text) {
            return TimerMessageBox.Show(timer, res, text, "");
        }
        /// <summary>
        /// 指定した文字列と標題を表示してダイアログボックスを表示します。
        /// </summary>
        public static DialogResult Show(int timer, DialogResult res, string text, string caption) {
            return TimerMessageBox.Show(timer, res, text, caption, MessageBoxIcon.None);
        }

        /// <summary>
        /// 指定した文字列と標題とアイコンを表示してダイアログボックスを表示します。
        /// </summary>
        public static DialogResult Show(int timer, DialogResult res, string text, string caption, MessageBoxIcon icon) {
            return TimerMessageBox.Show(null, timer, res, text, caption, icon);
        }

        /// <summary>
        /// 指定した文字列を表示してダイアログボックスを表示します。
        /// </summary>
        public static DialogResult Show(IWin32Window owner, int timer, DialogResult res, string text) {
            return TimerMessageBox.Show(owner, timer, res, text, "");
        }
        /// <summary>
        /// 指定した文字列と標題を表示してダイアログボックスを表示します。
        /// </summary>
        public static DialogResult Show(IWin32Window owner, int timer, DialogResult res, string text, string caption) {
            return TimerMessageBox.Show(owner, timer, res, text, caption, MessageBoxIcon.None);
        }

        /// <summary>
        /// 指定した文字列と標題とアイコンを表示してダイアログボックスを表示します。
        /// </summary>
        public static DialogResult Show(IWin32Window owner, int timer, DialogResult res, string text, string caption, MessageBoxIcon icon) {
            // A zero or negative time is rejected before any form is created.
            if(timer <= 0) {
                throw new ArgumentOutOfRangeException("timer");
            }

            // All other overloads end here; setting Message and DialogIcon in the initializer runs
            // UpdateSize once for each.
            return new TimerMessageBox() { Timer = timer, Text = caption, TimerResult = res, Message = text, DialogIcon = GetSystemIcon(icon) }.ShowDialog(owner);
        }

        #endregion

        #endregion
        /// <summary>
        /// 有り得る<see cref="MessageBoxIcon"/>から適切な<see cref="Icon"/>オブジェクトを返します。
        /// </summary>
        /// <param name="icon"></param>
        /// <returns></returns>
        /// <remarks>一部のアイコンは未対応です。何も表示しません。</remarks>
        public static Icon GetSystemIcon(MessageBoxIcon icon) {
            // Error and Stop share Hand's value, Information shares Asterisk's and Warning shares
            // Exclamation's, so those names map too. Any other value returns null, and no icon is
            // drawn.
            switch(icon) {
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
        #region IDisposableの実装です。

        /// <summary>
        /// Dispose
        /// </summary>
        protected override void Dispose(bool disposing) {
            // components owns timer1, so disposing it releases the timer too.
            if(disposing && ( components != null )) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。コード エディタでこのメソッドを 
        /// 変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.label_text = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_OK.Location = new System.Drawing.Point(16, 33);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 1;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(97, 33);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 2;
            this.button_Cancel.Text = "キャンセル";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // label_text
            // 
            this.label_text.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.label_text.Location = new System.Drawing.Point(16, 9);
            this.label_text.Name = "label_text";
            this.label_text.Size = new System.Drawing.Size(156, 12);
            this.label_text.TabIndex = 0;
            this.label_text.Text = "にゃー";
            this.label_text.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // TimerMessageBox
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(184, 68);
            this.Controls.Add(this.label_text);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(190, 100);
            this.Name = "TimerMessageBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.TimerMessageBox_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.TimerMessageBox_Paint);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Label label_text;
        private System.Windows.Forms.Timer timer1;
        #endregion
    }
}
