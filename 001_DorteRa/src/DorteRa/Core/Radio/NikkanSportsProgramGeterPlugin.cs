using System;

namespace DorteRa.Core.Radio
{
    [System.Runtime.InteropServices.Guid("2AC6D900-B6CF-412b-B61E-6F3E5FD6B3C0")]
    public class NikkanSportsProgramGeterPlugin : DBRadioProgramGeter, IRadioProgramGeterPlugin
    {
        public string Title { get { return "日刊スポーツ番組"; } }
        public string Description { get { return "日刊スポーツの番組表サービスから番組情報を取得します。"; } }
        public Guid Guid { get { return this.GetType().GUID; } }

        /// <summary>
        /// The "Nikkan_" prefix keeps this source's entries apart from the other sources that share
        /// the DBRadioProgramGeter base.
        /// </summary>
        public NikkanSportsProgramGeterPlugin()
            : base(new NikkanSportsProgramGeter(), "Nikkan_")
        {
        }
    }
}
