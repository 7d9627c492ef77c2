/*
 * Shows a message box to the user and, when IsWriteLog is set, first appends the same text to a
 * log file. The Message overloads log first and then display. Each WriteLog overload ends in
 * WriteLog(string), which opens LogPath in append mode for every entry. ApplicationVersionTitle
 * supplies the message box caption and each log entry header, and IsErrorMessage picks the box
 * icon.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.IO;

namespace DorteRa.Core
{
    /// <summary>
    /// アプリケーション.メッセージ処理クラス
    /// </summary>
    public class ApplicationMessage
    {
        #region プロパティ

        /// <summary>
        /// Set once by the constructor and never null or empty; each WriteLog call appends to this
        /// file, creating it if it does not exist.
        /// </summary>
        public string LogPath { get; private set; }

        public string ApplicationTitle
        {
            get { return Application.ProductName; }
        }

        public string ApplicationVersion
        {
            get
            {
                // Loads the running executable by path and reads its AssemblyFileVersionAttribute
                // on every access; nothing is cached.
                AssemblyFileVersionAttribute attr = (AssemblyFileVersionAttribute)Attribute.GetCustomAttribute(Assembly.LoadFile(Application.ExecutablePath), typeof(AssemblyFileVersionAttribute));
                return attr.Version;
            }
        }

        public string ApplicationVersionTitle
        {
            get { return string.Format("{0} Ver.{1}", ApplicationTitle, ApplicationVersion); }
        }

        public bool IsWriteLog { get; set; }
        public bool IsErrorMessage { get; set; }

        #endregion
        #region コンストラクタ

        public ApplicationMessage(string logPath, bool isErrorMessage, bool isWriteLog)
        {
            // An empty string is rejected too, and is also reported as ArgumentNullException.
            if (string.IsNullOrEmpty(logPath))
                throw new ArgumentNullException("logPath");

            LogPath = logPath;
            IsErrorMessage = isErrorMessage;
            IsWriteLog = isWriteLog;
        }

        #endregion
        #region Message, ShowMessage & WriteLog

        /// <summary>
        /// メッセージ表示(メッセージの表示、ログ（設定に依存）)
        /// </summary>
        /// <param name="message"></param>
        public void Message(string message)
        {
            // The log entry is written before the modal box opens, so it exists even while the box
            // waits for the user.
            if (IsWriteLog)
                WriteLog(message);
            ShowMessage(message);
        }

        /// <summary>
        /// メッセージ表示(メッセージの表示、ログ（設定に依存）)
        /// </summary>
        /// <param name="err"></param>
        public void Message(Exception err)
        {
            if (IsWriteLog)
                WriteLog(err);
            ShowMessage(err.Message);
        }

        /// <summary>
        /// メッセージ表示(メッセージの表示、ログ（設定に依存）)
        /// </summary>
        /// <param name="message"></param>
        /// <param name="err"></param>
        public void Message(string message, Exception err)
        {
            if (IsWriteLog)
                WriteLog(message, err);
            // The box shows only the exception's Message below the caller's text, while the log
            // entry written above gets the full ToString with stack trace.
            ShowMessage(message + "\r\n" + err.Message);
        }

        /// <summary>
        /// ログを書き出す
        /// </summary>
        /// <param name="err"></param>
        public void WriteLog(Exception err)
        {
            WriteLog(err.ToString());
        }

        public void WriteLog(string message, Exception err)
        {
            WriteLog(message + "\r\n" + err.ToString());
        }

        /// <summary>
        /// ログを書き出す
        /// </summary>
        /// <param name="message"></param>
        public void WriteLog(string message)
        {
            // Any failure while opening or writing the log is swallowed, so logging never raises
            // into the caller; that entry is simply lost.
            try
            {
                using (StreamWriter writer = new StreamWriter(LogPath, true))
                {
                    // Each entry is three lines: a timestamp in the current culture's format
                    // joined by a colon to the version title, then the message, then a blank
                    // separator line.
                    writer.WriteLine(DateTime.Now.ToString() + ":" + this.ApplicationVersionTitle);
                    writer.WriteLine(message);
                    writer.WriteLine();
                }
            }
            catch (Exception) { /** ignore **/ }
        }

        /// <summary>
        /// メッセージの表示
        /// </summary>
        /// <param name="message"></param>
        protected void ShowMessage(string message)
        {
            // IsErrorMessage changes only the icon; the caption and the single OK button are the
            // same in both branches.
            if (IsErrorMessage)
                MessageBox.Show(message, this.ApplicationVersionTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
                MessageBox.Show(message, this.ApplicationVersionTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        #endregion
    }
}
