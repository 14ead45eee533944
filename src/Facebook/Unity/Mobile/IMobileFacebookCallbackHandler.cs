/*
 * Extends the shared callback handler with three mobile completions, each of which receives its
 * result as a single message string.
 */
namespace Facebook.Unity.Mobile
{
    /// <summary>
    /// Defines methods that are callback recievers on mobile.
    /// </summary>
    internal interface IMobileFacebookCallbackHandler : IFacebookCallbackHandler
    {
        void OnAppInviteComplete(string message);

        void OnFetchDeferredAppLinkComplete(string message);

        void OnRefreshCurrentAccessTokenComplete(string message);
    }
}
