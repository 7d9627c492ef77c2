/*
 * Supplies a capture graph that stores PCM with no header, and a file extension derived from the
 * stored one.
 */
using System;
using MediaHostStub;

namespace RokuonsanCore {
	public class RawCompressorSetting : CompressorSetting {
		string _fileExtension;
		public string FileEextension {
			get {
				return _fileExtension;
			}
			set {
				if (_fileExtension != value) {
					_fileExtension = value;
				}
			}
		}
		public override string Extension {
			get {
				// Null or empty gives no extension; otherwise a missing dot is added, so "raw"
				// becomes ".raw" and ".raw" stays.
				if (string.IsNullOrEmpty(FileEextension))
					return "";
				if (FileEextension != null && FileEextension.StartsWith(".")) {
					return FileEextension;
				} else {
					return "." + FileEextension;
				}
			}
		}
		/// <summary>
		/// キャプチャしたPCMをヘッダ無しでそのままファイルに書き込みます。
		/// </summary>
		public override unsafe void CreateGraph(string foldername, NativeValueType3* graphBuilder, NativeValueType5* captureGraphBuilder2,
			NativeValueType8* captureFilter, AudioTag tag) {
			// The writer is wrapped as a sink filter, and RenderStream links the capture filter's
			// output to it.
			WaveFileWriter writer = new WaveFileWriter(foldername, PipeCompressorSetting.WaveHeaderMode.HeaderNon, null);
			ComCookie.Get<CaptureGraphBuilder>(captureGraphBuilder2).RenderStream(ComCookie.Get<Filter>(captureFilter), null, new SinkFilter("File Writer", writer));
		}
	}
}
