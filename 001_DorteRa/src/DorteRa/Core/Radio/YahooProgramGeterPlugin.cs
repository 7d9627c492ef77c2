using System;

namespace DorteRa.Core.Radio
{
    [System.Runtime.InteropServices.Guid("CB3B8F30-1142-40ba-A26F-A8F7F74D2A56")]
    public class YahooProgramGeterPlugin : DBRadioProgramGeter, IRadioProgramGeterPlugin
    {
        public string Title { get { return "Yahoo番組"; } }
        public string Description { get { return "Yahoo番組表から番組情報を取得します。"; } }
        public Guid Guid { get { return this.GetType().GUID; } }

        /// <summary>
        /// The "Yahoo_" prefix keeps this source's entries apart from the other sources that share
        /// the DBRadioProgramGeter base.
        /// </summary>
        public YahooProgramGeterPlugin()
            : base(new YahooProgramGeter(), "Yahoo_")
        {
        }
    }
}
