/*
 * Exposes MufiMusicProgramGeter as a plugin: it has a fixed title and description, and its Guid is
 * read from the attribute below. The DBRadioProgramGeter base handles everything else, with the
 * "MufiMusic_" prefix.
 */
using System;

namespace DorteRa.Core.Radio
{
    [System.Runtime.InteropServices.Guid("304B06C6-6310-4907-AA83-31A48A4E1BBF")]
    public class MufiMusicProgramGeterPlugin : DBRadioProgramGeter, IRadioProgramGeterPlugin
    {
        public string Title { get { return "Mufiオンエア曲"; } }
        public string Description { get { return "Mufiサービスからオンエア曲情報を取得します。"; } }
        public Guid Guid { get { return this.GetType().GUID; } }

        public MufiMusicProgramGeterPlugin()
            : base(new MufiMusicProgramGeter(), "MufiMusic_")
        {
        }
    }
}
