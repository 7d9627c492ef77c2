namespace RokuonsanCore
{
    /// <summary>
    /// Unlike the other handlers, this one carries no sender.
    /// </summary>
    public delegate void MediaEventHandler(MediaEventArgs e);

    /// <summary>
    /// MediaEventArgs.Code の値 (DirectShow の EC_ コード)。
    /// </summary>
    public static class MediaEventCode
    {
        // EC_ERRORABORT: グラフの処理がエラーで止まった。Param1 は HRESULT
        public const int GraphError = 0x03;
    }
}

namespace DorteRa.Core.NGraph
{
    /// <summary>
    /// IMediaEventEx が返すイベント コード。
    /// </summary>
    public enum MediaEventExCodes
    {
        EC_COMPLETE = 0x01,
        EC_ERRORABORT = 0x03
    }
}
