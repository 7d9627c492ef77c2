/*
 * Two plugin entries, one per RadioSHARKVersion. Each CreateTuner opens a new RadioSHARKTuner with
 * its fixed version and the stored device number.
 */
using RokuonsanCore;
using System.Runtime.InteropServices;

namespace RokuonsanCore
{
    [Guid("87F0982F-901C-4420-A86B-C4B9B353464B")]
    public class RadioSHARK1TunerPlugin : HidTunerPlugin
    {
        public override string Title
        {
            get { return "RadioSHARK1"; }
        }

        public override string Description
        {
            get { return "RadioSHARK1を操作可能にします。"; }
        }

        public override ITuner CreateTuner()
        {
            // radioSHARK1 looks for version ID 0x0001 and starts FM at 76000000 Hz.
            return new RadioSHARKTuner(RadioSHARKTuner.RadioSHARKVersion.radioSHARK1, this.DeviceNumber);
        }
    }

    [Guid("0E609278-7095-47ff-ABA5-448CB27014C7")]
    public class RadioSHARK2TunerPlugin : HidTunerPlugin
    {
        public override string Title
        {
            get { return "RadioSHARK2"; }
        }

        public override string Description
        {
            get { return "RadioSHARK2を操作可能にします。"; }
        }

        public override ITuner CreateTuner()
        {
            // radioSHARK2 looks for version ID 0x0010 and starts FM at 82800000 Hz.
            return new RadioSHARKTuner(RadioSHARKTuner.RadioSHARKVersion.radioSHARK2, this.DeviceNumber);
        }
    }
}
