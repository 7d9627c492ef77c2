/*
 * Declares three enums: audio info tags ending in Max, which equals the count of tags before it;
 * suspend choices; and preview resume modes.
 */
namespace Rokuonsan
{
    public enum PlayAudioInfoType : uint
    {
        Title,
        Lyrics,
        Artist,
        Album,
        Genre,
        Track,
        Year,
        Comment,
        Max
    }
    public enum AutoSetScheduleActionSuspendMode : uint
	{
		Non = 0,
		Suspend = 1,
		Hibernate = 2,
	}
	public enum PreviewResumeMode : uint
	{
		Resume,
		NonPreview,
		Preview,
	}

}
