namespace Facebook.Unity
{
    /// <summary>
    /// Enum for known Unity platforms.
    /// </summary>
    public enum FacebookUnityPlatform
    {
        /// <summary>
        /// Unknown Platform
        /// </summary>
        Unknown,

        /// <summary>
        /// Android Platform
        /// </summary>
        Android,

        /// <summary>
        /// iOS Platform
        /// </summary>
        IOS,

        /// <summary>
        /// WebGL Platform
        /// </summary>
        WebGL,

        /// <summary>
        /// WebPlayer Platform
        /// </summary>
        WebPlayer
    }
}
