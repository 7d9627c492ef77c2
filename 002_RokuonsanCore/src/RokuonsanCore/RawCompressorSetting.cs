using System;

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
		/// <summary>
		/// Returns "" for a null or empty setting, otherwise the extension with exactly one leading
		/// dot added when absent, e.g. "wav" and ".wav" both give ".wav".
		/// </summary>
		public override string Extension {
			get {
				if (string.IsNullOrEmpty(FileEextension))
					return "";
				if (FileEextension != null && FileEextension.StartsWith(".")) {
					return FileEextension;
				} else {
					return "." + FileEextension;
				}
			}
		}
	}
}
