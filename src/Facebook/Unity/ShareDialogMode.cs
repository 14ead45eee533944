namespace Facebook.Unity
{
    /// <summary>
    /// Share dialog mode.
    /// This is based on Facebook's ShareDialog.
    /// See https://developers.facebook.com/docs/sharing/android for more details.
    /// </summary>
    public enum ShareDialogMode
    {
        /// <summary>
        /// Automatic mode, which lets the SDK select the best available
        /// dialog option based on the current state of the application.
        /// </summary>
        AUTOMATIC = 0,

        /// <summary>
        /// Use Native dialog to share such as this application's inner dialog
        /// </summary>
        NATIVE = 1,

        /// <summary>
        /// Use Web dialog to share which opens the browser.
        /// </summary>
        WEB = 2,

        /// <summary>
        /// Use feed dialog to share which is a Facebook dialog
        /// </summary>
        FEED = 3
    }
}
