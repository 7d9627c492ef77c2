/*
 * Registers the URA-0901 under a fixed Guid; CreateTuner returns a new URA_0901Tuner, which opens
 * the HID device, for DeviceNumber.
 */
using System;
using System.Runtime.InteropServices;

namespace RokuonsanCore {
	[Guid("C5A7997C-9658-421c-8D58-D273BF7F5326")]
	public class URA_0901TunerPlugin : HidTunerPlugin {
		public override string Title {
			get { return "URA-0901"; }
		}

		public override string Description {
			get { return "URA-0901を操作可能にします。"; }
		}

		public override ITuner CreateTuner() {
			return new URA_0901Tuner(DeviceNumber);
		}
	}
}
