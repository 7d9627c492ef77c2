/*
 * Builds a capture graph for listening only, adding no file output. The constructors pass a
 * display name or a profile, with an optional output device, straight to CaptureGraphBase.
 */
namespace RokuonsanCore
{
    /// <summary>
    /// The profile-only constructor passes a null output device, so the renderer uses the default
    /// device.
    /// </summary>
    public class Preview :  CaptureGraphBase
    {
        #region public Preview(string displayName)
        /// <summary>
        /// displayNameを使用し、このクラスを初期化します。
        /// </summary>
        /// <param name="displayName"></param>
        public Preview(string displayName) : base(displayName) { }
        #endregion

        #region public Preview(ProfileSetting profile, string tunerSetting)
        /// <summary>
        /// このクラスを初期化します。
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="tunerSetting"></param>
        public Preview(ProfileSetting profile, string tunerSetting) : base(profile, tunerSetting) { }
        #endregion

        #region public Preview(ProfileSetting profile)
        /// <summary>
        /// このクラスを初期化します。
        /// </summary>
        /// <param name="profile"></param>
        public Preview(ProfileSetting profile) : base(profile, (string)null) { }
        #endregion

    }
}
