/*
 * Extends the common result with one read-only AccessToken property for login callbacks to read.
 */
namespace Facebook.Unity
{
    /// <summary>
    /// Result of attempting to login a user.
    /// </summary>
    public interface ILoginResult : IResult
    {
        /// <summary>
        /// Gets the access token.
        /// </summary>
        /// <value>The access token.</value>
        AccessToken AccessToken
        {
            get;
        }
    }
}
