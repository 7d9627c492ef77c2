/*
 * Holds a title, an executable path and an argument template, and runs that executable as a child
 * process. Each public Execute overload builds an ExternalToolReplaceMacro from what it has
 * (nothing, a path, or a path with tag and program) and hands it to the private Execute. That
 * method expands the macros in Arguments, starts the process without the shell and waits for it to
 * exit when asked. A start failure seen as Win32Exception or FileNotFoundException comes back as a
 * RokuonsanException naming the title.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using DorteRa.Core;
using DorteRa.Core.Radio;

namespace RokuonsanCore
{
    /// <summary>
    /// 外部ツールの設定を表します。
    /// 引数には ExternalToolReplaceMacro のマクロ (@FIL など) が使えます。
    /// </summary>
    public class ExternalToolSetting
    {
        #region private

        private string _title;
        private string _fileName;
        private string _arguments;

        #endregion

        #region public

        /// <summary>
        /// 外部ツールの表題名を取得または設定します。
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// 実行するファイルのパスを取得または設定します。
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        /// <summary>
        /// 引数 (マクロを含む) を取得または設定します。
        /// </summary>
        public string Arguments
        {
            get { return _arguments; }
            set { _arguments = value; }
        }

        #endregion

        #region コンストラクタ

        public ExternalToolSetting()
        {
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 設定を指定したインスタンスにコピーします。
        /// </summary>
        public void CopyTo(ExternalToolSetting setting)
        {
            if (setting == null) throw new ArgumentNullException("setting");

            setting.Title = this.Title;
            setting.FileName = this.FileName;
            setting.Arguments = this.Arguments;
        }

        /// <summary>
        /// 録音ファイルなしで実行します (タイマー録音の開始前)。
        /// </summary>
        /// <param name="wait">終了を待つかどうか。</param>
        public void Execute(bool wait)
        {
            this.Execute(new ExternalToolReplaceMacro(null, null, null), wait);
        }

        /// <summary>
        /// 指定したファイルについて実行します。
        /// </summary>
        /// <param name="path">ファイルのフルパス。</param>
        /// <param name="wait">終了を待つかどうか。</param>
        public void Execute(string path, bool wait)
        {
            this.Execute(new ExternalToolReplaceMacro(path, null, null), wait);
        }

        /// <summary>
        /// 録音終了後に、録音したファイルについて実行します。
        /// 終了を待つので、後に積まれた作業 (予約完了アクションなど) はツールの終了後に行われます。
        /// </summary>
        /// <param name="path">録音ファイルのフルパス。</param>
        /// <param name="profileName">録音したプロファイル名。</param>
        /// <param name="channel">録音したチャンネル。</param>
        /// <param name="tag">録音ファイルのタグ。</param>
        /// <param name="program">録音した番組情報。</param>
        public void Execute(string path, string profileName, RokuonsanChannel channel, AudioTag tag, RadioProgram program)
        {
            this.Execute(new ExternalToolReplaceMacro(path, tag, program), true);
        }

        /// <summary>
        /// 引数のマクロを置き換えて実行します。
        /// </summary>
        private void Execute(ExternalToolReplaceMacro macro, bool wait)
        {
            // Checked first because Process.Start throws InvalidOperationException for an empty
            // file name, which the catches below would not turn into a RokuonsanException.
            if (string.IsNullOrEmpty(this.FileName))
            {
                throw new RokuonsanException(string.Format("外部ツール「{0}」の実行ファイルが設定されていません。", this.Title));
            }

            // The expanded text goes only into the start info, so Arguments keeps its macros and
            // the same setting can run again for another file.
            ProcessStartInfo info = new ProcessStartInfo(this.FileName, macro.DoReplace(this.Arguments));
            // Without the shell, FileName must name an executable that is started directly; a
            // document is not opened with its associated program.
            info.UseShellExecute = false;

            try
            {
                // Disposing the Process frees only its handle, so when wait is false the tool
                // keeps running after this returns.
                using (Process process = Process.Start(info))
                {
                    if (wait && process != null)
                    {
                        process.WaitForExit();
                    }
                }
            }
            catch (Win32Exception ex)
            {
                // Process.Start raises Win32Exception when the file cannot be started, for example
                // when it is missing or not executable; the exception is kept as the inner
                // exception.
                throw new RokuonsanException(string.Format("外部ツール「{0}」を実行出来ませんでした。", this.Title), ex);
            }
            catch (System.IO.FileNotFoundException ex)
            {
                throw new RokuonsanException(string.Format("外部ツール「{0}」を実行出来ませんでした。", this.Title), ex);
            }
        }

        /// <summary>
        /// 表題名を返します。
        /// </summary>
        public override string ToString()
        {
            // Gives null while Title is unset.
            return this.Title;
        }

        #endregion
    }
}
