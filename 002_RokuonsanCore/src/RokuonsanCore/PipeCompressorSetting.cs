using System;

namespace RokuonsanCore
{
    /// <summary>
    /// パイプ圧縮の設定を表します。
    /// </summary>
    public class PipeCompressorSetting : CompressorSetting
    {
        /// <summary>
        /// Chooses how the WAVE header is written when audio is piped to the external encoder.
        /// SizeZero is the constructor default.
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
                // Empty is rejected along with null, so a non-empty command line is kept once set;
                // before any set it is still null.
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

        /// <summary>
        /// Adds the leading dot only when it is missing, so "mp3" and ".mp3" both give ".mp3".
        /// Before FileEextension is set this gives "." alone.
        /// </summary>
        public override string Extension
        {
            get
            {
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
    }
}
