/*
 * Records through an external encoder process. CommandLine holds the program and its arguments,
 * FileEextension gives the output extension, and HeaderMode chooses how the WAVE header is
 * written. CreateGraph expands the macros in CommandLine for the target folder and tag, then
 * connects the capture filter to a sink that feeds a PipeWriter. PipeWriter starts the process
 * when its stream is opened and passes the process's standard input to its WAVE-writing base
 * class. On End it waits for the process to exit and then releases it.
 */
using System;
using System.Diagnostics;
using System.IO;
using MediaHostStub;

namespace RokuonsanCore
{
    /// <summary>
    /// パイプ圧縮の設定を表します。
    /// </summary>
    public class PipeCompressorSetting : CompressorSetting
    {
        /// <summary>
        /// Passed unchanged to the WAVE writer base class through PipeWriter; the constructor
        /// starts every instance at SizeZero.
        /// </summary>
        public enum WaveHeaderMode
        {
            SizeZero,
            SizeMax,
            HeaderNon
        }

        #region private

        private string _commandLine;
        private string _fileExtension;
        private WaveHeaderMode _headerMode;

        #endregion

        #region public

        public string CommandLine
        {
            get
            {
                return _commandLine;
            }
            set
            {
                // Empty strings are rejected like null, with ArgumentNullException, so a
                // CommandLine that has been set always holds text; before any set the field is
                // null.
                if (string.IsNullOrEmpty(value))
                    throw new ArgumentNullException("value");

                if (_commandLine != value)
                    _commandLine = value;
            }
        }

        public string FileEextension
        {
            get
            {
                return _fileExtension;
            }
            set
            {
                // Same rule as CommandLine: both null and empty throw ArgumentNullException.
                if (string.IsNullOrEmpty(value))
                    throw new ArgumentNullException("value");

                if (_fileExtension != value)
                    _fileExtension = value;
            }
        }

        public WaveHeaderMode HeaderMode
        {
            get
            {
                return _headerMode;
            }
            set
            {
                if (_headerMode != value)
                    _headerMode = value;
            }
        }

        public override string Extension
        {
            get
            {
                // A leading dot is added when it is missing, so "mp3" and ".mp3" both give ".mp3";
                // before FileEextension is set the field is null and the result is just ".".
                if (FileEextension != null && FileEextension.StartsWith("."))
                    return FileEextension;
                else
                    return "." + FileEextension;
            }
        }

        #endregion

        #region コンストラクタ

        public PipeCompressorSetting()
            : base()
        {
            HeaderMode = WaveHeaderMode.SizeZero;
        }

        #endregion

        #region グラフ作成

        /// <summary>
        /// CommandLineのマクロを展開して外部エンコーダを起動し、その標準入力にHeaderModeのWAVEを送ります。
        /// </summary>
        public override unsafe void CreateGraph(string foldername, NativeValueType3* graphBuilder, NativeValueType5* captureGraphBuilder2,
            NativeValueType8* captureFilter, AudioTag tag)
        {
            // Expansion uses this call's folder name and tag, so one setting can yield a different
            // command on each recording.
            string commandLine = new PipeReplaceMacro(foldername, tag).DoReplace(CommandLine);
            PipeWriter writer = new PipeWriter(commandLine, HeaderMode);
            ComCookie.Get<CaptureGraphBuilder>(captureGraphBuilder2).RenderStream(ComCookie.Get<Filter>(captureFilter), null, new SinkFilter("Pipe Writer", writer));
        }

        /// <summary>
        /// 外部エンコーダの標準入力に書き込みます。終了時に標準入力を閉じ、エンコーダの終了を待ちます。
        /// </summary>
        class PipeWriter : WaveFileWriter
        {
            readonly string _commandLine;
            Process _process;

            /// <summary>
            /// The base receives null for its first and last arguments; the output stream comes
            /// from the Open override below.
            /// </summary>
            public PipeWriter(string commandLine, WaveHeaderMode mode)
                : base(null, mode, null)
            {
                _commandLine = commandLine;
            }

            protected override Stream Open()
            {
                // 先頭の語(引用符で囲まれていればその中)がプログラム、残りが引数
                string command = _commandLine.Trim();
                string fileName, arguments;
                // Example: "my enc.exe" in quotes followed by -q 2 gives the program my enc.exe
                // and the arguments -q 2; with no closing quote, everything after the opening
                // quote becomes the program and the arguments are empty. Unquoted, enc -q 2 splits
                // at the first space into enc and -q 2.
                if (command.StartsWith("\""))
                {
                    int end = command.IndexOf('"', 1);
                    fileName = end < 0 ? command.Substring(1) : command.Substring(1, end - 1);
                    arguments = end < 0 ? "" : command.Substring(end + 1).Trim();
                }
                else
                {
                    int space = command.IndexOf(' ');
                    fileName = space < 0 ? command : command.Substring(0, space);
                    arguments = space < 0 ? "" : command.Substring(space + 1).Trim();
                }
                ProcessStartInfo info = new ProcessStartInfo(fileName, arguments);
                // Shell execution must be off for RedirectStandardInput to work, and no console
                // window is shown.
                info.UseShellExecute = false;
                info.CreateNoWindow = true;
                info.RedirectStandardInput = true;
                _process = Process.Start(info);
                // The raw base stream is returned instead of the StreamWriter, so the base class
                // writes bytes with no text encoding in between.
                return _process.StandardInput.BaseStream;
            }

            /// <summary>
            /// _process is set only by Open, so End expects Open to have run; the wait comes after
            /// base.End, so the process object is disposed only once the encoder has exited.
            /// </summary>
            public override void End()
            {
                base.End();
                _process.WaitForExit();
                _process.Dispose();
            }
        }

        #endregion
    }
}
