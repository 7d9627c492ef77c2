/*
 * Registers the PCA-RCU2 under a fixed Guid and builds its tuner for the plugin's DeviceNumber.
 */
using System;
using System.Runtime.InteropServices;

namespace RokuonsanCore {
	[Guid("8A868040-B2D6-48fe-880A-80C7B5512682")]
	public class PCA_RCU2TunerPlugin : HidTunerPlugin {
		public override string Title {
			get { return "PCA-RCU2"; }
		}

		public override string Description {
			get { return "PCA-RCU2を操作可能にします。"; }
		}

		/// <summary>
		/// Each call constructs a new tuner, which opens the HID device itself.
		/// </summary>
		public override ITuner CreateTuner() {
			return new PCA_RCU2Tuner(DeviceNumber);
		}
	}
}
