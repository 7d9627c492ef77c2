/*
 * Plugin entry whose CreateTuner opens a new ThankoUSBSWFAMTuner on the stored device number, so a
 * missing device throws when the tuner is created.
 */
using System;
using RokuonsanCore;
using System.Runtime.InteropServices;

namespace RokuonsanCore
{
    [Guid("10304B53-50BD-4e31-9D5E-DFE22314BB1D")]
    public class ThankoUSBSWFAMTunerPlugin : HidTunerPlugin
    {
        public override string Title
        {
            get { return "サンコー USB短波FMAMラジオ"; }
        }

        public override string Description
        {
            get { return "サンコー USB短波FMAMラジオを操作可能にします。"; }
        }

        public override ITuner CreateTuner()
        {
            return new ThankoUSBSWFAMTuner(this.DeviceNumber);
        }
    }
}
