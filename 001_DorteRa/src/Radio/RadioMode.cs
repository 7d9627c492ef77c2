namespace DorteRa.Core.Radio {
    /// <summary>
    /// ラジオ放送波を表します。
    /// </summary>
    public enum RadioMode : uint {
        /// <summary>
        /// 不明です。
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// AM放送
        /// </summary>
        AM = 1, 
        /// <summary>
        /// FM放送
        /// </summary>
        FM = 2,
        /// <summary>
        /// TV放送
        /// </summary>
        TV = 3,
        
    }
}
