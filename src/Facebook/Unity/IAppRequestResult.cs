/*
 * Extends the common result with a request id and the list of recipients, both read-only.
 */
namespace Facebook.Unity
{
    using System.Collections.Generic;

    /// <summary>
    /// Result of an app request.
    /// </summary>
    public interface IAppRequestResult : IResult
    {
        /// <summary>
        /// Gets the request id if created; otherwise null.
        /// </summary>
        /// <value>The request id.</value>
        string RequestID
        {
            get;
        }

        /// <summary>
        /// Gets the 'To' recipients if specified in the result dialog; otherwise null
        /// </summary>
        /// <value>The 'To' field.</value>
        IEnumerable<string> To
        {
            // Enumerate To to count recipients, since the interface exposes no count or indexer.
            get;
        }
    }
}
