/*
 * Extends the capture graph with a file output for recording. The base constructor builds and
 * tunes the capture graph first. The compressor setting then adds its output stage to that graph,
 * and the sink filter it placed is kept in a handle. Start time is recorded only after both steps
 * succeed, and Dispose releases the sink handle before the base interfaces.
 */
using System;
using System.IO;
using MediaHostStub;

namespace RokuonsanCore
{
    partial class Recorder : CaptureGraphBase
    {
        #region プロパティー

        public string Path { get { return _path; } }
        /// <summary>
        /// The recorder's own filter is released before the base interfaces, and base.Dispose runs
        /// in finally even if that release throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseRecorderFilters();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        string _path;
        AudioTag _tag;
        public AudioTag Tag { get { return _tag; } }

        /// <summary>
        /// A boxed DateTime, set only after the graph is fully built.
        /// </summary>
        ValueType _beginTime;
        public ValueType BeginTime { get { return _beginTime; } }

        #endregion

        #region private CaptureFilterHandle _dstFilter;
        CaptureFilterHandle _dstFilter;
        #endregion

        #region public Recorder(string path, ProfileSetting profile, CompressorSetting compressor, AudioTag tag, string outputRecordingDevice)
        /// <summary>
        /// プロファイルのキャプチャグラフに、コンプレッサのファイル出力をつないだ録音グラフを作成します。
        /// </summary>
        /// <param name="path">録音ファイルのパス</param>
        /// <param name="profile">プロファイル</param>
        /// <param name="compressor">コンプレッサ</param>
        /// <param name="tag">ファイルに書き込むタグ</param>
        /// <param name="outputRecordingDevice">録音中のプレビューの出力デバイス名</param>
        public unsafe Recorder(string path, ProfileSetting profile, CompressorSetting compressor, AudioTag tag, string outputRecordingDevice)
            : base(profile, outputRecordingDevice)
        {
            _path = path;
            _tag = tag;
            try
            {
                if (compressor == null) throw new ArgumentNullException("compressor");
                // Uses the builder, capture graph builder and capture filter the base constructor
                // created; a null compressor throws inside the try, so the graph is disposed too.
                compressor.CreateGraph(path, GraphBuilder, CaptureGraphBuilder2, CaptureFilter, tag);
                // コンプレッサが置いたファイル出力フィルタ
                SinkFilter dst = Graph.Find<SinkFilter>();
                // When the compressor placed no SinkFilter, _dstFilter stays null and disposal
                // skips it.
                if (dst != null) _dstFilter = new CaptureFilterHandle(ComCookie.Wrap<NativeValueType8>(dst));
            }
            catch (Exception exception)
            {
                // Releases both the recorder filter and the base graph before converting the
                // exception.
                Dispose();
                throw ToGraphException(exception);
            }
            _beginTime = DateTime.Now;
        }
        #endregion

        /// <summary>
        /// ファイル出力フィルタを解放します。
        /// </summary>
        void ReleaseRecorderFilters()
        {
            if (_dstFilter != null)
            {
                ((IDisposable)_dstFilter).Dispose();
                _dstFilter = null;
            }
        }
    }
}
