/*
 * A three-value uint enum: Off, After and Before.
 */
namespace RokuonsanCore
{
    public enum DeviceChangePreviewMode : uint
    {
        Off,
        After,
        Before
    }
}
