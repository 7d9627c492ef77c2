/*
 * Runs a DoWork handler on a new thread while a modal dialog shows a progress bar and a message
 * log, then closes itself when the work ends. ShowDialog(window, arg) stores the argument and
 * opens the form. Its Load handler starts the thread, which raises DoWork and catches any
 * exception. The thread then posts back to the UI thread to record the result, pick the
 * DialogResult, raise RunWorkerCompleted and close. The worker reports through ReportProgress,
 * which runs on the UI thread. The cancel button only sets CancellationPending, which the DoWork
 * handler has to poll itself.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;

namespace DorteRa.Controls
{
    /// <summary>
    /// 非同期で処理を行わせながらダイアログで進捗状態をフィードバックするコンポーネント
    /// </summary>
    public partial class BackgroundWorkerDialog : Form
    {
        public BackgroundWorkerDialog()
        {
            // Set before InitializeComponent; with the default true, every non-null userState
            // passed to ReportProgress is appended to the message box.
            this.ReportUserState = true;
            InitializeComponent();
        }

        #region パブリックプロパティ AnyObjectWorker

        /// <summary>
        /// 処理結果を取得する
        /// 結果がnullの場合と未処理とは区別がつかない
        /// </summary>
        public object WorkerResult
        {
            // Assigned on the UI thread from DoWorkEventArgs.Result after the worker finishes,
            // before RunWorkerCompleted is raised.
            get; private set;
        }

        /// <summary>
        /// 処理結果を取得する(例外発生時)
        /// </summary>
        public object WorkerException
        {
            // Holds the exception caught from DoWork, or null; a non-null value forces
            // DialogResult to Cancel.
            get; private set;
        }

        /// <summary>
        /// ReportProgressの呼び出し結果をテキストボックスに書き出すかを指定する
        /// </summary>
        public bool ReportUserState
        {
            get; set;
        }

        /// <summary>
        /// キャンセルがリクエストされているかを取得する
        /// </summary>
        public bool CancellationPending
        {
            // Only the cancel button sets this, and the running thread is not interrupted; DoWork
            // must read it and set e.Cancel.
            get; private set;
        }

        /// <summary>
        /// Guards _thread so IsBusy reads a consistent value while Load creates the thread and
        /// FormClosed clears it.
        /// </summary>
        private object _thread_Guard = new object();

        /// <summary>
        /// 動作中かどうかを取得する
        /// </summary>
        public bool IsBusy
        {
            get
            {
                lock (_thread_Guard)
                {
                    return _thread != null && _thread.IsAlive;
                }
            }
        }

        /// <summary>
        /// キャンセル可能かどうかを設定する
        /// </summary>
        public bool WorkerSupportsCancellation
        {
            get
            {
                // Backed by the cancel button's Enabled state, so turning cancellation off greys
                // out the button.
                return this.button_Cancel.Enabled;
            }
            set
            {
                this.button_Cancel.Enabled = value;
            }
        }

        #endregion

        #region パブリックイベント AnyObjectWorker

        /// <summary>
        /// BGスレッドで実行するイベント
        /// </summary>
        public event DoWorkEventHandler DoWork;

        /// <summary>
        /// BGスレッドから進捗状況を報告するイベント
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged;

        /// <summary>
        /// BGスレッドでの処理完了後に呼び出されるイベント
        /// </summary>
        public event RunWorkerCompletedEventHandler RunWorkerCompleted;

        #endregion

        #region プライベートフィールド AnyObjectWorker

        /// <summary>BackgroundWorkerDialogで実行される処理のコンテキスト</summary>
        private object _arg;

        /// <summary>動作中のスレッド</summary>
        private System.Threading.Thread _thread;

        #endregion

        #region AnyObjectWorker  _InternalAction

        /// <summary>
        /// コンポーネント ロード時、バックグラウンド処理を開始する
        /// </summary>
        private void BackgroundWorkerDialog_Load(object sender, EventArgs e)
        {
            lock (this._thread_Guard)
            {
                // The thread reads _arg, which ShowDialog stores before the form loads.
                _thread = new Thread(() =>
                {
                    //DoWork動作
                    var args = new DoWorkEventArgs(_arg);
                    Exception err = null;
                    // With no DoWork handler attached the call throws, and that is caught like any
                    // other exception, so the dialog ends with Cancel.
                    try { this.DoWork(this, args); }
                    catch (Exception ex) { err = ex; }
                    // BeginInvoke posts the finishing steps to the UI thread without blocking the
                    // worker, because form properties, DialogResult and Close must be used there.
                    this.BeginInvoke((MethodInvoker)(() =>
                    {
                        //プロパティセット
                        this.WorkerResult = args.Result;
                        this.WorkerException = err;
                        //DialogResult
                        this.DialogResult = System.Windows.Forms.DialogResult.OK;
                        // The result is OK only when there is neither args.Cancel nor an
                        // exception; either one turns it into Cancel.
                        if (args.Cancel)
                            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                        if (this.WorkerException != null)
                            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                        //RunWorkerCompleted動作
                        if (this.RunWorkerCompleted != null)
                            this.RunWorkerCompleted(this, new RunWorkerCompletedEventArgs(args.Result, err, args.Cancel));
                        //Modalウインドウを閉じる
                        Close();
                    }));
                }
                );
                _thread.Start();
            }
        }

        private void BackgroundWorkerDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clearing the field makes IsBusy false once the dialog is closed.
            lock (this._thread_Guard)
                _thread = null;
        }

        /// <summary>
        /// キャンセルボタンを押下した時、ユーザー操作による停止に切り替える
        /// </summary>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.CancellationPending = true;
        }

        #endregion

        #region パブリックメソッド AnyObjectWorker

        /// <summary>
        /// ダイアログを表示して、処理の完了まで待機します
        /// </summary>
        public DialogResult ShowDialog(IWin32Window window, object arg)
        {
            // Must be stored before base.ShowDialog, because Load, which starts the worker, runs
            // during that call; ShowDialog returns only after the completion step calls Close.
            _arg = arg;
            return base.ShowDialog(window);
        }

        /// <summary>
        /// 進捗状況を報告する
        /// </summary>
        /// <param name="percentProgress">現在の進捗(パーセント)</param>
        public void ReportProgress(int percentProgress)
        {
            ReportProgress(percentProgress, null);
        }

        /// <summary>
        /// 進捗状況を報告する
        /// </summary>
        /// <param name="percentProgress">現在の進捗(パーセント)</param>
        /// <param name="userState">ユーザーが指定した任意のオブジェクト</param>
        public void ReportProgress(int percentProgress, object userState)
        {
            // The range 0 to 100 matches the progress bar's default range; an out-of-range value
            // throws on the calling thread before the UI is touched.
            if (percentProgress < 0 || percentProgress > 100)
            {
                throw new ArgumentOutOfRangeException("percentProgress");
            }
            // Invoke blocks the worker until the bar, the log and every ProgressChanged handler
            // have run on the UI thread.
            this.Invoke((MethodInvoker)(() =>
            {
                this.progressBar_Main.Value = percentProgress;
                if (this.ReportUserState && userState != null)
                {
                    // Each userState becomes one line ending in CRLF; the caret then moves to the
                    // end and scrolls into view, so the latest line stays visible.
                    this.textBox_Message.Text += userState.ToString() + "\r\n";
                    this.textBox_Message.SelectionStart = this.textBox_Message.Text.Length;
                    this.textBox_Message.ScrollToCaret();
                }
                if (this.ProgressChanged != null)
                    this.ProgressChanged(this, new ProgressChangedEventArgs(percentProgress, userState));
            }));
        }

        #endregion
    }
}
