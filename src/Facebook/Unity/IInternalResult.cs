/*
 * Extends the common result with a callback identifier string, and its internal visibility hides
 * it from public callers.
 */
namespace Facebook.Unity
{
    /// <summary>
    /// Result for internal use
    /// </summary>
    internal interface IInternalResult : IResult
    {
        /// <summary>
        /// Gets the Facebook SDK Callback Identifier.
        /// </summary>
        /// <value>The callback identifier.</value>
        string CallbackId
        {
            get;
        }
    }
}
