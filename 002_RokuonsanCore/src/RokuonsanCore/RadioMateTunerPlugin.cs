/*
 * Plugin entry whose CreateTuner opens a new RadioMateTuner on the stored device number, so a
 * missing device throws when the tuner is created.
 */
using System;
using System.Windows.Forms;
using RokuonsanCore;
using System.Runtime.InteropServices;

namespace RokuonsanCore
{
    [Guid("D59310C3-C336-44e5-9A10-36B374AE67DD")]
    public class RadioMateTunerPlugin : HidTunerPlugin
    {
        public override string Title
        {
            get { return "NV-UR001 RadioMate"; }
        }

        public override string Description
        {
            get { return "NV-UR001 RadioMateを操作可能にします。"; }
        }

        public override ITuner CreateTuner()
        {
            return new RadioMateTuner(this.DeviceNumber);
        }
    }
}
