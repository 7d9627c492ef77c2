/*
 * Exposes MufiProgramGeter as a plugin: it has a fixed title and description, and its Guid comes
 * from the class attribute. All other work goes through the DBRadioProgramGeter base with prefix
 * "Mufi_".
 */
using System;

namespace DorteRa.Core.Radio
{
    [System.Runtime.InteropServices.Guid("DD374813-A228-4be7-9D55-892729E9E601")]
    public class MufiProgramGeterPlugin : DBRadioProgramGeter, IRadioProgramGeterPlugin
    {
        public string Title { get { return "Mufi番組"; } }
        public string Description { get { return "Mufiサービスから番組情報を取得します。"; } }
        public Guid Guid { get { return this.GetType().GUID; } }

        public MufiProgramGeterPlugin()
            : base(new MufiProgramGeter(), "Mufi_")
        {
        }
    }
}
