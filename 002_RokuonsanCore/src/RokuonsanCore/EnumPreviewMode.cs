/*
 * A three-value uint enum choosing capture pin, preview pin or no preview.
 */
namespace RokuonsanCore
{
    public enum EnumPreviewMode : uint
    {
        CapturePin,
        PreviewPin,
        NonPreview,
    }
}
