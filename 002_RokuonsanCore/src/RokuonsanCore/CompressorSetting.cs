/*
 * Base for output format settings. A subclass supplies the file extension and a CreateGraph that
 * adds its file output to an existing capture graph, given the graph builder, the capture graph
 * builder and the capture filter, with the folder name and tag. Recorder calls CreateGraph after
 * its capture graph is built and then looks up the sink filter the subclass placed. The Title
 * setter trims its value and raises TitleChanged only on a real change.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace RokuonsanCore
{
    public abstract class CompressorSetting
    {
        public abstract string Extension { get; }

        public CompressorSetting This { get { return this; } }
        public event EventHandler TitleChanged;
        private string _title;
        public string Title
        {
            get { return _title; }
            set
            {
                // Null and empty are rejected before trimming, so an input of only spaces becomes
                // an empty title.
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException("value");
                }
                if (!string.IsNullOrEmpty(value))
                {
                    value = value.Trim();
                }
                if (_title != value)
                {
                    _title = value;
                    // Copying the delegate to a local keeps a handler removed between the check
                    // and the call from causing a null invocation.
                    EventHandler handler = TitleChanged;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
            }
        }
        /// <summary>
        /// ファイル出力を行うグラフを作成しcaptureGraphを変更します。
        /// </summary>
        /// <param name="foldername"></param>
        /// <param name="graphBuilder"></param>
        /// <param name="captureGraphBuilder2"></param>
        /// <param name="captureFilter"></param>
        /// <returns></returns>
        public abstract unsafe void CreateGraph(string foldername, NativeValueType3* graphBuilder, NativeValueType5* captureGraphBuilder2,
            NativeValueType8* captureFilter, AudioTag tag);

        public override string ToString()
        {
            return this.Title;
        }
    }
}
