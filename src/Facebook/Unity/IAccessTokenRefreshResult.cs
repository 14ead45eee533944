namespace Facebook.Unity
{
    /// <summary>
    /// Result of attempting to refresh an access token.
    /// </summary>
    public interface IAccessTokenRefreshResult : IResult
    {
        /// <summary>
        /// Gets the access token.
        /// When the call is successful and the refresh
        /// operation completes, an access token with a new expiration time will
        /// be returned. If the time a user or app needed permissions has passed,
        /// the existing access token will be returned.
        /// </summary>
        /// <value>The access token.</value>
        AccessToken AccessToken { get; }
    }
}
