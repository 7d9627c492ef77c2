/*
 * An interface for objects whose preview can be stopped through StopPreview.
 */
namespace RokuonsanCore
{
    public interface IPreviewTarget
    {
        void StopPreview();
    }
}
