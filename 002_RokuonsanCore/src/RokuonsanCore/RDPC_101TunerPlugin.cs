/*
 * Plugin entry whose CreateTuner opens a new RDPC_101Tuner on the stored device number, so a
 * missing device throws when the tuner is created.
 */
using RokuonsanCore;
using System.Runtime.InteropServices;

namespace RokuonsanCore
{
    [Guid("1A7B4541-C387-4ba6-91C7-3FD25C57F89E")]
    public class RDPC_101TunerPlugin : HidTunerPlugin
    {
        public override string Title
        {
            get { return "RDPC-101"; }
        }

        public override string Description
        {
            get { return "RDPC-101を操作可能にします。"; }
        }

        public override ITuner CreateTuner()
        {
            return new RDPC_101Tuner(this.DeviceNumber);
        }
    }
}
