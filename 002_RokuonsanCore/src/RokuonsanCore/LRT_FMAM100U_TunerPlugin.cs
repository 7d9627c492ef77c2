/*
 * Plugin entry whose CreateTuner opens a new LRT_FMAM100U_Tuner on the stored device number, so a
 * missing device throws when the tuner is created.
 */
using RokuonsanCore;
using System.Runtime.InteropServices;

namespace RokuonsanCore
{
    [Guid("D51C7F8A-1E8E-4e23-A4A3-531B848D13E1")]
    public class LRT_FMAM100U_TunerPlugin : HidTunerPlugin
    {
        public override string Title
        {
            get { return "LRT-FMAM100U"; }
        }

        public override string Description
        {
            get { return "LRT_FMAM100Uを操作可能にします。"; }
        }

        public override ITuner CreateTuner()
        {
            return new LRT_FMAM100U_Tuner(this.DeviceNumber);
        }
    }
}
